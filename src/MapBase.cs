/*
 * Holds the objects every map shares: the map prefab instance, optional sea, seabed, UI sea and
 * sky instances, nine fish area objects and three fishing point transforms. MapLoad creates them
 * in a fixed order from the MapParam for the kind: map, sea, UI sea, sky, ExtLoad, fish areas,
 * fishing points, then InitExtLocator. MapRelease tears them down and decrements PrefabRefCount,
 * dropping the cached map prefab once no map uses it. Subclasses override Init, Release and the
 * sound hooks, and SetPause passes the pause state to the water, the fish areas and those hooks.
 */
using UnityEngine;

public class MapBase {

	public enum FISHING_POINT
	{
		NONE =-1,
		LEVEL1=0,	// 準備中
		LEVEL2=1,	// 頑張ってる
		LEVEL3=2,	// ぼちぼち
		NUM
	}

	/// <summary>
	/// Handle assigned by MapManager; 0 is never handed out, so MapManager lookups treat 0 as no
	/// map.
	/// </summary>
	public int m_InstanceID ;

	private bool m_Pause ;

	// マッププレハブ
	private GameObject m_MapObj ;

	// 海に使われるもの
	private GameObject m_BottomObject ;
	private GameObject m_SeaObject ;

	// UIの中に出す海
	private GameObject m_UISeaObject ;

	// 空
	private GameObject m_SkyObject ;
	private Transform  m_SkyTextureObject ;
	private Texture2D  m_SkyTexture ;

	private Water m_Water ;

	private MapParam m_Param ;

	//フラグ
	private bool m_EnvSoundFlag ;
	private bool m_BGMSoundFlag ;

	//釣りポイント
	private Transform[] m_FishingPoint = new Transform[3];

	//釣り魚発生エリア
	private GameObject[] m_FishihgArea = new GameObject[9];
	/// <summary>
	/// Nine areas, three per fishing point: UpdateFishArea gives point p the indices 3p to 3p+2.
	/// </summary>
	private FishArea[]   m_FishihgMesh = new FishArea[9];
	

	public MapBase()
	{
	}

	public void SetPause( bool pause )
	{
		m_Pause = pause;

		if( m_Water != null )
		{
			m_Water.SetPause( m_Pause );
		}
		for( int i = 0 ; i < 9 ; i++ )
		{
			if( m_FishihgMesh[i] != null )
			{
				m_FishihgMesh[i].SetPause( m_Pause );
			}
		}

		// Subclasses use these hooks to stop or resume their own tracks.
		SoundBGMPause(pause);
		SoundENVPause(pause);
	}

	// マップ生成
	public virtual bool Init( int magicNumber , bool bgmFlag=false, bool envFlag=false,bool skyFlag=true,bool seaFlag=true,bool uiSeaFlag=false )
	{

		// The subclasses in this program skip this and get their flags from MapLoad.
		m_InstanceID = magicNumber;
		m_BGMSoundFlag = bgmFlag ;
		m_EnvSoundFlag = envFlag ;

		return true ;
	}

	// マップ解放
	public virtual void Release()
	{

	}

	public virtual void Update()
	{
		Debug.Log("updates");
	}

	// 追加のロード処理（マップ固有オブジェクト）
	public virtual bool ExtLoad( )
	{
		return true ;
	}

	// 追加の解放処理（マップ固有オブジェクト）
	public virtual void ExtRelease( )
	{
	}

	public virtual void SoundENVPause( bool pause )
	{
	}

	public virtual void SoundBGMPlay()
	{}

	public virtual void SoundBGMPause( bool pause )
	{}

	public virtual void SoundBGMStop()
	{}

	// ロケーターにアタッチする
	public virtual bool InitExtLocator( )
	{
		return true ;
	}

	public bool GetEnvSoundFlag()
	{
		return m_EnvSoundFlag ;
	}

	public bool GetBGMSoundFlag()
	{
		return m_BGMSoundFlag ;
	}

	public void ReleaseFishingLoc()
	{
		for( int i = 0 ; i < 3 ; i++ )
		{
			m_FishingPoint[i] = null ;
		}
	}

	public int GetInstanceID()
	{
		return m_InstanceID ;
	}

