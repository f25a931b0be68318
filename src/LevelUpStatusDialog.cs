/*
 * Fills the level-up dialog by finding four text children by name and writing the title, the old
 * and new levels, the old and new hunger maximums, and a full-recovery note.
 */
using UnityEngine;

/**
 * @brief レベルアップ確認モーダル
 */
public class LevelUpStatusDialog : CommonDialog 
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
	
	public void Build(int prevLv, int nowLv)
	{
		Transform t = null;
		exSpriteFont p = null;

		// レベルアップのテキスト
		t = transform.FindChild("LevelUpText");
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
			p.text = GameString.GetString("LEVEL_UP_TITLE");
		}

		// レベル数値アップのテキスト
		t = transform.FindChild("NextLv");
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
			// Levels are stored from 0, so one is added for display: prevLv 2 and nowLv 3 show
			// "Lv3 > Lv4".
			p.text = "Lv" + (prevLv + 1).ToString() + " > Lv" + (nowLv + 1).ToString();
		}

		// ヒットポイント MAX値アップのテキスト
		t = transform.FindChild("NextHitPoint");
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
			// Both values come from Data.GetHungryMax, called with the zero-based levels as passed
			// in.
			p.text = Data.GetHungryMax(prevLv) + " > " + Data.GetHungryMax(nowLv);
		}

		// ヒットポイント全回復値アップのテキスト
		t = transform.FindChild("HitPointFull");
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
			p.text = GameString.GetString("LEVEL_UP_HITPOINT_FULL");
		}

	}

	/**
	 * モーダルを閉じる
	 */
	public override void ClosePanel(bool animation = true)
	{
		// Always asks the base class for an animated close, whatever value the caller passes.
		base.ClosePanel(true);
	}

}
