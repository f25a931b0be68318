/*
 * Keeps up to three fish in a fixed slot array and gives out each fish's GameObject instance ID as
 * its handle. Create fills the first empty slot, loading the fish prefab on demand and counting
 * references on the shared FishParam. ReleaseHandle, Release and AllRelease destroy fish and drop
 * those references through ReleasePrefab. Other methods scan the slots to pause or count fish, or
 * to find one by handle, by distance or by bite. SetActive(true) enters READY, and the next
 * unpaused frame moves it to EXEC.
 */
using UnityEngine;

/// <summary>
/// 魚管理クラス.
/// </summary>
public class sFishManager : MonoBehaviour {

	public enum STATE {
		WAIT = 0,
		READY,
		EXEC,
		NUM,
	}

	private STATE m_State;

	private bool m_Pause;

	private int m_FishMax = 3;

	/// <summary>
	/// This array has one slot more than m_FishMax. Create, Release, SetActive, SetPause and
	/// GetBlank use only the first m_FishMax, while the search and count methods walk the whole
	/// array.
	/// </summary>
	private GameObject[] m_FishObjects = new GameObject[ 3 + 1 ];

	private void Awake() {
		if( Property.debugLog && m_FishMax >= m_FishObjects.Length ) {
			Debug.LogError( "sFishManager m_FishMax" );
		}
	}

	/// <summary>
	///  魚管理の表示ON OFF操作.
	/// </summary>
	public void SetActive( bool active ) {
		if( active == false ) {
			m_State = STATE.WAIT;
		} else {
			m_State = STATE.READY;
		}
		gameObject.SetActive( active );
		for( int i = 0; i < m_FishMax; i++ ) {
			// Comparing a GameObject to false uses Unity's bool conversion, so destroyed objects
			// are skipped as empty slots.
			if( m_FishObjects[ i ] == false ) continue;
			m_FishObjects[ i ].SetActive( active );
		}
	}

	/// <summary>
	///  魚管理の表示状態取得.
	/// </summary>
	public bool GetActive() {
		return gameObject.activeSelf;
	}

	/// <summary>
	///  魚管理のポーズ操作 魚自体の動作操作.
	/// </summary>
	public void SetPause( bool pause ) {
		sFishBase sFish = null;
		m_Pause = pause;
		for( int i = 0; i < m_FishMax; i++ ) {
			if( m_FishObjects[ i ] == false ) continue;
			sFish = m_FishObjects[ i ].GetComponent< sFishBase >();
			if( sFish ) {
				sFish.SetPause( m_Pause );
			}
		}
	}

	/// <summary>
	///  魚管理のポーズ状態取得.
	/// </summary>
	public bool GetPause() {
		return m_Pause;
	}

	private void Update() {
		if( m_Pause ) {
			return;
		}
		switch( m_State ) {
			case STATE.READY:
				// READY lasts exactly one unpaused frame; EXEC has no per-frame work.
				m_State = STATE.EXEC;
				break;
			case STATE.EXEC:
				break;
		}
	}