	public Transform GetFishingPoint( MapBase.FISHING_POINT kind )
	{
		// Rejects NONE (-1) and NUM, so only the three real points index the array.
		if( (int)kind < 0 || (int)kind >= (int)MapBase.FISHING_POINT.NUM || (int)kind >= m_FishingPoint.Length ) { return null ; }
		// Unity's Object bool conversion also treats a destroyed transform as missing.
		if( !m_FishingPoint[(int)kind] ){ return null ; }

		return m_FishingPoint[(int)kind] ;
	}

	public bool MapLoad( MAP_KIND mapNumber , bool bgmFlag , bool envFlag ,bool seaFlag, bool skyFlag , bool uiSeaFlag )
	{
		sParamManager pManager = null ;

		m_EnvSoundFlag = envFlag ;
		m_BGMSoundFlag = bgmFlag ;

		pManager = Main.GetParamManager();
		if( pManager == null )
		{
			return false ;
		}

		//----- ステータスのポインタ取得
		m_Param=pManager.GetMapParam( mapNumber );
		if( m_Param == null )
		{
			return false ;
		}

		// Counts how many maps use this param's cached prefab; MapRelease decrements it.
		m_Param.PrefabRefCount++;

		if( m_Param.PrefabObject == null )
		{
			// The path uses the kind value plus one, so a kind with value 2 loads map_03.
			m_Param.PrefabObject = Resources.Load( "Model/Map/map_0" + ( (int)(mapNumber)+1 ) ) as GameObject;
		}


		if( m_Param.PrefabObject != null )
		{
			m_MapObj = Object.Instantiate( m_Param.PrefabObject ) as GameObject;
			if( m_MapObj == null )
			{
				return false ;
			}
		}
		else
		{
			// A missing prefab is only logged and loading continues with no map object;
			// InitFishingLoc then finds no points.
			if( Property.debugLog )
			{
				Debug.LogError( "Map Error!! " + mapNumber + " " + this );
			}
		}

		// 海のゲームオブジェクト生成
		if( seaFlag )
		{
			if( m_Param.PrefabBottomObj != null )
			{
				m_BottomObject = Object.Instantiate( m_Param.PrefabBottomObj ) as GameObject;
				if( m_BottomObject == null )
				{
					return false ;
				}
			}

			if( m_Param.PrefabSeaObj != null )
			{
				m_SeaObject = Object.Instantiate( m_Param.PrefabSeaObj ) as GameObject;
				if( m_SeaObject == null )
				{
					return false ;
				}
			}
			
			if( m_SeaObject != null )
			{
				m_Water = m_SeaObject.GetComponent<Water>() ;
				if( Property.debugLog )
				{
					// Sky land has no water but still has fish, so the missing component is
					// expected there.
					if( m_Water == null && mapNumber != MAP_KIND.SKY_LAND )	// 空中には海はないけど魚が泳いでるので
					{
						Debug.LogError( "m_Water Error!!" );
					}
				}
			}
		}

		// アイテムに使う海生成
		if( uiSeaFlag && m_Param.PrefabUISeaObj != null )
		{
			m_UISeaObject = Object.Instantiate( m_Param.PrefabUISeaObj ) as GameObject;
			if( m_UISeaObject == null )
			{
				return false ;
			}
		}

		// 空のゲームオブジェクト生成
		if( skyFlag )
		{
			if( m_Param.PrefabSkyObj != null )
			{
				m_SkyObject = Object.Instantiate( m_Param.PrefabSkyObj ) as GameObject;
				if( m_SkyObject == null )
				{
					return false ;
				}

				//テクスチャ取得
				m_SkyTexture = Resources.Load( "Model/Texture/Sky/sky_" + string.Format( "{0:D2}" , ((int)mapNumber+1) ) ) as Texture2D;
				if( m_SkyTexture == null )
				{
					return false ;
				}
			}
		
			if( m_SkyObject != null )
			{
				m_SkyTextureObject =  m_SkyObject.transform.FindChild("chr_null/sky_obj");
				if( m_SkyTextureObject != null )
				{
					m_SkyTextureObject.renderer.material.mainTexture = m_SkyTexture ;
				}
			}
		}


		// 追加ロード(マップ固有オブジェクト)
		if( !ExtLoad( ) )
		{
			Debug.LogError( "ExtLoad Error!!" );
			return false ;
		}

			
		// 釣りエリア生成(円のやつ)
		InitFishingArea();
			
			
		// 釣りポイント取得ロード
		if( !InitFishingLoc( ) )
		{
				Debug.LogError( "InitFishingLoc Error!!" );
				return false ;
		}

		// 追加ロード(ロケーターにアタッチ)
		InitExtLocator( );

		return true ;
	}

