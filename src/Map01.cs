/*
 * Sets up the BRINONO_LAND map. Init loads it through MapLoad, stores the given number as the
 * instance ID, hides the flag child and fades in ENV_001 when ambient sound is on. The sound
 * methods play, pause and stop ENV_001 and BGM_002, each only when its flag is set.
 */
using UnityEngine;

public class Map01 : MapBase {

	public override bool Init( int magicNumber, bool bgmFlag = false, bool envFlag = false, bool skyFlag = true, bool seaFlag = true, bool uiSeaFlag = false ) {
	
		GameObject target = null;
		Transform trans;

		// On a failed load nothing else is set up, and false is returned.
		if( !MapLoad( MAP_KIND.BRINONO_LAND, bgmFlag, envFlag, seaFlag, skyFlag, uiSeaFlag ) ) {
			if( Property.debugLog ) Debug.LogWarning( "MapLoad Error!!" );
			return false;
		}

		m_InstanceID = magicNumber;

		target = GetMapObj();
		if( target != null ) {
			// 旗は非アクティブにしておく.
			trans = target.transform.FindChild( "chr_null/flag" );
			if( trans != null ) {
				trans.gameObject.SetActive( false );
			} else if( Property.debugLog ) {
				Debug.LogWarning( "Map01 Flag Error" );
			}
		}

		// 環境音再生.
		if( GetEnvSoundFlag() ) {
			SoundManager.FadeENV( "ENV_001", 1f );
		}
		return true;
			
	}
	public override void Release() {
		// 環境音停止.
		if( GetEnvSoundFlag() ) {
			SoundManager.StopENV( "ENV_001", 0 );
		}
		SoundBGMStop();

		// Ambient sound and BGM are stopped before the map itself is released.
		MapRelease();
	}
	public override void SoundENVPause( bool pause ) {
		if( GetEnvSoundFlag() ) {
			if( pause ) {
				SoundManager.StopENV( "ENV_001", 0 );
			} else {
				SoundManager.PlayENV( "ENV_001", 0 );
			}
		}
	}
	public override void SoundBGMPlay() {
		// BGM再生.
		if( GetBGMSoundFlag() ) {
			SoundManager.FadeBGM( "BGM_002", 0.3f );
		}
	}

	public override void SoundBGMPause( bool pause ) {
		if( GetBGMSoundFlag() ) {
			if( pause ) {
				SoundManager.StopBGM( "BGM_002", 0 );
			} else {
				SoundManager.PlayBGM( "BGM_002", 0 );
			}
		}
	}

	public override void SoundBGMStop() {
		if( GetBGMSoundFlag() ) {
			SoundManager.StopBGM( "BGM_002", 0 );
		}
	}
}