	/// <summary>
	///  魚の数を取得.
	/// </summary>
	public int GetFishNum() {
		int num = 0;
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null )continue;
			num++;
		}
		return num;
	}

	/// <summary>
	///  魚生成.
	/// </summary>
	public int Create( FISH_INDEX kind, float size, float sizeScale, FISH_SIZE_RARITY rarity, Vector3 pos ) {
		sFishBase	fish   = null;
		GameObject	target = null;
		int i;

		// 空きチェック.
		i = GetBlank();
		// With all three slots full nothing is created and 0 is returned, the same value every
		// failure path below returns.
		if( i == -1 ) return 0;

		// パラメーター取得.
		sParamManager paramMgr = Main.GetParamManager();
		FishParam param = null;
		if( paramMgr != null ) {
			param = paramMgr.GetFishParam( kind );
			if( param != null ) {
				if( param.PrefabName == string.Empty ) {
					// An empty prefab name is replaced with fish_000_small on the shared
					// parameters, so later calls keep the replacement.
					param.PrefabName = "fish_000_small";
				}
				// This counts one more user of the cached prefab; ReleasePrefab takes it back off.
				param.PrefabRefCount++;
				if( param.PrefabObject == null ) {
					param.PrefabObject = ( GameObject )Resources.Load( "Model/Fish/" + param.PrefabName ) as GameObject;
					if( param.PrefabObject == null ) {
						Debug.LogError( "Model/Fish/" + param.PrefabName );
						// A missing model is logged and replaced by fish_000_small.
						param.PrefabObject = ( GameObject )Resources.Load( "Model/Fish/" + "fish_000_small" ) as GameObject;
					}
				}
				target = ( GameObject )Instantiate( param.PrefabObject );
			}
		}
		if( target == null ) {
			return 0;
		}

		// 魚制御.
		fish = target.GetComponent< sFishBase >();
		// アタッチ.
		if( fish == null ) {
			fish = target.AddComponent< sFishBase >();
		}
		if( fish == null ) {
			ReleasePrefab( target );
			Destroy( target );
			return 0;
		}
		if( fish.Init( i, kind, size, sizeScale, rarity, pos ) == false ) {
			ReleasePrefab( target );
			Destroy( target );
			return 0;
		}
		
		// ハンドルとして番号を返却.
		m_FishObjects[ i ] = target;
		// The slot index goes to fish.Init, but callers get the GameObject's instance ID, which
		// ReleaseHandle and GetObj match against.
		return target.GetInstanceID();
	}

	/// <summary>
	///  魚破棄 ing:操作ハンドル.
	/// </summary>
	public bool ReleaseHandle( int handle ) {
		sFishBase sFish = null;
		// A handle of 0 is refused; any other handle returns true whether or not a fish matched.
		if( handle == 0 ) return false;
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			if( m_FishObjects[ i ].GetInstanceID() == handle ) {
				sFish = m_FishObjects[ i ].GetComponent< sFishBase >();
				if( sFish != null ) {
					sFish.Release();
				}
				ReleasePrefab( m_FishObjects[ i ] );
				Destroy( m_FishObjects[ i ] );
				m_FishObjects[ i ] = null;
				break;
			}
		}
		return true;
	}

	/// <summary>
	///  魚破棄 ing:配列番号.
	/// </summary>
	public bool Release( int index ) {
		GameObject obj;

		// おかしな数値の場合動作させない.
		if( index < 0 || index >= m_FishMax ) {
			return false;
		}
		obj = m_FishObjects[ index ];
		if( obj == null ) {
			return false;
		}

		// Unlike ReleaseHandle, this path does not call sFishBase.Release before destroying the
		// object.
		ReleasePrefab( obj );

		Destroy( obj );
		obj = null;
		m_FishObjects[ index ] = null;
		return true;

	}

	/// <summary>
	///  リファレンスカウントを考慮してプレハブを破棄.
	/// </summary>
	public bool ReleasePrefab( GameObject obj ) {
		sFishBase fish = null;
		FishParam param = null;
		if( obj == null ) {
			return false;
		}
		fish = obj.GetComponent< sFishBase >();
		if( fish == null ) {
			return false;
		}
		param = fish.GetFishParam();
		if( param == null ) {
			return false;
		}
		if( param.PrefabRefCount > 0 ) {
			param.PrefabRefCount--;
		}
		// The count never goes below zero, and at zero the cached prefab is dropped so the next
		// Create loads it again. For example, two fish of one kind give 2, and releasing both
		// gives 0 and clears PrefabObject.
		if( param.PrefabRefCount == 0 ) {
			param.PrefabObject = null;
		}
		return true;
	}

	/// <summary>
	///  生成分を全て破棄.
	/// </summary>
	public void AllRelease() {
		for( int i = 0; i < m_FishMax; i++ ) {
			Release( i );
		}
		
	}
	private int GetBlank() {
		// Returns the lowest empty slot index, or -1 when all m_FishMax slots are taken.
		for( int i = 0; i < m_FishMax; i++ ) {
			if( m_FishObjects[ i ] == false ) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	///  魚用 近くに魚がいるかチェック.
	/// </summary>
	private bool CheckNearFish( Vector3 pos, float distance ) {
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			if( Vector3.Distance( m_FishObjects[ i ].transform.position, pos ) <= distance ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	///  魚用 近くに魚がいるかチェック(objは比較用から除外する).
	/// </summary>
	public bool CheckNearFish( GameObject obj, Vector3 pos, float distance ) {
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			// Skipping obj lets a fish test its own position without matching itself.
			if( m_FishObjects[ i ].gameObject == obj ) continue; // 自身は無視.
			if( Vector3.Distance( m_FishObjects[ i ].transform.position, pos ) <= distance ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	///  ハンドルからスクリプト取得.
	/// </summary>
	public sFishBase GetObj( int handle ) {
		sFishBase  sFish = null;
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			sFish = (sFishBase)m_FishObjects[ i ].GetComponent< sFishBase >();
			// If nothing matches, the last component scanned is returned.
			if( sFish != null && m_FishObjects[ i ].GetInstanceID() == handle ) {
				break;
			}
		}
		return sFish;
	}

	/// <summary>
	///  指定座標から一番近い魚.
	/// </summary>
	public sFishBase GetNear( Vector3 pos ) {
		// Only fish within 1000 units count. Because of the <=, a later fish at an equal distance
		// replaces an earlier one, and null comes back when none is in range.
		float longDist = 1000;
		float dist = 0;
		sFishBase  sTargetFish = null;
		sFishBase  sFish = null;
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			sFish = m_FishObjects[ i ].GetComponent< sFishBase >();
			dist = Vector3.Distance( sFish.transform.position, pos );
			if( dist <= longDist ) {
				longDist = dist;
				sTargetFish = sFish;
			}
		}
		return sTargetFish;
	}

	/// <summary>
	///  ヒット中の魚を取得.
	/// </summary>
	public sFishBase GetHit() {

		sFishBase  sFish = null;

		// 全体を見る.
		for( int i = 0; i < m_FishObjects.Length; i++ ) {
			if( m_FishObjects[ i ] == null ) continue;
			sFish = m_FishObjects[ i ].GetComponent< sFishBase >();
			if( sFish == null ) continue;

			// The first biting fish in slot order is returned.
			if( sFish.IsBite() ) {
				return sFish;
			}
		}
		return null;
	}

}
