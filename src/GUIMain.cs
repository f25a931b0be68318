/*
 * Static front end for a Unity game's GUI that passes screen changes, dialogs, purchase requests,
 * tutorial flags and fishing meter values on to GUIForeman, GUIFace, Data, Native and Main.
 * Switching screens takes two steps: ReqScreen stores the target in nextGUIScreen and starts
 * loading it, and later Update swaps screens once GUIForeman reports the target ready. On a
 * forward move the screen being left is pushed onto a back history; GoScreen, GoMapScreen and
 * BackScreen set backMode to stop that push. Each dialog helper fetches a named dialog object,
 * fills its component through Build and asks GUIForeman to show it with the caller's callback.
 * Awake looks up the two cameras so that SelectMainCamera and SelectGUICamera can switch between
 * them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIMain : MonoBehaviour
{
	public enum TUFingerDirection
	{
		Right,
		Left,
		Up,
		Down,
		/// <summary>
		/// Num is a count, not a direction, and it sizes arrays indexed by this enum.
		/// </summary>
		Num
	};

	/// <summary>
	/// Holds one slot per direction (four), indexed by the integer value of TUFingerDirection.
	/// </summary>
	public GameObject[] tUFingerIcon = new GameObject[(int)TUFingerDirection.Num];

	public enum UIFaceState
	{
		HIDE,
		UI,
		FISHMETER,
	}

	public enum QuestMode
	{
		Normal,
		Order,
		Cansel,
		Failure,
		Success,
		Num
	};

	// ダイアログのボタン（左がはい）
	public enum SELECT_ACTION
	{
		LEFT_SELECT,
	}
	
	static UIFaceState uIFaceState_;

	public static readonly int				itemNum = 5;	// アイテムの数
	public static int						itemIndex = -1;	// 現在選択しているアイテム
	/// <summary>
	/// Update overwrites this from Data.GetPoint every frame, so a value written anywhere else
	/// lasts until the next frame at most.
	/// </summary>
	public static int						haveMoney = 0;

	/// <summary>
	/// Stays null until Start runs on the component.
	/// </summary>
	public	static	GUIMain					self = null;
	// 現在のGUIスクリーン
	public static string					gUIScreen = string.Empty;
	/// <summary>
	/// Update copies the static screen names into this field and nextGUIScreen_ each frame so they
	/// show in the Inspector, and nothing reads them back.
	/// </summary>
	[SerializeField]string					gUIScreen_;
	// 前のGUIスクリーン
	private static Stack<string>			beforeGUIScreen = new Stack<string>();
	// 次のGUIスクリーン
	private static string					nextGUIScreen = string.Empty;
	[SerializeField]string					nextGUIScreen_;

	// 戻り操作中かどうか
	private static bool						backMode;

	// GUI用カメラ
	public static Camera					gUICamera;
	// メインカメラ
	public static Camera					mainCamera;

	/// <summary>
	/// UpdateDrinkIcon recomputes this after every completed screen switch.
	/// </summary>
	public static bool						showDrinkIcon = true;

	public static string					equipItem = null;		// 装備アイテム(次シーンに渡す)
	public static string					shopItem = null;		// ショップアイテム(次シーンに渡す)

	// ゲーム開始
	bool									gameStart = true;
	
	/// <summary>
	/// プルダウンが展開しているかどうか
	/// </summary>
	public static bool IsPullDown()
	{
		// Returns true as soon as any registered pull-down is open, and false when none is open or
		// none is registered.
		foreach( PullDown pd in GUIForeman.pullDowns.Values ) {
			if( pd.pullDownFlag ) return true;
		}
		return false;
	}
	
	/// <summary>
	/// GUIのGameFaceがタップされているかどうか
	/// </summary>
	public static bool IsTouchBeganGameFace()
	{
		if( GUIForeman.gUIColliders.ContainsKey( "GameFace" ) ){
			// Walks the linked list of touch handlers registered under "GameFace" and returns true
			// if any reports a touch began; with no "GameFace" entry the result is false.
			for(LinkedListNode<ITouchEvent> node = GUIForeman.gUIColliders[ "GameFace" ].First; node != null; node = node.Next){
				if( node.Value.isTouchBegan ) return true;
			}
		}
		return false;
	}

	// 広告を消す(今は課金ギフトを適用する)
	public static void BuyAd()
	{
		Native.RequestPurchase( 0 );
		if( Property.debugLog ) Debug.Log( "Go BuyAd!!" );
	}
	
	// 課金アイテムを1個
	public static void buyDrink1()
	{
		// プレゼント処理
		Native.RequestPurchase( 1 );
		if( Property.debugLog ) Debug.Log( "Go buyDrink1!!" );
		// Outside release builds the drinks are also added to the local count as soon as the
		// purchase is requested.
		if( !Property.release ) Data.AddDrinkCount( 1 );
	}
	
	// 課金アイテムを3個
	public static void buyDrink3()
	{
		// プレゼント処理
		Native.RequestPurchase( 2 );
		if( Property.debugLog ) Debug.Log( "Go buyDrink3!!" );
		if( !Property.release ) Data.AddDrinkCount( 3 );
	}
	
	// 課金アイテムを9個
	public static void buyDrink9()
	{
		// プレゼント処理
		Native.RequestPurchase( 3 );
		if( Property.debugLog ) Debug.Log( "Go buyDrink9!!" );
		if( !Property.release ) Data.AddDrinkCount( 9 );
	}
	
	// クマのいる土地へ行く
	public static void GoBrinonoLand()
	{
	}
	
	// ドリンク購入ボタン
	public static void DrinkButton()
	{
		// A count of zero or less raises the flag to get drinks, and a positive count raises the
		// flag to use one.
		if( Data.GetDrinkCount() <= 0 ){
			Main.SetDrinkGetFlag( true );
			
		}else{
			Main.SetDrinkUseFlag( true );
		}
	}
	
	// デイリープレゼントボタン
	public static void DailyGift()
	{
		Debug.Log( "Daily Gift Button!!" );
	}
	
	// 各チュートリアルの完了フラグを変更
	public static void SetTutorialFlag( int index, int flag )
	{
		Data.SetTutorialFlag( index, flag );
		// The stored flag is written first so that GUIForeman's refresh sees the new value.
		GUIForeman.UpdateTutorialFlag();
	}
	
	// 各チュートリアルの完了フラグを取得
	public static bool GetTutorialFlag( int index )
	{
		return Data.GetTutorialFlag( index );
	}
	
	/// <summary>
	/// These properties keep no storage of their own: each read and write goes straight through to
	/// GUIFace.
	/// </summary>
	public static UIFaceState uIFaceState {
		get { return GUIFace.uIFaceState;}
		set {GUIFace.uIFaceState = value;}
	}
	public static float fishResistanceMeterMax {
		get { return GUIFace.fishResistanceMeterMax;}
		set {GUIFace.fishResistanceMeterMax = value;}
	}
	public static float fishResistanceMeterLocation {
		get { return GUIFace.fishResistanceMeterLocation;}
		set {GUIFace.fishResistanceMeterLocation = value;}
	}

	public static void GoStageSelect( string mapName )
	{
		// The map name is set before the screen request, so it is already in place when the stage
		// select screen is loaded and shown.
		GUIMapSelect.selectMap = mapName;
		ReqScreen( "UIStageSelect" );
	}
	
	/// <summary>
	/// 地図選択画面へ
	/// </summary>
	public static void GoMapSelect()
	{
		ReqScreen( "UIMapSelect" );
	}
	
	/// <summary>
	/// スカイランドへ
	/// </summary>
	public static void GoSkyLand()
	{
		GUIMapSelect.selectMap = "SkyLand";
		ReqScreen( "UIStageSelect" );
	}
	
	/// <summary>
	/// Read-only here, while dialogValue below can also be set.
	/// </summary>
	public static bool finishDialog {
		get { return GUIForeman.finishDialog;}
	}

	public static int dialogValue {
		get { return GUIForeman.dialogValue; }
		set { GUIForeman.dialogValue = value; }
	}

	// ダイアログを生成
	public static void ShowCommonDialog( System.Action< int > action, string dialogName )
	{
		string name = dialogName;
		// ShowTutorialDialog differs from this method only in passing false as the second
		// argument.
		GUIForeman.ShowCommonDialog(action, true, name);
	}

	// ダイアログを生成(チュートリアル用)
	public static void ShowTutorialDialog(System.Action< int > action, string dialogName)
	{
		string name	= dialogName;
		GUIForeman.ShowCommonDialog(action, false, name );
	}
	
	// ダイアログを生成(同じ魚)
	public static void ShowFishSameDialog( System.Action< int > action )
	{
		string name = "FishSameDialog";
		// Each dialog helper follows this order: fetch the object, get its component, fill it
		// through Build, then show it. If the component is missing, nothing is shown and action is
		// never called.
		GameObject obj = GUIForeman.GetDialog( name );
		FishSameDialog fsd = obj.GetComponent< FishSameDialog >();
		if( fsd != null )
		{
			// 魚の名前,数を表示および求評価の表示
			fsd.Build();

			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );
		}
	}

	// ダイアログを生成(逃げられたとき)
	public static void ShowFishEscapeDialog(System.Action< int > action)
	{
		string name = "FishEscapeDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		FishEscapeDialog fed = obj.GetComponent< FishEscapeDialog >();
		if( fed != null )
		{
			// 魚の名前表示
			fed.Build();
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}

	// ダイアログを生成(クエスト未クリア)
	public static void ShowQuestNonClearDialog(System.Action< int > action)
	{
		string name = "QuestNonClearDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		QuestNonClearDialog qd = obj.GetComponent< QuestNonClearDialog >();
		if( qd != null )
		{
			// 現在受注中のクエスト名詳細
			qd.Build();
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}
	
	// ダイアログを生成(レベルアップステータス)
	public static void ShowLevelUpStatusDialog(System.Action< int > action, int prevLv, int nowLv )
	{
		string name = "LevelUpStatusDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		LevelUpStatusDialog qd = obj.GetComponent< LevelUpStatusDialog >();
		if( qd != null )
		{
			// レベルアップ前後のステータス
			qd.Build(prevLv,nowLv);
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}
	
	// ダイアログを生成(クマ満腹度OFF)
	public static void ShowBrinonoHungryDialog(System.Action< int > action )
	{
		string name = "BrinonoHungryDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		BrinonoHungryDialog qd = obj.GetComponent< BrinonoHungryDialog >();
		if( qd != null )
		{
			// クマ満腹度ギフト
			qd.Build();
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}
	
	// ダイアログを生成(釣り場解放)
	public static void ShowFishingPointOpenDialog(System.Action< int > action, int iland, int point )
	{
		string name = "FishingPointOpenDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		FishingPointOpenDialog qd = obj.GetComponent< FishingPointOpenDialog >();
		if( qd != null ) {
			// 解放された釣り場
			qd.Build( iland, point );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}
	
	// ダイアログを生成(報酬) Quest
	public static void ShowRemunerationDialog(System.Action< int > action, int quest_kind)
	{
		sParamManager param		= Main.GetParamManager();
		QuestParam param_quest	= param.GetQuestParam( ( QUEST_KIND )quest_kind );
		RemunerationParam param_rem	= param_quest.Remuneration;
		// 報酬がギフト以外
		if( param_rem.Kind == QUEST_REMUNERATION.POINT || param_rem.Kind == QUEST_REMUNERATION.EXP )	{
			string noPic_name = "QuestRemunerationNoPicDialog";
			GameObject noPic_obj = GUIForeman.GetDialog( noPic_name );
			QuestRemunerationDialog noPic_qd = noPic_obj.GetComponent< QuestRemunerationDialog >();
			if( noPic_qd != null ) {
				// ダイアログを生成させる
				GUIForeman.ShowCommonDialog(action, true, noPic_name );	
				// クエスト報酬
				noPic_qd.Build(quest_kind);
			}
		}else {
			string name = "QuestRemunerationDialog";
			GameObject obj = GUIForeman.GetDialog( name );
			QuestRemunerationDialog qd = obj.GetComponent< QuestRemunerationDialog >();
			if( qd != null ) {
				// ダイアログを生成させる
				GUIForeman.ShowCommonDialog(action, true, name );	
				// クエスト報酬
				qd.Build(quest_kind);
			}
		}
	}

	// ダイアログを生成(ログイン継続)
	public static void ShowLogInContinuityDialog(System.Action< int > action, int num)
	{
		string name = "LogInContinuityDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		LoginContinuityDialog qd = obj.GetComponent< LoginContinuityDialog >();
		if( qd != null )
		{
			// ログイン継続報酬
			qd.Build(num);
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );
		}
	}

	// ダイアログを生成(装備アイテム1つ)
	public static void ShowEquipItemDialog(System.Action< int > action, string itemName)
	{
		string name = "EquipItemDialog";
		GameObject obj = GUIForeman.GetDialog( name );
		EquipItemDialog eid = obj.GetComponent< EquipItemDialog >();
		if( eid != null )
		{
			// ギフトアイテム説明
			eid.Build( itemName );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}

	// ダイアログを生成(装備アイテム1つのYN)
	public static void ShowEquipItemDialogYN(System.Action< int > action, string itemName)
	{
		string name = "EquipItemDialogYN";
		GameObject obj = GUIForeman.GetDialog( name );
		EquipItemDialog eid = obj.GetComponent< EquipItemDialog >();
		if( eid != null ) {
			// ギフトアイテム説明
			eid.Build( itemName );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}

	// ダイアログを生成(装備アイテム1つの購入)
	public static void ShowShopItemBuyDialogYN(System.Action< int > action, string itemName, string selectItem, int itemNum, int itemPrice)
	{
		string name = "ShopItemBuyDialogYN";
		GameObject obj = GUIForeman.GetDialog( name );
		ShopItemBuyDialog eid = obj.GetComponent< ShopItemBuyDialog >();
		if( eid != null ) {
			// ギフトアイテム説明
			eid.Build( itemName, selectItem, itemNum, itemPrice );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}

	// ダイアログを生成(ショップアイテムの使用)
	public static void ShowShopItemUseDialogYN(System.Action< int > action, int itemPrice)
	{
		string name = "ShopItemUseDialogYN";
		GameObject obj = GUIForeman.GetDialog( name );
		ShopItemUseDialogYN eid = obj.GetComponent< ShopItemUseDialogYN >();
		if( eid != null ) {
			// 説明
			eid.Build( itemPrice );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, name );	
		}
	}

	// ダイアログを生成(クエストの予約)
	public static void ShowQuestOrderDialogYN(System.Action< int > action, int qnum, QuestMode tnum)
	{
		string ss = string.Empty;
		// Mapping: Normal gives QuestDialog, Order gives QuestOrderDialogYN, Cansel and Failure
		// both give QuestProgressDialogYN, and anything else (Success) gives QuestOrderDialog. All
		// of them use the QuestOrderDialog component, with tnum passed on to Build.
		if(tnum == QuestMode.Normal)
		{
			ss = "QuestDialog";
		}else if (tnum == QuestMode.Order)
		{
			ss = "QuestOrderDialogYN";
		}else if(tnum == QuestMode.Cansel)
		{
			ss = "QuestProgressDialogYN";
		}else if(tnum == QuestMode.Failure)
		{
			ss = "QuestProgressDialogYN";
		}else
		{
			ss = "QuestOrderDialog";
		}
		
		GameObject obj = GUIForeman.GetDialog( ss );
		if( obj != null )
		{

			QuestOrderDialog oq = obj.GetComponent< QuestOrderDialog >();
			if( oq != null )
			{
				// クエストの予約の説明
				SoundManager.PlaySE( "SE_019", -1 );
				oq.Build( qnum, tnum );
				
				// ダイアログを生成させる
				GUIForeman.ShowCommonDialog(action, true, ss );	
			}
		}
	}

	//ダイアログを生成(Facebookの投稿)
	public static void ShowFacebookPostDialog(System.Action< int > action, System.Action yesButton)
	{
		GameObject obj = GUIForeman.GetDialog(	"FacebookPostDialog" );
		// A missing dialog object is logged instead of shown.
		if ( obj != null)
		{
			FacebookPostDialog fp = obj.GetComponent< FacebookPostDialog >();
			if ( fp != null )
			{
				fp.Build( yesButton );
				GUIForeman.ShowCommonDialog(action, true, "FacebookPostDialog" );	
			}
		}
		else
			Debug.Log( " FacebookPostDialog is null. " );
	}

	// ダイアログを生成(釣り成功後)
	public static void ShowFishingSuccessDialog(System.Action< int > action, Action facebook, Action rankingServer,
		string fname, float size, int sizeRank, int rarity, int exp, int ptp, bool first, bool biggest )
	{
		GameObject obj = GUIForeman.GetDialog( "FishingSuccessDialog" );
		FishingSuccessDialog fs = obj.GetComponent< FishingSuccessDialog >();

		if( fs != null )
		{
			fs.Build(facebook, rankingServer, fname, size, sizeRank, rarity, exp, ptp, first, biggest );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, "FishingSuccessDialog", null, null, 0.2f, 0f, -80f, -1f, -1f );	
		}
	}
	
	// ダイアログを生成(釣り失敗後)
	public static void ShowFishingFailureDialog(System.Action< int > action, FISH_RARITY rarity, FishingFailureDialog.KIND kind )
	{
		GameObject obj = GUIForeman.GetDialog( "FishingFailureDialog" );
		FishingFailureDialog ff = obj.GetComponent< FishingFailureDialog >();
		
		if( ff != null )
		{
			ff.Build( rarity , kind );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, "FishingFailureDialog" );	
		}
	}
	
	// ダイアログを生成(アイテム破損後)
	public static void ShowItemBrokenDialog(System.Action< int > action, RodBase.KIND rodItem, ReelBase.KIND reelItem, LureBase.KIND lureItem )
	{
		GameObject obj = GUIForeman.GetDialog( "ItemBrokenDialog" );
		ItemBrokenDialog ib = obj.GetComponent< ItemBrokenDialog >();
		
		if( ib != null )
		{
			// The three kind enums are passed to Build as plain integers.
			ib.Build( (int)rodItem, ( int )reelItem, ( int )lureItem );
			
			// ダイアログを生成させる
			GUIForeman.ShowCommonDialog(action, true, "ItemBrokenDialog" );	
		}
	}
	
	// ダイアログを生成(スカイランドを開放したとき)
	public static void ShowSkyLandDialog( System.Action< int > action )
	{
		// Shows the shared yes/no dialog as it is, with no Build step.
		GUIForeman.ShowCommonDialog( action, true, "CommonDialogYN" );
	}
	
	void Awake()
	{
		GameObject obj;

		// GUIの関係しないAreaを無効化
		obj = GameObject.Find( "GUI/Screen" );
		if( obj != null ) Destroy( obj );


		// GUI用カメラの無効化&探索
		obj = GameObject.Find( "GUI Camera" );
		if( obj != null )
		{
			// GameObject.Find only returns active objects, so the component is taken from the
			// reference already found. Once deactivated, the camera can no longer be found by
			// name, and SelectGUICamera reactivates it through the stored reference.
			obj.SetActive( false );
			gUICamera = obj.GetComponent< Camera >();
		}
		
		// メインカメラの探索
		obj = GameObject.Find( "Main Camera" );
		if( obj != null ) mainCamera = obj.GetComponent< Camera >();
	}

	public static void SelectMainCamera()
	{
		// Exactly one of the two cameras ends up active, and a camera that was never found is
		// skipped.
		if( mainCamera != null ) mainCamera.gameObject.SetActive( true );
		if( gUICamera != null )	gUICamera.gameObject.SetActive( false );
	}

	public static void SelectGUICamera()
	{
		if( mainCamera != null ) mainCamera.gameObject.SetActive( false );
		if( gUICamera != null )	gUICamera.gameObject.SetActive( true );
	}

	// Use this for initialization
	void Start()
	{
		self = this;
	}
	
	/// <summary>
	/// Only records and starts loading the target; the actual switch happens in Update once the
	/// screen is ready.
	/// </summary>
	public static void ReqScreen( string screen )
	{
		// 同じ画面なら戻る（GoScreenなどの立てたbackModeも下ろす）
		if( screen == gUIScreen ) { backMode = false; return; }
		// 切り替え画面
		string[] splitscreen = screen.Split('/');
		// Split always returns at least one element, so this holds. Example: "UIStageSelect/2"
		// loads "UIStageSelect". An empty request leaves nextGUIScreen empty, which Update
		// ignores.
		if( splitscreen.Length > 0 )
		{
			nextGUIScreen = splitscreen[ 0 ];
			GUIForeman.LoadGUI( nextGUIScreen );

			// BGMの切り替え
			if( nextGUIScreen == "GameFace" || nextGUIScreen == "DemoFace" || nextGUIScreen == "TopFace" ) {
				if( SoundManager.StopBGM( "BGM_008" ) ) Main.ReqUnLockState();
			}else if( gUIScreen == "GameFace" || gUIScreen == "DemoFace" || gUIScreen == "TopFace" ){
				if( SoundManager.PlayBGM( "BGM_008" ) ){}
			}

			if( nextGUIScreen == "GameFace" )
			{
				Main.ReqUnLockState();
				// GameFaceへ行くときは戻るスタックをクリア
				beforeGUIScreen = new Stack< string >();
				if( Main.IsTop() ) Main.ReqChange( Main.CHANGE_KIND.MAP_SELECT );
			}
			
			// gUIScreen still holds the current screen at this point, so equipment is updated when
			// a move away from UIEquipSelect is requested, not when it completes.
			if(gUIScreen == "UIEquipSelect")
			{
				Main.self.UpdateEquip();
			}
		}

	}
	
	public static void GoScreen( string screen )
	{
		// Setting backMode keeps the current screen off the history, which makes this a jump
		// rather than a forward step.
		backMode = true;
		ReqScreen( screen );
	}
	
	public static void GoMapScreen()
	{
		backMode = true;
		// If the top history entry is UIMapSelect, it is popped and used. Otherwise it is pushed
		// back unchanged. Example: a history with UIShop on top keeps UIShop and goes to
		// UIMapSelect without recording the screen being left.
		if( beforeGUIScreen.Count > 0 )
		{
			// 戻りを確認
			string back = beforeGUIScreen.Pop();
			if( back == "UIMapSelect" )
			{
				// 戻りが、地図選択画面なら戻る
				ReqScreen( back );
			}else{
				// それ以外は、このまま地図選択画面へ
				beforeGUIScreen.Push( back );
				ReqScreen( "UIMapSelect" );
			}
		}else{
			ReqScreen( "UIMapSelect" );
		}
	}
	
	public static void BackScreen()
	{
		backMode = true;
		// With an empty history (at start, or after GameFace is entered by going back) it leaves
		// as Exit does.
		if( beforeGUIScreen.Count > 0 ) ReqScreen( beforeGUIScreen.Pop() );
		else ExitScreen();
	}
	
	public static void ExitScreen()
	{
		// With no stage loaded, exiting goes to the map select screen; otherwise it returns to the
		// game screen.
		if( Main.IsStageBlank() ) ReqScreen( "UIMapSelect" );
		else ReqScreen( "GameFace" );
	}

	#region チュートリアル仮用
	public static void AllMatarialCheck()
	{
	}
	#endregion

	// ドリンクアイコンの表示/非表示を切り替える
	void UpdateDrinkIcon()
	{
		// These ten screens hide the drink icon, and every other screen shows it.
		if( gUIScreen == "UIQuestSelect" ||
			gUIScreen == "UIFishBook"	  ||
			gUIScreen == "UIFishGuide"	||
			gUIScreen == "UIFishSelect"   || 
			gUIScreen == "UIFriend"       || 
			gUIScreen == "UIHelp"         || 
			gUIScreen == "UIShipBook"     || 
			gUIScreen == "UIMenu"         || 
			gUIScreen == "UIConfig"       ||
			gUIScreen == "UIRanking" ){
			
			showDrinkIcon = false;
		}else{
			showDrinkIcon = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		gUIScreen_ = gUIScreen;
		nextGUIScreen_ = nextGUIScreen;
		// ゲーム開始
		if( gUIScreen == "GameFace" ) {
			// gameStart is set again on each switch, so AllMatarialCheck runs once on the first
			// frame GameFace is current after each switch, and once at startup.
			if( gameStart ) AllMatarialCheck();
			gameStart = false;
		}
		haveMoney = Data.GetPoint();

		// 切り替え画面の読み込みが終わっていたら。
		if( nextGUIScreen != null && nextGUIScreen != string.Empty && GUIForeman.ReadyGUI( nextGUIScreen ) )
		{
			// カレント画面が存在している場合
			if( gUIScreen != null && gUIScreen != string.Empty )
			{
				GUIForeman.HideGUI( gUIScreen );
				// The screen being left is pushed onto the back history only on a forward move.
				// GoScreen, GoMapScreen and BackScreen set backMode so that going back does not
				// push the screen again and loop. The flag is cleared here, at the moment a screen
				// is actually switched, or by a request for the screen already shown.
				if( !backMode ) beforeGUIScreen.Push( gUIScreen );
				backMode = false;
			}

			// The current screen name changes only after the old screen is hidden and possibly
			// pushed, and before UpdateDrinkIcon, which reads gUIScreen.
			gUIScreen = nextGUIScreen;
			
			gameStart = true;
			GUIForeman.ShowGUI( nextGUIScreen );
			UpdateDrinkIcon();
			GUIForeman.UpdateTutorialScreen( nextGUIScreen );
			
			// Clearing the pending name stops the same switch from running again on the next
			// frame.
			nextGUIScreen = string.Empty;
		}
	}
}
