using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Jobs 4 (opening and title), 5 (fishing), 6 (fishing failure), 7 (equipment wear and breakage) and
// 9 (the cast's cost in hunger), played with taps, swipes, shakes and keys.
public class FishingTests : GameTest
{
	internal static readonly Vector2 Center = new Vector2(240f, 400f);	// open sea
	static readonly Vector2 CastButton = new Vector2(240f, 100f);	// SkeletonPlate

	static void Touch(Vector2 p, TouchPhase phase) { Input.SetTouches(new Touch { position = p, phase = phase }); }

	// A touch that lasts one frame.
	static void Touch(Vector2 p)
	{
		Touch(p, TouchPhase.Began);
		Engine.Step();
		Input.SetTouches();
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	// The app starts and plays the opening.
	static void Start()
	{
		StartGame();
	}

	// The screen point of the sea this far behind the rod (turned by angle degrees).
	static Vector2 Sea(float distance, float angle = 0f)
	{
		Vector3 p = Main.GetRod().GetPosition() + Quaternion.AngleAxis(angle, Vector3.up) * -Main.GetBoat().transform.forward * distance;
		p.y = Main.GetSeaHeight();
		return sCameraManager.GetCamera().WorldToScreenPoint(p);
	}

	// The cast point's distance from the rod and its angle off the boat's stern.
	static float CastDistance()
	{
		Vector3 rod = Main.GetRod().GetPosition();
		rod.y = Main.GetSeaHeight();
		return Vector3.Distance(rod, Main.GetRod().GetCastEndPos());
	}

	static float CastAngle()
	{
		Vector3 d = Main.GetRod().GetCastEndPos() - Main.GetRod().GetPosition();
		d.y = 0f;
		return Vector3.Angle(d, -Main.GetBoat().transform.forward);
	}

	// Aims at open sea and taps the cast button.
	static void Cast()
	{
		Tap(Sea(35f));
		Tap(CastButton);
	}

	// Casts and waits for a bite.
	static void CastToBite()
	{
		Cast();
		Assert.Equal(CAST_FIRST, Main.GetState());
		RunTo(HOOK_00, 30f);
	}

	// Casts and hooks the fish that bites.
	internal static void Hook()
	{
		CastToBite();
		Tap(Center);
		RunTo(HIT_00, 1f);
	}

	static sFishBase.ACTION Run()
	{
		sFishBase fish = Main.GetHitFish();
		return fish != null ? fish.GetEscapeIndex() : sFishBase.ACTION.READY;
	}

	// The fight, frame by frame: against the fish (swipes against its run, taps while it runs
	// straight) or with it (swipes along its run, no taps).
	internal static void Fight(bool against, Action<sFishBase.ACTION> each = null)
	{
		for (int frame = 0; Main.GetState() == HIT_00 && frame < 60 * 120; frame++)
		{
			if (each != null) each(Run());
			int f = frame % 18;
			sFishBase.ACTION run = Run();
			if (run == sFishBase.ACTION.ESC_CENTER)
			{
				if (against && f % 6 < 2) Touch(Center, f % 6 == 0 ? TouchPhase.Began : TouchPhase.Ended);
				else Input.SetTouches();
			}
			else if (run != sFishBase.ACTION.READY)
			{
				float x = (run == sFishBase.ACTION.ESC_LEFT) == against ? 30f + 24f * f : 450f - 24f * f;
				Touch(new Vector2(x, 600f), f == 0 ? TouchPhase.Began : f == 17 ? TouchPhase.Ended : TouchPhase.Moved);
			}
			Engine.Step();
		}
		Input.SetTouches();
	}

	// The failure dialog shows the failure's text.
	static Transform FailureShown(FishingFailureDialog.KIND kind)
	{
		RunTo(FISH_FAILED_01, 5f);
		GameObject dialog = GameObject.Find("GUI/FishingFailureDialog");
		Assert.NotNull(dialog);
		Assert.Equal(GameString.GetString("FISH_FAILED_" + kind), Text(dialog.transform, "Text2"));
		return dialog.transform;
	}

	[Fact]
	public void OpeningPlaysToTheTitleWhereATapStartsTheGame()
	{
		Start();
		Assert.Equal(OPENING_01, Main.GetState());
		Assert.False(Shown("GUI/OPENING_SKIP"));
		// Not yet watched: a tap does not skip the cruise. Its first leg (2 s) goes from the map's
		// OP01_shipmove_01 toward _02; the second starts at OP04_shipmove_01.
		Transform op = Params.GetMapObject(0).transform.Find("chr_null/OP");
		Tap(Center);
		Engine.Run(1f);
		float x = op.Find("OP01_shipmove_01").position.x + (op.Find("OP01_shipmove_02").position.x - op.Find("OP01_shipmove_01").position.x) * Time.time / 2f;
		Assert.InRange(Main.GetEventBoat().transform.position.x, x - 0.5f, x);
		RunTo(OPENING_02, 2f);
		Assert.Equal(op.Find("OP04_shipmove_01").position.x, Main.GetEventBoat().transform.position.x, 3);
		RunTo(OPENING_06, 10f);
		// The legs last 2, 2.5, 1, 1 and 0.5 seconds.
		Assert.InRange(Time.time, 7f, 7.5f);
		Assert.True(Shown("GUI/Title"));
		Assert.True(Shown("GUI/TITLE_START"));
		RunTo(OPENING_07, 1f);
		Assert.False(Data.GetOPWatchedFLag());
		// The tap starts the game on the first island, with the cast tutorial.
		Tap(Center);
		RunTo(TUTORIAL_CAST_00, 2f);
		Assert.True(Data.GetOPWatchedFLag());
		Assert.False(Shown("GUI/Title"));
		Assert.True(Shown("GUI/Face/GameFace"));
		Assert.Equal((Home, P1), SavedMap());
		Assert.Null(Main.GetEventBoat());
		Assert.NotNull(Main.GetBoat());
		Assert.False(Shown("Momo(Clone)"));
	}

	[Fact]
	public void OnceWatchedATapSkipsTheCruiseToTheTitle()
	{
		Start();
		Data.SetOPWatchedFLag(true);
		Engine.Quit();
		Restart();
		Start();
		Engine.Step();
		Assert.True(Shown("GUI/OPENING_SKIP"));
		float tapped = Time.time;
		Tap(Center);
		RunTo(OPENING_06, 1f);
		Assert.InRange(Time.time - tapped, 0f, 0.2f);
		Assert.False(Shown("GUI/OPENING_SKIP"));
		Assert.True(Shown("GUI/Title"));
		// A tap before the title's 0.8 s starts the game too.
		Tap(Center);
		RunTo(OPENING_END, 0.1f);
		RunTo(LOAD_00, 0.1f);
	}

	[Fact]
	public void ACaughtFishIsRecordedInTheSave()
	{
		StartFishing();
		sParamManager pm = Params;
		// The first lure draws rarity B only, the first reel the largest fifth of sizes: a big fish,
		// hung up on the boat.
		pm.GetLureParam(0).RarityPer = new[] { 0, 1, 0, 0, 0 };
		pm.GetReelParam(0).SizeRarityPer = new[] { 1, 0, 0, 0, 0 };
		int exp = Data.GetExp(), point = Data.GetPoint(), ranking = Data.GetRankingPoint(), gauge = Data.GetSpecialGauge();
		Hook();
		Fight(true);
		Assert.Equal(FISH_PICKUP_01, Main.GetState());
		Tap(Center);
		RunTo(FISH_BIG_GET_03, 10f);
		Assert.Equal("fish_get", Main.GetHitFish().transform.parent.name);

		FISH_INDEX kind = Enumerable.Range(0, pm.GetFishNum()).Select(i => (FISH_INDEX)i).Single(i => Data.GetFishCount(i) > 0);
		FishParam fish = pm.GetFishParam(kind);
		Assert.Equal(1, Data.GetFishCount(kind));
		Assert.Equal(FISH_KIND.FISH, fish.Kind);
		Assert.Equal(FISH_RARITY.B, fish.Rarity);
		Assert.True(fish.MapSelect[(int)Home].Point1);
		float size = Data.GetFishSize(kind, 0);
		Assert.InRange(size, fish.SizeMax - (fish.SizeMax - fish.SizeMin) / 5f, fish.SizeMax);
		float scale = 1f + (size - fish.SizeMin) / (fish.SizeMax - fish.SizeMin) * sParamManager.GetFishScaleMax();
		Assert.Equal(exp + (int)(fish.Exp * scale), Data.GetExp());
		Assert.Equal(point + (int)(fish.Point * scale), Data.GetPoint());
		Assert.Equal(ranking + (int)(fish.Point * scale), Data.GetRankingPoint());
		Assert.Equal(gauge + 1, Data.GetSpecialGauge());
		Assert.Equal(1, Data.GetTotalFishCount());
		Assert.Equal(1, Data.GetFishingCount());
		Assert.Equal(kind, Data.GetFishSameIndex());
		Assert.Equal(1, Data.GetFishSameCount());
		// The catch dialog marks a first catch and a new record.
		Transform dialog = GameObject.Find("GUI/FishingSuccessDialog").transform;
		Assert.Equal(-10f, dialog.Find("New").localPosition.z);
		Assert.Equal(-10f, dialog.Find("HI_SCORE").localPosition.z);
		Escape();
		RunTo(TOUCH_CAST_POINT, 5f);
		Assert.Equal(0, Main.GetFishManager().GetFishNum());
		// The first rod, reel and lure never wear.
		Assert.Equal(pm.GetRodParam(0).HitPoint, Data.GetEquipRodHP(RodBase.KIND.DEFAULT));
		Assert.Equal(pm.GetReelParam(0).HitPoint, Data.GetEquipReelHP(ReelBase.KIND.DEFAULT));
		Assert.Equal(pm.GetLureParam(0).HitPoint, Data.GetEquipLureHP(LureBase.KIND.DEFAULT));
	}

	[Fact]
	public void TheCastPointIsKeptInRangeAndAShakeCasts()
	{
		StartFishing();
		// A touch above the horizon finds no sea.
		Tap(new Vector2(240f, 790f));
		Engine.Step();
		Assert.Equal(TOUCH_CAST_POINT, Main.GetState());
		Assert.False(Main.GetRod().IsCastPoint());
		// Too near is pushed out, too far pulled in, too far aside turned in toward the fan behind the
		// boat; a point inside is kept.
		Tap(Sea(10f));
		Assert.Equal(TOUCH_CAST_PANEL, Main.GetState());
		Assert.Equal(sParamManager.GetCastMinDis(), CastDistance(), 1);
		Touch(Sea(80f));
		Assert.Equal(sParamManager.GetCastMaxDis(), CastDistance(), 1);
		Touch(Sea(40f, 80f));
		Assert.InRange(CastAngle(), sParamManager.GetCastAngleYMax(), 79f);
		Touch(Sea(40f, -30f));
		Assert.Equal(30f, CastAngle(), 1);
		Assert.Equal(40f, CastDistance(), 1);
		// A weak shake does not cast; one at the cast power does.
		Input.SetAcceleration(new Vector3(0f, sParamManager.GetCastShakePower() * 0.9f, 0f));
		Engine.Step();
		Assert.Equal(TOUCH_CAST_PANEL, Main.GetState());
		Input.SetAcceleration(new Vector3(0f, sParamManager.GetCastShakePower(), 0f));
		Engine.Step();
		Input.SetAcceleration(Vector3.zero);
		Assert.Equal(CAST_FIRST, Main.GetState());
		// The lure flies to the cast point and sinks there, then comes back on the reel.
		RunTo(CAST_CHECK, 10f);
		Vector3 lure = Main.GetLure().GetPosition();
		Vector3 end = Main.GetRod().GetCastEndPos();
		Assert.Equal(end.x, lure.x, 1);
		Assert.Equal(end.z, lure.z, 1);
		Assert.Equal(Main.GetSeaHeight() - LureBase.Height, lure.y, 1);
		RunTo(CAST_WINDING_UP, 10f);
		float far = CastDistance();
		Engine.Run(1f);
		Vector3 rod = Main.GetRod().GetPosition();
		rod.y = Main.GetSeaHeight();
		Assert.True(Vector3.Distance(rod, Main.GetLure().GetPosition()) < far - 1f);
	}

	[Fact]
	public void AFishRunningStraightIsWonByTapsAndOnePlayedWithItsRunGetsAway()
	{
		StartFishing();
		sParamManager pm = Params;
		// Rarity C only, its fish weighted 0: the draw falls back to OBJ_003, which runs straight.
		pm.GetLureParam(0).RarityPer = new[] { 0, 0, 1, 0, 0 };
		FishParam[] rows = pm.p_FishParam.Where(p => p.Kind == FISH_KIND.FISH && p.Rarity == FISH_RARITY.C && p.MapSelect[0].Point1).ToArray();
		int[] weights = rows.Select(p => p.AppearancePer).ToArray();
		foreach (FishParam row in rows) row.AppearancePer = 0;
		Data.SetFishSameIndex(FISH_INDEX.OBJ_003);
		Data.SetFishSameCount(2);
		Hook();
		Fight(true, run => Assert.Equal(sFishBase.ACTION.ESC_CENTER, run));
		Assert.Equal(FISH_PICKUP_01, Main.GetState());
		Tap(Center);
		RunTo(FISH_MEDIUM_GET_03, 10f);
		Assert.Equal(1, Data.GetFishCount(FISH_INDEX.OBJ_003));
		Escape();
		// The third of a kind in a row: the same-fish dialog, and the streak starts again.
		RunTo(FISH_SAME_COUNT_01, 5f);
		Assert.Equal(GameString.GetString("FISH_SAME_TEXT"), Text("GUI/FishSameDialog/Text"));
		Assert.Equal(0, Data.GetFishSameCount());
		Assert.Equal(FISH_INDEX.NONE, Data.GetFishSameIndex());
		Engine.Run(0.5f);
		Tap(Center);
		RunTo(TOUCH_CAST_POINT, 1f);

		// A fish played with its runs gets away: the third escape in a row.
		for (int i = 0; i < rows.Length; i++) rows[i].AppearancePer = weights[i];
		Data.SetFishEscapeCount(2);
		Hook();
		Fight(false);
		FailureShown(FishingFailureDialog.KIND.ESCAPE);
		Assert.Equal(3, Data.GetFishEscapeCount());
		Assert.Equal(1, Data.GetTotalFishCount());
		// The fish swims off and leaves its place in the fish manager.
		Assert.Equal(1, Main.GetFishManager().GetFishNum());
		Engine.Run(2.1f);
		Assert.Equal(0, Main.GetFishManager().GetFishNum());
		Tap(Center);
		RunTo(FISH_ESCAPE_COUNT_01, 5f);
		Assert.Equal(GameString.GetString("FISH_ESCAPE_TEXT"), Text("GUI/FishEscapeDialog/Text"));
		Assert.Equal(0, Data.GetFishEscapeCount());
		Engine.Run(0.5f);
		Tap(Center);
		RunTo(TOUCH_CAST_POINT, 1f);
	}

	[Fact]
	public void ACastCostsHungerOnceMoreThanTenFishAreCaughtAndWithNoneLeftTheBearIsOfferedADrink()
	{
		StartFishing();
		Transform hungry = GUIForeman.GetDialog("BrinonoHungryDialog").transform;
		// Free until more than ten fish are caught (Main.CheckReward), then a point a cast.
		Data.AddTotalFishCount(10);
		for (int cost = 0; cost <= 1; cost++)
		{
			int hunger = Data.GetHungry();
			Cast();
			Assert.Equal(CAST_FIRST, Main.GetState());
			Assert.Equal(hunger - cost, Data.GetHungry());
			RunTo(CAST_WINDING_UP, 30f);
			Escape();
			RunTo(TOUCH_CAST_POINT, 2f);
			Data.AddTotalFishCount(1);
		}
		// None left: no cast; the hungry dialog offers to get a drink, or to drink one if there is one.
		Data.SetHungry(0);
		Tap(Sea(35f));
		foreach (string offer in new[] { "DRINK_UIEQUIP_GET", "DRINK_USEDRINK" })
		{
			Tap(CastButton);
			Assert.Equal(GAME_HUNGRY, Main.GetState());
			Assert.Equal(0, Data.GetHungry());
			Assert.Equal(GameString.GetString(offer), Text(hungry, "GetButton/Text1"));
			Tap(hungry.Find(offer == "DRINK_USEDRINK" ? "GetButton" : "NoButton"));
			Data.AddDrinkCount(1);
		}
		RunTo(DRINK_USE_01, 2f);
	}

	[Fact]
	public void TooQuickTooSlowRewindEscapeAndALatePickUpEndTheCast()
	{
		StartFishing();
		Params.GetLureParam(0).RarityPer = new[] { 0, 0, 1, 0, 0 };
		// A tap once the fish is near but before it bites: too quick, and the fish swims off.
		Cast();
		Assert.True(Engine.RunUntil(() => Main.GetFishManager().GetFishNum() > 0, 20f));
		Assert.Equal(CAST_WINDING_UP, Main.GetState());
		Tap(Center);
		Transform dialog = FailureShown(FishingFailureDialog.KIND.HOOK_QUICK);
		Assert.Equal(GameString.GetString("FISH_FAILED_C"), Text(dialog, "FISHINGFAILURE_TEXT"));
		Engine.Run(2.1f);
		Assert.Equal(0, Main.GetFishManager().GetFishNum());
		Tap(Center);
		RunTo(TOUCH_CAST_POINT, 1f);

		// No tap while it bites: too slow after a rarity C fish's hook window (0.6 s + 0.2 s a step
		// below A).
		CastToBite();
		float bite = Time.time;
		FailureShown(FishingFailureDialog.KIND.HOOK_SLOW);
		Assert.InRange(Time.time - bite, 0.95f, 1.1f);
		Engine.Run(0.5f);
		Tap(Center);
		RunTo(TOUCH_CAST_POINT, 3f);

		// The rewind button while reeling in, and Escape in the fight, end the cast with no dialog.
		Cast();
		RunTo(CAST_WINDING_UP, 30f);
		Tap(GUIForeman.gUICamera.WorldToScreenPoint(GameObject.Find("GUI/Face/GameFace/GameRewind").transform.position));
		Assert.Equal(FISH_FAILED_01, Main.GetState());
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.False(Shown("GUI/FishingFailureDialog"));
		Hook();
		Escape();
		RunTo(TOUCH_CAST_POINT, 1f);
		Assert.False(Shown("GUI/FishingFailureDialog"));

		// Fought to the boat but not picked up within 3 s: too slow.
		Hook();
		Fight(true);
		Assert.Equal(FISH_PICKUP_01, Main.GetState());
		float near = Time.time;
		FailureShown(FishingFailureDialog.KIND.PICKUP_SLOW);
		Assert.InRange(Time.time - near, 3f, 3.1f);
		Assert.Equal(0, Data.GetFishEscapeCount());
		Assert.Equal(0, Data.GetTotalFishCount());
	}

	[Fact]
	public void WornGearBreaksAtTheHookAndTheBestSpareTakesItsPlace()
	{
		// The equipped rod, reel and lure have one use left (the fish wear a rod by their attack);
		// a second lure and other rods and reels are spares.
		StartFishing();
		Data.SetEquipRodCount(RodBase.KIND.ROD_1, 1);
		Data.SetEquipRodCount(RodBase.KIND.ROD_2, 1);
		Data.SetEquipRod(RodBase.KIND.ROD_1);
		Data.SetEquipRodHP(RodBase.KIND.ROD_1, 2);
		Data.SetEquipReelCount(ReelBase.KIND.REEL_1, 1);
		Data.SetEquipReelCount(ReelBase.KIND.REEL_3, 1);
		Data.SetEquipReel(ReelBase.KIND.REEL_3);
		Data.SetEquipReelHP(ReelBase.KIND.REEL_3, 1);
		Data.SetEquipLureCount(LureBase.KIND.LURE_2, 2);
		Data.SetEquipLure(LureBase.KIND.LURE_2);
		Data.SetEquipLureHP(LureBase.KIND.LURE_2, 1);
		sParamManager pm = Params;
		foreach (FishParam fish in pm.p_FishParam) fish.AttackPoint = 2.5f;
		Main.self.UpdateEquip();
		Assert.Equal(RodBase.KIND.ROD_1, Main.GetRod().GetKind());

		Hook();
		Assert.Equal(0, Data.GetEquipRodCount(RodBase.KIND.ROD_1));
		Assert.Equal(0, Data.GetEquipReelCount(ReelBase.KIND.REEL_3));
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.LURE_2));
		Assert.Equal(pm.GetLureParam((int)LureBase.KIND.LURE_2).HitPoint, Data.GetEquipLureHP(LureBase.KIND.LURE_2));
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Assert.Equal(ReelBase.KIND.DEFAULT, Data.GetEquipReel());
		Assert.Equal(LureBase.KIND.DEFAULT, Data.GetEquipLure());
		// The fish gets away all the same; the broken gear is shown, and a tap takes the best spares.
		Escape();
		RunTo(EQUIP_BROKEN_01, 1f);
		Assert.True(Shown("GUI/ItemBrokenDialog"));
		Engine.Run(0.5f);
		Tap(Center);
		RunTo(TOUCH_CAST_POINT, 2f);
		Assert.Equal(RodBase.KIND.ROD_2, Data.GetEquipRod());
		Assert.Equal(ReelBase.KIND.REEL_1, Data.GetEquipReel());
		Assert.Equal(LureBase.KIND.LURE_2, Data.GetEquipLure());
		Assert.Equal(RodBase.KIND.ROD_2, Main.GetRod().GetKind());
		Assert.True(Shown("reel_01(Clone)"));
		Assert.Equal(LureBase.KIND.LURE_2, Main.GetLure().GetKind());

