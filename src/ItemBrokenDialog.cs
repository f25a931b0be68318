/*
 * Shows the equipment that broke as one panel per broken rod, reel or lure, spaced evenly across
 * the dialog's width, each holding that item's model. Awake records the dialog's bounding
 * rectangle and InitChild finds the template panel. Build clones the template once for each id
 * that is not -1, then creates each model and parents it to the matching locator in the next
 * clone, in rod, reel, lure order. ClosePanel releases the models and destroys the clones, so a
 * later Build starts from the template alone.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief アイテム破壊モーダル
 */
public class ItemBrokenDialog : CommonDialog
{
	private GameObject itemPanel;
	
	private List<ItemBrokenPanel> itemPanels;
	
	/// <summary>
	/// Bounding rectangle of the dialog's border sprite, taken in Awake and divided evenly among
	/// the panels in Build.
	/// </summary>
	private Rect thisBox;
	private RodBase rod;
	private ReelBase reel;
	private LureBase lure;
	/**
	 * Awake:追加の中心となる初期化
	 */
	public override void Awake()
	{
		base.Awake();
		
		exSpriteBorder w = gameObject.GetComponent<exSpriteBorder>();
		if(w != null)
		{
			thisBox = w.boundingRect;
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
		// GUIのアイテムパネルの取得
		if(tm.name == "ItemBrokenPanel")
		{
			itemPanel = tm.gameObject;
		}
	}
	
	/// <summary>
	/// パネルを構築
	/// </summary>
	public void Build( int rodId, int reelId, int lureId)
	{
		itemPanel.GetComponent<ItemBrokenPanel>().GetLocator("RodLocator");
		sParamManager param_man = Main.GetParamManager();
		
		// クローンパネルの個数
		int n = 0;
		// An id of -1 means that item is not shown. For example, rod 3, reel -1 and lure 7 give
		// two panels.
		if(rodId != -1) n ++;
		if(reelId != -1) n ++;
		if(lureId != -1) n ++;

		// アイテムパネルをN個作る
		itemPanels = new List<ItemBrokenPanel>();
		float thisBoxWidth = 0;
		// アイテムパネル一個の幅
		thisBoxWidth = thisBox.width / n;
		// 初期位置
		float x = -thisBox.width / 2 + thisBoxWidth / 2;
		
		for(int i = 0; i < n; i ++)
		{
			// 新しいアイテムパネル
			GameObject cloneObj = Instantiate(itemPanel) as GameObject;
			// 違うゲームオブジェクトに見せるため、名前を変える
			cloneObj.name = "CloneItemPanel";
			// ダイアログ本体の子オブジェクトに格納
			cloneObj.transform.parent = this.transform;
			// ローカルポジションを合わせる
			Util.clearTransform(cloneObj);
			// The template's y is added after clearTransform, so clones sit at the template's
			// height.
			float y = itemPanel.transform.localPosition.y;
			cloneObj.transform.localPosition = new Vector3(x, cloneObj.transform.localPosition.y + y, -1 );
			
			ItemBrokenPanel panel = cloneObj.GetComponent<ItemBrokenPanel>();
			if(panel != null)
			{
				// Awake is called here directly so the clone's locator table is filled before the
				// GetLocator lookups below.
				panel.Awake();
				itemPanels.Add(panel);
			}
			x += thisBoxWidth;
		}
		// n is reused as the index of the next clone, so each present item takes the next panel in
		// rod, reel, lure order.
		n = 0;
		// ローカルパラメタ
		Vector3 p = new Vector3(0.0f, 0.0f, 0.0f);
		Vector3 s = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 r = new Vector3(0.0f, 0.0f, 0.0f);
		
		// 選択されたアイテムを表示
		// 竿
		if(rodId != -1)
		{
			rod = Common.CreateRod((RodBase.KIND)rodId);
			if(rod != null)
			{
				rod.ReqShop();
				GameObject obj = rod.gameObject;
				Vector3 tp = new Vector3(0.0f, 0.0f, 0.0f);
				Util.setLayer(obj, LayerMask.NameToLayer("UI"));
				SetObject(obj, itemPanels[n].GetLocator("RodLocator") );
				
				// The placement inside the panel comes from the item's Book position, scale and
				// rotation, applied after SetObject has cleared the transform.
				RodParam rp = param_man.GetRodParam(rodId);
				p = rp.BookPosition;
				s = rp.BookScale;
				r = rp.BookRotation;
				obj.transform.localPosition = p;
				obj.transform.localScale = s;
				obj.transform.localRotation = Quaternion.Euler(r);
			}
			n ++;
		}
		
		// リール
		if(reelId != -1)
		{
			reel = Common.CreateReel((ReelBase.KIND)reelId);
			if(reel != null)
			{
				GameObject obj = reel.gameObject;
				Vector3 tp = new Vector3(0.0f, 0.0f, 0.0f);
				Util.setLayer(obj, LayerMask.NameToLayer("UI"));
				SetObject(obj, itemPanels[n].GetLocator("ReelLocator") );

				ReelParam rp = param_man.GetReelParam(reelId);
				p = rp.BookPosition;
				s = rp.BookScale;
				r = rp.BookRotation;
				obj.transform.localPosition = p;
				obj.transform.localScale = s;
				obj.transform.localRotation = Quaternion.Euler(r);
			}
			n ++;
		}
		// ルアー
		if(lureId != -1)
		{
			lure = Common.CreateLure((LureBase.KIND)lureId);
			if(lure != null)
			{
				GameObject obj = lure.gameObject;
				Vector3 tp = new Vector3(0.0f, 0.0f, 0.0f);
				Util.setLayer(obj, LayerMask.NameToLayer("UI") );
				SetObject(obj, itemPanels[n].GetLocator("LureLocator") );
				
				LureParam lp = param_man.GetLureParam(lureId);
				p = lp.BookPosition;
				s = lp.BookScale;
				r = lp.BookRotation;
				obj.transform.localPosition = p;
				obj.transform.localScale = s;
				obj.transform.localRotation = Quaternion.Euler(r);
			}
			n ++;
		}
		
	}
	/// <summary>
	/// 引数のゲームオブジェクトを、子オブジェクトとして含めて
	/// ローカルポジションをクリアー
	/// </summary>
	public void SetObject(GameObject obj, GameObject locator)
	{
		// Without a locator the object keeps its current parent, but its local transform is still
		// cleared.
		if(locator != null)
		{
			obj.transform.parent = locator.transform;
		}
		Util.clearTransform(obj);
	}
	/// <summary>
	/// パネルを閉じる
	/// </summary>
	public override void ClosePanel(bool animation = true)
	{
		base.ClosePanel(true);
		
		if(rod != null)
		{
			Common.ReleaseRod(ref rod);
			rod = null;
		}
		
		if(reel != null)
		{
			Common.ReleaseReel(ref reel);
			reel = null;
		}
		
		if(lure != null)
		{
			Common.ReleaseLure(ref lure);
			lure = null;
		}
		
		Transform tm;
		// All clones share one name, so they are found and destroyed one at a time. Detaching each
		// clone first stops FindChild from returning it again, because Destroy only takes effect
		// at the end of the frame.
		while((tm = transform.FindChild("CloneItemPanel")) != null)
		{
			tm.parent = null;
			Destroy(tm.gameObject);
		}
	}
	/// <summary>
	/// When Escape is pressed, the dialog closes and returnVal is set to 1 instead of running the
	/// base update.
	/// </summary>
	public void Update()
	{
		// 閉じる
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClosePanel();
			returnVal = 1;
		}
		else
		base.Update();
	}
	
}
