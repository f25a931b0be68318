using System;
using UnityEngine;
using Xunit;

// The game entered at a fishing point, with the models it loads (Models.cs) and the few GUI objects
// that the tests of jobs 13-17 tap; shared by IslandTests and QuestTests.
public abstract class IslandGame : GameTest
{
	// Starts the game and goes to the map and point as the title does when it is tapped (the opening
	// itself is job 4); setup runs on the fresh save first.
	protected static void Enter(MAP_KIND map, MapBase.FISHING_POINT point, Action setup = null)
	{
		for (int i = 0; i < 10; i++)
		{
			Models.Rod("rod_0" + i);
			Models.Reel("reel_0" + i);
			Idle(Models.Lure("lure_0" + i));
		}
		for (int i = 0; i < 5; i++) Models.Map(i);
		Models.Opening(Models.Map(0));
		for (int i = 1; i <= 4; i++) Idle(Models.Boat("ship_0" + i));
		Models.Player(0);
		Scene.Load();
		Engine.RunUntil(() => Main.GetState() == Main.STATE.INVITE_CHECK, 1f);
		// The tutorials (job 18) are done: cast, quest menu and start, fishing point, lure, hook.
		foreach (int t in new[] { 0, 1, 3, 4, 6, 14 }) Data.SetTutorialNoFlag(t, 1);
		if (setup != null) setup();
		Main.ReqChange(Main.CHANGE_KIND.MAP, map, point);
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
	}

	// The clip that Init plays and SetPause (a menu opening) slows by name.
	static void Idle(GameObject model)
	{
		Animation a = model.GetComponent<Animation>();
		if (a["idle"] == null) a.AddClip(Models.Clip(1f), "idle");
	}

	protected static bool RunTo(Main.STATE s, float seconds = 10f) { return Engine.RunUntil(() => Main.GetState() == s, seconds); }

	// A scene object under parent (a prefab part under a prefab) with these components; a BoxCollider
	// is a 100 x 60 touch target.
	protected static GameObject Add(GameObject parent, string name, params Type[] comps)
	{
		GameObject go = parent == null ? new GameObject(name) : Models.Part(parent, name);
		foreach (Type t in comps)
		{
			Component c = go.AddComponent(t);
			if (c is BoxCollider) ((BoxCollider)c).size = new Vector3(100f, 60f, 10f);
		}
		return go;
	}

	// A dialog in the scene with its script (which registers it by name), its texts and its buttons
	// (index 0 = yes, left to right); with no buttons a tap closes it.
	protected static GameObject Dialog(string name, Type script, string[] texts, params string[] buttons)
	{
		GameObject d = Add(null, name, typeof(BoxCollider));
		d.transform.position = new Vector3(0f, 0f, -100f);
		foreach (string t in texts) Add(d, t, typeof(exSpriteFont));
		for (int i = 0; i < buttons.Length; i++) Add(d, buttons[i], typeof(BoxCollider), typeof(GUICollider)).transform.localPosition = new Vector3(-150f + 300f * i, 0f, 0f);
		d.AddComponent(script);
		return d;
	}

	// The prefab that GUIMain.ReqScreen(name) loads, with the screen's script.
	protected static GameObject ScreenPrefab(string name, Type script)
	{
		GameObject p = (GameObject)Resources.Load("Screen/" + name, typeof(GameObject));
		p.AddComponent(script);
		return p;
	}

	// The stage select screen with an island's three points.
	protected static void StageSelect(string island)
	{
		GameObject i = Add(ScreenPrefab("UIStageSelect", typeof(GUIStageSelect)), island);
		Add(i, "locater");
		for (int n = 0; n < 3; n++) Add(i, "StageSelect0" + n, typeof(BoxCollider), typeof(GUICollider)).transform.localPosition = new Vector3(-150f + 150f * n, 0f, 0f);
	}

	protected static void AllPointsAnnounced()
	{
		for (int m = 0; m < 5; m++) for (int p = 0; p < 3; p++) Data.SetDialogFishingPoint((MAP_KIND)m, (MapBase.FISHING_POINT)p);
	}

	// A finger down and up on the object, seen through the GUI camera (world 0,0 is screen 240,400).
	protected static void Tap(GameObject go)
	{
		Engine.Run(0.5f);
		Vector3 p = go.transform.position;
		foreach (TouchPhase ph in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(p.x + Screen.width / 2, p.y + Screen.height / 2), phase = ph });
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Run(0.5f);
	}
}

