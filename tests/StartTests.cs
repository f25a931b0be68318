using System;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Job 1 (start and new save), 2 (login bonus) and 3 (save, pause and quit).
public class StartTests : GameTest
{
	[Fact]
	public void FirstStartWritesTheNewSaveAndASecondKeepsIt()
	{
		StartGame();
		Assert.Equal(1, PrefInt("GAME_INIT"));
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Assert.True(Data.GetUnlockMap(Home));
		Assert.True(Data.GetUnlockMap(MAP_KIND.SKY_LAND));
		Assert.False(Data.GetUnlockMap(MAP_KIND.SNOW_LAND));
		Assert.Equal(10, Data.GetHungry());
		Assert.Equal(100, Data.GetEquipRodHP(RodBase.KIND.DEFAULT));
		Data.AddPoint(250);
		Engine.Quit();

		Restart();
		StartGame();
		Assert.Equal(250, Data.GetPoint());
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.DEFAULT));
	}

	[Fact]
	public void NewSaveSettingsAndTheScreenLockFollowTheSavedSetting()
	{
		StartGame();
		Assert.True(Data.GetBgmEnable() && Data.GetSEEnable() && Data.GetEnvEnable() && Data.GetVibrateEnable());
		Assert.False(Data.GetHandSet());
		Assert.False(Data.GetOPWatchedFLag());
		// The setting is off, so the phone is told to keep the screen on.
		Assert.False(Data.GetScreenLockEnable());
		Assert.True(Native.getScreenLockMode());
		Data.SetScreenLockEnable(1);
		Engine.Quit();

		Restart();
		StartGame();
		Assert.True(Data.GetScreenLockEnable());
		Assert.False(Native.getScreenLockMode());
	}

	[Fact]
	public void LoginBonusStampsConsecutiveDaysAndRewardsDaysThreeFiveAndSeven()
	{
		StartAt(TOUCH_CAST_POINT);
		LoginContinuityDialog dialog = LoginDialog();
		int drinks = 0;
		for (int day = 1; day <= 8; day++)
		{
			DaysPass(1);
			Resume();
			Assert.Equal((day - 1) % 7 + 1, ClaimLoginBonus(dialog));
			drinks += day == 3 ? 1 : day == 5 ? 3 : 0;
			Assert.Equal(drinks, Data.GetDrinkCount());
			Assert.Equal(day >= 7 ? 1 : 0, Data.GetEquipRodCount(RodBase.KIND.ROD_9));
		}
	}

	[Fact]
	public void LoginBonusNeedsANewDayAndAMissedDayRestartsTheRun()
	{
		// No bonus on the first day, nor on coming back the same day.
		StartAt(TOUCH_CAST_POINT);
		Engine.Run(0.2f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Resume();
		Engine.Run(0.2f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(-1, Data.GetLoginCount());

		// A start the next day (not a resume) gives day 1, the day after day 2.
		Engine.Quit();
		Restart();
		DaysPass(1);
		StartAt(TOUCH_CAST_POINT);
		LoginContinuityDialog dialog = LoginDialog();
		Assert.Equal(1, ClaimLoginBonus(dialog));
		DaysPass(1);
		Resume();
		Assert.Equal(2, ClaimLoginBonus(dialog));

		// Two days away: the run starts again at day 1.
		DaysPass(2);
		Resume();
		Assert.Equal(1, ClaimLoginBonus(dialog));
	}

	[Fact]
	public void ADueBonusIsKeptThroughAnotherPauseTheSameDay()
	{
		StartAt(TOUCH_CAST_POINT);
		LoginContinuityDialog dialog = LoginDialog();
		GUIMain.ReqScreen("GameFace");
		Engine.Run(0.1f);
		// The menu holds the game: the next day's bonus waits under it, through a second trip to
		// the background.
		Tap(Face + "FaceUIConfigHelp");
		Assert.Equal("UIMenu", GUIMain.gUIScreen);
		DaysPass(1);
		Resume();
		Resume();
		GUIMain.ExitScreen();
		Assert.Equal(1, ClaimLoginBonus(dialog));
	}

	[Fact]
	public void PauseInGameSavesAndSendsThePageViews()
	{
		StartAt(TOUCH_CAST_POINT);
		Data.AddPoint(120);
		Data.AddLevel(2);
		Data.AddFishCount(FISH_INDEX.FISH_001, 2);
		Data.AddFishCount(FISH_INDEX.FISH_004, 1);
		Engine.Pause(true);
		// Level 2, not paying, the cast (REEL) tutorial as the furthest done, two kinds caught.
		Assert.Equal(new[] { "/L/2", "/P/0", "/T/1", "/F/2/" + Params.GetFishNum() }, Log("Analytics: page view "));

		// The phone ends the app in the background: no quit, what the pause wrote stays.
		Restart();
		StartGame();
		Assert.Equal(120, Data.GetPoint());
		Assert.Equal(2, Data.GetLevel());
	}

	[Fact]
	public void PauseWhileTheSaveIsLockedWritesNothing()
	{
		// Before GAME_READY unlocks it (the opening), a pause sends the views but keeps the file.
		StartGame();
		Data.AddPoint(50);
		Engine.Pause(true);
		Assert.Single(Log("Analytics: page view /L/"));
		Restart();
		StartGame();
		Assert.Equal(0, Data.GetPoint());

		// In the game, a pause writes it; leaving the game (RELEASE) locks it again.
		Data.SetLock(false);
		Data.AddPoint(70);
		Engine.Pause(true);
		Data.SetLock(true);
		Data.AddPoint(5);
		Engine.Pause(true);
		Restart();
		StartGame();
		Assert.Equal(70, Data.GetPoint());
	}

	// The continuity dialog: seven frames, each with its stamp.
	static LoginContinuityDialog LoginDialog() { return Dialog<LoginContinuityDialog>("LogInContinuityDialog"); }

	// Waits for the login bonus dialog, closes it with a tap, closes the day's reward dialog if one
	// follows (days 3, 5, 7) and waits for the game to go on; gives the number of stamps shown.
	static int ClaimLoginBonus(LoginContinuityDialog dialog)
	{
		RunTo(LOGIN_BONUS_01, 1f);
		Engine.Run(0.5f);
		int stamps = 0;
		for (int i = 1; i <= 7; i++)
		{
			if (dialog.transform.Find("Frame" + i + "/BonusStamp").localPosition.z > -100f) stamps++;
		}
		Tap(dialog, 0.3f);
		GameObject reward = GameObject.Find("GUI/LoginBonus" + stamps + "Dialog");
		if (reward != null) Tap(reward.transform, 0f);
		RunTo(TOUCH_CAST_POINT, 2f);
		return stamps;
	}

	// Days pass while the app is away: the saved login date is moved back (its setter never moves it
	// back, as it refuses a clock turned back).
	static void DaysPass(int days)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_LOGIN_TIME", DateTime.Now.AddDays(-days).ToString());
	}

	// The app goes to the background and comes back.
	static void Resume()
	{
		Engine.Pause(true);
		Engine.Pause(false);
	}

	[Fact]
	public void TheLoginBonusDialogWorksBesideAPartWithAShortName()
	{
		// A part of the dialog named shorter than "Frame1".
		StartAt(TOUCH_CAST_POINT, () => new GameObject("Base").transform.parent = GameObject.Find("GUI/LogInContinuityDialog").transform);
		DaysPass(1);
		Resume();
		Assert.Equal(1, ClaimLoginBonus(LoginDialog()));
	}
}
