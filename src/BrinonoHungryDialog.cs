/*
 * Shows the modal raised when hunger runs out, offering to buy a drink if the player holds none or
 * to use one otherwise. Build sets the two button captions from Data.GetDrinkCount. The GetButton
 * tap handler added in Awake reads the count again at tap time and raises either
 * Main.SetDrinkGetFlag or Main.SetDrinkUseFlag.
 */
using UnityEngine;

/**
 * @brief 空腹進行確認モーダル
 */
public class BrinonoHungryDialog : CommonDialog 
{
	private GameObject m_Message;

	/**
	 * Awake:追加の中心となる初期化
	 */
	public override void Awake()
	{
		base.Awake();
		
		Transform t = transform.FindChild("GetButton");
		if(t != null)
		{
			GUICollider p = t.gameObject.GetComponent<GUICollider>();
			
			if(p!=null)
			{			
				// The handler only sets a flag on Main and does not act on the drink itself. The
				// flag follows the count at the moment of the tap: 0 drinks sets the get flag, 2
				// drinks sets the use flag.
				p.onTouchEnded += (Touch e, Vector2 v,bool flag ) =>
				{
					if( Data.GetDrinkCount() <= 0 )		// 飲み物を購入しに行く
					{
						Main.SetDrinkGetFlag( true );
					}
					else								// 飲み物を使用する
					{
						Main.SetDrinkUseFlag( true );
					}
					
					
				};
			}
		}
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

	/**
	 * 空腹時描画
	 */
	public void Build()
	{
		// 飲み物を持っていない場合には飲み物を購入ボタンを表示
		bool flag = false;
		GameObject wm;

		Transform t = null;
		exSpriteFont p = null;

		// A count of zero or below picks the buy captions, and any positive count picks the use
		// captions, matching the branch in the Awake tap handler.
		if( Data.GetDrinkCount() <= 0 )
		{
			flag = true;
		}
		else
		{
			flag = false;
		}

		// GetButton テキスト設定
		t = transform.FindChild("GetButton/Text1");
		if(t != null)
		{
			wm = t.gameObject;
			if(wm != null)
			{
				p = wm.GetComponent<exSpriteFont>();
			
				if(flag )				// 飲み物を購入ボタン
				{
					if(p!=null)
					{
						p.text = GameString.GetString("DRINK_UIEQUIP_GET");
					}
				}
				else					// 飲み物を使用ボタン
				{
					if(p!=null)
					{
						p.text = GameString.GetString("DRINK_USEDRINK");
					}
				}
			}
		}

		// NoButton テキスト設定
		t = transform.FindChild("NoButton/Text2");
		if(t != null)
		{
			wm = t.gameObject;
			if(wm != null)
			{
				p = wm.GetComponent<exSpriteFont>();
			
				if(flag )				// 飲み物を購入ボタン
				{
					if(p!=null)
					{
						p.text = GameString.GetString("DRINK_NO_GET");
					}
				}
				else					// 飲み物を使用ボタン
				{
					if(p!=null)
					{
						p.text = GameString.GetString("DRINK_NO_USE");
					}
				}
			}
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
