/*
 * Runs the map selection screen. Each child whose name is a key in the maps table becomes a
 * tappable map, and tapping an unlocked map stores its name and requests the stage select screen.
 * The constructor builds the table, Start binds each map's collider and its lock, open and NEW
 * parts from the child hierarchy, and ShowGUI refreshes lock state, NEW badges and quest icons
 * each time the screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIMapSelect : GUIScreen
{
	public GameObject questPointIcon;

	/// <summary>
	/// Keys must match the child object names exactly, because Start matches children by name. The
	/// first entry leaves map at the default MAP_KIND value, zero.
	/// </summary>
	public GUIMapSelect()
	{
		Dictionary <string, MapData> dict
			= new Dictionary <string, MapData>();
		dict.Add("UIMapBrinonoLand", new MapData());
		dict.Add
			( "UIMapSnowLand"
			, new MapData {
				map = MAP_KIND.SNOW_LAND
			});
		dict.Add
			( "UIMapJungle"
			, new MapData {
				map = MAP_KIND.JUNGLE
			});
		dict.Add
			( "UIMapResort"
			, new MapData {
				map = MAP_KIND.RESORT
			});
		dict.Add
			( "UIMapSkyLand"
			, new MapData {
				map = MAP_KIND.SKY_LAND
			});
		maps = dict;
	}

	public override void Start()
	{
		base.Start();

		foreach (Transform map in transform){
			GameObject mapObj = map.gameObject;

			if ( maps.ContainsKey( map.name ) ){
				maps[map.name].collider = mapObj.GetComponent <GUICollider>();
				if ( maps[map.name].collider != null ){
					// Each map gets its own handler, which acts only when the touch ends inside
					// the collider and no fade is running.
					maps[map.name].collider.onTouchEnded += (Touch touch, Vector2 pos, bool isInCollider) => {
						if ( isInCollider && !GUIManager.IsFade() ) {
							// The first five characters are dropped, so "UIMapJungle" stores
							// "Jungle", and this is set before the stage select screen is
							// requested.
							selectMap = mapObj.name.Substring(5);
							GUIMain.ReqScreen( "UIStageSelect" );
						}
					};
				}
				foreach (Transform mapParts in map){
					if ( mapParts.name == "UIMapLockParts" ){
						maps[map.name].lockParts = mapParts.gameObject;
					}else if ( mapParts.name == "IlandNameOpen" ){
						maps[map.name].openParts = mapParts.gameObject;
					}else if ( mapParts.name == "New" ){
						maps[map.name].newParts = mapParts.gameObject;
					}
				}

			}
		}
	}

	/// <summary>
	/// Walks every descendant recursively. Each object with an Animation is activated, and every
	/// clip whose name begins with cloudMoveEscape is played.
	/// </summary>
	private void GetSetAnime(Transform tm){
		foreach(Transform t in tm){
			Animation animeTm = t.gameObject.GetComponent<Animation>();
			if(animeTm != null){
				animeTm.gameObject.SetActive(true);
				foreach(AnimationState animeState in animeTm){
					// Names shorter than fifteen characters are skipped, because Substring(0, 15)
					// would throw on them.
					if(animeState.name.Length >= 15){
						if(animeState.name.Substring(0,15) == "cloudMoveEscape"){
							animeTm.Play(animeState.name);
						}
					}
				}
			}
			GetSetAnime(t);
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		foreach( MapData mapData in maps.Values ) {
			sParamManager param = Main.GetParamManager();
			QUEST_KIND	questKind = Data.GetQuestPlaying();
			bool		isQuestActive = false;
			// 現在のクエスト取得
			if( questKind != QUEST_KIND.NONE ){
				QuestParam	qParam = param.GetQuestParam(questKind);
				if(qParam != null){
					// The MAP_KIND value is used as the index into the quest's MapSelect array. A
					// map counts as quest-active if any of its three points is set.
					MapSelectParam mapSelect = qParam.MapSelect[(int)mapData.map];
					if(mapSelect.Point1 == true || mapSelect.Point2 == true || mapSelect.Point3 == true){
						isQuestActive = true;
					}
				}
			}

			// NEWアイコンチェック
			if (Common.CheckNewFishingPoint(mapData.map)){
				mapData.newParts.SetActive(true);
			}else{
				mapData.newParts.SetActive(false);
			}

			// A map is open only when CheckMapLock returns false and, for SKY_LAND alone,
			// Data.GetSpecialFlag is also true. So SKY_LAND stays locked without the flag even if
			// CheckMapLock clears it.
			if ( !Common.CheckMapLock( mapData.map ) &&
				 (mapData.map != MAP_KIND.SKY_LAND || Data.GetSpecialFlag())){
				if ( mapData.collider != null ) {
					GUICollider guiCollider = mapData.collider.gameObject.GetComponent<GUICollider>();
					if(guiCollider != null){
						guiCollider.enabled = true;
					}
					mapData.collider.gameObject.collider.enabled = true;

					Transform t = mapData.collider.transform;
					if(isQuestActive){
						// The icon of an earlier ShowGUI is replaced, so copies never stack.
						if ( mapData.questIcon != null ) {
							Destroy( mapData.questIcon );
						}
						GameObject nx = Instantiate( questPointIcon ) as GameObject;
						mapData.questIcon = nx;
						if ( nx != null ) {
							Vector3 newPos = new Vector3(0,0,0);
							if(mapData.newParts != null){
								newPos = mapData.newParts.transform.localPosition;
							}
							nx.transform.parent = t;
							Util.clearTransform( nx );
							// The icon is placed relative to the map button, 30 left, 46 down and
							// 5 lower in z than the NEW badge, or than the origin if there is no
							// badge. A badge at (100, 50, 0) gives (70, 4, -5).
							nx.transform.localPosition = new Vector3(newPos.x - 30,newPos.y-46, newPos.z-5);
							nx.SetActive(true);
						}
					}
				}

				if ( mapData.openParts != null ) {
					mapData.openParts.SetActive( true );
				}
				if ( mapData.lockParts != null ) {
					mapData.lockParts.SetActive( false );

					// The flag is checked and then set before the animation plays, so the unlock
					// effect runs at most once per map.
					if(!Data.GetUnlockEffectMap(mapData.map)){
						Data.SetUnlockEffectMap(mapData.map);
						// アニメ制御
						GetSetAnime(mapData.lockParts.transform);
					}
				}
				continue;
			}
			// Locked maps lose both colliders only when Property.release is set. Otherwise they
			// stay tappable.
			if ( Property.release && mapData.collider != null ) {
				GUICollider guiCollider = mapData.collider.gameObject.GetComponent<GUICollider>();
				if(guiCollider != null){
					guiCollider.enabled = false;
				}
				mapData.collider.gameObject.collider.enabled = false;
			}
			if ( mapData.openParts != null ) {
				mapData.openParts.SetActive( false );
			}
			if ( mapData.lockParts != null ) {
				mapData.lockParts.SetActive( true );
			}
		}
	}

	private class MapData
	{
		public MAP_KIND		map;
		public GUICollider	collider;
		public GameObject	lockParts;
		public GameObject	openParts;
		public GameObject	newParts;
		public GameObject	questIcon;
	}

	/// <summary>
	/// Static, so the last tapped map's name suffix is shared across instances.
	/// </summary>
	public static string selectMap;
	Dictionary <string, MapData> maps;

}
