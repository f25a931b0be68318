/*
 * The detail page for one fish. Start caches panel children and wires the before/next buttons;
 * fishPanel and fishBar are used unchecked, so they must exist. ShowGUI(int) creates a 3D model
 * through the fish manager, releasing the previous handle first, and parents the model under
 * Locator. It also fills the labels from FishParam and Data and marks the fish as seen. ToBefore
 * and ToNext step the index circularly, skipping fish that CheckParts rejects for the map in
 * GUIFishBook.selectBook.
 */
using UnityEngine;

[AddComponentMenu("Game/GUI/Screen/UIFishGuide")]
public class GUIFishGuide : GUIScreen
{
	private enum FishMaps {
		BrinonoLand = 0,
		Jungle,
		SnowLand,
		Resort,
		Other,
		SkyLand,
	};
	
	private int fishNum;
	private Transform fishBar;
	private Transform fishPanel;
	private Transform fishLocator;
	private Transform fishName;
	private exSpriteFont	fishNameFont;
	private exSpriteFont	fishDescriptionFont;
	private exSpriteFont	fishSizeFont;
	private exSpriteFont	fishSizeMaxFont;
	private exSpriteFont	fishRarityFont;
	private exSpriteFont	fishEXPFont;
	private exSpriteFont	fishPointFont;
	private exSpriteFont	fishNumFont;
	private exSpriteFont	fishNoFont;
	
	private GUIRankStar		fishRarity;
	private GUICollider		nextFish;
	private GUICollider		beforeFish;
    
	/// <summary>
	/// Set by CheckPartsInit from selectBook; it stays BrinonoLand (value 0) until a match is
	/// found.
	/// </summary>
	private FishMaps sMap;
	
	private sParamManager param;

	/// <summary>
	/// A value of 0 means no model is held; a non-zero handle is released before the next model is
	/// created.
	/// </summary>
	private int		fishHandle;

