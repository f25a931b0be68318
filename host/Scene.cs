// The game's scene, as Unity would load it: its root objects with their components, inspector
// fields filled from data/, and its GUI's objects from the views (Views.cs).
using System;
using System.IO;
using UnityEngine;

public static class Scene
{
	public static string DataDir = Path.Combine(AppContext.BaseDirectory, "data");

	// Where the ranking server stand-in listens: RANKING_API_URL, else this machine's port 8787.
	public static string RankingUrl
	{
		get { return Environment.GetEnvironmentVariable("RANKING_API_URL") ?? "http://127.0.0.1:8787/"; }
	}

	// art: what a test changes in the scene, made with the rest before any Awake.
	public static void Load(Action art = null)
	{
		Property.ApiUrl = RankingUrl;
		Views.Load();
		Engine.LoadScene(delegate
		{
			GameObject gui = new GameObject("GUI");
			Camera guiCamera = gui.AddComponent<Camera>();
			guiCamera.orthographic = true;
			guiCamera.orthographicSize = Screen.height / 2;
			guiCamera.nearClipPlane = -5000f;
			guiCamera.farClipPlane = 10000f;
			gui.AddComponent<GUIForeman>();
			Inspector.Fill(gui.AddComponent<GUIMain>(), Data("GUIMain.json"));

			GameObject mainCamera = new GameObject("Main Camera");
			mainCamera.tag = "MainCamera";
			Camera camera = mainCamera.AddComponent<Camera>();
			new GameObject("CameraManager").AddComponent<sCameraManager>().m_Camera = camera;

			Inspector.Fill(new GameObject("ParamManager").AddComponent<sParamManager>(), Data("sParamManager.json"));
			new GameObject("FishManager").AddComponent<sFishManager>();
			new GameObject("MapManager").AddComponent<MapManager>();
			Inspector.Fill(new GameObject("SoundManager").AddComponent<SoundManager>(), Data("SoundManager.json"));
			Inspector.Fill(new GameObject("GameString").AddComponent<GameString>(), Data("GameString.json"));
			new GameObject("RankingController").AddComponent<RankingController>();
			new GameObject("ItemShop").AddComponent<ItemShop>();
			new GameObject("FaceBookPostManager").AddComponent<FaceBookPostManager>();

			GameObject main = new GameObject("Main");
			Inspector.Fill(main.AddComponent<Main>(), Data("Main.json"));
			main.AddComponent<LoginController>();
			Views.BuildScene();
			if (art != null) art();
		});
	}

	static string Data(string file) { return Path.Combine(DataDir, file); }
}
