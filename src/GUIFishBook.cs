/*
 * A map-select screen for the fish book. Start scans the direct children and, for each one named
 * as a maps key, caches its name label, collider and "New" marker, then hooks a touch handler. A
 * touch stores the map name in the static selectBook and requests UIFishSelect; GUIFishSelect and
 * GUIFishSelectPanel read that field afterwards. UpdateView runs at Start and then every frame,
 * masking the names of locked maps and toggling the New markers.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Game/GUI/Screen/UIFishBook")]
public class GUIFishBook : GUIScreen
{	private Dictionary<string, MapData> maps = new Dictionary<string, MapData>
	{
		{"FishBookBrinonoLand",	new MapData{name="BRINONO LAND" }},
		{"FishBookJungle",		new MapData{name="JUNGLE"    , mapKind=MAP_KIND.JUNGLE}},
		{"FishBookSnowLand",	new MapData{name="SNOW LAND" , mapKind=MAP_KIND.SNOW_LAND}},
		{"FishBookResort",		new MapData{name="RESORT"    , mapKind=MAP_KIND.RESORT}},
		{"FishBookOther",		new MapData{name="OTHER"     , mapKind=MAP_KIND.NONE ,fishKind=FISH_KIND.ANOTHER}},
		{"FishBookSkyLand",		new MapData{name="SKY LAND"  , mapKind=MAP_KIND.SKY_LAND}},
	};
    
	public static string selectBook;

	public override void Start()
	{
		// Panels
		base.Start();
		
		foreach( Transform i in transform ) {
			GameObject obj = i.gameObject;
			if (maps.ContainsKey(obj.name)) {
				// The label child is found by the entry's display name, such as "JUNGLE".
				Transform nameFontTm = i.FindChild(maps[obj.name].name);
				if (nameFontTm != null) {
					maps[obj.name].nameFont = nameFontTm.gameObject.GetComponent<exSpriteFont>();
				}
				maps[obj.name].collider = obj.GetComponent<GUICollider>();
				maps[obj.name].collider.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag) {
					if (flag && !GUIManager.IsFade()) {
						// The eight-character "FishBook" prefix is dropped, so "FishBookJungle"
						// stores "Jungle", which matches the FishMaps names used by the guide and
						// panel.
						selectBook = obj.name.Substring(8);
						GUIMain.ReqScreen("UIFishSelect");
					}
				};
				
				foreach (Transform j in i) {
					if (j.name == "New") {
						maps[obj.name].newParts = j;
					}
				}
			}
		}
		UpdateView();
	}
	
	private void UpdateView() {
		// nameFont and newParts are dereferenced without checks, so each non-Other map needs both,
		// and Other needs its New child.
		foreach (MapData map in maps.Values) {
			if (map.fishKind == FISH_KIND.ANOTHER) {
				if (Data.CheckFishNew(FISH_KIND.ANOTHER)) {
					map.newParts.gameObject.SetActive(true);
				} else {
					map.newParts.gameObject.SetActive(false);
				}
			} else {
				if (!Data.GetMapInEnable(map.mapKind)) {
					// A locked map shows "?????" in both the label text and the label object's
					// name.
					map.nameFont.text = "?????";
					map.nameFont.name = "?????";
				}
				if (Data.CheckFishNew(map.mapKind)) {
					map.newParts.gameObject.SetActive(true);
				} else {
					map.newParts.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void Update() {
		UpdateView();
	}
	
	private class MapData {
		public string name;
		public exSpriteFont nameFont;
		public MAP_KIND mapKind;
		public FISH_KIND fishKind;
		public GUICollider collider;
		public Transform newParts;
	}
}
