/*
 * Sets up the SNOW_LAND map with ENV_002 and BGM_005, plus a drift-ice extension. ExtLoad
 * instantiates the drift-ice prefab, InitExtLocator attaches it to the map's ryuhyou_loc locator,
 * and ExtRelease destroys it. The locator step needs the loaded map. When no drift-ice instance
 * exists it still stores the locator and returns true.
 */
using UnityEngine;

public class Map02 : MapBase {

	private GameObject		m_DriftIceInst;
	private Transform		m_DriftIceLoc;

	public override bool Init( int magicNumber, bool bgmFlag = false, bool envFlag = false, bool skyFlag = true, bool seaFlag = true, bool uiSeaFlag = false ) {
	
		if( !MapLoad( MAP_KIND.SNOW_LAND, bgmFlag, envFlag, seaFlag, skyFlag, uiSeaFlag ) ) {
			if( Property.debugLog ) Debug.LogWarning( "MapLoad Error!!" );
			return false;
		}

		// The number is kept as this map's instance ID only after a successful load.
		m_InstanceID = magicNumber;

		// 環境音再生.
		if( GetEnvSoundFlag() ) {
			SoundManager.FadeENV( "ENV_002", 1f );
		}
		return true;
	}

	public override void Release() {
		// 環境音停止.
		if( GetEnvSoundFlag() ) {
			SoundManager.StopENV( "ENV_002", 0 );
		}
		SoundBGMStop(); //　BGM停止.

		MapRelease();
	}

	///
	///  拡張機能ロード.
	///
	public override bool ExtLoad() {

		sParamManager paramMgr = null;
		MapExtParam param = null;

		// パラメータ管理.
		paramMgr = Main.GetParamManager();
		if( paramMgr == null ) {
			return false;
		}

		// マップ用パラメータ取得.
		param = paramMgr.GetMapExtParam( MAP_EXT_KIND.DRIFT_ICE );
		if( param == null ) {
			return false;
		}

		// prefabチェック.
		if( param.PrefabObject == null ) {
			// The prefab is loaded from Resources once and cached on the shared parameter object,
			// so later loads reuse it.
			param.PrefabObject = ( GameObject )Resources.Load( "Model/Map/" + param.PrefabName ) as GameObject;
		}

		// インスタンス生成.
		m_DriftIceInst = ( GameObject )Object.Instantiate( param.PrefabObject );
		if( m_DriftIceInst == null ) {
			return false;
		}

		return true;
	}

	///
	///  拡張機能破棄.
	///
	public override void ExtRelease() {
		// Nulling the field lets a later ExtLoad create a fresh instance.
		if( m_DriftIceInst != null ) {
			Object.Destroy( m_DriftIceInst );
			m_DriftIceInst = null;
		}
	}
	public override bool InitExtLocator() {

		GameObject target = GetMapObj();
		if( target == null ) {
			return false;
		}

		// ロケータ名検索ノード.
		m_DriftIceLoc = target.transform.FindChild( "chr_null/ryuhyou_loc" );
		if( m_DriftIceLoc == null ) {
			return false;
		}

		if( m_DriftIceInst != null ) {
			// 親の移動や回転を追従させるには、fbxで配置したプレハブの子供として生成する必要がある.

			// 親子付け.
			m_DriftIceInst.transform.parent = m_DriftIceLoc.transform;

			// トランスフォーム初期.
			m_DriftIceInst.transform.localPosition = Vector3.zero;
			m_DriftIceInst.transform.localRotation = Quaternion.identity;
		}
		return true;
	}
	public override void SoundBGMPlay() {
		// BGM再生.
		if( GetBGMSoundFlag() ) {
			SoundManager.FadeBGM( "BGM_005", 0.3f );
		}
	}

	public override void SoundBGMPause( bool pause ) {
		if( GetBGMSoundFlag() ) {
			// Pausing stops BGM_005 outright, and unpausing starts it again with PlayBGM rather
			// than a fade.
			if( pause ) {
				SoundManager.StopBGM( "BGM_005", 0 );
			} else {
				SoundManager.PlayBGM( "BGM_005", 0 );
			}
		}
	}

	public override void SoundBGMStop() {
		if( GetBGMSoundFlag() ) {
			SoundManager.StopBGM( "BGM_005", 0 );
		}
	}

	public override void SoundENVPause( bool pause ) {
		if( GetEnvSoundFlag() ) {
			if( pause ) {
				SoundManager.StopENV( "ENV_002", 0 );
			} else {
				SoundManager.PlayENV( "ENV_002", 0 );
			}
		}
	}
}
