/*
 * Builds the jungle map through the shared MapLoad, adds two extra prefab instances, and plays an
 * ambient track plus a random shout effect every 5 to 15 seconds. MapLoad calls ExtLoad before
 * InitExtLocator, so both instances already exist when their locators are looked up and each is
 * snapped onto its locator. Release stops the ambient and BGM tracks before MapRelease, which
 * calls ExtRelease to destroy the instances. Every sound call is gated by the flags that MapLoad
 * stores.
 */
using UnityEngine;

public class Map03 : MapBase {

	private GameObject m_Dinosaur01Inst;
	private GameObject m_Dinosaur02Inst;

	private Transform m_Dinosaur01Loc;
	private Transform m_Dinosaur02Loc;

	/// <summary>
	/// Seconds left until the next shout; Update counts it down and refills it with a random value
	/// between 5 and 15.
	/// </summary>
	private float	m_ShoutTime;

	public Map03()
	{
	}

	public override bool Init( int magicNumber , bool bgmFlag=false, bool envFlag=false,bool skyFlag=true,bool seaFlag=true,bool uiSeaFlag=false )
	{
		// MapLoad stores bgmFlag and envFlag, so GetEnvSoundFlag below reflects envFlag only after
		// this call succeeds.
		if ( !MapLoad( MAP_KIND.JUNGLE , bgmFlag, envFlag, seaFlag, skyFlag , uiSeaFlag )) { if( Property.debugLog ) Debug.LogWarning( "MapLoad Error!!" ); return false; }

		m_ShoutTime = Random.Range( 5.0f , 15.0f );
		// MapManager finds this map again by comparing handles against this ID.
		m_InstanceID = magicNumber;

		if ( GetEnvSoundFlag() )
		{
			SoundManager.FadeENV( "ENV_003" , 1.0f );
		}		
		return true ;
	}

	public override void Release()
	{
		if ( GetEnvSoundFlag() )
		{
			SoundManager.StopENV( "ENV_003" , 0.0f );
		}
		SoundBGMStop();

		MapRelease();
	}

	public override void Update()
	{
		m_ShoutTime -= Time.deltaTime;

		// Example: with 0.01 seconds left and a 0.016 second frame, the timer reaches -0.006, the
		// effect fires, and the timer is refilled.
		if( m_ShoutTime <= 0.0f )
		{
			m_ShoutTime = Random.Range( 5.0f , 15.0f );

			// The integer Range excludes its upper bound, so it returns 0 or 1 and each effect has
			// even odds.
			if( Random.Range( 0 , 2 ) < 1 )
			{
				SoundManager.PlaySE( "SE_023" );
			}
			else
			{
				SoundManager.PlaySE( "SE_025" );
			}
		}
	}

	// 追加のロード処理（マップ固有オブジェクト）
	public override bool ExtLoad( )
	{
		// Runs inside MapLoad after the map, sea and sky exist; returning false makes MapLoad, and
		// so Init, fail.
		sParamManager pManager = null ;
		MapExtParam pExtParam00 = null;
		MapExtParam pExtParam01 = null;

		pManager = Main.GetParamManager();
		if( pManager == null )
		{
			return false ;
		}

		//----- 恐竜ステータス取得
		pExtParam00=pManager.GetMapExtParam( MAP_EXT_KIND.DINOSAUR_00 );
		if( pExtParam00 == null )
		{
			return false ;
		}
		if ( pExtParam00.PrefabObject == null )
		{
			// The loaded prefab is cached on the shared param object, so later loads skip
			// Resources.Load.
			pExtParam00.PrefabObject = Resources.Load( "Model/Map/" + pExtParam00.PrefabName ) as GameObject;
		}

		pExtParam01=pManager.GetMapExtParam( MAP_EXT_KIND.DINOSAUR_01 );
		if( pExtParam01 == null )
		{
			return false ;
		}
		if ( pExtParam01.PrefabObject == null )
		{
			pExtParam01.PrefabObject = Resources.Load( "Model/Map/" + pExtParam01.PrefabName ) as GameObject;
		}

		//----- 恐竜オブジェクト生成
		m_Dinosaur01Inst = Object.Instantiate( pExtParam00.PrefabObject ) as GameObject;
		if( m_Dinosaur01Inst == null )
		{
			return false ;
		}
		m_Dinosaur02Inst = Object.Instantiate( pExtParam01.PrefabObject ) as GameObject;
		if( m_Dinosaur02Inst == null )
		{
			return false ;
		}

		return true ;
	}

	// 追加の解放処理（マップ固有オブジェクト）
	public override void ExtRelease( )
	{
		//----- 恐竜オブジェクト解放
		if( m_Dinosaur01Inst != null ) { Object.Destroy(m_Dinosaur01Inst); m_Dinosaur01Inst = null ;} 
		if( m_Dinosaur02Inst != null ) { Object.Destroy(m_Dinosaur02Inst); m_Dinosaur02Inst = null ;} 
	}

	// ロケーターにアタッチする
	public override bool InitExtLocator( )
	{
		GameObject pMap;

		// MapLoad ignores this result, so a missing locator leaves the instances where Instantiate
		// placed them.
		pMap = GetMapObj();
		if( pMap == null )
		{
			return false ;
		}

		//----- 恐竜用ロケーター取得
		m_Dinosaur01Loc = pMap.transform.FindChild( "chr_null/kyoryu_01" );
		if( m_Dinosaur01Loc == null )
		{
			return false ;
		}

		m_Dinosaur02Loc = pMap.transform.FindChild( "chr_null/kyoryu_02" );
		if( m_Dinosaur02Loc == null )
		{
			return false ;
		}
		
		if( m_Dinosaur01Inst != null )
		{
			// Parenting first and then zeroing the local pose places each instance exactly at its
			// locator's position and rotation.
			m_Dinosaur01Inst.transform.parent = m_Dinosaur01Loc.transform;
			m_Dinosaur01Inst.transform.localPosition = Vector3.zero ;
			m_Dinosaur01Inst.transform.localRotation = Quaternion.identity ;
		}
		if( m_Dinosaur02Inst != null )
		{
			m_Dinosaur02Inst.transform.parent = m_Dinosaur02Loc.transform;
			m_Dinosaur02Inst.transform.localPosition = Vector3.zero ;
			m_Dinosaur02Inst.transform.localRotation = Quaternion.identity ;
		}
		
		return true ;
	}	


	public override void SoundBGMPlay()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.FadeBGM( "BGM_004" , 0.3f );
		}
	}

	public override void SoundBGMPause( bool pause )
	{
		if( GetBGMSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopBGM( "BGM_004" , 0.0f );
			}
			else
			{
				SoundManager.PlayBGM( "BGM_004" , 0.0f );
			}
		}
	}

	public override void SoundBGMStop()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.StopBGM( "BGM_004" , 0.0f );
		}
	}
	
	public override void SoundENVPause( bool pause )
	{
		if( GetEnvSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopENV( "ENV_003" , 0.0f );
			}
			else
			{
				SoundManager.PlayENV( "ENV_003" , 0.0f );
			}
		}
	}

}
