/*
 * Holds up to four live maps in slots and hands out integer handles. Create checks the kind, takes
 * the first empty slot, builds the class for that kind, gives it the next positive counter value
 * as its instance ID, and stores it only if Init succeeds. It returns that ID, or 0 on any
 * failure. Handles are resolved by scanning the slots for a matching GetInstanceID, and Release
 * calls the map's Release and empties its slot.
 */
using UnityEngine ;

public class MapManager : MonoBehaviour
{
	// ポーズフラグ
	private bool m_Pause ;

	private int m_MagicNumber ;

	// マップ分
	private MapBase[]	Object	= new MapBase[ 4 ] ;

	private void Start()
	{
	}
	
	private void Update()
	{
		if( m_Pause ) { return ;}
	}
	
	// アクティブの設定
	public bool SetActive( bool act )
	{
		gameObject.SetActive ( act ) ;
		return true ;
	}

	// マップのポーズ
	public void SetPause( bool pause , int handle )
	{
		m_Pause = pause ;

		for( int i = 0 ; i < Object.Length ; i++ )
		{
			// A handle of 0 matches nothing, so the flag is stored but no map is paused.
			if( Object[i] != null && handle != 0 )
			{
				if( handle != Object[i].GetInstanceID() ) { continue ; }

				Object[i].SetPause( pause );
			}
		}
	}

	// マップのポーズ
	public void SetPause( bool pause )
	{
		m_Pause = pause ;

		for( int i = 0 ; i < Object.Length ; i++ )
		{
			if( Object[i] != null )
			{
				Object[i].SetPause( pause );
			}
		}
	}

	// 生成に空いてるインデックス取る
	public int GetWorkIndex()
	{
		for( int i = 0 ; i < Object.Length ; i++ )
		{
			if( Object[i] == null )
			{
				return i ;
			}
		}

		return -1 ;
	}

	// ハンドルからマップ取得
	public MapBase GetMapObject( int handle )
	{
		int dummy = 0 ;
		return GetMapObject( handle , ref dummy );
	}
	public MapBase GetMapObject( int handle , ref int index )
	{
		MapBase ret = null;

		index = -1 ;

		if( handle == 0 ) { return null ; }

		for( int i = 0 ; i < Object.Length ; i++ )
		{
			if( Object[i] == null ) { continue ; }
			if( Object[i].GetInstanceID() == handle )
			{
				ret = Object[i] ;
				index = i ;
				break ;
			}
		}

		return ret;
	}

	// 生成
	public int Create( MAP_KIND mapNumber , bool bgmFlag = true, bool envFlag = true, bool skyFlag=true, bool seaFlag=true , bool uiSeaFlag = false  )
	{
		int		workIndex ;
		MapBase pBase = null;

		// 範囲内の値か
		if( (int)mapNumber >= 5 ) { return 0 ; }

		// 空いてるインデックスを探す
		workIndex=GetWorkIndex();
		if( workIndex < 0 ) { return 0 ; }

		// マップの種類に応じたマップを生成
		if((int)mapNumber==(int)MAP_KIND.BRINONO_LAND		) { pBase = new Map01() ; }
		if((int)mapNumber==(int)MAP_KIND.SNOW_LAND		) { pBase = new Map02() ; }
		if((int)mapNumber==(int)MAP_KIND.JUNGLE			) { pBase = new Map03() ; }
		if((int)mapNumber==(int)MAP_KIND.RESORT			) { pBase = new Map04() ; }
		if((int)mapNumber==(int)MAP_KIND.SKY_LAND		) { pBase = new Map05() ; }

		if( pBase == null ) { return 0 ; }

		m_MagicNumber ++ ;
		// After overflow past int.MaxValue the counter restarts at 1, so 0 stays reserved for
		// failure.
		if( m_MagicNumber <= 0 ){ m_MagicNumber = 1 ; }

		// On failure the slot stays empty and this counter value is not reused.
		if( !pBase.Init( m_MagicNumber , bgmFlag , envFlag , skyFlag , seaFlag , uiSeaFlag ) )
		{
			return 0 ;
		}

		Object[workIndex] = pBase ;

		return pBase.GetInstanceID() ;
	}

	// 解放
	public bool Release( int handle )
	{
		int index = 0;
		MapBase pBase = null ;
		pBase=GetMapObject( handle , ref index );
		if( pBase == null )	{ return false ; }

		pBase.Release() ;
		// Clearing the slot makes it available to GetWorkIndex again.
		Object[index] = null ;

		return true ;
	}
}