// Job 13 (islands and fishing points) and 17 (special stage).
public class IslandTests : IslandGame
{
	const MAP_KIND Home = MAP_KIND.BRINONO_LAND;

	[Fact]
	public void TheStageSelectScreenTakesTheBoatToAPointOnAnotherIsland()
	{
		Enter(Home, MapBase.FISHING_POINT.LEVEL1, () =>
		{
			Data.SetEquipShipEnable(BoatBase.KIND.BOAT_1, 1);
			Data.SetLevel(20);
			AllPointsAnnounced();
		});
		StageSelect("SnowLand");
		GUIMain.GoStageSelect("SnowLand");
		Engine.Run(0.5f);
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Tap(GameObject.Find("GUI/UIStageSelect/SnowLand/StageSelect01"));
		Assert.True(RunTo(Main.STATE.STAGE_CHANGE_01));
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
		Assert.Equal(MAP_KIND.SNOW_LAND, Main.GetMapKind());
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, Main.GetMapFishPointNum());
		MAP_KIND map = MAP_KIND.NONE;
		MapBase.FISHING_POINT point = MapBase.FISHING_POINT.NONE;
		Data.GetMap(ref map, ref point);
		Assert.Equal(MAP_KIND.SNOW_LAND, map);
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, point);
		Assert.True(Data.GetUnlockFishingPoint(MAP_KIND.SNOW_LAND, MapBase.FISHING_POINT.LEVEL2));
		Assert.True(Data.GetMapInEnable(MAP_KIND.SNOW_LAND));
	}

	[Fact]
	public void TheMapSelectShowsWhichIslandsAreOpenAndFishingStartsWhereTapped()
	{
		Enter(Home, MapBase.FISHING_POINT.LEVEL1, () => Data.SetLevel(3));
		GameObject screen = ScreenPrefab("UIMapSelect", typeof(GUIMapSelect));
		string[] islands = { "BrinonoLand", "SnowLand", "Jungle", "Resort", "SkyLand" };
		for (int i = 0; i < 5; i++)
		{
			GameObject m = Add(screen, "UIMap" + islands[i], typeof(BoxCollider), typeof(GUICollider));
			m.transform.localPosition = new Vector3(0f, 300f - 120f * i, 0f);
			Add(m, "New");
			Add(m, "UIMapLockParts");
		}
		StageSelect("BrinonoLand");
		// Level 3 opens the home island's second point: it is announced once.
		GameObject news = Dialog("FishingPointOpenDialog", typeof(FishingPointOpenDialog), new[] { "FISHINGPOINTOPEN01_TEXT" });
		Assert.True(RunTo(Main.STATE.FISHING_NEW_POINT_01));
		Assert.Equal(string.Format(GameString.GetString("NEW_FISHING_POINT_TEXT_4"), GameString.GetString("BRINONO LAND"), GameString.GetString("MARU2")),
			news.transform.Find("FISHINGPOINTOPEN01_TEXT").GetComponent<exSpriteFont>().text);
		Tap(news);
		Engine.Run(0.5f);
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
		Assert.True(Data.GetDialogFishingPoint(Home, MapBase.FISHING_POINT.LEVEL2));
		Assert.False(Main.ReqChange(Main.CHANGE_KIND.MAP, Home, MapBase.FISHING_POINT.LEVEL1));

		Main.ReqChange(Main.CHANGE_KIND.MAP_SELECT);
		Assert.True(RunTo(Main.STATE.UI_WAIT));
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

		Tap(GameObject.Find("GUI/UIMapSelect/UIMapBrinonoLand"));
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Tap(GameObject.Find("GUI/UIStageSelect/BrinonoLand/StageSelect01"));
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
		Assert.Equal(Home, Main.GetMapKind());
		Assert.Equal(MapBase.FISHING_POINT.LEVEL2, Main.GetMapFishPointNum());
		Assert.False(Common.CheckNewFishingPoint(Home));
	}

	[Fact]
	public void IslandsOpenWithTheirBoatAndPointsWithTheLevel()
	{
		StartGame();
		sParamManager pm = Main.GetParamManager();
		// The sky island opens only for the special stage's time.
		Assert.True(Common.CheckMapLock(MAP_KIND.SKY_LAND));
		Assert.False(Common.CheckNewFishingPoint(MAP_KIND.SKY_LAND));
		Data.SetSpecialFlag(1);
		Assert.False(Common.CheckMapLock(MAP_KIND.SKY_LAND));
		Assert.True(Common.CheckNewFishingPoint(MAP_KIND.SKY_LAND, MapBase.FISHING_POINT.LEVEL1));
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
		Enter(Home, MapBase.FISHING_POINT.LEVEL1, AllPointsAnnounced);
		StageSelect("SkyLand");
		GameObject ask = Dialog("ParadiceTimeStartDialogYN", typeof(CommonDialog), new string[0], "Yes", "No");
		GameObject end = Dialog("FeverTimeEndDialog", typeof(CommonDialog), new string[0]);
		// Catches fill the gauge one each (ExecFishRise00); it holds 20 before the first stage.
		Data.AddSpecialGauge(25);
		Assert.Equal(20, Data.GetSpecialGauge());
		Assert.True(RunTo(Main.STATE.SPECIAL_STAGE_DIALOG));
		Tap(ask.transform.Find("Yes").gameObject);
		Assert.True(RunTo(Main.STATE.SPECIAL_STAGE_01));
		Assert.True(RunTo(Main.STATE.UI_WAIT));
		Engine.Run(0.5f);
		Assert.Equal("UIStageSelect", GUIMain.gUIScreen);
		Assert.Equal("SkyLand", GUIMapSelect.selectMap);
		Assert.True(Data.GetSpecialFlag());
		Assert.Equal(0, Data.GetSpecialGauge());
		Assert.Equal(30, Data.GetSpecialGaugeMax());

		Tap(GameObject.Find("GUI/UIStageSelect/SkyLand/StageSelect00"));
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
		Assert.Equal(MAP_KIND.SKY_LAND, Main.GetMapKind());
		double minutes = sParamManager.GetSpecialMinutes();
		Data.SetSpecialLastTime(DateTime.Now.AddMinutes(-minutes + 0.1));
		Engine.Run(0.5f);
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
		// Time is up: the boat goes back to where the warp started.
		Data.SetSpecialLastTime(DateTime.Now.AddMinutes(-minutes));
		Assert.True(RunTo(Main.STATE.SPECIAL_STAGE_END_01));
		Assert.False(Data.GetSpecialFlag());
		Tap(end);
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
		Assert.Equal(Home, Main.GetMapKind());
		Assert.Equal(MapBase.FISHING_POINT.LEVEL1, Main.GetMapFishPointNum());
		Assert.True(Common.CheckMapLock(MAP_KIND.SKY_LAND));
	}

	[Fact]
	public void DecliningTheWarpStillOpensTheSkyIslandUntilItsTimeEnds()
	{
		Enter(Home, MapBase.FISHING_POINT.LEVEL1, AllPointsAnnounced);
		StageSelect("SkyLand");
		GameObject ask = Dialog("ParadiceTimeStartDialogYN", typeof(CommonDialog), new string[0], "Yes", "No");
		Data.AddSpecialGauge(Data.GetSpecialGaugeMax());
		Assert.True(RunTo(Main.STATE.SPECIAL_STAGE_DIALOG));
		Tap(ask.transform.Find("No").gameObject);
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(Home, Main.GetMapKind());
		Assert.False(Common.CheckMapLock(MAP_KIND.SKY_LAND));

		// Chosen on the map while fishing elsewhere, the sky island is reached by the warp.
		GUIMain.GoSkyLand();
		Tap(GameObject.Find("GUI/UIStageSelect/SkyLand/StageSelect00"));
		Assert.True(RunTo(Main.STATE.SPECIAL_STAGE_01));
		Assert.True(RunTo(Main.STATE.TOUCH_CAST_POINT));
		Assert.Equal(MAP_KIND.SKY_LAND, Main.GetMapKind());
		// A start time after now (the clock was put back) ends the time at once.
		Data.SetSpecialLastTime(DateTime.Now.AddHours(1));
		Assert.True(RunTo(Main.STATE.STAGE_CHANGE_01));
		Assert.False(Data.GetSpecialFlag());
	}
}
