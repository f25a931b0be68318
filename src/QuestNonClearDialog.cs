using UnityEngine;

/**
 * @brief クエスト未クリアモーダル
 */
public class QuestNonClearDialog : CommonDialog 
{
	private GameObject m_Message;

	/**
	 * Awake:追加の中心となる初期化
	 */
	public override void Awake()
	{
		base.Awake();
	}
	/**
	 * lookup tableを使って各UI名称から、UI要素を取得
	 * @alias lookup table 
	 * @param tm UnityEngine TransformのChild要素から順次検索
	 */
	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);
	}
	
	/// <summary>
	/// ダイアログ生成
	/// </summary>
	public void Build()
	{
		Transform t = null;
		exSpriteFont p = null;

		// 次にクリアできるクエストの案内テキスト
		t = transform.FindChild("Text");
		if(t != null)
		{
			m_Message = t.gameObject;
		}
		
		if(m_Message != null)
		{
			p = m_Message.GetComponent<exSpriteFont>();
		}
		
		if(p!=null)
		{
			// The text is set on every build from the string table; nothing in the dialog depends
			// on quest data.
			p.text = GameString.GetString("NEW_QUEST_TEXT");
		}
	}
	/// <summary>
	/// ダイアログ終了
	/// </summary>
	public override void ClosePanel(bool animation = true)
	{
		// The animation argument is ignored; the close always animates.
		base.ClosePanel(true);
	}

}
