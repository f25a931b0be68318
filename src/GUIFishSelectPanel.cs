/*
 * An image grid for the chosen fish book, built on GUIImageSelectPanel through overrides.
 * CheckParts filters fish by map, Item2Image turns a fish index into its book texture ID, and
 * Image2Item maps back through fishDictionary. ShowGUI resolves sMap from selectBook, sets
 * partsNum, builds the dictionary, calls the base, then styles each part. Caught fish get full
 * colour and a New badge, while uncaught ones are dimmed and, in release builds, disabled.
 */
using UnityEngine;

[AddComponentMenu("Game/GUI/Screen/UIFishSelectPanel")]
public class GUIFishSelectPanel : GUIImageSelectPanel
{
	private enum FishMaps {
		BrinonoLand = 0,
		Jungle,
		SnowLand,
		Resort,
		Other,
		SkyLand,
	};
	
	private FishMaps sMap;
	
	private sParamManager param;

	private int[] fishDictionary;
	
	/// <summary>
	/// Only the map and kind are checked here; catch state is handled in ShowGUI by dimming and
	/// disabling.
	/// </summary>
	protected override bool CheckParts(int pn) {
		FishParam fish = param.GetFishParam((FISH_INDEX)pn);
		if (sMap == FishMaps.Other && fish.Kind == FISH_KIND.ANOTHER ||
		   (sMap == FishMaps.BrinonoLand && fish.Kind ==FISH_KIND.FISH &&
		   (fish.MapSelect[(int)MAP_KIND.BRINONO_LAND].Point1 ||
		    fish.MapSelect[(int)MAP_KIND.BRINONO_LAND].Point2 ||
		    fish.MapSelect[(int)MAP_KIND.BRINONO_LAND].Point3)) ||
		   (sMap == FishMaps.Jungle && fish.Kind ==FISH_KIND.FISH &&
		   (fish.MapSelect[(int)MAP_KIND.JUNGLE].Point1 ||
		    fish.MapSelect[(int)MAP_KIND.JUNGLE].Point2 ||
		    fish.MapSelect[(int)MAP_KIND.JUNGLE].Point3)) ||
		   (sMap == FishMaps.Resort && fish.Kind ==FISH_KIND.FISH &&
		   (fish.MapSelect[(int)MAP_KIND.RESORT].Point1 ||
		    fish.MapSelect[(int)MAP_KIND.RESORT].Point2 ||
		    fish.MapSelect[(int)MAP_KIND.RESORT].Point3)) ||
		   (sMap == FishMaps.SnowLand && fish.Kind ==FISH_KIND.FISH &&
		   (fish.MapSelect[(int)MAP_KIND.SNOW_LAND].Point1 ||
		    fish.MapSelect[(int)MAP_KIND.SNOW_LAND].Point2 ||
		    fish.MapSelect[(int)MAP_KIND.SNOW_LAND].Point3)) ||
		   (sMap == FishMaps.SkyLand && fish.Kind ==FISH_KIND.FISH &&
		   (fish.MapSelect[(int)MAP_KIND.SKY_LAND].Point1 ||
		    fish.MapSelect[(int)MAP_KIND.SKY_LAND].Point2 ||
		    fish.MapSelect[(int)MAP_KIND.SKY_LAND].Point3))) {
			return true;
		}
		return false;
	}

	protected override int Item2Image(int pn) {
		FishParam fish = param.GetFishParam((FISH_INDEX)pn);
		if (fish != null) {
			return fish.BookTexID;
		}
		return 0;
	}
	/// <summary>
	/// Entry k holds fish k's BookTexID, or 0 when that fish has no param.
	/// </summary>
	private void MakeFishDictionary(int pNum) {
		fishDictionary = new int[pNum];

		for (int k = 0; k < partsNum; k++) {
			FishParam fish = param.GetFishParam((FISH_INDEX)k);
			if (fish != null) {
				fishDictionary[k] = fish.BookTexID;
			} else {
				fishDictionary[k] = 0;
			}
		}
	}

	protected override int Image2Item(int pn) {
		// IndexOf returns the lowest fish index that uses the ID, or -1 when none does. ID 0 also
		// matches fish whose param was null.
		return System.Array.IndexOf(fishDictionary, pn);
	}
	
	// Show a list of operation
	public override void ShowGUI()
	{
		param = Main.GetParamManager();
		foreach (FishMaps fishMap in System.Enum.GetValues(typeof(FishMaps))) {
			if (GUIFishBook.selectBook == fishMap.ToString()) {
				sMap = fishMap;
			}
		}
		
		// MakeFishDictionary loops over partsNum, so partsNum must be set first.
		partsNum = param.GetFishNum();

		MakeFishDictionary(partsNum);
			
		// ベースを呼出
		base.ShowGUI();
		
		foreach(GameObject parts in partsList){
			GUIListViewFishs vf = parts.GetComponent<GUIListViewFishs>();
			if(vf!=null){
				// Characters 5 to 7 of the part name are the zero-based fish index, so "012" is
				// labelled "No.013".
				int n = int.Parse(parts.name.Substring (5,3));
				exSpriteFont fn  =vf.fishNum;
				if(fn!=null){
					fn.text = "No."+(n+1).ToString("D3");
		        }
				// image is keyed by texture ID; parts whose ID is missing from it are left
				// unstyled.
				if(image.ContainsKey(Item2Image(int.Parse(parts.name.Substring (5,3))))){
					exSprite sprite = image[Item2Image(int.Parse(parts.name.Substring (5,3)))].gameObject.GetComponent<exSprite>();
					if(sprite != null)
					{
						if(Data.GetFishCount((FISH_INDEX)n)>0){
							sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
							GameObject go = vf.newSprite;
							if(go!=null){
								Vector3 pos = go.transform.localPosition;
								if (Data.GetFishNew((FISH_INDEX)n)) {
									// Caught fish: the flag is set once the guide has shown the fish,
									// so the "New" badge shows only until then; -10000 moves it out
									// of view.
									pos.z = -10000.0f;
								} else {
									pos.z = -1.0f;
								}
								go.transform.localPosition = pos;
							}
						}else{
							// Only release builds disable uncaught fish. Otherwise they stay
							// selectable, only tinted black at 40% alpha.
							if(Property.release)
							{
								GUIListViewParts p = parts.GetComponent<GUIListViewParts>();
								if(p!=null){
									p.panelEnable = false;
								}
							}
							sprite.color = new Color(0.0f,0.0f,0.0f,0.40f);
							GameObject go = vf.newSprite;
							if(go!=null){
								Vector3 pos = go.transform.localPosition;
								pos.z = -10000.0f;
								go.transform.localPosition = pos;
							}
						}
					}
				}
			}
		}
	}
}
