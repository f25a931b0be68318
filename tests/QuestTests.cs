using System;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Job 14 (quests: order, accept, progress, time, success and reward, failure and retry, non-clear,
// new-quest badge, the quest dialogs) and 15 (ship pieces from quest rewards).
public class QuestTests : GameTest
{
	static QuestParam Quest(QUEST_KIND q) { return Params.GetQuestParam(q); }

	// Catches as ExecFishRise00 reports them, in one frame.
	static void Catch(int n, FISH_INDEX fish = FISH_INDEX.FISH_002)
	{
		for (int i = 0; i < n; i++) QuestUtil.FishApply(fish, 10f, FISH_RARITY.E, Home, P1);
	}

	static bool Shown(Component c) { return c.transform.localPosition.z > -100f; }

	// The quest list (UIQuestSelect: part "panel000" of its GUIQuestSelectPanel is QE_001), opened
	// with the quest button; a tap on a part of it.
	static void QuestList() { Tap(Face + "FaceUIQuest"); }

	static void TapQuest(QUEST_KIND q) { Tap("GUI/UIQuestSelect/QuestSelectPanel/panel" + ((int)q).ToString("D3")); }

	[Fact]
	public void AQuestDoneWhileFishingIsRewardedAndShown()
	{
		StartFishing();
		QuestOrderDialog ask = Dialog<QuestOrderDialog>("QuestOrderDialogYN");
		QuestOrderDialog order = Dialog<QuestOrderDialog>("QuestOrderDialog");
		QuestRemunerationDialog reward = Dialog<QuestRemunerationDialog>("QuestRemunerationDialog");
		// Taken in the quest list: its order card asks, yes takes it.
		QuestList();
		TapQuest(QUEST_KIND.QE_002);
		Assert.Equal(Quest(QUEST_KIND.QE_002).GetName(), Text(ask, "QUEST_NAME"));
		Assert.True(Shown(ask.transform.Find("QUEST_ORDER_TEXT")));
		Tap("QuestOrderDialogYN/Yes");
		Assert.Equal(QUEST_KIND.QE_002, Data.GetQuestPlaying());
		Tap("GUI/UIQuestSelect/Exit");
		Catch(Quest(QUEST_KIND.QE_002).FishCount);
		RunTo(QUEST_SUCCESS_01);
		Assert.Equal(1, Data.GetQuestClearCount(QUEST_KIND.QE_002));
		Assert.Equal(QUEST_KIND.NONE, Data.GetQuestPlaying());
		Assert.Equal(1, Data.GetEquipRodCount(RodBase.KIND.ROD_1));
		Assert.Equal(Quest(QUEST_KIND.QE_002).GetName(), Text(order, "QUEST_NAME"));
		Assert.True(Shown(order.transform.Find("questclearStamp")));
		Assert.True(Shown(order.transform.Find("QUEST_SUCCES_TEXT")));
		Assert.False(Shown(order.transform.Find("questfailureStamp")));

		Tap(order);
		Assert.Equal(QUEST_SUCCESS_02, Main.GetState());
		Assert.Equal(Params.GetRodParam((int)RodBase.KIND.ROD_1).GetName(), Text(reward, "QUEST_SUCCES_TEXT"));
		Tap(reward);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
	}

	[Fact]
	public void TheLastPieceFromAQuestCompletesTheSailboatAndOpensItsIsland()
	{
		// QE_008 gives piece 3 of the sailboat (BOAT_1); the other five are already won.
		StartFishing(() =>
		{
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.SHIP, 1);
			for (BoatBase.PIECE p = BoatBase.PIECE.P_1; p < BoatBase.PIECE.NUM; p++)
				if (p != BoatBase.PIECE.P_3) Data.SetEquipShipPiece(BoatBase.KIND.BOAT_1, p, 1);
			QuestUtil.SetPlaying(QUEST_KIND.QE_008, 0);
		}, () => GameObject.Find("GUI/QuestRemunerationDialog/ShipParts/ship2Piece02").transform.localPosition = new Vector3(40f, 30f, 0f));
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.True(Common.CheckMapLock(MAP_KIND.SNOW_LAND));
		QuestOrderDialog order = Dialog<QuestOrderDialog>("QuestOrderDialog");
		QuestRemunerationDialog reward = Dialog<QuestRemunerationDialog>("QuestRemunerationDialog");
		CommonDialog done = Dialog<CommonDialog>("CreateShip2Dialog");
		Catch(Quest(QUEST_KIND.QE_008).FishCount, Quest(QUEST_KIND.QE_008).FishIndex);
		RunTo(QUEST_SUCCESS_01);
		Tap(order);
		Tap(reward);
		Assert.Equal(SHIP_PIECE_01, Main.GetState());
		// The reward showed that piece (ship2 is the sailboat, as CreateShip2Dialog) in its place.
		Assert.Equal(new Vector3(40f, 30f, -100f), reward.transform.Find("ShipParts/ship2Piece02").localPosition);
		Assert.Equal(100f, reward.transform.Find("ShipParts/ship2Piece03").localPosition.z);
		Assert.True(Data.GetEquipShipPiece(BoatBase.KIND.BOAT_1, BoatBase.PIECE.P_3));
		Assert.True(Data.GetEquipShipEnable(BoatBase.KIND.BOAT_1));
		Assert.Equal(BoatBase.KIND.BOAT_1, Data.GetEquipShip());
		Tap(done);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.IsType<Ship02>(Main.GetBoat());
		Assert.False(Common.CheckMapLock(MAP_KIND.SNOW_LAND));
	}

	[Fact]
	public void ACountedCatchShowsTheProgressUntilItIsClosed()
	{
		StartFishing(() => QuestUtil.SetPlaying(QUEST_KIND.QE_002, 0));
		QuestProgressDialog progress = Dialog<QuestProgressDialog>("QuestProgressDialog");
		QuestOrderDialog detail = Dialog<QuestOrderDialog>("QuestDialog");
		Catch(1);
		RunTo(QUEST_UPDATE_01);
		string unit = GameString.GetString("QUEST_FISH_COUNT");
		Assert.Equal("1" + unit + "/" + Quest(QUEST_KIND.QE_002).FishCount + unit, Text(progress, "QUEST_GETCOUNT"));
		Assert.Equal(Quest(QUEST_KIND.QE_002).GetName(), Text(progress, "UIQUEST_NAME"));
		Engine.Run(1f);
		Assert.Equal(QUEST_UPDATE_01, Main.GetState());
		Assert.Equal(0f, progress.transform.position.x);
		// Its detail button opens the quest's card, which gives way to it again.
		Tap(progress.transform.Find("UIQuestNowDetail"));
		Assert.Equal(6600f, progress.transform.position.x);
		Assert.Equal("1/" + Quest(QUEST_KIND.QE_002).FishCount, Text(detail, "QUEST_PROGRESS_TEXT"));
		Tap(detail);
		Assert.Equal(0f, progress.transform.position.x);
		Tap(progress.transform.Find("UIQuestClose"));
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(6600f, progress.transform.position.x);
		Assert.False(QuestUtil.getQuestUpdateFlag());
	}

	[Fact]
	public void ATimedQuestThatRunsOutCanBeRetriedOrDropped()
	{
		StartFishing(() => QuestUtil.SetPlaying(QUEST_KIND.QE_004, 0));
		QuestOrderDialog failed = Dialog<QuestOrderDialog>("QuestProgressDialogYN");
		int limit = Quest(QUEST_KIND.QE_004).TimeLimitSec, time = 0;
		foreach (string answer in new[] { "Yes", "No" })
		{
			Data.SetQuestFishCount(2);
			Data.SetQuestTime(DateTime.Now.AddSeconds(-limit));
			RunTo(QUEST_FAILED_01);
			Assert.Equal(QUEST_KIND.NONE, Data.GetQuestPlaying());
			Assert.True(Shown(failed.transform.Find("questfailureStamp")));
			Assert.True(Shown(failed.transform.Find("QUEST_RETRY_TEXT")));
			Tap(failed.transform.Find(answer));
			Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
			if (answer == "No") break;
			// Taken again from the start.
			Assert.Equal(QUEST_KIND.QE_004, Data.GetQuestPlaying());
			Assert.Equal(0, Data.GetQuestFishCount());
			Assert.True(QuestUtil.GetChallengeTime(ref time));
			Assert.InRange(time, limit * 1000 - 5000, limit * 1000);
		}
		Assert.Equal(QUEST_KIND.NONE, Data.GetQuestPlaying());
		Assert.Equal(0, Data.GetQuestClearCount(QUEST_KIND.QE_004));

		// Dropped in the quest list: a tap on the quest being played asks to cancel it; yes drops it.
		QuestUtil.SetPlaying(QUEST_KIND.QE_002, 0);
		QuestList();
		foreach (string answer in new[] { "No", "Yes" })
		{
			Assert.Equal(QUEST_KIND.QE_002, Data.GetQuestPlaying());
			TapQuest(QUEST_KIND.QE_002);
			Assert.False(Shown(failed.transform.Find("questfailureStamp")));
			Assert.True(Shown(failed.transform.Find("QUEST_CANSEL_TEXT")));
			Assert.False(Shown(failed.transform.Find("QUEST_RETRY_TEXT")));
			Tap(failed.transform.Find(answer));
		}
		Assert.Equal(QUEST_KIND.NONE, Data.GetQuestPlaying());
	}

	[Fact]
	public void AfterTheFirstQuestNewQuestsAreAnnouncedAndBadgedAndIdleCastsBringAReminder()
	{
		StartFishing(() => Data.AddQuestClearCount(QUEST_KIND.QE_001, 1));
		CommonDialog news = Dialog<CommonDialog>("QuestNewDialog");
		QuestNonClearDialog reminder = Dialog<QuestNonClearDialog>("QuestNonClearDialog");
		RunTo(NEWQUEST_DIALOG_WAIT);
		Assert.True(Data.GetNewQuestDialogFlag(QUEST_KIND.QE_002));
		Assert.False(Data.GetNewQuestDialogFlag(QUEST_KIND.QE_012));
		Tap(news);
		Engine.Run(1f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());

		// Five casts with no quest taken (ExecCastFirst counts them).
		Data.SetQuestCastCount(5);
		RunTo(QUEST_NON_CLEAR_01);
		Assert.Equal(GameString.GetString("NEW_QUEST_TEXT"), Text(reminder, "Text"));
		Tap(reminder);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(0, Data.GetQuestCastCount());

		// The quest button's badge shows until the button is pressed.
		GUIMain.ReqScreen("GameFace");
		Engine.Run(0.2f);
		GameObject button = GameObject.Find(Face + "FaceUIQuest");
		Transform badge = button.transform.Find("New");
		Assert.Equal(-10f, badge.localPosition.z);
		Tap(button.transform);
		Assert.Equal(-10000f, badge.localPosition.z);
		Assert.True(Data.GetQuestNewMarkCheckFlag((int)QUEST_KIND.QE_002));
	}

	[Fact]
	public void OnlyCatchesThatMeetThePlayingQuestAreCounted()
	{
		StartGame();
		// No quest playing: nothing counts.
		Assert.False(QuestUtil.FishApply(FISH_INDEX.FISH_001, 50f, FISH_RARITY.A, Home, P1));

		// QE_005 asks for any fish of rarity C or rarer (A rarest .. E commonest) at home.
		Assert.Equal(FISH_RARITY.C, Quest(QUEST_KIND.QE_005).Rarity);
		Assert.True(QuestUtil.SetPlaying(QUEST_KIND.QE_005, Data.GetLevel()));
		Assert.True(QuestUtil.FishApply(FISH_INDEX.FISH_002, 10f, FISH_RARITY.A, Home, P1));
		Assert.True(QuestUtil.FishApply(FISH_INDEX.FISH_002, 10f, FISH_RARITY.C, Home, P1));
		Assert.False(QuestUtil.FishApply(FISH_INDEX.FISH_002, 10f, FISH_RARITY.E, Home, P1));
		// Not on one of the quest's points; not a fish (kind ANOTHER).
		Assert.False(QuestUtil.FishApply(FISH_INDEX.FISH_002, 10f, FISH_RARITY.A, MAP_KIND.SNOW_LAND, P1));
		FISH_INDEX other = (FISH_INDEX)Array.FindIndex(Params.p_FishParam, f => f.Kind == FISH_KIND.ANOTHER);
		Assert.False(QuestUtil.FishApply(other, 10f, FISH_RARITY.A, Home, P1));
		Assert.Equal(2, Data.GetQuestFishCount());
		Assert.True(QuestUtil.getQuestUpdateFlag());

		// QE_003: at least 40 cm; QE_006: only FISH_001.
		QuestUtil.SetPlaying(QUEST_KIND.QE_003, Data.GetLevel());
		Assert.False(QuestUtil.FishApply(FISH_INDEX.FISH_002, 39.9f, FISH_RARITY.E, Home, P1));
		Assert.True(QuestUtil.FishApply(FISH_INDEX.FISH_002, 40f, FISH_RARITY.E, Home, P1));
		QuestUtil.SetPlaying(QUEST_KIND.QE_006, Data.GetLevel());
		Assert.False(QuestUtil.FishApply(FISH_INDEX.FISH_002, 50f, FISH_RARITY.A, Home, P1));
		Assert.True(QuestUtil.FishApply(FISH_INDEX.FISH_001, 50f, FISH_RARITY.E, Home, P1));
		Assert.Equal(1, Data.GetQuestFishCount());
	}

	[Fact]
	public void AQuestStartsOnlyWhereItCanBePlayedAndOnceUnlessItLoops()
	{
		StartGame();
		// QE_012 is fished on the snow island, which opens with the sailboat.
		Assert.False(QuestUtil.SetPlaying(QUEST_KIND.QE_012, 20));
		Data.SetUnlockMap(MAP_KIND.SNOW_LAND);
		int need = Params.GetMapParam(MAP_KIND.SNOW_LAND).Level[0];
		Assert.False(QuestUtil.SetPlaying(QUEST_KIND.QE_012, need - 1));
		Assert.True(QuestUtil.SetPlaying(QUEST_KIND.QE_012, need));
		Assert.Equal(QUEST_KIND.QE_012, Data.GetQuestPlaying());

		// A cleared quest starts again only when it loops (QE_001 does not, QE_004 does).
		Data.AddQuestClearCount(QUEST_KIND.QE_001, 1);
		Data.AddQuestClearCount(QUEST_KIND.QE_004, 1);
		Assert.False(QuestUtil.SetPlaying(QUEST_KIND.QE_001, 0));
		Assert.True(QuestUtil.SetPlaying(QUEST_KIND.QE_004, 0));
	}

	[Fact]
	public void ATimedQuestCountsDownAndFailsWhenTheTimeIsUp()
	{
		StartGame();
		int time = 0;
		QuestUtil.SetPlaying(QUEST_KIND.QE_001, 0);
		Assert.False(QuestUtil.GetChallengeTime(ref time));
		Assert.Equal(-1, time);
		Assert.False(QuestUtil.CheckChallengeFailed());

		int limit = Quest(QUEST_KIND.QE_004).TimeLimitSec * 1000;
		QuestUtil.SetPlaying(QUEST_KIND.QE_004, 0);
		Data.SetQuestTime(DateTime.Now.AddSeconds(-61));
		Assert.True(QuestUtil.GetChallengeTime(ref time));
		Assert.InRange(time, limit - 63000, limit - 60000);
		Assert.False(QuestUtil.CheckChallengeFailed());
		// A start time after now (the clock was put back) leaves the whole limit.
		Data.SetQuestTime(DateTime.Now.AddHours(1));
		QuestUtil.GetChallengeTime(ref time);
		Assert.Equal(limit, time);
		Data.SetQuestTime(DateTime.Now.AddSeconds(-limit / 1000 - 1));
		QuestUtil.GetChallengeTime(ref time);
		Assert.Equal(0, time);
		Assert.True(QuestUtil.CheckChallengeFailed());
	}

	[Fact]
	public void EachRewardKindIsGiven()
	{
		StartGame();
		sParamManager pm = Params;
		int drinks = Data.GetDrinkCount(), points = Data.GetPoint();
		foreach (QuestParam q in pm.p_QuestParam) Assert.True(q.Remuneration.CheckValidate(), q.QuestName);
		for (int i = 0; i < pm.GetQuestNum(); i++) Assert.True(QuestUtil.ApplyRemuneration((QUEST_KIND)i));
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.LURE_1));
		Assert.Equal(1, Data.GetEquipRodCount(RodBase.KIND.ROD_1));
		Assert.Equal(1, Data.GetEquipReelCount(ReelBase.KIND.REEL_1));
		Assert.Equal(drinks + 3, Data.GetDrinkCount());
		Assert.Equal(points + 500, Data.GetPoint());
		Assert.True(Data.GetEquipClothEnable(Player.KIND.PLAYER_7));
		// QE_006..QE_023 give the six pieces of each of the three boats.
		for (BoatBase.KIND b = BoatBase.KIND.BOAT_1; b <= BoatBase.KIND.BOAT_3; b++)
			for (BoatBase.PIECE p = BoatBase.PIECE.P_1; p < BoatBase.PIECE.NUM; p++) Assert.True(Data.GetEquipShipPiece(b, p));
	}

	[Fact]
	public void AClearedQuestsCardShowsItsClearStampOrItsCountIfItLoops()
	{
		StartFishing(() =>
		{
			Data.AddQuestClearCount(QUEST_KIND.QE_001, 1);
			Data.AddQuestClearCount(QUEST_KIND.QE_004, 1);
		});
		QuestOrderDialog ask = Dialog<QuestOrderDialog>("QuestOrderDialogYN");
		RunTo(NEWQUEST_DIALOG_WAIT);
		Tap(Dialog<CommonDialog>("QuestNewDialog"));
		QuestList();
		// QE_004 loops: its card counts the clears; QE_001 does not: its card is stamped cleared.
		TapQuest(QUEST_KIND.QE_004);
		Assert.True(Shown(ask.transform.Find("questclearCountStamp")));
		Assert.False(Shown(ask.transform.Find("questclearStamp")));
		Tap(ask.transform.Find("No"));
		TapQuest(QUEST_KIND.QE_001);
		Assert.True(Shown(ask.transform.Find("questclearStamp")));
		Assert.False(Shown(ask.transform.Find("questclearCountStamp")));
	}
}