	public void MapRelease()
	{
		// Only the reference is dropped; the component goes away when the sea object is destroyed
		// below.
		m_Water = null ;

		ReleaseFishingArea();

		ReleaseFishingLoc() ;

		// 追加解放
		ExtRelease() ;


		if( m_SkyTextureObject != null )
		{
			m_SkyTextureObject.renderer.material.mainTexture = null;
			m_SkyTextureObject = null ;
		}

		if ( m_SkyTexture != null )
		{
			// Unloads the texture that MapLoad loaded for the sky.
			Resources.UnloadAsset( m_SkyTexture );
			m_SkyTexture = null ;
		}		

		// 空オブジェクト解放
		if( m_SkyObject != null )
		{
			GameObject.Destroy( m_SkyObject ); 
			m_SkyObject = null ;
		}

		// 海のオブジェクト解放
		if( m_SeaObject != null )
		{
			GameObject.Destroy( m_SeaObject ); 
			m_SeaObject = null ;
		}

		//海のオブジェクト解放
		if( m_BottomObject != null )
		{
			GameObject.Destroy( m_BottomObject ); 
			m_BottomObject = null ;
		}

		if( m_UISeaObject != null )
		{
			GameObject.Destroy( m_UISeaObject ); 
			m_UISeaObject = null ;
		}

		// マップオブジェクト消す
		if( m_MapObj != null )
		{
			GameObject.Destroy( m_MapObj ); 
			m_MapObj = null ;

			// At zero users the cached prefab reference is cleared, so the next MapLoad loads it
			// again from Resources.
			if( m_Param.PrefabRefCount > 0 )
			{
				m_Param.PrefabRefCount--;
			}
			
			if( m_Param.PrefabRefCount == 0 )
			{
				if( m_Param.PrefabObject != null )
				{
					m_Param.PrefabObject = null ;
				}
			}
		}
	}

	// 攻撃判定のエリアを作る
	public void InitFishingArea()
	{
		GameObject tmpMeshObject ;
		Transform tmpTransform ;

		for( int i = 0 ; i < 9 ; i++ )
		{
			// Requires m_Param from MapLoad; a slot with no prefab is skipped and only logged.
			if( m_Param.PrefabFishAreaObj[i] != null )
			{
				if( m_FishihgArea[i] == null )
				{
					m_FishihgArea[i] = Object.Instantiate( m_Param.PrefabFishAreaObj[i] ) as GameObject ;
				}

				if( m_FishihgArea[i] != null )
				{
					tmpTransform = m_FishihgArea[i].transform.FindChild("mesh");
					tmpMeshObject = null;
					if( tmpTransform != null )
					{
						tmpMeshObject = tmpTransform.gameObject;
					}

					if( Property.debugLog )
					{
						if( tmpMeshObject == null  )
						{
							Debug.LogError( "Fish Area Non mesh Error!!!" );
						}
						if( tmpMeshObject != null && tmpMeshObject.collider == null  )
						{
							Debug.LogError( "Fish Area Non Collider Error!!!" );
						}
					}

					if( tmpMeshObject != null )
					{
						// The FishArea component goes on the "mesh" child, which moves to the
						// FishArea layer and stays hidden unless fishAreaFlag is set in a
						// non-release build.
						m_FishihgMesh[i] = tmpMeshObject.AddComponent<FishArea>();
						tmpMeshObject.layer = LayerMask.NameToLayer( "FishArea" );
						tmpMeshObject.renderer.enabled = false;

						if( !Property.release && Property.fishAreaFlag ) { tmpMeshObject.renderer.enabled = true; }

						if( m_FishihgMesh[i] != null )
						{
							m_FishihgMesh[i].Init( m_FishihgArea[i].transform );
						}
					}
				}
			}
			else
			{
				if( Property.debugLog )
				{
					Debug.LogError( "m_Param.PrefabFishAreaObj[ " + i + " ] Error!!!" );
				}
			}

		}
	}

