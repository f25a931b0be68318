using System;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Job 13 (islands and fishing points) and 17 (special stage).
public class IslandTests : GameTest
{
	static void AllPointsAnnounced()
	{
		for (int m = 0; m < 5; m++) for (int p = 0; p < 3; p++) Data.SetDialogFishingPoint((MAP_KIND)m, (MapBase.FISHING_POINT)p);
	}

	[Fact]
	public void TheStageSelectScreenTakesTheBoatToAPointOnAnotherIsland()
	{
		StartFishing(() =>
		{
			Data.SetEquipShipEnable(BoatBase.KIND.BOAT_1, 1);
			Data.SetLevel(20);
			AllPointsAnnounced();
		});
		// The face's map button shows the island fished; "other island" leads to the map.
		Tap(Face + "FaceUIMap");
		Assert.NotNull(GameObject.Find("GUI/UIStageSelect/BrinonoLand"));
		Tap("GUI/UIStageSelect/StageSelectStringBar/StageSelectOtherIsland");
		Tap("GUI/UIMapSelect/UIMapSnowLand");
		Tap("GUI/UIStageSelect/SnowLand/StageSelect01");
		RunTo(STAGE_CHANGE_01);
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(MAP_KIND.SNOW_LAND, Main.GetMapKind());
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, Main.GetMapFishPointNum());
		Assert.Equal((MAP_KIND.SNOW_LAND, MapBase.FISHING_POINT.LEVEL2), SavedMap());
		Assert.True(Data.GetUnlockFishingPoint(MAP_KIND.SNOW_LAND, MapBase.FISHING_POINT.LEVEL2));
		Assert.True(Data.GetMapInEnable(MAP_KIND.SNOW_LAND));
		// The island screen, gone, has given the view back to the main camera.
		Assert.True(GUIMain.mainCamera.gameObject.activeSelf);
	}

	[Fact]
	public void TheMapSelectShowsWhichIslandsAreOpenAndFishingStartsWhereTapped()
	{
		StartFishing(() => Data.SetLevel(3));
		// Level 3 opens the home island's second point: it is announced once.
		FishingPointOpenDialog news = Dialog<FishingPointOpenDialog>("FishingPointOpenDialog");
		RunTo(FISHING_NEW_POINT_01);
		Assert.Equal(string.Format(GameString.GetString("NEW_FISHING_POINT_TEXT_4"), GameString.GetString("BRINONO LAND"), GameString.GetString("MARU2")),
			Text(news, "FISHINGPOINTOPEN01_TEXT"));
		Tap(news);
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.True(Data.GetDialogFishingPoint(Home, MapBase.FISHING_POINT.LEVEL2));
		Assert.False(Main.ReqChange(Main.CHANGE_KIND.MAP, Home, P1));

		Main.ReqChange(Main.CHANGE_KIND.MAP_SELECT);
		RunTo(UI_WAIT);
		Engine.Run(0.5f);
		Assert.True(Main.IsStageBlank());
		Assert.True(Main.IsTopMenu());
		Assert.Equal("UIMapSelect", GUIMain.gUIScreen);
		// The snow island is locked (no sailboat); the home island has a new point (level 3).
		Func<string, bool> on = path => GameObject.Find("GUI/UIMapSelect").transform.Find("UIMap" + path).gameObject.activeSelf;
		Assert.False(on("BrinonoLand/UIMapLockParts"));
		Assert.True(on("SnowLand/UIMapLockParts"));
		Assert.True(on("BrinonoLand/New"));
		Assert.False(on("SnowLand/New"));

		Tap("GUI/UIMapSelect/UIMapBrinonoLand");
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		// The third point wants level 6 (shown one up) and takes no tap; the second is new.
		const string Points = "GUI/UIStageSelect/BrinonoLand/StageSelect0";
		Assert.Equal("Lv.07", Text(Points + "2/StageClose/STAGECLOSE"));
		Assert.False(GameObject.Find(Points + "2").GetComponent<Collider>().enabled);
		Assert.NotNull(GameObject.Find(Points + "1/New"));
		Tap(Points + "1");
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(Home, Main.GetMapKind());
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, Main.GetMapFishPointNum());
		Assert.False(Common.CheckNewFishingPoint(Home));
	}

	[Fact]
	public void IslandsOpenWithTheirBoatAndPointsWithTheLevel()
	{
		StartGame();
		sParamManager pm = Params;
		// The sky island opens only for the special stage's time.
		Assert.True(Common.CheckMapLock(MAP_KIND.SKY_LAND));
		Assert.False(Common.CheckNewFishingPoint(MAP_KIND.SKY_LAND));
		Data.SetSpecialFlag(1);
		Assert.False(Common.CheckMapLock(MAP_KIND.SKY_LAND));
		Assert.True(Common.CheckNewFishingPoint(MAP_KIND.SKY_LAND, P1));
		// The others open with the boat that the map table names.
		for (MAP_KIND m = MAP_KIND.SNOW_LAND; m <= MAP_KIND.RESORT; m++)
		{
			Data.SetLevel(pm.GetMapParam(m).Level[0]);
			Assert.True(Common.CheckMapLock(m));
			Assert.False(Common.CheckNewFishingPoint(m));
			Data.SetEquipShipEnable(pm.GetMapParam(m).UnlockShip, 1);
			Assert.False(Common.CheckMapLock(m));
			Assert.True(Common.CheckNewFishingPoint(m));
		}
		// A point is new once the level reaches it, until the boat has been there.
		int need = pm.GetMapParam(Home).Level[2];
		Data.SetLevel(need - 1);
		Assert.False(Common.CheckNewFishingPoint(Home, MapBase.FISHING_POINT.LEVEL3));
		Data.SetLevel(need);
		Assert.True(Common.CheckNewFishingPoint(Home, MapBase.FISHING_POINT.LEVEL3));
		Data.SetUnlockFishingPoint(Home, MapBase.FISHING_POINT.LEVEL3);
		Assert.False(Common.CheckNewFishingPoint(Home, MapBase.FISHING_POINT.LEVEL3));
		Assert.False(Common.CheckNewFishingPoint(Home, MapBase.FISHING_POINT.NUM));
	}

	[Fact]
	public void AFullGaugeWarpsTheBoatToTheSkyIslandForTenMinutes()
	{
		StartFishing(AllPointsAnnounced);
		CommonDialog ask = Dialog<CommonDialog>("ParadiceTimeStartDialogYN");
		CommonDialog end = Dialog<CommonDialog>("FeverTimeEndDialog");
		// Catches fill the gauge one each (ExecFishRise00); it holds 20 before the first stage.
		Data.AddSpecialGauge(25);
		Assert.Equal(20, Data.GetSpecialGauge());
		RunTo(SPECIAL_STAGE_DIALOG);
		Tap(ask.transform.Find("Yes"));
		RunTo(SPECIAL_STAGE_01);
		RunTo(UI_WAIT);
		Engine.Run(0.5f);
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.Equal("SkyLand", GUIMapSelect.selectMap);
		Assert.True(Data.GetSpecialFlag());
		Assert.Equal(0, Data.GetSpecialGauge());
		Assert.Equal(30, Data.GetSpecialGaugeMax());

		Tap("GUI/UIStageSelect/SkyLand/StageSelect00");
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(MAP_KIND.SKY_LAND, Main.GetMapKind());
		double minutes = sParamManager.GetSpecialMinutes();
		Data.SetSpecialLastTime(DateTime.Now.AddMinutes(-minutes + 0.1));
		Engine.Run(0.5f);
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		// Time is up: the boat goes back to where the warp started.
		Data.SetSpecialLastTime(DateTime.Now.AddMinutes(-minutes));
		RunTo(SPECIAL_STAGE_END_01);
		Assert.False(Data.GetSpecialFlag());
		Tap(end);
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(Home, Main.GetMapKind());
		Assert.Equal(P1, Main.GetMapFishPointNum());
		Assert.True(Common.CheckMapLock(MAP_KIND.SKY_LAND));
	}

	[Fact]
	public void DecliningTheWarpStillOpensTheSkyIslandUntilItsTimeEnds()
	{
		StartFishing(AllPointsAnnounced);
		CommonDialog ask = Dialog<CommonDialog>("ParadiceTimeStartDialogYN");
		Data.AddSpecialGauge(Data.GetSpecialGaugeMax());
		RunTo(SPECIAL_STAGE_DIALOG);
		Tap(ask.transform.Find("No"));
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(Home, Main.GetMapKind());
		Assert.False(Common.CheckMapLock(MAP_KIND.SKY_LAND));

		// Chosen on the map while fishing elsewhere, the sky island is reached by the warp.
		GUIMain.GoSkyLand();
		Tap("GUI/UIStageSelect/SkyLand/StageSelect00");
		RunTo(SPECIAL_STAGE_01);
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(MAP_KIND.SKY_LAND, Main.GetMapKind());
		// A start time after now (the clock was put back) ends the time at once.
		Data.SetSpecialLastTime(DateTime.Now.AddHours(1));
		RunTo(SPECIAL_STAGE_END_01);
		Tap("GUI/FeverTimeEndDialog");
		RunTo(STAGE_CHANGE_01);
		Assert.False(Data.GetSpecialFlag());
	}

	[Fact]
	public void ASpecialStageChangeWarpsTheBoatToTheSkyIsland()
	{
		StartFishing(AllPointsAnnounced);
		Data.SetSpecialFlag(1);
		Assert.True(Main.ReqChange(Main.CHANGE_KIND.SPECIAL_STAGE));
		RunTo(SPECIAL_STAGE_01);
		RunTo(TOUCH_CAST_POINT);
		Assert.Equal(MAP_KIND.SKY_LAND, Main.GetMapKind());
		Assert.Equal(P1, Main.GetMapFishPointNum());
		Assert.Equal((MAP_KIND.SKY_LAND, P1), SavedMap());
	}

	[Fact]
	public void TheMapButtonGoesBackToItsPlaceAfterTheFishingPointTutorial()
	{
		// The face's buttons sit lower under a moved locator.
		StartFishing(() =>
		{
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT, 0);
			Data.SetLevel(3);
		}, () => GameObject.Find(Face.TrimEnd('/')).transform.localPosition = new Vector3(0f, -50f, 0f));
		Transform map = GameObject.Find(Face + "FaceUIMap").transform;
		Vector3 at = map.localPosition;
		Engine.Run(0.5f);
		Assert.NotNull(GameObject.Find("TU007GoFishingPoint"));
		Tap(map);
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.Equal(at, map.localPosition);
	}

	[Fact]
	public void TheStageSelectForAnIslandItDoesNotKnowShowsNothingWhileAQuestIsOn()
	{
		StartAt(UI_WAIT);
		Data.SetQuestPlaying(QUEST_KIND.QE_002);
		GUIMain.GoStageSelect("Nowhere");
		Engine.Run(0.5f);
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.Empty(Log("Exception: "));
	}
}