	// Start
	public override void Start()
	{
		// Panels
		base.Start();
		
		fishBar = transform.FindChild("FishGuideStringBar");
		fishPanel 	= transform.FindChild("FishGuidePanel");
		fishLocator	= fishPanel.FindChild("Locator");
		fishName	= fishPanel.FindChild("FISH_NAME");
		if(fishName!=null){
			fishNameFont= fishName.gameObject.GetComponent<exSpriteFont>();
		}
		
		Transform tm = transform.FindChild("UIFishGuideBeforeButton");
		if(tm != null) {
			beforeFish= tm.gameObject.GetComponent<GUICollider>();
			if(beforeFish != null){
				beforeFish.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag) {
					if(flag) {
						ToBefore();
					}
				};
			}
		}
		tm = transform.FindChild("UIFishGuideNextButton");
		if(tm != null) {
			nextFish= tm.gameObject.GetComponent<GUICollider>();
			if(nextFish != null){
				nextFish.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag) {
					if(flag) {
			            ToNext();
					}
				};
			}
		}
		tm = fishPanel.FindChild("FISH_DESCRIPTION");
		if(tm!=null){
			fishDescriptionFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_SIZE");
		if(tm!=null){
			fishSizeFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_SIZE_MAX");
		if(tm!=null){
			fishSizeMaxFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_RARITY");
		if(tm!=null){
			fishRarityFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_EXP");
		if(tm!=null){
			fishEXPFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_POINT");
		if(tm!=null){
			fishPointFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishBar.FindChild("FISH_NUM");
		if(tm!=null){
			fishNoFont = tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("FISH_NUM");
		if(tm!=null){
			fishNumFont= tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = fishPanel.FindChild("RARITY_Star");
		if(tm!=null){
			fishRarity= tm.gameObject.GetComponent<GUIRankStar>();
		}
	}
	
	/// <summary>
	/// Outside release builds every fish passes. In release builds a fish must have been caught at
	/// least once; then Other accepts ANOTHER-kind fish, and each other map accepts FISH-kind fish
	/// with Point1, Point2 or Point3 set in that map's MapSelect entry. param must be loaded by
	/// CheckPartsInit first.
	/// </summary>
	private bool CheckParts(int pn) {
		if (!Property.release) {
			return true;
		}
		if (Data.GetFishCount((FISH_INDEX)pn) <= 0) {
			return false;
		}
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

	private void CheckPartsInit() {
		param = Main.GetParamManager();
		// selectBook is compared with the enum member names; if nothing matches, the previous sMap
		// is kept.
		foreach (FishMaps fishMap in System.Enum.GetValues(typeof(FishMaps))) {
			if (GUIFishBook.selectBook == fishMap.ToString()) {
				sMap = fishMap;
			}
		}
	}

	private void ToBefore()
	{

		SoundManager.PlaySE("SE_019");
		CheckPartsInit();
		int fishMax = param.GetFishNum();
		// The walk is capped at fishMax steps, so after one full lap fishNum is back where it
		// started and nothing new is shown. For example, with 10 fish, moving back from 0 reaches
		// 9.
		for (int k = 0; k < fishMax; k++) {
			fishNum--;
			if(fishNum<0){
				fishNum = fishMax-1;
			}
            if (CheckParts(fishNum)) {
				ShowGUI(fishNum);
				return;
			}
		}
	}
	private void ToNext()
	{

		SoundManager.PlaySE("SE_019");
		CheckPartsInit();
		int fishMax = param.GetFishNum();
		// Unlike ToBefore, this breaks out and always calls ShowGUI, so when no fish passes it
		// redisplays the starting fish after a full lap. Moving on from 9 of 10 wraps to 0.
		for (int k = 0; k < fishMax; k++) {
			fishNum++;
			if(fishNum>=fishMax){
				fishNum = 0;
			}
            if (CheckParts(fishNum)) {
				break;
			}
		}
		ShowGUI(fishNum);
	}
	// Switch visibility
	public override void ShowGUI()
	{
		// Characters 4 to 6 of selectItem are parsed as the zero-based fish index, so "012" there
		// gives fish 12.
		int num = int.Parse(GUIScreen.selectItem.Substring(4, 3));
		ShowGUI(num);
	}
	
	public void ShowGUI(int num)
	{
		fishNum = num;

		// Parameter
		sParamManager prm = Main.GetParamManager();
		
		// Base
		base.ShowGUI();
		
		// Data
		Data.SetFishNew((FISH_INDEX)fishNum,1);
		
		// Fish
		sFishManager mgr = Main.GetFishManager();
		if(fishHandle!=0){
			mgr.ReleaseHandle( fishHandle);
		}

		// Only one handle is held at a time: the previous one was released above.
		fishHandle = mgr.Create((FISH_INDEX)fishNum, 0.0f, 1.0f, FISH_SIZE_RARITY.E, Vector3.zero);
		Common.GarbageCollection();
		sFishBase fish = mgr.GetObj(fishHandle);

		// Parenting under Locator makes the BookPosition and BookScale set below relative to it;
		// the rotation is set in world space.
		fish.gameObject.transform.parent = fishLocator;
		Util.clearTransform(fish.gameObject);
		
		if(fishNoFont!=null){
			// The index is zero-based, so 4 shows "No.005".
			fishNoFont.text = "No."+(num+1).ToString("D3");
        }


		// Fish Name
		FishParam fp = prm.GetFishParam((FISH_INDEX)fishNum);
		if(fishNameFont!=null){
			fishNameFont.text = fp.GetName();
        }
		if(fishDescriptionFont!=null){
			fishDescriptionFont.text = fp.GetDescription();
        }

		// Fish Size
		if(fishSizeFont!=null){
			float n = Data.GetFishSize((FISH_INDEX)fishNum, 0);
			string s;
			// For example, 85 shows "85cm" and 150 shows "1.5m". F0 rounding means 99.6 shows
			// "100cm".
			if (n < 100) {
				s = n.ToString("F0") + "cm";
			} else {
				s = (n / 100.0).ToString("F1") + "m";
			}
			fishSizeFont.text = s;
        }

		if(fishEXPFont!=null){
			int n = fp.GetMaxExp();
			string s = n.ToString("D");
			int m = fp.GetMinExp();
			string t = m.ToString("D");
			// Displayed as "min - max". The point label below uses the same format.
			fishEXPFont.text = t + " - " + s;
		}
		if(fishPointFont!=null){
			int n = fp.GetMaxPoint();
			string s = n.ToString("D");
			int m = fp.GetMinPoint();
			string t = m.ToString("D");
			fishPointFont.text = t + " - " + s;
		}
		
		if(fishRarity!=null){
			// Stars are 5 minus the rarity's numeric value, so a value of 1 gives 4 stars.
			fishRarity.starNum = 5-(int)fp.Rarity;
		}
		
		if(fishNumFont!=null){
			fishNumFont.text = Data.GetFishCount((FISH_INDEX)num).ToString("D");
		}
		
		// Placement
		fish.gameObject.transform.localPosition= fp.BookPosition;
		fish.gameObject.transform.localScale = fp.BookScale;
		fish.gameObject.transform.rotation = Quaternion.Euler(fp.BookRotation);

		// Setting
		Util.setLayer(fish.gameObject,LayerMask.NameToLayer("UI"));

	}
	
	
  	// Update
	private void Update() {
 	}

}
