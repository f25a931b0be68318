/*
 * Tests for the in-app shop, the sound manager, the online ranking and Facebook posting, driven
 * through the GameTest helpers that start the game, tap GUI paths, run frames and read the log.
 * The shop tests check that requests alone change nothing and that only ItemShop.buyItem
 * deliveries add goods. The ranking tests start a separate RankingServer.dll process on a free
 * local port, announce its address in RANKING_API_URL, and feed the typed player name through
 * Console input. Several assertions wait with Engine.RunUntil for a log line or a state, up to ten
 * seconds, rather than a fixed number of frames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Main.STATE;

// Job 11 (shop with money), 20 (sound), 21 (ranking) and 23 (Facebook post).
public class ServiceTests : GameTest
{
	/// <summary>
	/// Passes an empty filter to Log and checks whether any returned line contains the part; the
	/// ranking and Facebook tests use it to see dialog titles and sign-in messages that appear only
	/// in the log.
	/// </summary>
	bool Logged(string part) { return Log("").Any(l => l.Contains(part)); }

	// No exception thrown in the named class (the opening, stopped at its missing models, throws).
	void NoException(string where)
	{
		// The pattern needs a space before the class name and a dot after it, so " SoundManager."
		// matches a frame of that class but not one of a class whose name merely ends in
		// SoundManager.
		Assert.DoesNotContain(Log("Exception: "), l => l.Contains(" " + where + "."));
	}

	// ---- job 11: shop with money ----

	[Fact]
	public void ADrinkOrTheSetBoughtOnTheDrinkScreenIsAddedOnlyWhenTheStoreDeliversIt()
	{
		StartAt(TOUCH_CAST_POINT);
		int drinks = Data.GetDrinkCount();
		GUIMain.ReqScreen("GameFace");
		Tap(Face + "FaceUIShop");
		Tap("GUI/UIShopDrink/ShopSelectDrink3");
		// The messages are compared exactly, so a change in a product's number or in the wording
		// fails this check.
		Assert.Contains("InAppBilling: purchase 2 not made (no store, unpaid)", Log(""));
		Tap("GUI/UIShopDrink/ShopSelectSet");
		Assert.Contains("InAppBilling: purchase 0 not made (no store, unpaid)", Log(""));
		Assert.Equal(drinks, Data.GetDrinkCount());
		// Asking alone must leave both the drink count and the pay-user mark untouched.
		Assert.Equal(0, Data.GetPayUser());

		// The store's answer, as Java sends it to the scene's ItemShop.
		UnityPlayer.UnitySendMessage("ItemShop", "buyItem", Property.BundleIdentifier + ".drink3");
		Assert.Equal(drinks + 3, Data.GetDrinkCount());
		Assert.Equal(1, Data.GetPayUser());
	}

	[Fact]
	public void DeliveredEquipmentAddsOneOfItsKindAndUnpaidRequestsAddNothing()
	{
		StartGame();
		int drinks = Data.GetDrinkCount();
		// With no store present the advert purchase is not made either, so the pay-user mark stays
		// 0.
		GUIMain.BuyAd();
		Assert.Equal(0, Data.GetPayUser());

		ItemShop shop = GameObject.Find("ItemShop").GetComponent<ItemShop>();
		// Counts are read first so each check is a difference; the product suffixes are
		// zero-based, as ".rod2" must raise ROD_3 and leave ROD_2 at 0, ".reel0" gives REEL_1 and
		// ".lure5" gives LURE_6.
		int rod = Data.GetEquipRodCount(RodBase.KIND.ROD_3), reel = Data.GetEquipReelCount(ReelBase.KIND.REEL_1), lure = Data.GetEquipLureCount(LureBase.KIND.LURE_6);
		shop.buyItem(Property.BundleIdentifier + ".rod2");
		shop.buyItem(Property.BundleIdentifier + ".reel0");
		shop.buyItem(Property.BundleIdentifier + ".lure5");
		Assert.Equal(rod + 1, Data.GetEquipRodCount(RodBase.KIND.ROD_3));
		Assert.Equal(reel + 1, Data.GetEquipReelCount(ReelBase.KIND.REEL_1));
		Assert.Equal(lure + 1, Data.GetEquipLureCount(LureBase.KIND.LURE_6));
		Assert.Equal(0, Data.GetEquipRodCount(RodBase.KIND.ROD_2));
		Assert.Equal(drinks, Data.GetDrinkCount());

		// Drinks are kept to at most 99.
		Data.AddDrinkCount(95 - drinks);
		shop.buyItem(Property.BundleIdentifier + ".drink9");
		Assert.Equal(99, Data.GetDrinkCount());
	}

	[Fact]
	public void TheShopsBuyButtonAsksTheStoreWhichLeavesItUnpaid()
	{
		StartAt(TOUCH_CAST_POINT);
		GUIMain.ReqScreen("GameFace");
		Tap(Face + "FaceUIShop");
		Assert.Equal("UIShopDrink", GUIMain.gUIScreen);
		Tap("GUI/UIShopDrink/ShopSelectReel");
		Tap("GUI/UIShopItem/ShopSelectPanel/panel002/BuyButton");
		Assert.Contains("InAppBilling: purchase 11 not made (no store, unpaid)", Log(""));
		Assert.Equal(0, Data.GetEquipReelCount(ReelBase.KIND.REEL_2));
		Assert.Equal(0, Data.GetPayUser());
	}

	// ---- job 20: sound ----

	static AudioSource[] Playing(string clip)
	{
		// Finds every AudioSource in the scene and keeps only those playing the named clip, so an
		// empty result means the clip is stopped or paused.
		return UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>()
			.Where(a => a.clip != null && a.clip.name == clip && a.isPlaying).ToArray();
	}

	static float Preset(SoundSetting[] presets, string clip)
	{
		// First throws when no preset holds that clip, which fails the test instead of returning a
		// default volume.
		return presets.First(p => p.Sound.name == clip).Volume;
	}

	[Fact]
	public void TheIslandsSeaSoundFadesInUnlessTheSettingIsOff()
	{
		StartGame();
		float volume = Preset(SoundManager.GetInstance().g_ENVPreSet, "ENV_001");
		Engine.Run(0.4f);
		AudioSource sea = Playing("ENV_001").Single();
		// After 0.4 seconds the sea must still be between silence and its preset volume, proving a
		// fade-in rather than an instant start.
		Assert.InRange(sea.volume, 0.05f, volume - 0.05f);
		Engine.Run(1f);
		Assert.Equal(volume, sea.volume, 3);
		NoException("SoundManager");

		// The switched-off setting must outlast Engine.Quit and Restart for the restarted game to
		// stay silent.
		Data.SetEnvEnable(0);
		Engine.Quit();
		Restart();
		StartGame();
		Engine.Run(1f);
		Assert.Empty(Playing("ENV_001"));
	}

	[Fact]
	public void MusicFollowsTheSettingCrossFadesAndStops()
	{
		StartGame();
		SoundSetting[] bgm = SoundManager.GetInstance().g_BGMPreSet;
		Data.SetBgmEnable(0);
		// Refused while music is off, yet the request is remembered: switching music on and
		// resuming brings BGM_002 back.
		Assert.False(SoundManager.PlayBGM("BGM_002", 0f));
		Engine.Step();
		Assert.Empty(Playing("BGM_002"));

		// Turned on again: the music last asked for comes back, the sea too.
		Data.SetBgmEnable(1);
		// Pausing and resuming everything is how this test makes the manager apply the changed
		// setting.
		SoundManager.PauseAll(true);
		Engine.Step();
		Assert.Empty(Playing("ENV_001"));
		SoundManager.PauseAll(false);
		Engine.Step();
		AudioSource music = Playing("BGM_002").Single();
		Assert.Equal(Preset(bgm, "BGM_002"), music.volume, 3);
		Assert.Single(Playing("ENV_001"));

		// A cross-fade: the same source fades out, then in with the new piece.
		Assert.True(SoundManager.FadeBGM("BGM_003", 1f));
		Engine.Run(0.5f);
		Assert.Same(music, Playing("BGM_002").Single());
		Assert.InRange(music.volume, 0.05f, Preset(bgm, "BGM_003") - 0.05f);
		Engine.Run(0.6f);
		Assert.Same(music, Playing("BGM_003").Single());
		Assert.Empty(Playing("BGM_002"));
		Engine.Run(1f);
		Assert.Equal(Preset(bgm, "BGM_003"), music.volume, 3);

		// Stopping "the last one" fades it out and forgets it: the settings do not bring it back.
		Assert.True(SoundManager.StopBGM("", 0.5f));
		Engine.Run(0.25f);
		Assert.InRange(music.volume, 0.05f, Preset(bgm, "BGM_003") - 0.05f);
		Engine.Run(0.4f);
		Assert.Empty(Playing("BGM_003"));
		SoundManager.PauseAll(false);
		Engine.Step();
		Assert.Empty(Playing("BGM_003"));
		NoException("SoundManager");
	}

	[Fact]
	public void EffectsPlayOnceOrLoopPauseAndStopByHandle()
	{
		StartAt(UI_WAIT);
		// The effect's clip lasts half a second (a placeholder clip has no length).
		SoundManager.GetInstance().g_SEPreSet.First(p => p.Sound.name == "SE_019").Sound.length = 0.5f;
		Assert.NotEqual(0, SoundManager.PlaySE("SE_019"));
		Engine.Step();
		// The same effect is not stacked within a tenth of a second.
		Assert.Equal(0, SoundManager.PlaySE("SE_019"));
		Engine.Run(0.1f);
		Assert.NotEqual(0, SoundManager.PlaySE("SE_019"));
		Engine.Run(0.6f);
		Assert.False(SoundManager.CheckPlay("SE_019"));

		// The looping effect's handle is what PauseSE and StopSE take to reach that one source.
		int loop = SoundManager.PlaySE("SE_002", -1f, 0f, true);
		Engine.Run(1f);
		AudioSource motor = Playing("SE_002").Single();
		Assert.True(SoundManager.PauseSE(loop, true));
		Engine.Step();
		Assert.False(motor.isPlaying);
		SoundManager.PauseSE(loop, false);
		Engine.Step();
		Assert.True(motor.isPlaying);
		Assert.True(SoundManager.StopSE(loop, 0.5f));
		Engine.Run(0.25f);
		Assert.InRange(motor.volume, 0.05f, 0.95f);
		Engine.Run(0.4f);
		Assert.False(SoundManager.CheckPlay("SE_002"));

		Data.SetSEEnable(0);
		// With effects switched off every request returns 0.
		Assert.Equal(0, SoundManager.PlaySE("SE_019"));
		NoException("SoundManager");
	}

	// ---- job 21: ranking ----

	// The ranking server stand-in, run as its own program on a free port for one test.
	sealed class RankingServer : IDisposable
	{
		readonly Process m_Process;
		/// <summary>
		/// The port is chosen when the object is built, before the constructor starts the process
		/// with it.
		/// </summary>
		public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

		public RankingServer()
		{
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "RankingServer.dll " + new Uri(Url).Port) { WorkingDirectory = AppContext.BaseDirectory, UseShellExecute = false };
			// Silences the server's logging so its output does not clutter the test run.
			psi.Environment["Logging__LogLevel__Default"] = "None";
			m_Process = Process.Start(psi);
			Environment.SetEnvironmentVariable("RANKING_API_URL", Url);
			// Up to 200 connection attempts 50 milliseconds apart, about ten seconds, returning on
			// the first accepted connection and timing out otherwise.
			for (int i = 0; i < 200; i++)
			{
				try { using (new TcpClient("127.0.0.1", new Uri(Url).Port)) return; }
				catch (SocketException) { System.Threading.Thread.Sleep(50); }
			}
			throw new TimeoutException("ranking server did not start");
		}

		// Another player's score, sent as their phone would.
		public void Send(string key, string name, int score)
		{
			using (HttpClient c = new HttpClient())
			{
				// Blocks on the result; EnsureSuccessStatusCode throws on a non-success reply, so
				// a failed seed stops the test.
				c.PostAsync(Url + "ranking/send", new FormUrlEncodedContent(new Dictionary<string, string> { { "user_key", key }, { "user_name", name }, { "score", score.ToString() } })).Result.EnsureSuccessStatusCode();
			}
		}

		public void Dispose()
		{
			// Kills only a running process and waits for it to exit; a second call, as in the
			// failed-fetch test, finds it exited and only waits and clears the variable again.
			if (!m_Process.HasExited) m_Process.Kill();
			m_Process.WaitForExit();
			Environment.SetEnvironmentVariable("RANKING_API_URL", null);
		}
	}

	static int FreePort()
	{
		// Binding to port 0 makes the system pick an unused port, which is read back and released
		// for the server to take.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The catch's dialog, shown.
	static FishingSuccessDialog ShowSuccessDialog()
	{
		FishingSuccessDialog dialog = Dialog<FishingSuccessDialog>("FishingSuccessDialog");
		GUIMain.ShowFishingSuccessDialog(null, delegate { }, delegate { }, "Fish", 30f, 0, 0, 10, 10, true, false);
		// Lets the dialog's showing run before its buttons are tapped.
		Engine.Run(0.3f);
		return dialog;
	}

	// The scene's ranking screen GUI/UIRanking (hidden until shown).
	static GUIRanking RankingScreen() { return GameObject.Find("GUI").transform.Find("UIRanking").GetComponent<GUIRanking>(); }

	static string Row(Transform row)
	{
		// Joins rank, name and score with spaces, for example "1 Bear 120"; an empty row yields
		// only spaces.
		return string.Join(" ", new[] { "RANKING_RANK", "RANKING_NAME", "RANKING_SCORE" }.Select(n => Text(row, n)));
	}

	static List<string> Rows(GUIRanking screen)
	{
		List<string> rows = new List<string>();
		foreach (Transform t in screen.transform)
		{
			// Only active rows whose names start with RankingRow count, so hidden rows left from
			// an earlier fetch are ignored.
			if (t && t.name.StartsWith("RankingRow") && t.gameObject.activeSelf) rows.Add(Row(t));
		}
		return rows;
	}

	static Transform MyScore(GUIRanking screen) { return screen.transform.Find("MyScore"); }

	[Fact]
	public void TheCatchDialogSendsTheScoreUnderATypedNameAndTheRankingScreenListsIt()
	{
		using (new RankingServer())
		{
			StartGame();
			Data.AddRankingPoint(120);
			// The name dialog reads "Bear" from this input; the send succeeded once the stored
			// name changes.
			Console.SetIn(new StringReader("Bear\n"));
			Tap(ShowSuccessDialog().transform.Find("RankingServer"));
			Assert.True(Engine.RunUntil(() => Data.GetUserName() != "", 10f));
			Assert.Equal("Bear", Data.GetUserName());
			// A sent score is cleared so it is not sent twice.
			Assert.Equal(0, Data.GetRankingPoint());

			GUIRanking screen = RankingScreen();
			GUIMain.ReqScreen("UIRanking");
			Assert.True(Engine.RunUntil(() => Rows(screen).Count > 0, 10f));
			Assert.Equal(new[] { "1 Bear 120" }, Rows(screen));
			Assert.True(MyScore(screen).gameObject.activeSelf);
			Assert.Equal("1 Bear 120", Row(MyScore(screen)));
			NoException("RankingController");
		}
	}

	[Fact]
	public void ARefusedNameOrNoServerKeepsTheScoreToSendAgain()
	{
		using (new RankingServer())
		{
			StartGame();
			Data.AddRankingPoint(50);
			// A name the game refuses logs the error title, stores no name and keeps the 50 points
			// for a later send.
			Console.SetIn(new StringReader("FarTooLongName\n"));
			Native.ShowRankingInputDialog();
			Assert.True(Engine.RunUntil(() => Logged(GameString.GetString("RANKING_USER_NAME_ERROR_TITLE")), 10f));
			Assert.Equal("", Data.GetUserName());
			Assert.Equal(50, Data.GetRankingPoint());
		}

		// The server is gone: the named player's send fails and nothing is lost.
		Data.SetUserName("Bear");
		Console.SetIn(new StringReader("s\n"));
		Native.ShowRankingDialog();
		Assert.True(Engine.RunUntil(() => Logged(GameString.GetString("RANKING_NETWORK_ERROR_TITLE")), 10f));
		Assert.Equal(50, Data.GetRankingPoint());
		Assert.Equal("Bear", Data.GetUserName());
		NoException("RankingController");
	}

	[Fact]
	public void APlayerBelowTheFetchedListGetsAnEmptyOwnRowAndAFailedFetchEmptiesTheScreen()
	{
		using (RankingServer server = new RankingServer())
		{
			// With a limit of N, players P0..P(N-1) score 1000..999+N, so the top row is P(N-1)
			// and the player's 10 points fall below the fetched list.
			for (int i = 0; i < Property.RANKING_MAX_LIMIT; i++) server.Send("other" + i, "P" + i, 1000 + i);
			StartGame();
			Data.AddRankingPoint(10);
			Console.SetIn(new StringReader("Bear\n"));
			Native.ShowRankingInputDialog();
			Assert.True(Engine.RunUntil(() => Data.GetRankingPoint() == 0, 10f));

			GUIRanking screen = RankingScreen();
			GUIMain.ReqScreen("UIRanking");
			Assert.True(Engine.RunUntil(() => Rows(screen).Count > 0, 10f));
			List<string> rows = Rows(screen);
			Assert.Equal(Property.RANKING_MAX_LIMIT, rows.Count);
			Assert.Equal("1 P" + (Property.RANKING_MAX_LIMIT - 1) + " " + (1000 + Property.RANKING_MAX_LIMIT - 1), rows[0]);
			Assert.True(MyScore(screen).gameObject.activeSelf);
			// The own row is shown but its fields are empty because the player is not among the
			// fetched ranks.
			Assert.Empty(Row(MyScore(screen)).Trim());
			NoException("RankingController");

			// Stopping the server mid-test makes the next fetch, asked for with the total button,
			// fail, which empties the rows and hides the own row.
			server.Dispose();
			Tap(screen.transform.Find("UIRankingTotalButton"));
			Assert.True(Engine.RunUntil(() => Logged(GameString.GetString("RANKING_NETWORK_ERROR_TITLE")), 10f));
			Assert.Empty(Rows(screen));
			Assert.False(MyScore(screen).gameObject.activeSelf);
		}
	}

	// ---- job 23: Facebook post ----

	// A fish caught: the catch dialog shown.
	static Transform Catch()
	{
		FishingTests.Hook();
		FishingTests.Fight(true);
		// A catch may stop at the pickup state, which needs a tap on the centre before the success
		// dialog appears.
		if (Main.GetState() == FISH_PICKUP_01) Tap(FishingTests.Center);
		Assert.True(Engine.RunUntil(() => GameObject.Find("GUI/FishingSuccessDialog") != null, 10f));
		return GameObject.Find("GUI/FishingSuccessDialog").transform;
	}

	[Fact]
	public void TheFirstFacebookTapSignsInAndTheNextCatchIsPosted()
	{
		StartFishing();
		Transform dialog = Catch();
		// The first tap while signed out only asks for sign-in; nothing is posted.
		Tap(dialog.Find("Facebook"));
		Assert.True(Logged("sign-in asked"));
		Assert.False(Logged("Facebook: post"));
		Escape();
		RunTo(TOUCH_CAST_POINT);

		dialog = Catch();
		sFishBase fish = Main.GetHitFish();
		// The expected caption is the title, the level shown one up, the fish's name and its size
		// in centimetres, each on its own line.
		string caption = GameString.GetString("GAME_TITLE") + "\nLv " + (Data.GetLevel() + 1) + "\n" + Params.GetFishParam(fish.GetFishKind()).GetName() + "\n" + fish.GetSize() + "cm";
		Tap(dialog.Find("Facebook"), 0f);
		Assert.Equal(FACEBOOK_POST_DIALOG, Main.GetState());
		RunTo(FISH_END_CHECK, 2f);
		Assert.True(Logged("Facebook: post https://www.facebook.com/examplegamepage"));
		Assert.True(Logged(caption));
		Assert.False(dialog.gameObject.activeSelf);
		RunTo(TOUCH_CAST_POINT);
	}

	[Fact]
	public void AnotherSeaSoundCrossFadesFromTheOneThatPlays()
	{
		StartGame();
		Engine.Run(1.5f);
		AudioSource sea = Playing("ENV_001").Single();
		Assert.True(SoundManager.FadeENV("ENV_002", 0.5f));
		Engine.Run(0.25f);
		Assert.Empty(Playing("ENV_002"));
		Engine.Run(0.5f);
		Assert.Same(sea, Playing("ENV_002").Single());
		Assert.Empty(Playing("ENV_001"));
	}

	[Fact]
	public void TheDefaultNamePausesAndResumesTheLastMusicAndSea()
	{
		StartGame();
		Assert.True(SoundManager.FadeBGM("BGM_002", 0f));
		Engine.Run(1.5f);
		AudioSource music = Playing("BGM_002").Single(), sea = Playing("ENV_001").Single();
		Assert.True(SoundManager.PauseBGM("", true));
		SoundManager.PauseENV("", true);
		Engine.Step();
		Assert.False(music.isPlaying || sea.isPlaying);
		Assert.True(SoundManager.PauseBGM("", false));
		SoundManager.PauseENV("", false);
		Engine.Step();
		Assert.True(music.isPlaying && sea.isPlaying);
	}

	[Fact]
	public void LoadingAClipAgainKeepsItsOneSlot()
	{
		StartGame();
		// Thirty-two loads of one clip all succeed and it still plays, so reloading reuses its
		// slot.
		for (int i = 0; i < 32; i++) Assert.True(SoundManager.LoadBGM("BGM_010"));
		Assert.True(SoundManager.PlayBGM("BGM_010", 0f));
	}

	[Fact]
	public void ASignedOutTapOnALaterCatchOnlySignsIn()
	{
		StartFishing();
		Catch();
		Escape();
		RunTo(TOUCH_CAST_POINT);
		// The dialog is built again for this catch; its button still runs one handler.
		Tap(Catch().Find("Facebook"), 1f);
		// The rebuilt dialog's button must log exactly one sign-in request per tap.
		Assert.Single(Log("Facebook: sign-in asked"));
		Assert.False(Logged("Facebook: post"));
	}
}
