/*
 * Shows the stages of the island named by GUIMapSelect.selectMap and starts fishing at the stage
 * that is touched. Start stores each island's locater, which ShowGUI relies on, and binds its
 * stage markers to sorted indices that GoStage sends as the fishing point. ShowGUI activates only
 * that island and the label bar, loads the island model through the map manager under the locater,
 * and swaps to the GUI camera. It then marks each stage as open or locked by level, adding quest,
 * current-point and new icons. OnDestroy releases the model handle and restores the main camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIStageSelect : GUIScreen {
	/// <summary>
	/// Prefabs cloned in ShowGUI: the now icon goes under the current point's Arrow, and the quest
	/// icon goes on quest-target stages.
	/// </summary>
	public	GameObject				nowPointIcon;
	public	GameObject				questPointIcon;

	/// <summary>
	/// Per-island data: the map kind, the label name under StageSelectStringBar, the locater that
	/// receives the island model, and the label transform found in ShowGUI. BrinonoLand sets no
	/// map, so it keeps the enum's default value.
	/// </summary>
	class MapData
	{
		public MAP_KIND		map;
		public string		sname;
		public GameObject	locater;
		public Transform	stext;
	}
	Dictionary<string, MapData>	maps = new Dictionary<string, MapData> ()
	{
		{"BrinonoLand",	new MapData() { sname = "BRINONO LAND"}},
		{"SnowLand",	new MapData() { map = MAP_KIND.SNOW_LAND,	sname = "SNOW LAND" } },
		{"Jungle",		new MapData() { map = MAP_KIND.JUNGLE,		sname = "JUNGLE" } },
		{"Resort",		new MapData() { map = MAP_KIND.RESORT,		sname = "RESORT" } },
		{"SkyLand",		new MapData() { map = MAP_KIND.SKY_LAND,	sname = "SKY LAND" } },
	};
	
	/// <summary>
	/// A value of 0 means no island model was created; OnDestroy releases only a nonzero handle.
	/// </summary>
	private int					mapHandle;
	private int					index;
	/// <summary>
	/// Stage index from the last touched marker, passed to GoStage as the fishing point.
	/// </summary>
	private	int					returnVal;
	
	private int					defaultLayer;

	private GUICollider			brinonoSelect;

	public override void ShowGUI ()
	{
		base.ShowGUI ();

		// 釣果ポイント取得
		bool focus = false;
		bool[] success = new bool[3];
		int point = -1;

		// The current-point marker applies only when the selected island is the map now loaded;
		// otherwise point stays -1 and matches no stage.
		if (maps.ContainsKey (GUIMapSelect.selectMap) && maps [GUIMapSelect.selectMap].map == Main.GetMapKind ()) {
			focus = true;
			point = (int)Main.GetMapFishPointNum ();
		}
		
		// クエストかどうかのチェック
		sParamManager paramManager = Main.GetParamManager ();
		success [0] = false;
		success [1] = false;
		success [2] = false;
		QUEST_KIND qk = Data.GetQuestPlaying ();
		if (qk != QUEST_KIND.NONE) {
			QuestParam q = paramManager.GetQuestParam (qk);
			if (q != null && maps.ContainsKey (GUIMapSelect.selectMap)) {
				// The quest's MapSelect is indexed by the map enum value, and its three flags mark
				// target stages 0 to 2.
				MapSelectParam m = q.MapSelect [(int)maps [GUIMapSelect.selectMap].map];
				success [0] = m.Point1;
				success [1] = m.Point2;
				success [2] = m.Point3;
			}
		}
		
		// レベル取得
		int level = Data.GetLevel ();
		
		// A key not in maps shows nothing; the quest lookup above skips it too.
		if (!maps.ContainsKey (GUIMapSelect.selectMap)) {
			return;
		}
		
		foreach (Transform tm in this.transform) {
			if (tm.name == GUIMapSelect.selectMap || tm.name == "StageSelectStringBar") {
				tm.gameObject.SetActive (true);
			} else {
				tm.gameObject.SetActive (false);
			}

			if (tm.name == "StageSelectStringBar") {
				foreach( MapData mdt in maps.Values )
				{
					// All island labels are found and hidden, then the selected island's label is
					// shown, so that label must exist under the bar.
					Transform trm = tm.FindChild( mdt.sname );
					if( trm!=null ){
						mdt.stext = trm;
						trm.gameObject.SetActive (false);
					}
				}
				
				maps[GUIMapSelect.selectMap].stext.gameObject.SetActive (true);

				Transform img = tm.FindChild( "StageSelectOtherIsland" );
				if (img != null) {
					// ロックしていない島をチェック
					int ct = 0;
					// Counts islands that CheckMapLock reports as unlocked, counting Sky Land only
					// when the special flag is set; one such island or none (e.g. ct 1) hides the
					// other-island image.
					foreach(MapData mpd in maps.Values){
						if (!Common.CheckMapLock(mpd.map)) {
							// スカイランドはフラグをチェック
							if(mpd.map==MAP_KIND.SKY_LAND && !Data.GetSpecialFlag()){
								continue;
							}
							ct++;
						}
					}

					if (ct <= 1) {
						img.gameObject.SetActive (false);
					}
				}
			}// end if "StageSelectStringBar"
		}
		
		// A return of 0 means creation failed, and only a warning is logged.
		mapHandle = Main.GetMapManager ().Create (maps [GUIMapSelect.selectMap].map, false, false, false, false, true);
		if (mapHandle == 0) {
			if (Property.debugLog)
				Debug.LogWarning ("GetMapManager().Create Error!!");
		} else {
			MapBase map = Main.GetMapManager ().GetMapObject (mapHandle, ref index);
			GameObject mapObj = map.GetMapObj ();
			GameObject mapSeaObj = map.GetUISeaObj ();
			
			// The model and its sea are moved under the locater, reset and put on the 3DUI layer,
			// and the GUI camera replaces the main camera; OnDestroy switches back.
			if (mapObj != null && mapSeaObj != null) {
				mapObj.transform.parent = maps [GUIMapSelect.selectMap].locater.transform;
				mapSeaObj.transform.parent = maps [GUIMapSelect.selectMap].locater.transform;
				
				Util.clearTransform (mapObj);
				Util.clearTransform (mapSeaObj);
				
				Util.setLayer (mapObj, LayerMask.NameToLayer ("3DUI"));
				Util.setLayer (mapSeaObj, LayerMask.NameToLayer ("3DUI"));
				
				GUIMain.mainCamera.gameObject.SetActive (false);
				GUIMain.gUICamera.gameObject.SetActive (true);
				
				MapParam mapParam = paramManager.GetMapParam (maps [GUIMapSelect.selectMap].map);
				
				Transform stageTransformRoot = maps [GUIMapSelect.selectMap].locater.transform.parent.transform;
				foreach (Transform se in stageTransformRoot) {
					// Stage children are named StageSelect plus two digits, so StageSelect02 gives
					// num 2. That number indexes both the level table and success, so an unlocked
					// num must be below 3.
					if (se.name.Length >= 11 && se.name.Substring (0, 11) == "StageSelect") {
						int num = int.Parse (se.name.Substring (11, 2));
						
						// A stage is open when its required level is at most the player's: a
						// requirement of 5 with player level 5 is open.
						if (mapParam.Level [num] <= level) {
							if (success [num] == true) {
								GameObject icon = UnityEngine.Object.Instantiate (questPointIcon) as GameObject;
								if (icon != null) {
									icon.transform.parent = se;
									Util.clearTransform (icon);
									icon.transform.localPosition = new Vector3 (-30f, 26f, -5f);
									icon.SetActive (true);
								}
							}

							// 島アイコンは非表示
							foreach (Transform ch in se) {
								// STAGE??Arrow??
								if (ch.name.IndexOf("Arrow") < 0 && ch.name.IndexOf("No") < 0 && ch.name.IndexOf("QuestLocaitIsland") < 0) {
									// On an open stage, every child except those named with Arrow,
									// No or QuestLocaitIsland is hidden.
									HideItem( ch );
								}
								// 現在現在釣れそうポイントに、Nowアイコンを追加
								if(focus && ch.name.IndexOf("Arrow") >= 0 && point == (int)num) {
									// Only the stage whose number equals the current point, and
									// only when focus is set, gets the now icon.
									GameObject icon = UnityEngine.Object.Instantiate (nowPointIcon) as GameObject;
									if (icon != null) {
										icon.transform.parent = ch;
										Util.clearTransform (icon);
										icon.transform.localPosition = new Vector3 (-0f, 54f, -1f);
									}
								}
							}
						} else {
							// 島オブジェクトのコライダ切
							if (Property.release) {
								// Locked stages lose their touch only in release builds, so in
								// other builds they can still be entered.
								GUICollider gc = se.gameObject.GetComponent<GUICollider>();
								if(gc != null){
									gc.enabled = false;
								}
								se.gameObject.collider.enabled = false;
							}
							
							foreach (Transform ch in se) {
								// STAGE??Arrow??
								if (ch.name.IndexOf("Arrow") > 0) {
									HideItem( ch );
								} else if (ch.name.Length >= 10 && ch.name.Substring (0, 10) == "StageClose") {
									foreach (Transform ch2 in ch) {
										if (ch2.name.Length >= 10 && ch2.name.Substring (0, 10) == "STAGECLOSE") {
											exSpriteFont sf = ch2.gameObject.GetComponent<exSpriteFont> ();
											if (sf != null) {
												// The label shows the table level plus one in two
												// digits; a level of 4 reads Lv.05.
												sf.text = "Lv." + (mapParam.Level [num] + 1).ToString ("D2");
											}
										}
									}
								}
							}
						}
						// On open and locked stages alike, a New child is shown only while
						// CheckNewFishingPoint reports that stage as new.
						foreach (Transform t in se) {
							if (t.name == "New") {
								// 新規なら、Newを表示
								if (Common.CheckNewFishingPoint (maps [GUIMapSelect.selectMap].map, (MapBase.FISHING_POINT)num)) {
									ShowItem( t );
								} else {
									HideItem( t );
								}
							}
						}
					}
				}
			}
		}
	}

	void ShowItem (Transform tm)
	{
		if (tm != null) {
			tm.gameObject.SetActive (true);
		}
	}

	void HideItem (Transform tm)
	{
		if (tm != null) {
			tm.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Runs once per island child: stores its locater, hooks the BrinonoSelect button to
	/// GoBrinonoLand, and binds each StageSelect marker to its position after sorting by name.
	/// </summary>
	public override void Start ()
	{
		base.Start ();
		
		foreach (Transform tm in this.transform) {
			GameObject obj = tm.gameObject;
			if (maps.ContainsKey (obj.name)) {
				List<GameObject> markList = new List<GameObject> ();

				foreach (Transform tm2 in obj.transform) {
					if (tm2.name == "locater") {
						maps [obj.name].locater = tm2.gameObject;
					} else if (tm2.name.Length >= 11 && tm2.name.Substring (0, 11) == "StageSelect") {
						markList.Add (tm2.gameObject);
					} else if (tm2.name == "BrinonoSelect") {
						brinonoSelect = tm2.gameObject.GetComponent<GUICollider> ();
						if (brinonoSelect != null) {
							brinonoSelect.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
								if(flag)GUIMain.GoBrinonoLand();
							};
						}
					}
				}
				
				if (markList.Count > 0) {
					// Sorting by name makes the index follow the digits, so StageSelect00, 01 and
					// 02 get 0, 1 and 2 when the names run without gaps.
					markList.Sort (delegate(GameObject x, GameObject y) {
						return (string.Compare (x.name, y.name));
					});
				}

				for (int s = 0; s < markList.Count; s++) {
					GUICollider col = markList[s].GetComponent<GUICollider>();
					if (col != null) {
						// A copy per pass is needed because the lambda would otherwise capture the
						// single loop variable s, and every marker would send markList.Count.
						int val = s;
						col.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
							if(flag){
								returnVal = val;
								GoStage();
							}
						};
					}
				}
			}
		}
	}

	/// <summary>
	/// Frees the island model created in ShowGUI and returns to the main camera.
	/// </summary>
	private void OnDestroy ()
	{
		if (mapHandle != 0) {
			Main.GetMapManager ().Release (mapHandle);
		}

		GUIMain.SelectMainCamera ();
	}

	void GoStage ()
	{
		// An unknown map key does nothing; otherwise the game face screen is requested and the map
		// change carries returnVal as the fishing point.
		if (!maps.ContainsKey (GUIMapSelect.selectMap)) {
			return;
		}

		GUIMain.ReqScreen ("GameFace");
		Main.ReqChange (Main.CHANGE_KIND.MAP, maps [GUIMapSelect.selectMap].map, (MapBase.FISHING_POINT)returnVal);
	}
}