	// 攻撃判定を解放
	public void ReleaseFishingArea()
	{
		for( int i = 0 ; i < 9 ; i++ )
		{
			if( m_FishihgMesh[i] != null )
			{
				// Each FishArea is released before its parent area is destroyed, and the mesh slot
				// is cleared whether or not an area existed.
				m_FishihgMesh[i].Release() ;
			}

			if( m_FishihgArea[i] != null )
			{
				GameObject.Destroy( m_FishihgArea[i] );
				m_FishihgArea[i] = null ;
			}

			m_FishihgMesh[i] = null ;
		}
	}

	public bool InitFishingLoc()
	{
		Transform tmpTransform ;

		// 一応プレファブのnullいる
		if( m_MapObj != null )
		{

			for( int i = 0 ; i < 3 ; i++ )
			{
	
				// Looks up chr_null/fishing_01 to fishing_03; a missing point keeps its old slot
				// value, only a warning is logged, and the method still returns true.
				tmpTransform = m_MapObj.transform.FindChild( "chr_null/fishing_" + string.Format( "{0:D2}" , (i+1) ) );

				if( tmpTransform != null )
				{
					m_FishingPoint[i] = tmpTransform ;
				}
				if( Property.debugLog && tmpTransform == null ) 
				{
					Debug.LogWarning("MapBase FishingPoint Error " + i );
				}
			}
		}

		return true ;
	}

	public GameObject GetMapObj()
	{
		return m_MapObj ;
	}

	public GameObject GetUISeaObj()
	{
		return m_UISeaObject ;
	}

	public float GetSeaHeight()
	{
		Transform tmpTransform ;

		if( m_SeaObject != null )
		{
			// Uses the world y of the chr_null/sea child, falls back to the sea root, and returns
			// 0 when there is no sea.
			tmpTransform = m_SeaObject.transform.FindChild( "chr_null/sea" );
			if( tmpTransform != null )
			{
				return tmpTransform.position.y ;
			}
			return m_SeaObject.transform.position.y;
		}
		return 0.0f ;
	}

	public void UpdateFishArea( MapBase.FISHING_POINT point )
	{
		int tmpIndex = 0 ;
		FishArea.LEVEL tmpLevel = FishArea.LEVEL.SMALL ;

		FishArea.LEVEL[] TempLevel = { FishArea.LEVEL.SMALL ,FishArea.LEVEL.MEDIUM , FishArea.LEVEL.BIG };

		for( int i = 0 ; i < 3 ; i++ )
		{
			// The integer Range excludes 3, so each pass swaps slot i with a slot from i to 2,
			// giving a random order of SMALL, MEDIUM and BIG.
			tmpIndex = UnityEngine.Random.Range( i , 3 );
			tmpLevel = TempLevel[i] ;
			TempLevel[i]=TempLevel[tmpIndex];
			TempLevel[tmpIndex] = tmpLevel ;

		}

		for( int i = 0 ; i < 9 ; i++ )
		{
			// ９個あるところのレベルを初期化して
			if( m_FishihgMesh[i] != null )
			{
				// Every area is reset to MEDIUM first, so only the chosen point's three areas
				// vary.
				m_FishihgMesh[i].SetLevel( FishArea.LEVEL.MEDIUM );
			}
		}

		for( int i = 0 ; i < 3 ; i++ )
		{
			// その１エリアにレベル振りなおし
			int index =  (int)point*3+i ;
			if( index < 0 ){ index = 0 ;}
			// Out-of-range indices are clamped to 0 or 8; NONE maps all three to area 0, which
			// keeps the last level set.
			if( index >= 9){ index = (3-1)+(3*2) ; }

			if( m_FishihgMesh[index] != null )
			{
				m_FishihgMesh[index].SetLevel( TempLevel[i] );
			}
		}
	}
}
