using UnityEngine;

/// <summary>
/// CoverFlow内のオブジェクトの基底クラス
/// アイテム一覧、ショップの選択一覧で継承して使用する
/// </summary>
public class CoverFlowBase : MonoBehaviour {
	
	/// <summary>
	/// -1 means Init has not been called yet.
	/// </summary>
	public int m_CoverFlowIndex = -1;
	
	// Use this for initialization
	public virtual void Start() {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	/// <summary>
	/// Index of this entry in the selection list, used by subclasses for item and shop lists.
	/// </summary>
	public void Init( int index ) {
		m_CoverFlowIndex = index;
	}
	
	public int GetIndex() {
		return m_CoverFlowIndex;
	}
}
