using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Jobs 10 (shop with points), 12 (equip and costume), 16 (fish book, guide, book bonuses, ending;
// the ship book), 18 (tutorials), 19 (settings), 25 (pause and menus), 26 (tester panel), and the
// rules of the GUI base classes they rest on (CommonDialog, GUIScreen, GUIMultiItemPanel,
// GUIOnOffSelect, GUIRankStar, GUIListView, GUIImageSelectPanel, CoverFlowManager).
public class GuiTests : GameTest
{
	const string EquipList = "GUI/UIEquipSelect/EquipSelectPanel/";

	[Fact]
	public void ShopGetTakesThePriceFromPointsAndAddsTheItem()
	{
		StartAt(UI_WAIT);
		RodParam rod = Params.GetRodParam(1);
		Data.SetPoint(rod.Price * 2 - 1);
		Data.AddEquipRodCount(RodBase.KIND.ROD_1, 1);
		GUIMain.shopItem = "Rod";
		Go("UIShopItem");
		// Panel "panel001" shows rod 1: the count owned and 5 - its power in stars.
		string panel = "GUI/UIShopItem/ShopSelectPanel/panel001/";
		Assert.Equal("X01", Text(panel + "UISHOP_ITEMNUM"));
		Assert.Equal(5 - (int)rod.AttackSpec, ActiveChildren(panel + "Health_Star"));

		Tap(panel + "GetButton");
		Tap("ShopItemUseDialogYN/No");
		Assert.Equal(rod.Price * 2 - 1, Data.GetPoint());
		Assert.Equal(1, Data.GetEquipRodCount(RodBase.KIND.ROD_1));

		Tap(panel + "GetButton");
		Tap("ShopItemUseDialogYN/Yes");
		Assert.Equal(rod.Price - 1, Data.GetPoint());
		Assert.Equal(2, Data.GetEquipRodCount(RodBase.KIND.ROD_1));
		// The list is shown anew with the count.
		Assert.Equal("X02", Text(panel + "UISHOP_ITEMNUM"));
	}

	[Fact]
	public void ShopGetRightAfterAPurchaseRefusesWhatThePointsLeftCannotPay()
	{
		StartAt(UI_WAIT);
		LureParam lv2 = Params.GetLureParam(1), lv3 = Params.GetLureParam(2);
		Data.SetPoint(lv2.Price + lv3.Price - 1);
		GUIMain.shopItem = "Lure";
		Go("UIShopItem");
		string list = "GUI/UIShopItem/ShopSelectPanel/";
		Tap(list + "panel001/GetButton");
		Tap("ShopItemUseDialogYN/Yes");
		// The list shown anew after the purchase offers the dearer lure only as out of reach.
		Assert.False(Shown(list + "panel002/GetButton"));
		Assert.True(Shown(list + "panel002/GetImpossibleButton"));
		// A tap where its Get button would be asks nothing: the points stay.
		Tap(list + "panel002/GetButton");
		Assert.Null(GameObject.Find("ShopItemUseDialogYN"));
		Assert.Equal(lv3.Price - 1, Data.GetPoint());
	}

	[Fact]
	public void EquipListGetBuysWithPointsAndAsksToEquip()
	{
		StartAt(UI_WAIT);
		LureParam lure = Params.GetLureParam(3);
		Data.SetPoint(lure.Price - 1);
		GUIMain.equipItem = "Lure";
		Go("UIEquipSelect");
		string get = EquipList + "panel003/GetButton";

		// Short of the price: the points button is replaced by the "can't" one; cancel changes nothing.
		Tap(get);
		Assert.False(Shown("ShopItemBuyDialogYN/GetPointButton"));
		Assert.True(Shown("ShopItemBuyDialogYN/GetImpossibleButton"));
		Tap("ShopItemBuyDialogYN/ShopCanselButton");
		Assert.True(GUIMain.finishDialog);
		Assert.Equal(lure.Price - 1, Data.GetPoint());

		Data.SetPoint(lure.Price * 2);
		Tap(get);
		Tap("ShopItemBuyDialogYN/GetPointButton");
		Tap("ShopItemBuyDialogYN/YesButton");
		Assert.Equal(lure.Price, Data.GetPoint());
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.LURE_3));
		// Asked whether to equip it: the back key answers no once the dialog has closed.
		Assert.NotNull(GameObject.Find("EquipItemDialogYN"));
		Escape();
		Engine.Run(0.5f);
		Assert.True(GUIMain.finishDialog);
		Assert.Equal(LureBase.KIND.DEFAULT, Data.GetEquipLure());

		Tap(get);
		Tap("ShopItemBuyDialogYN/GetPointButton");
		Tap("ShopItemBuyDialogYN/YesButton");
		Tap("EquipItemDialogYN/Yes");
		Assert.Equal(0, Data.GetPoint());
		Assert.Equal(2, Data.GetEquipLureCount(LureBase.KIND.LURE_3));
		Assert.Equal(LureBase.KIND.LURE_3, Data.GetEquipLure());
	}

	[Fact]
	public void EquipMenuPausesTheGameAndEquipsTheChosenLure()
	{
		StartAt(TOUCH_CAST_POINT);
		Dialog<CommonDialog>("TU040LURE_MENU");
		Data.AddEquipLureCount(LureBase.KIND.LURE_2, 1);
		Go("GameFace");

		Tap(Face + "FaceUIEquip");
		Tap(Face + "FaceUIEquip/FaceUIEquipLure");
		Assert.Equal("UIEquipSelect", GUIMain.gUIScreen);
		// The first visit explains the lure menu, once.
		Assert.True(Data.GetTutorialNoFlag(8));
		Tap("TU040LURE_MENU");
		Assert.True(GUIMain.finishDialog);
		// The game waits under the menu: a due login bonus does not start.
		Data.SetLoginBonusFlag(true);
		Engine.Run(0.3f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());

		Assert.True(Shown(EquipList + "panel000/BusyButton"));
		Assert.Null(GameObject.Find(EquipList + "panel003/EquipButton"));
		Tap(EquipList + "panel002/EquipButton");
		Assert.Equal(LureBase.KIND.LURE_2, Data.GetEquipLure());
		Assert.True(Data.GetEvenOnceChangeEquip());
		// A note says what is equipped; a tap closes it.
		Assert.Equal(string.Format(GameString.GetString("UIEQUIPITEM_TEXT"), Params.GetLureParam(2).GetName()), Text("EquipItemDialog/UIEQUIPITEM_TEXT"));
		Tap("EquipItemDialog");

		Tap("GUI/UIEquipSelect/Exit");
		Assert.Equal("GameFace", GUIMain.gUIScreen);
		Assert.Equal(LOGIN_BONUS_01, Main.GetState());
	}

	[Fact]
	public void CostumeChosenFromTheListIsEquipped()
	{
		StartAt(UI_WAIT);
		Data.SetEquipClothEnable(Player.KIND.DEFAULT + 1, 1);
		Go("UIBrinonoSelect");
		// A costume not won yet cannot be chosen.
		Tap("GUI/UIBrinonoSelect/BrinonoSelectPanel/panel002");
		Assert.Equal("UIBrinonoSelect", GUIMain.gUIScreen);
		Tap("GUI/UIBrinonoSelect/BrinonoSelectPanel/panel001");
		Assert.Equal("UIBrinonoChange", GUIMain.gUIScreen);
		Assert.True(Data.GetEquipClothNew(Player.KIND.DEFAULT + 1));
		Assert.True(Shown("GUI/UIBrinonoChange/EquipButton"));
		Assert.False(Shown("GUI/UIBrinonoChange/EquippedButton"));
		Tap("GUI/UIBrinonoChange/EquipButton");
		Assert.Equal(Player.KIND.DEFAULT + 1, Data.GetEquipCloth());
		Assert.Equal("UIBrinonoSelect", GUIMain.gUIScreen);
	}

	[Fact]
	public void ShipBookShowsTheBoatsAndTheirPiecesAndClearsTheNewMark()
	{
		StartAt(UI_WAIT);
		// The sailboat just built and aboard; one piece of the motorboat held.
		Data.SetEquipShipEnable(BoatBase.KIND.BOAT_1, 1);
		Data.SetEquipShip(BoatBase.KIND.BOAT_1);
		Data.SetEquipShipPiece(BoatBase.KIND.BOAT_2, BoatBase.PIECE.P_2, 1);
		Assert.True(Data.CheckShipNew());
		Go("UIShipBook");
		const string list = "GUI/UIShipBook/ShipSelectPanel/";
		Assert.Equal("Sailboat", Text(list + "panel001/SHIPNAME_TEXT"));
		Assert.True(Shown(list + "panel001/ABOARD"));
		Assert.False(Shown(list + "panel000/ABOARD"));
		Assert.True(Shown(list + "panel002/ShipParts/Piece1"));
		Assert.False(Shown(list + "panel002/ShipParts/Piece0"));
		// Not built: dimmed, as a costume not won.
		Assert.Equal(0.4f, GameObject.Find(list + "panel002/SHIPNAME_TEXT").GetComponent<exSpriteFont>().color.a);
		Assert.False(Data.CheckShipNew());
	}

	[Fact]
	public void FishBookLeadsToTheGuideWhichMarksFishSeen()
	{
		StartAt(UI_WAIT);
		List<FISH_INDEX> home = MapFish(Home);
		Data.AddFishCount(home[0], 1);
		Data.AddFishCount(home[3], 1);
		Go("UIFishBook");
		Assert.NotNull(GameObject.Find("GUI/UIFishBook/FishBookBrinonoLand/New"));
		Assert.Null(GameObject.Find("GUI/UIFishBook/FishBookJungle/New"));

		Tap("GUI/UIFishBook/FishBookBrinonoLand");
		Assert.Equal("UIFishSelect", GUIMain.gUIScreen);
		Assert.Equal(home.Count, GameObject.Find("GUI/UIFishSelect/FishSelectPanel").transform.childCount);
		// A fish not caught yet has no guide.
		Tap("GUI/UIFishSelect/FishSelectPanel/panel" + ((int)home[1]).ToString("D3"));
		Assert.Equal("UIFishSelect", GUIMain.gUIScreen);
		Tap("GUI/UIFishSelect/FishSelectPanel/panel" + ((int)home[0]).ToString("D3"));
		Assert.Equal("UIFishGuide", GUIMain.gUIScreen);
		Assert.True(Data.GetFishNew(home[0]));
		// Next skips the fish not caught yet.
		Tap("GUI/UIFishGuide/UIFishGuideNextButton");
		Assert.False(Data.GetFishNew(home[1]));
		Assert.True(Data.GetFishNew(home[3]));

		Escape();
		Engine.Run(0.5f);
		Assert.Equal("UIFishSelect", GUIMain.gUIScreen);
		Escape();
		Engine.Run(0.5f);
		Assert.Equal("UIFishBook", GUIMain.gUIScreen);
		Assert.Null(GameObject.Find("GUI/UIFishBook/FishBookBrinonoLand/New"));
	}

	// The fish of the book of a map (the first map whose points list them; other kinds not).
	static List<FISH_INDEX> MapFish(MAP_KIND map)
	{
		List<FISH_INDEX> list = new List<FISH_INDEX>();
		sParamManager pm = Params;
		for (int i = 0; i < pm.GetFishNum(); i++)
		{
			FishParam f = pm.GetFishParam((FISH_INDEX)i);
			for (int m = 0; f.Kind == FISH_KIND.FISH && m < (int)MAP_KIND.NUM; m++)
			{
				MapSelectParam p = f.MapSelect[m];
				if (!p.Point1 && !p.Point2 && !p.Point3) continue;
				if (m == (int)map) list.Add((FISH_INDEX)i);
				break;
			}
		}
		return list;
	}

	// A hook (which arms the book check) finds no fish: it fails with no fish to show, and the
	// player is back at the cast point.
	static void HookThenCastPoint()
	{
		Main.ReqState(HOOK_00);
		RunTo(FISH_FAILED_01, 1f);
		RunTo(TOUCH_CAST_POINT, 2f);
		Engine.Run(0.5f);
	}

	[Fact]
	public void BookBonusesComeAtFiveAndFifteenFishOfAMapOnce()
	{
		StartFishing();
		List<FISH_INDEX> home = MapFish(Home);
		sParamManager pm = Params;
		for (int i = 0; i < pm.GetFishNum(); i++)
		{
			if (pm.GetFishParam((FISH_INDEX)i).Kind == FISH_KIND.ANOTHER) Data.AddFishCount((FISH_INDEX)i, 1);
		}
		for (int i = 0; i < 4; i++) Data.AddFishCount(home[i], 1);
		HookThenCastPoint();
		Assert.False(Data.GetFishbookComplete(Home, Data.FISH_BOOK_COMPLETE.FIVE));
		Assert.Equal(0, Data.GetPoint());

		Data.AddFishCount(home[4], 1);
		HookThenCastPoint();
		Assert.True(Data.GetFishbookComplete(Home, Data.FISH_BOOK_COMPLETE.FIVE));
		Assert.False(Data.GetFishbookComplete(Home, Data.FISH_BOOK_COMPLETE.FIFTEEN));
		// The bonus table's row for the first island: 7500, 15000, 30000.
		Assert.Equal(7500, Data.GetPoint());
		TakeBookBonus("COMPLETEREMUNERATION5_TEXT", "7500");
		HookThenCastPoint();
		Assert.Equal(7500, Data.GetPoint());

		for (int i = 5; i < 15; i++) Data.AddFishCount(home[i], 1);
		HookThenCastPoint();
		Assert.True(Data.GetFishbookComplete(Home, Data.FISH_BOOK_COMPLETE.FIFTEEN));
		Assert.Equal(7500 + 15000, Data.GetPoint());
		TakeBookBonus("COMPLETEREMUNERATION15_TEXT", "15000");
	}

	// The book bonus dialog names the island, the bonus and its points; a tap and the game goes on.
	static void TakeBookBonus(string text, string points)
	{
		const string d = "GUI/CompleteRemunerationDialog/";
		Assert.Equal(COMPLETE_FISH_BOOK, Main.GetState());
		Assert.Equal(Params.GetMapParam(Home).GetName(), Text(d + "COMPLETE_ISLAND_TEXT"));
		Assert.Equal(GameString.GetString(text), Text(d + "COMPLETEREMUNERATION_TEXT"));
		Assert.Equal(points, Text(d + "FishingSuccessPt/FISHINGSUCCESS_PT"));
		Tap("GUI/CompleteRemunerationDialog");
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
	}

	[Fact]
	public void FullBookLeadsToTheEndingOnce()
	{
		StartAt(TOUCH_CAST_POINT);
		sParamManager pm = Params;
		FISH_INDEX last = FISH_INDEX.NONE;
		for (int i = 0; i < pm.GetFishNum(); i++)
		{
			if (pm.GetFishParam((FISH_INDEX)i).Kind == FISH_KIND.SHADOW) continue;
			if (last != FISH_INDEX.NONE) Data.AddFishCount(last, 1);
			last = (FISH_INDEX)i;
		}
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());

		// The last kind (shadows do not count) completes the book.
		Data.AddFishCount(last, 1);
		RunTo(FISH_COMPLETE_01, 1f);
		RunTo(ENDING_00, 5f);
		Assert.True(Data.GetFishComplete());

		Engine.Quit();
		Restart();
		StartAt(TOUCH_CAST_POINT);
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
	}

	[Fact]
	public void FirstCastWalksThroughTheCastTutorialToTheLeapingFish()
	{
		// A first start: after the title, the cast tutorial on the first island.
		StartGame();
		RunTo(OPENING_07);
		Tap(new Vector2(240f, 400f));
		RunTo(TUTORIAL_CAST_00);
		foreach (string n in new[] { "TU013WelcomeKumaland", "TU001CastSelect", "TU044LETS_CAST" }) Tap(n);
		Assert.True(Data.GetTutorialNoFlag(0));
		Assert.True(Main.getReqTutorialFlag(Data.TUTORIAL_NO.CAST_RED_POINT));
		RunTo(TOUCH_CAST_POINT, 1f);
		// Aimed beside the leaping fish, the guide waits; aimed at them, it asks for the cast button,
		// which stays in front of its dialog.
		FishArea big = Area(a => a.GetLevel() == FishArea.LEVEL.BIG);
		Tap(OnScreen(Area(a => a != big && Vector3.Distance(a.transform.position, big.transform.position) < 15f)));
		Engine.Run(1.5f);
		Assert.Equal(TOUCH_CAST_PANEL, Main.GetState());
		Tap(OnScreen(big));
		RunTo(TUTORIAL_CAST_03, 2f);
		Assert.NotNull(GameObject.Find("TU045_PUSH_CASTBUTTON"));
		Tap("GUI/Face/GameFace/SkeletonPlate");
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.CAST_RED_POINT));
		Assert.Null(GameObject.Find("TU045_PUSH_CASTBUTTON"));
		RunTo(CAST_NOW, 5f);
	}

	// A fish area of the fishing point in view; where it is on the screen.
	static FishArea Area(Func<FishArea, bool> which)
	{
		foreach (FishArea a in UnityEngine.Object.FindObjectsOfType(typeof(FishArea)))
		{
			Vector2 p = OnScreen(a);
			if (which(a) && p.x > 0f && p.x < Screen.width) return a;
		}
		throw new InvalidOperationException("no such area in view");
	}

	static Vector2 OnScreen(FishArea a) { return sCameraManager.GetCamera().WorldToScreenPoint(a.transform.position); }

	[Fact]
	public void QuestMenuTutorialHoldsTheGameAndLeadsToAQuest()
	{
		StartAt(TOUCH_CAST_POINT);
		Go("GameFace");
		// After the third fish (ExecFishGetEnd) the quest button is pointed at, in front of the dialog.
		Main.ReqTutorial(Data.TUTORIAL_NO.QUEST_START);
		RunTo(TUTORIAL_QUEST_START_01);
		Assert.NotNull(GameObject.Find("TU026QuestOccurrence"));
		Tap(Face + "FaceUIQuest");
		Assert.Null(GameObject.Find("TU026QuestOccurrence"));
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST_START));
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST));
		Assert.True(Main.getReqTutorialFlag(Data.TUTORIAL_NO.QUEST));
		Assert.NotNull(GameObject.Find("TU027QuestDetail"));
		Tap("TU027QuestDetail");
		Assert.NotNull(GameObject.Find("TU027_2LetsQuest"));
		Tap("TU027_2LetsQuest");
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("TU035TapExirButton"));
		// Once the first quest is taken in the quest list, the way back is shown.
		Data.SetQuestPlaying(QUEST_KIND.QE_001);
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("TU035TapExirButton"));
		Assert.Equal(TUTORIAL_QUEST_START_01, Main.GetState());
	}

	[Fact]
	public void QuestMenuTutorialLeavesTheQuestButtonWhereItWas()
	{
		StartFishing(() =>
		{
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST, 0);
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST_START, 0);
		});
		Transform quest = GameObject.Find(Face + "FaceUIQuest").transform;
		Vector3 at = quest.localPosition;
		Vector2 spot = GUIForeman.gUICamera.WorldToScreenPoint(quest.position);
		// As after a catch, the face menu slides back in as the tutorial starts.
		GUIMain.uIFaceState = GUIMain.UIFaceState.FISHMETER;
		Engine.Run(0.5f);
		Main.ReqTutorial(Data.TUTORIAL_NO.QUEST_START);
		RunTo(TUTORIAL_QUEST_START_01);
		Tap(quest);
		Assert.Equal(at, quest.localPosition);
		// Through the quest list's tutorial and a quest taken, back to the game: a tap there opens the list.
		Tap("TU027QuestDetail");
		Tap("TU027_2LetsQuest");
		Tap("GUI/UIQuestSelect/QuestSelectPanel/panel000");
		Tap("QuestOrderDialogYN/Yes");
		Tap("TU035TapExirButton");
		Tap("GUI/UIQuestSelect/Exit");
		RunTo(TOUCH_CAST_POINT);
		Tap(spot);
		Engine.Run(0.5f);
		Assert.Equal("UIQuestSelect", GUIMain.gUIScreen);
	}

	[Fact]
	public void FishingPointTutorialLeadsThroughTheMapToTheNewPointOnce()
	{
		// Level 3 opens the home island's second point.
		StartFishing(() =>
		{
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT, 0);
			Data.SetLevel(3);
		});
		Engine.Run(0.5f);
		Assert.NotNull(GameObject.Find("TU007GoFishingPoint"));
		Tap(Face + "FaceUIMap");
		Assert.Null(GameObject.Find("TU007GoFishingPoint"));
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.NotNull(GameObject.Find("TU008GoMap"));
		Tap("GUI/UIStageSelect/BrinonoLand/StageSelect01");
		Assert.Null(GameObject.Find("TU008GoMap"));
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT));
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, Main.GetMapFishPointNum());
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("TU007GoFishingPoint"));
	}

	[Fact]
	public void IslandMoveTutorialPointsToTheOtherIslandsOnceTheSailboatIsBuilt()
	{
		StartFishing(() =>
		{
			Data.SetEquipShipEnable(BoatBase.KIND.BOAT_1, 1);
			Data.SetEquipShip(BoatBase.KIND.BOAT_1);
		});
		Tap(Face + "FaceUIMap");
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.NotNull(GameObject.Find("TU047_ISLAND_MOVE"));
		Tap("TU047_ISLAND_MOVE");
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.ISLAND_MOVE));
		Assert.True(Main.getReqTutorialFlag(Data.TUTORIAL_NO.ISLAND_MOVE));
		Tap("GUI/UIStageSelect/StageSelectStringBar/StageSelectOtherIsland");
		Assert.False(Main.getReqTutorialFlag(Data.TUTORIAL_NO.ISLAND_MOVE));

		// Once.
		Go("GameFace");
		Engine.Run(0.5f);
		Tap(Face + "FaceUIMap");
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.Null(GameObject.Find("TU047_ISLAND_MOVE"));
	}

	[Fact]
	public void EquipTutorialLeadsToTheLureMenuAndBackOnceTheQuestLureIsOn()
	{
		LureBase.KIND lure = LureBase.KIND.NONE;
		// The quest lure owned but not on (as after the first quest): the equip tutorial starts.
		StartFishing(() =>
		{
			lure = Params.getTutorialLure();
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.EQUIP_START, 0);
			Data.AddEquipLureCount(lure, 1);
		});
		RunTo(TUTORIAL_EQUIP_START_00);
		Assert.NotNull(GameObject.Find("TU039Equip_0"));
		Tap(Face + "FaceUIEquip");
		RunTo(TUTORIAL_EQUIP_START_02);
		Assert.NotNull(GameObject.Find("TU039Equip_1"));
		// The lure button comes in front of the dialog and the barriers.
		Tap(Face + "FaceUIEquip/FaceUIEquipLure");
		Assert.Equal("UIEquipSelect", GUIMain.gUIScreen);
		Assert.Null(GameObject.Find("TU039Equip_1"));
		// Its explanation, then the ask to choose the lure.
		Assert.NotNull(GameObject.Find("TU039Equip_2"));
		Assert.Null(GameObject.Find("TU039Equip_3"));
		Tap("TU039Equip_2");
		Assert.NotNull(GameObject.Find("TU039Equip_3"));
		Tap("TU039Equip_3");
		// Leaving without the quest lure on asks for it again; with it on, the game goes on.
		Tap("GUI/UIEquipSelect/Exit");
		Tap("TU039Equip_3");
		Tap(EquipList + "panel" + ((int)lure).ToString("D3") + "/EquipButton");
		Tap("EquipItemDialog");
		Tap("GUI/UIEquipSelect/Exit");
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(lure, Data.GetEquipLure());
		Assert.True(Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.EQUIP_START));
		Assert.Equal("GameFace", GUIMain.gUIScreen);
	}

	// A tutorial dialog that shows itself (no view ships one), made with the scene: a body over the
	// screen in front of the tutorial barrier, its inspector fields set before it wakes.
	static void TutorialDialogOn(string name, string screen, string after)
	{
		GameObject d = new GameObject(name);
		d.transform.SetParent(GameObject.Find("GUI").transform, false);
		d.transform.localPosition = new Vector3(0f, 0f, -1005f);
		d.AddComponent<BoxCollider>().size = new Vector3(480f, 800f, 10f);
		TutorialDialog t = d.AddComponent<TutorialDialog>();
		t.dependingScreen = screen;
		t.dependingTUAnd = after;
		t.dependingTUOr = "";
	}

	[Fact]
	public void TutorialDialogsShowOnTheirScreenAfterTheTutorialsTheyFollow()
	{
		StartAt(UI_WAIT, () =>
		{
			TutorialDialogOn("TU020", "UIHelp", "");
			TutorialDialogOn("TU021", "", "20");
		});
		Go("UIMenu");
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("TU020"));
		Assert.Null(GameObject.Find("TU021"));
		Go("UIHelp");
		Engine.Run(0.3f);
		Assert.NotNull(GameObject.Find("TU020"));
		Assert.Null(GameObject.Find("TU021"));
		// A tap closes it; the one that follows it comes next.
		Tap("TU020");
		Assert.True(Data.GetTutorialFlag(20));
		Assert.NotNull(GameObject.Find("TU021"));
		Tap("TU021");
		Assert.True(Data.GetTutorialFlag(21));
		Go("UIMenu");
		Go("UIHelp");
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("TU020"));
	}

	const string Cfg = "GUI/UIConfig/";

	// A tap on a setting's switch (its On or Off, whichever is shown).
	static void Flip(string setting) { Tap((GameObject.Find(Cfg + setting + "/On") ?? GameObject.Find(Cfg + setting + "/Off")).transform); }

	[Fact]
	public void SettingsAreSavedAndApplied()
	{
		StartAt(UI_WAIT);
		Data.SetSEEnable(0);
		SoundManager.PlayBGM("BGM_008", 0f);
		SoundManager.PlayENV("ENV_001", 0f);
		Go("UIConfig");
		Assert.Equal(1, ActiveChildren(Cfg + "CONFIGBGM_TEXT"));
		Assert.NotNull(GameObject.Find(Cfg + "CONFIGBGM_TEXT/On"));
		Assert.NotNull(GameObject.Find(Cfg + "CONFIGSE_TEXT/Off"));
		Assert.NotNull(GameObject.Find(Cfg + "CONFIGSLEEP_TEXT/On"));

		Flip("CONFIGBGM_TEXT");
		Assert.NotNull(GameObject.Find(Cfg + "CONFIGBGM_TEXT/Off"));
		Assert.False(Data.GetBgmEnable());
		Assert.False(Data.GetEnvEnable());
		Assert.False(SoundManager.CheckPlay("BGM_008"));
		Assert.False(SoundManager.CheckPlay("ENV_001"));
		Flip("CONFIGBGM_TEXT");
		Assert.True(Data.GetBgmEnable());
		Assert.True(Data.GetEnvEnable());
		Assert.True(SoundManager.CheckPlay("BGM_008"));
		Assert.True(SoundManager.CheckPlay("ENV_001"));

		foreach (string k in new[] { "CONFIGSE_TEXT", "CONFIGVIBRATO_TEXT", "CONFIGSLEEP_TEXT", "CONFIGHAND_TEXT" }) Flip(k);
		Assert.Equal("false", AppHelper.getScreenLockMode());
		Engine.Quit();
		Restart();
		Assert.True(Data.GetSEEnable());
		Assert.False(Data.GetVibrateEnable());
		Assert.True(Data.GetScreenLockEnable());
		Assert.True(Data.GetHandSet());
	}

	[Fact]
	public void ScreensGoBackOnlyThroughScreensEnteredForward()
	{
		StartAt(UI_WAIT);
		// Exit with no stage loaded leads to the map select.
		Go("UIQuestSelect");
		Tap("GUI/UIQuestSelect/Exit");
		Assert.Equal("UIMapSelect", GUIMain.gUIScreen);
		// A jump: the menu is not kept to go back to.
		Go("UIMenu");
		Tap("GUI/UIMenu/Config");
		Assert.Equal("UIConfig", GUIMain.gUIScreen);
		Tap("GUI/UIConfig/Back");
		Assert.Equal("UIMapSelect", GUIMain.gUIScreen);
		Assert.Null(GameObject.Find("GUI/UIConfig"));
		// The scene's ranking screen the same way, left by the back key.
		Go("UIMenu");
		Tap("GUI/UIMenu/Ranking");
		Assert.Equal("UIRanking", GUIMain.gUIScreen);
		Escape();
		Engine.Run(0.5f);
		Assert.Equal("UIMapSelect", GUIMain.gUIScreen);
	}

	[Fact]
	public void CommonDialogAnswersWithTheButtonIndexOnceClosed()
	{
		StartAt(UI_WAIT);
		CommonDialog d = Dialog<CommonDialog>("CommonDialogYN");
		int answer = -1;
		GUIMain.ShowCommonDialog(x => answer = x, "CommonDialogYN");
		Engine.Run(0.3f);
		Assert.False(GUIForeman.ShowCommonDialog(null, true, "CommonDialogYN"));
		// A dialog with buttons ignores a tap on its body.
		Tap(new Vector2(240f, 520f));
		Engine.Run(0.5f);
		Assert.Equal(-1, answer);
		Tap("CommonDialogYN/No");
		Assert.Equal(1, answer);
		Assert.Null(GameObject.Find("CommonDialogYN"));
		Assert.True(GUIMain.finishDialog);

		// Held open by the game, its buttons do nothing until it lets go.
		GUIMain.ShowCommonDialog(x => answer = x, "CommonDialogYN");
		Engine.Run(0.3f);
		d.permanentMode = true;
		Tap("CommonDialogYN/No");
		Assert.Equal(1, answer);
		Assert.NotNull(GameObject.Find("CommonDialogYN"));
		d.permanentMode = false;
		d.ClosePanel();
		Engine.Run(0.3f);
		Assert.Equal(0, answer);
	}

	[Fact]
	public void TesterPanelOnlyInDeveloperBuilds()
	{
		// A release build: the panel's buttons do nothing, the face's tester button is out of view.
		StartAt(UI_WAIT);
		// VISIBLE/HIDE sit at (0,16) 60 x 48, ADD DRINK at (32,360) 128 x 48.
		int drinks = Data.GetDrinkCount();
		Click(30, 40);
		Click(96, 384);
		Assert.Equal(drinks, Data.GetDrinkCount());
		Assert.False(Shown(Face + "FaceUIDebug"));

		Engine.Quit();
		Restart();
		Property.release = false;
		StartAt(UI_WAIT);
		Click(30, 40);
		Click(96, 384);
		Assert.Equal(drinks + 1, Data.GetDrinkCount());
		Click(30, 40);
		Engine.Step();
		Click(96, 384);
		Assert.Equal(drinks + 1, Data.GetDrinkCount());

		Tap(Face + "FaceUIDebug");
		Assert.Equal(1000000, Data.GetPoint());
	}

	static void Go(string screen)
	{
		GUIMain.ReqScreen(screen);
		Engine.Run(0.1f);
	}

	static int ActiveChildren(string path)
	{
		int n = 0;
		foreach (Transform t in GameObject.Find(path).transform) if (t.gameObject.activeSelf) n++;
		return n;
	}

	static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.transform.position.z > -5000f; }

	// A mouse click at a point of Unity's immediate GUI (0,0 is the top left).
	static void Click(float x, float y)
	{
		Input.SetMouse(new Vector3(x, Screen.height - y, 0f), true);
		Engine.Step();
		Input.SetMouse(new Vector3(x, Screen.height - y, 0f), false);
		Engine.Step();
	}

	[Fact]
	public void BackWithNoScreenBeforeLeavesAsExitDoes()
	{
		// The menu is the first screen shown: nothing to go back to.
		StartAt(UI_WAIT);
		Go("UIMenu");
		Tap("GUI/UIMenu/Back");
		Assert.Empty(Log("Exception: "));
		Assert.Equal("UIMapSelect", GUIMain.gUIScreen);
	}

	[Fact]
	public void AJumpToTheScreenShownKeepsTheNextMoveInTheHistory()
	{
		StartAt(UI_WAIT);
		Go("UIQuestSelect");
		GUIMain.GoScreen("UIQuestSelect");
		Go("UIMenu");
		Tap("GUI/UIMenu/Back");
		Assert.Equal("UIQuestSelect", GUIMain.gUIScreen);
	}

	// A part where a player taps, made under a parent, in front of the rest of the GUI.
	static GUICollider Part(string name, Transform parent, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = at;
		go.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 10f);
		return go.AddComponent<GUICollider>();
	}

	static void Press(Component part)
	{
		Input.SetTouches(new Touch { fingerId = 0, position = GUIForeman.gUICamera.WorldToScreenPoint(part.transform.position), phase = TouchPhase.Began });
		Engine.Step();
	}

	[Fact]
	public void AGrabWhoseFingerIsNoLongerSeenIsLetGo()
	{
		StartAt(UI_WAIT);
		GUICollider part = Part("Held", GameObject.Find("GUI").transform, new Vector3(-150f, -300f, -3000f));
		Press(part);
		Assert.Equal(part.changeSize, part.transform.localScale.x);
		// The finger slides off the screen's edge: no move or end of it is seen again.
		Input.SetTouches();
		Engine.Run(0.1f);
		Assert.Equal(1f, part.transform.localScale.x);
	}

	[Fact]
	public void MoveUpPartRisesWithinItsParent()
	{
		StartAt(UI_WAIT);
		GameObject parent = new GameObject("Offset");
		parent.transform.SetParent(GameObject.Find("GUI").transform, false);
		parent.transform.localPosition = new Vector3(100f, 50f, 0f);
		GUICollider part = Part("Up", parent.transform, new Vector3(-250f, -350f, -3000f));
		part.touchBehavior = GUICollider.TouchBehavior.MoveUp;
		Press(part);
		Assert.Equal(new Vector3(-250f, -350f + part.changeMove, -3050f), part.transform.localPosition);
	}

	[Fact]
	public void PartsSharingANameLeaveTheirListOneByOne()
	{
		StartAt(UI_WAIT);
		Transform gui = GameObject.Find("GUI").transform;
		GUICollider a = Part("Twin", gui, new Vector3(-200f, -300f, -3000f));
		GUICollider b = Part("Twin", gui, new Vector3(0f, -300f, -3000f));
		GUICollider c = Part("Twin", gui, new Vector3(200f, -300f, -3000f));
		UnityEngine.Object.Destroy(c.gameObject);
		Engine.Step();
		Assert.Same(b.gameObject, GUIForeman.GetColliderFirstActive("Twin"));
		GUIForeman.DeleteCollider(b.GetComponent<Collider>());
		Assert.Same(a.gameObject, GUIForeman.GetColliderFirstActive("Twin"));
	}

	[Fact]
	public void FishListPulledPastItsTopSettlesBackThere()
	{
		StartAt(UI_WAIT);
		Go("UIFishBook");
		Tap("GUI/UIFishBook/FishBookBrinonoLand");
		GUIListView list = GameObject.Find("GUI/UIFishSelect/FishSelectPanel").GetComponent<GUIListView>();
		// The list's own collider (the view has none), so the foreman ends its drag each frame.
		list.gameObject.AddComponent<BoxCollider>().size = new Vector3(400f, 600f, 10f);
		GUIForeman.AddCollider(list);
		// A finger drags the list down past its top and lets go.
		foreach (float y in new[] { 300f, 250f, 200f, 150f })
		{
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(240f, y), phase = y == 300f ? TouchPhase.Began : TouchPhase.Moved });
			Engine.Step();
		}
		Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(240f, 150f), phase = TouchPhase.Ended });
		Engine.Step();
		Input.SetTouches();
		Engine.Run(3f);
		Assert.InRange(list.transform.localPosition.y, list.minLocate, list.minLocate + 1f);
	}

	[Fact]
	public void CostumeListHiddenAndShownAgainGetsItsImagesBack()
	{
		StartAt(UI_WAIT);
		Go("UIBrinonoSelect");
		const string List = "GUI/UIBrinonoSelect/BrinonoSelectPanel";
		GUIBrinonoSelectPanel panel = GameObject.Find(List).GetComponent<GUIBrinonoSelectPanel>();
		panel.HideGUI();
		Engine.Step();
		Assert.False(Shown(List));
		Assert.Null(GameObject.Find(List + "/panel003"));
		panel.ShowGUI();
		Engine.Step();
		Assert.NotNull(panel.transform.Find("panel003/Kuma003"));
	}

	[Fact]
	public void CoverFlowListKeepsItsOffsetUnderACameraAwayFromTheOrigin()
	{
		StartGame();
		GameObject card = new GameObject("card");
		card.AddComponent<TestCoverFlow>();
		GameObject cam = new GameObject("CoverFlow");
		cam.transform.position = new Vector3(50f, 20f, 0f);
		cam.AddComponent<Camera>();
		new GameObject("list").transform.SetParent(cam.transform, false);
		CoverFlowManager flow = cam.AddComponent<CoverFlowManager>();
		flow.m_CoverFlowBlank = 100f;
		flow.p_CoverFlowOffset = new Vector3(0f, -100f, 10f);
		flow.p_CoverFlowBase = card.GetComponent<TestCoverFlow>();
		Engine.Step();
		Assert.Equal(flow.p_CoverFlowOffset, cam.transform.Find("list").localPosition);
	}

	[Fact]
	public void ListScrollFractionRunsFromItsTopInTheDefaultRange()
	{
		StartGame();
		GameObject list = new GameObject("List");
		list.transform.SetParent(new GameObject("Screen").transform, false);
		list.AddComponent<exSprite>().height = 2000f;
		GUIListView view = list.AddComponent<GUIListView>();
		Engine.Step();
		// At rest at 0, halfway through the range -1000 to 1000.
		Assert.Equal(0.5f, view.GetVerticalScrollPer());
	}
}
