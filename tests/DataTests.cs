using System;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Job 8 (level up), 9 (hunger and drinks), 22 (friend invites), 24 (review prompt) and 27 (text).
public class DataTests : GameTest
{
	static LevelParam Lv(int level) { return Params.GetLevelParam(level); }

	[Fact]
	public void EnoughExpLevelsUpInGameShowsTheStatusAndFillsHunger()
	{
		StartAt(TOUCH_CAST_POINT);
		LevelUpStatusDialog dialog = Dialog<LevelUpStatusDialog>("LevelUpStatusDialog");
		Data.SetLevel(3);
		Data.SetHungry(2);
		// Enough for levels 3 and 4, and 5 over.
		Data.AddExp(Lv(3).Exp + Lv(4).Exp + 5);
		RunTo(LEVEL_UP_03, 3f);
		Assert.Equal(5, Data.GetLevel());
		Assert.Equal(5, Data.GetExp());
		Assert.Equal(Lv(5).HitPoint, Data.GetHungry());
		Assert.Equal("Lv4 > Lv6", Text(dialog, "NextLv"));
		Assert.Equal(Lv(3).HitPoint + " > " + Lv(5).HitPoint, Text(dialog, "NextHitPoint"));
		Tap(dialog, 0f);
		RunTo(TOUCH_CAST_POINT, 1f);
	}

	[Fact]
	public void LevelUpNeedsTheFullExpAndStopsAtTheTopLevel()
	{
		StartAt(TOUCH_CAST_POINT);
		LevelUpStatusDialog dialog = Dialog<LevelUpStatusDialog>("LevelUpStatusDialog");
		Data.SetExp(Lv(0).Exp - 1);
		Engine.Run(0.2f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(0, Data.GetLevel());

		// At the top level the exp left over is dropped, and nothing more levels up (the new fishing
		// points of the levels passed have been seen).
		for (int k = 0; k < 15; k++) Data.SetDialogFishingPoint((MAP_KIND)(k / 3), (MapBase.FISHING_POINT)(k % 3));
		Data.SetLevel(Data.MaxLevel - 1);
		Data.SetExp(Lv(Data.MaxLevel - 1).Exp * 3);
		RunTo(LEVEL_UP_03, 3f);
		Assert.Equal(Data.MaxLevel, Data.GetLevel());
		Assert.Equal(0, Data.GetExp());
		Tap(dialog, 0f);
		RunTo(TOUCH_CAST_POINT, 1f);
		Data.SetExp(Data.TotalMaxExp);
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(Data.MaxLevel, Data.GetLevel());
	}

	// The saved time hunger was last counted from is moved back (its setter never moves it back).
	static void MinutesPass(double minutes)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", Data.GetLastTime().AddMinutes(-minutes).ToString());
	}

	[Fact]
	public void HungerComesBackWithTimeUpToTheLevelsMaximum()
	{
		StartAt(TOUCH_CAST_POINT);
		double step = sParamManager.GetHungryMinutes();
		int max = Lv(0).HitPoint;
		Data.SetHungry(3);
		MinutesPass(step * 2.5);
		Engine.Step();
		Assert.Equal(5, Data.GetHungry());
		// Counted from now: full in one step for each point missing.
		Engine.Step();
		Assert.InRange(Main.GetHungryTimeSpan(), (max - 5) * step * 60000 - 2000, (max - 5) * step * 60000);

		// Less than a step gives nothing, and the time is kept for the next.
		MinutesPass(step * 0.6);
		Engine.Step();
		Assert.Equal(5, Data.GetHungry());
		MinutesPass(step * 0.6);
		Engine.Step();
		Assert.Equal(6, Data.GetHungry());

		// While the save is locked (the opening, a map change) hunger waits.
		Data.SetLock(true);
		MinutesPass(step * 100);
		Engine.Step();
		Assert.Equal(6, Data.GetHungry());
		Data.SetLock(false);
		Engine.Step();
		Assert.Equal(max, Data.GetHungry());

		// Time spent full does not count later.
		MinutesPass(step * 3);
		Engine.Step();
		Data.SetHungry(2);
		Engine.Step();
		Assert.Equal(2, Data.GetHungry());
	}