		// The second rod worn out too: Escape on the dialog leaves the first rod on in its place.
		Data.SetEquipRodHP(RodBase.KIND.ROD_2, 1);
		Hook();
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Escape();
		RunTo(EQUIP_BROKEN_01, 1f);
		Engine.Run(0.5f);
		Escape();
		RunTo(TOUCH_CAST_POINT, 2f);
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Assert.Equal(ReelBase.KIND.REEL_1, Data.GetEquipReel());
		Assert.Equal(LureBase.KIND.LURE_2, Data.GetEquipLure());
	}

	[Fact]
	public void TheGuideOpenedWhileAFishSwimsOffShowsItsOwnFish()
	{
		StartFishing();
		// The guide keeps the fish it shows in the fish manager while it is hidden; a guide opened
		// while a fish swims off puts its own in the slot before that one's.
		Guide("item000");
		GUIMain.ReqScreen("GameFace");
		Hook();
		Escape();
		RunTo(TOUCH_CAST_POINT, 1f);
		Transform locator = Guide("item003").Find("FishGuidePanel/Locator");
		Assert.Equal(FISH_INDEX.FISH_004, locator.GetChild(0).GetComponent<sFishBase>().GetFishKind());
		// The fish that got away swims off and leaves the fish manager.
		GUIMain.ReqScreen("GameFace");
		Engine.Run(2.1f);
		Assert.Equal(1, Main.GetFishManager().GetFishNum());
	}

	[Fact]
	public void TheBrokenGearDialogShowsThePanelsOfThisCastOnly()
	{
		StartFishing();
		Transform dialog = GUIForeman.GetDialog("ItemBrokenDialog").transform;
		// A reel and a lure with one use left break together, then a reel alone.
		Data.SetEquipLureCount(LureBase.KIND.LURE_2, 1);
		Data.SetEquipLure(LureBase.KIND.LURE_2);
		Data.SetEquipLureHP(LureBase.KIND.LURE_2, 1);
		foreach (int broken in new[] { 2, 1 })
		{
			Data.SetEquipReelCount(ReelBase.KIND.REEL_1, 1);
			Data.SetEquipReel(ReelBase.KIND.REEL_1);
			Data.SetEquipReelHP(ReelBase.KIND.REEL_1, 1);
			Main.self.UpdateEquip();
			Hook();
			Escape();
			RunTo(EQUIP_BROKEN_01, 1f);
			Assert.Equal(broken, dialog.Cast<Transform>().Count(t => t.name == "CloneItemPanel"));
			Engine.Run(0.5f);
			Tap(Center);
			RunTo(TOUCH_CAST_POINT, 2f);
		}
	}

	// The guide of a fish, as the fish list opens it.
	static Transform Guide(string item)
	{
		GUIScreen.selectItem = item;
		GUIMain.ReqScreen("UIFishGuide");
		Engine.Run(0.1f);
		return GameObject.Find("GUI/UIFishGuide").transform;
	}

	[Fact]
	public void ACameraMoveIsCompleteAtItsTargetDirectionGivenAtAnyLength()
	{
		CameraBase camera = new GameObject("Camera").AddComponent<CameraBase>();
		camera.SetTarget(Vector3.zero, new Vector3(0f, 0f, 5f));
		Assert.True(camera.CheckMoveComplete(Vector3.zero, 1f, Vector3.forward, 0.1f));
	}

	[Fact]
	public void AShipShotBlendedInNoTimeTakesItsNextPoseAtOnce()
	{
		Transform target = new GameObject("Ship").transform;
		CameraOPShip camera = target.gameObject.AddComponent<CameraOPShip>();
		camera.target = target;
		camera.setLerp(Vector3.up, new Vector3(-20f, 0f, 0f), 5f, 0f);
		Vector3 pos = Vector3.zero;
		Quaternion rotation = Quaternion.identity;
		camera.CamUpdate(ref pos, ref rotation);
		Assert.Equal(5f, Vector3.Distance(pos, Vector3.up), 3);
	}

	[Fact]
	public void APointIsToldOnWhichSideOfALineItLies()
	{
		Assert.Equal(1, Common.PointLineSide(new Vector3(1f, 0f, 1f), Vector3.zero, Vector3.forward));
		Assert.Equal(0, Common.PointLineSide(new Vector3(-1f, 0f, 1f), Vector3.zero, Vector3.forward));
	}

	[Fact]
	public void ABigFishComesAsTheLargeShadow()
	{
		StartFishing();
		// Rarity B and the largest fifth of sizes (106 to 120 cm), over a big size lowered to 100 cm.
		Params.GetLureParam(0).RarityPer = new[] { 0, 1, 0, 0, 0 };
		Params.GetReelParam(0).SizeRarityPer = new[] { 1, 0, 0, 0, 0 };
		Params.FishBigSize = 100f;
		Cast();
		Assert.True(Engine.RunUntil(() => Main.GetFishManager().GetFishNum() > 0, 20f));
		sFishBase shadow = (sFishBase)UnityEngine.Object.FindObjectsOfType(typeof(sFishBase)).Single();
		Assert.Equal(FISH_INDEX.SHADOW_LARGE, shadow.GetFishKind());
	}

	[Fact]
	public void TheCatchDialogShownAgainOnceTheScoreIsSentMarksOnlyANewRecord()
	{
		StartFishing();
		Transform record = GameObject.Find("GUI").transform.Find("FishingSuccessDialog/HI_SCORE");
		// The first catch of a kind is a record; then every kind has a record no catch beats.
		foreach (float z in new[] { -10f, -10000f })
		{
			Hook();
			Fight(true);
			Tap(Center);
			Assert.True(Engine.RunUntil(() => GameObject.Find("GUI/FishingSuccessDialog") != null, 10f));
			Assert.Equal(z, record.localPosition.z);
			// The ranking send's answer: its dialog, then the catch's again.
			UnityPlayer.UnitySendMessage("ItemShop", "CallbackSendFishData", "ok");
			Engine.Run(0.5f);
			Tap("GUI/SendFishDataSuccessDialog");
			Assert.True(Engine.RunUntil(() => GameObject.Find("GUI/FishingSuccessDialog") != null, 2f));
			Assert.Equal(z, record.localPosition.z);
			Escape();
			RunTo(TOUCH_CAST_POINT, 10f);
			for (int i = 0; i < Params.GetFishNum(); i++) Data.SetFishSize((FISH_INDEX)i, 0, 10000f);
		}
	}

	[Fact]
	public void MomoWalksToItsPlaceThenTurnsOverTwoSeconds()
	{
		StartGame();
		GameObject momo = new GameObject("Momo");
		momo.AddComponent<Animation>();
		MomoAndKinoko mk = momo.AddComponent<MomoAndKinoko>();
		// Turn to face the end (2 s), walk 0.6 there (1 s), then turn to face the end angle (2 s).
		mk.initalizeOpening(new Vector3(0f, 0f, 0.6f), Quaternion.Euler(0f, 90f, 0f));
		Assert.True(Engine.RunUntil(() => momo.transform.position.z == 0.6f, 4f));
		Engine.Run(1f);
		Assert.InRange(momo.transform.localEulerAngles.y, 40f, 50f);
		Engine.Run(1.1f);
		Assert.Equal(90f, momo.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void TheCatchDialogShowsTheFishWithoutARankingButton()
	{
		StartFishing(null, () => GameObject.Find("GUI/FishingSuccessDialog/RankingServer").name = "NoRanking");
		Hook();
		Fight(true);
		if (Main.GetState() == FISH_PICKUP_01) Tap(Center);
		Assert.True(Engine.RunUntil(() => GameObject.Find("GUI/FishingSuccessDialog") != null, 10f));
		Transform dialog = GameObject.Find("GUI/FishingSuccessDialog").transform;
		Assert.Equal(Params.GetFishParam(Main.GetHitFish().GetFishKind()).GetName(), Text(dialog, "FISH_NAME"));
	}
}