	[Fact]
	public void DrinkButtonAsksThenADrinkFillsHunger()
	{
		StartFishing();
		CommonDialog dialog = Dialog<CommonDialog>("DrinkUseDialogYN");
		Data.AddDrinkCount(2);
		Data.SetHungry(1);

		// No: nothing used.
		GUIMain.DrinkButton();
		RunTo(DRINK_USE_01, 1f);
		Assert.Equal("Use a drink? You have 2.", Text(dialog, "DRINKUSE_COUNT_TEXT"));
		Tap(dialog.transform.Find("NoButton"), 0f);
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.Equal(2, Data.GetDrinkCount());
		Assert.Equal(1, Data.GetHungry());

		// Yes: one drink, hunger full.
		GUIMain.DrinkButton();
		RunTo(DRINK_USE_01, 1f);
		Tap(dialog.transform.Find("YesButton"), 0f);
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.Equal(1, Data.GetDrinkCount());
		Assert.Equal(Lv(0).HitPoint, Data.GetHungry());
	}

	[Fact]
	public void InvitesGiveADrinkEachAtMostFive()
	{
		StartAt(TOUCH_CAST_POINT);
		// The Java side answers the invite check with how many friends took the player's code.
		UnityPlayer.UnitySendMessage("ItemShop", "InvitationOwnerSucceed", "3");
		RunTo(GET_INVITE_BONUS_01, 1f);
		Tap(Dialog<CommonDialog>("FriendCallOKDialog"));
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.Equal(3, Data.GetDrinkCount());
		Assert.Equal(2, ItemShop.GetLastInviteCount());

		// Later reports count from the total: nine pays the two left, then nothing.
		UnityPlayer.UnitySendMessage("ItemShop", "InvitationOwnerSucceed", "9");
		Engine.Run(0.2f);
		Tap(Dialog<CommonDialog>("FriendCallOKDialog"));
		UnityPlayer.UnitySendMessage("ItemShop", "InvitationOwnerSucceed", "12");
		Engine.Run(0.2f);
		Assert.Equal(5, Data.GetDrinkCount());
		Assert.Equal(0, ItemShop.GetLastInviteCount());
		Assert.Equal(new[] { "/invite/3", "/invite/2" }, Log("Analytics: page view "));

		// The invited friend's side: one drink for taking a code.
		UnityPlayer.UnitySendMessage("ItemShop", "InvitationSucceed", "CODE");
		RunTo(FRIEND_INVITE_01, 1f);
		Tap(Dialog<CommonDialog>("FriendInviteDialog"));
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.Equal(6, Data.GetDrinkCount());
		Assert.False(Data.GetIsCheckInvite());
		Assert.Equal(new[] { "/invite/3", "/invite/2", "/invited" }, Log("Analytics: page view "));
	}

	[Fact]
	public void TheFriendScreenCountsInvitesLeftAndTakesOneFriendsCodeOnly()
	{
		StartAt(UI_WAIT);
		Data.SetLastInviteCount(3);
		GUIMain.ReqScreen("UIFriend");
		Engine.Run(0.1f);
		Assert.Equal(string.Format(GameString.GetString("FRIEND_LASTINVITECOUNT_TEXT"), 2), Text("GUI/UIFriend/FRIEND_LASTINVITECOUNT_TEXT"));
		// Once invited, the player cannot take another friend's code.
		Data.SetIsCheckInvite(false);
		Tap("GUI/UIFriend/FriendInput");
		Assert.NotNull(GameObject.Find("CantInvite"));
	}

	[Fact]
	public void ReviewIsAskedOnceAfterThreeCasts()
	{
		StartAt(TOUCH_CAST_POINT);
		// Casts after the fishing point tutorial count, as CAST_FIRST does.
		Data.AddGoReviewCount(1);
		Data.AddGoReviewCount(1);
		Engine.Run(0.2f);
		// The store page opens (AppHelper.goReview).
		Assert.Empty(Log("Application.OpenURL "));
		Data.AddGoReviewCount(1);
		Engine.Run(0.2f);
		Assert.Single(Log("Application.OpenURL "));
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.True(Data.GetGoReviewFlag());
	}

	[Fact]
	public void LabelsShowTheirTextInTheGamesLanguage()
	{
		StartGame();
		GameObject known = new GameObject("DRINK_USEDRINK");
		known.AddComponent<exSpriteFont>().text = "-";
		known.AddComponent<GameStringFont>();
		GameObject unknown = new GameObject("NOT_A_TEXT");
		unknown.AddComponent<exSpriteFont>().text = "-";
		unknown.AddComponent<GameStringFont>();
		Engine.Step();
		Assert.Equal("Use a drink", known.GetComponent<exSpriteFont>().text);
		Assert.Equal("-", unknown.GetComponent<exSpriteFont>().text);
	}
}
