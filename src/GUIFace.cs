/*
 * Runs the face HUD: the button panel (map, quest, book, equip, shop) and the fishing meter that
 * shares its FaceLocator. Awake walks the child hierarchy once through InitChild, which caches
 * transforms, fonts and animations into fields and wires each button's touch handler to
 * ChangeState. Many of those fields are static, so ChangeFishMaterMode and the meter setters work
 * without an instance, but they dereference the cached objects unchecked and so need Awake to have
 * run first. Update polls game data every frame to toggle "New" badges, the quest countdown and
 * the drink count, and slides FaceLocator toward the x offset of the current uIFaceState.
 * ChangeState turns a button name into a screen request, a sound effect and a lock state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIFace : GUIBase
{
	/// <summary>
	/// Quest timer panel, found by absolute path in Start or, failing that, in Update; shown and
	/// hidden by moving its z through ShowGUI(Transform) and HideGUI(Transform).
	/// </summary>
	private Transform questTime;

	private exSpriteFont questTimeFont;

	public static UnityEngine.GameObject fishHookTime;

	public static UnityEngine.GameObject faceUIMap;

	public static UnityEngine.GameObject faceIndicator;

	/// <summary>
	/// Target state for the face panel; prevS holds the state the locator last finished sliding to,
	/// and Update keeps animating while the two differ.
	/// </summary>
	private static GUIMain.UIFaceState uIFaceState_ = GUIMain.UIFaceState.UI;

	private static GUIMain.UIFaceState prevS = GUIMain.UIFaceState.UI;

	/// <summary>
	/// Last countdown value drawn; -1 is set together with each HideGUI call so that any later
	/// non-negative time counts as a change and is redrawn.
	/// </summary>
	private int questTimeValue = -1;

	private static Transform faceLocator;

	private static Transform fishResistance;

	private static exSpriteFont fishMeter;

	private static exSpriteBorderGaugeBar fishMeterGaugeBar;

	/// <summary>
	/// True shows the resistance object; false shows the love and hook objects instead (see
	/// ChangeFishMaterMode).
	/// </summary>
	private static bool fishMaterMode_;

	/// <summary>
	/// Pull-down entry copied from the touched collider just before ChangeState runs; -1 means no
	/// entry was chosen.
	/// </summary>
	private static int pullDownVal = -1;

	/// <summary>
	/// Half the meter's horizontal travel: location 0 maps to x = -180 and location = max maps to x
	/// = +180.
	/// </summary>
	private static readonly float fishWidth = 180f;

	/// <summary>
	/// Distance shown in FishMeter text; it is only read when fishResistanceMeterLocation changes,
	/// so writing it alone does not redraw the text.
	/// </summary>
	public static float fishResistanceMeter_;

	private static float fishResistanceMeterMax_ = 1f;

	private static float fishResistanceMeterLocation_ = 1f;

	private static UnityEngine.GameObject fishHookObject;

	private static UnityEngine.GameObject fishResistanceObject;

	private static UnityEngine.GameObject fishLoveObject;

	/// <summary>
	/// Animation lists filled by InitChild from the descendants of the hook, resistance and love
	/// nodes.
	/// </summary>
	private List<Animation> fishHookAnime = new List<Animation>();

	private List<Animation> fishResistanceAnime = new List<Animation>();

	private List<Animation> fishLoveAnime = new List<Animation>();

	private float resistanceAnimeSpeed_ = 1f;

	/// <summary>
	/// Units moved per Update call, not scaled by frame time.
	/// </summary>
	public float faceMoveSpeed = 60f;

	/// <summary>
	/// Mark which marker subtree InitChild is inside while it recurses; shared across the whole
	/// recursion.
	/// </summary>
	private bool fishResistanceFlag;

	private bool fishLoveFlag;

	private bool fishHookFlag;

	/// <summary>
	/// Offset per state step: HIDE slides to -600 and FISHMETER to -1200.
	/// </summary>
	private readonly float xWidth = -600f;

	private GUICollider faceUIDailyButton;

	private Transform faceUIMapNew;

	private Transform questUINew;

	private Transform questUIOngoing;

	private PullDown UIBookPullDown;

	private Transform UIBookNew;

	private Transform UIBookFishNew;

	private Transform UIBookShipNew;

	private Transform UIBookCostumeNew;

	public exSpriteFont drinkNumFont;

	public override void Start()
	{
		Transform transform = null;
		base.Start();
		// Absolute path lookup; if it fails here, Update retries it every frame until it succeeds.
		GameObject gameObject = UnityEngine.GameObject.Find("/GUI/Face/FaceUI/FaceLocator/FaceUIQuest/QuestTime");
		if (gameObject != null)
		{
			this.questTime = gameObject.transform;
			this.HideGUI(this.questTime);
			this.questTimeValue = -1;
			Transform transform2 = this.questTime.FindChild("TIME_VALUE");
			if (transform2 != null)
			{
				this.questTimeFont = transform2.gameObject.GetComponent<exSpriteFont>();
			}
		}

		// Looked up relative to this object, unlike the quest timer.
		transform = this.transform.FindChild("FaceLocator/FishBattole/FishbattoleMeter/fishbattole_HookTime");
		if (transform != null)
		{
			GUIFace.fishHookTime = transform.gameObject;
			if (GUIFace.fishHookTime != null)
			{
				GUIFace.fishHookTime.SetActive(false);
			}
		}
		if (Property.debugLog && GUIFace.fishHookTime == null)
		{
			Debug.LogError("fishHookTime Not Found Error!!");
		}
	}

	/// <summary>
	/// The setter only stores the value; Update reacts to the change on its next call by comparing
	/// against prevS.
	/// </summary>
	public static GUIMain.UIFaceState uIFaceState
	{
		get
		{
			return GUIFace.uIFaceState_;
		}
		set
		{
			if (GUIFace.uIFaceState_ != value)
			{
				GUIFace.uIFaceState_ = value;
			}
		}
	}

	private void Update()
	{
		sParamManager paramManager = Main.GetParamManager();
		if (GUIFace.faceIndicator == null)
		{
			GUIFace.faceIndicator = UnityEngine.GameObject.Find("/GUI/Face/FaceIndicator");
		}
		if (GUIFace.faceUIMap == null)
		{
			GUIFace.faceUIMap = UnityEngine.GameObject.Find("/GUI/Face/FaceUI/FaceLocator/FaceUIMap");
		}
		if (GUIFace.faceUIMap != null)
		{
			// Map button visibility is recomputed every frame: it is shown first and then hidden
			// only by the check below.
			MapParam mapParam = paramManager.GetMapParam(MAP_KIND.BRINONO_LAND);
			GUIFace.faceUIMap.SetActive(true);
			int num = 0;
			int level = Data.GetLevel();
			// Counts how many of the first three Level entries the player has reached; e.g. Level
			// {1,5,10} at player level 6 gives num = 2, which keeps the button visible.
			for (int i = 0; i < 3; i++)
			{
				if (mapParam.Level[i] <= level)
				{
					num++;
				}
			}
			// Hides the map button only when at most one BRINONO_LAND level is reached and every
			// other map 1..4 is locked. Map 4 also counts as locked without the special flag.
			if (num <= 1)
			{
				int j = 1;
				while (j < 5)
				{
					if (!Common.CheckMapLock((MAP_KIND)j) && (j != 4 || Data.GetSpecialFlag()))
					{
						break;
					}
					j++;
				}
				// j reaches 5 only when the loop never broke, i.e. no map passed the check.
				if (j == 5)
				{
					GUIFace.faceUIMap.SetActive(false);
				}
			}
		}
		if (this.questTime == null)
		{
			GameObject gameObject = UnityEngine.GameObject.Find("/GUI/Face/FaceUI/FaceLocator/FaceUIQuest/QuestTime");
			if (gameObject != null)
			{
				this.questTime = gameObject.transform;
				this.HideGUI(this.questTime);
				this.questTimeValue = -1;
				Transform transform = this.questTime.FindChild("TIME_VALUE");
				if (transform != null)
				{
					this.questTimeFont = transform.gameObject.GetComponent<exSpriteFont>();
				}
			}
		}
		// The countdown is refreshed only while the panel is in the UI state.
		if (GUIFace.uIFaceState_ == GUIMain.UIFaceState.UI)
		{
			int num2 = 0;
			// num2 is divided by 1000 for seconds; e.g. 125500 gives 125 s, then minutes 2 and
			// seconds 5, drawn as "02:05". Minutes also wrap at 60, so 3,700,000 gives "01:40".
			if (QuestUtil.GetChallengeTime(ref num2))
			{
				// Redraws only when the value changed, so the font text is not rebuilt every
				// frame.
				if (this.questTimeValue != num2)
				{
					this.questTimeValue = num2;
					if (num2 < 0)
					{
						this.HideGUI(this.questTime);
					}
					else
					{
						this.ShowGUI(this.questTime);
						if (this.questTimeFont != null)
						{
							int num3 = num2 / 1000;
							int num4 = num3 / 60;
							num3 %= 60;
							num4 %= 60;
							this.questTimeFont.text = num4.ToString("D2") + ":" + num3.ToString("D2");
							this.questTimeValue = num2;
						}
					}
				}
			}
			else
			{
				// A false return hides the timer without resetting questTimeValue.
				this.HideGUI(this.questTime);
			}
		}
		if (this.faceUIMapNew != null)
		{
			if (Common.CheckNewFishingPoint())
			{
				this.ShowGUI(this.faceUIMapNew);
			}
			else
			{
				this.HideGUI(this.faceUIMapNew);
			}
		}
		if (this.questUINew != null)
		{
			if (Common.CheckNewQuest())
			{
				this.ShowGUI(this.questUINew);
			}
			else
			{
				this.HideGUI(this.questUINew);
			}
		}
		if (this.questUIOngoing != null)
		{
			if (Data.GetQuestPlaying() != QUEST_KIND.NONE)
			{
				this.ShowGUI(this.questUIOngoing);
			}
			else
			{
				this.HideGUI(this.questUIOngoing);
			}
		}
		// With the book pull-down open, each sub-entry shows its own badge and the parent badge is
		// hidden; when closed, sub-badges are hidden and the parent shows if any of them would.
		if (this.UIBookPullDown != null)
		{
			if (this.UIBookPullDown.pullDownFlag)
			{
				if (this.UIBookNew != null)
				{
					this.HideGUI(this.UIBookNew);
				}
				if (this.UIBookFishNew != null)
				{
					if (Data.CheckFishNew(FISH_KIND.FISH))
					{
						this.ShowGUI(this.UIBookFishNew);
					}
					else
					{
						this.HideGUI(this.UIBookFishNew);
					}
				}
				if (this.UIBookShipNew != null)
				{
					if (Data.CheckShipNew())
					{
						this.ShowGUI(this.UIBookShipNew);
					}
					else
					{
						this.HideGUI(this.UIBookShipNew);
					}
				}
				if (this.UIBookCostumeNew != null)
				{
					if (this.CheckNewCostume())
					{
						this.ShowGUI(this.UIBookCostumeNew);
					}
					else
					{
						this.HideGUI(this.UIBookCostumeNew);
					}
				}
			}
			else
			{
				if (this.UIBookFishNew != null)
				{
					this.HideGUI(this.UIBookFishNew);
				}
				if (this.UIBookShipNew != null)
				{
					this.HideGUI(this.UIBookShipNew);
				}
				if (this.UIBookCostumeNew != null)
				{
					this.HideGUI(this.UIBookCostumeNew);
				}
				if (this.UIBookNew != null)
				{
					if (Data.CheckFishNew(FISH_KIND.FISH) || Data.CheckShipNew() || this.CheckNewCostume())
					{
						this.ShowGUI(this.UIBookNew);
					}
					else
					{
						this.HideGUI(this.UIBookNew);
					}
				}
			}
		}
		if (this.drinkNumFont != null)
		{
			// D2 pads to at least two digits: 7 gives "X07", 123 gives "X123".
			this.drinkNumFont.text = "X" + Data.GetDrinkCount().ToString("D2");
		}
		if (GUIFace.uIFaceState_ != prevS)
		{
			// Called on every frame of the slide, so the meter objects' visibility is reapplied
			// until the slide ends.
			GUIFace.ChangeFishMaterMode();
			Vector3 localPosition = GUIFace.faceLocator.localPosition;
			float num5 = 0f;
			if (GUIFace.uIFaceState_ == GUIMain.UIFaceState.HIDE)
			{
				num5 = this.xWidth;
			}
			else if (GUIFace.uIFaceState_ == GUIMain.UIFaceState.UI)
			{
				num5 = 0f;
			}
			else if (GUIFace.uIFaceState_ == GUIMain.UIFaceState.FISHMETER)
			{
				num5 = this.xWidth * 2f;
				if (GUIFace.faceIndicator != null)
				{
					GUIFace.faceIndicator.SetActive(false);
				}
			}
			// Steps by faceMoveSpeed until within one step, then snaps. E.g. 0 to -600 at speed
			// 60: nine steps reach -540, where the gap is exactly 60 and not greater, so the tenth
			// call snaps to -600.
			if (Math.Abs(num5 - localPosition.x) > this.faceMoveSpeed)
			{
				localPosition.x += (float)Math.Sign(num5 - localPosition.x) * this.faceMoveSpeed;
			}
			else
			{
				// The indicator returns only on arrival and never in FISHMETER; prevS is updated
				// only here, so the slide keeps running every frame until the target is reached.
				if (GUIFace.faceIndicator != null && GUIFace.uIFaceState_ != GUIMain.UIFaceState.FISHMETER)
				{
					GUIFace.faceIndicator.SetActive(true);
				}
				localPosition.x = num5;
				GUIFace.prevS = GUIFace.uIFaceState_;
			}
			GUIFace.faceLocator.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Walks indices 0 to GetBrinonoClothNum()-1 cast to Player.KIND and returns true at the first
	/// one whose GetEquipClothNew is false while GetEquipClothEnable is true.
	/// </summary>
	private bool CheckNewCostume()
	{
		sParamManager paramManager = Main.GetParamManager();
		for (int i = 0; i < paramManager.GetBrinonoClothNum(); i++)
		{
			if (!Data.GetEquipClothNew((Player.KIND)i) && Data.GetEquipClothEnable((Player.KIND)i))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts InitChild on each direct child; InitChild then recurses through the whole tree. Runs
	/// before Start, so the static fields are set before any Update.
	/// </summary>
	public virtual void Awake()
	{
		foreach (Transform tran in base.transform)
		{
			this.InitChild(tran);
		}
	}

	/// <summary>
	/// The setter calls ChangeFishMaterMode only on an actual change.
	/// </summary>
	public static bool fishMaterMode
	{
		get
		{
			return GUIFace.fishMaterMode_;
		}
		set
		{
			if (GUIFace.fishMaterMode_ != value)
			{
				GUIFace.fishMaterMode_ = value;
				GUIFace.ChangeFishMaterMode();
			}
		}
	}

	public static float fishResistanceMeterMax
	{
		get
		{
			return GUIFace.fishResistanceMeterMax_;
		}
		set
		{
			if (GUIFace.fishResistanceMeterMax_ != value)
			{
				GUIFace.fishResistanceMeterMax_ = value;
				// NaN equals no location, so the setter below redraws the meter with the new max.
				float location = GUIFace.fishResistanceMeterLocation_;
				GUIFace.fishResistanceMeterLocation_ = float.NaN;
				GUIFace.fishResistanceMeterLocation = location;
			}
		}
	}

	/// <summary>
	/// Writing the same value does nothing; otherwise it moves the resistance and love markers,
	/// updates the gauge and rewrites the distance text.
	/// </summary>
	public static float fishResistanceMeterLocation
	{
		get
		{
			return GUIFace.fishResistanceMeterLocation_;
		}
		set
		{
			if (GUIFace.fishResistanceMeterLocation_ != value)
			{
				GUIFace.fishResistanceMeterLocation_ = value;
				if (GUIFace.fishMeterGaugeBar != null)
				{
					// Fraction of the max, e.g. location 0.5 with max 1 gives barValue 0.5.
					GUIFace.fishMeterGaugeBar.barValue = GUIFace.fishResistanceMeterLocation_ / GUIFace.fishResistanceMeterMax_;
				}
				Vector3 localPosition = GUIFace.fishResistance.localPosition;
				// Maps the fraction to [-fishWidth, +fishWidth]; e.g. location 0.25, max 1 gives
				// (0.5 - 1) * 180 = -90.
				float x = (GUIFace.fishResistanceMeterLocation_ / GUIFace.fishResistanceMeterMax_ * 2f - 1f) * GUIFace.fishWidth;
				Vector3 localScale = GUIFace.fishResistance.localScale;
				// Faces the marker by direction of travel compared with its previous x: scale -1
				// when moving right, 1 when moving left or not moving.
				if (x - localPosition.x > 0f)
				{
					localScale.x = -1f;
				}
				else
				{
					localScale.x = 1f;
				}
				localPosition.x = x;
				GUIFace.fishResistance.localPosition = localPosition;
				// The love object copies the resistance marker's position and facing.
				GUIFace.fishLoveObject.transform.localPosition = localPosition;
				GUIFace.fishResistance.localScale = localScale;
				GUIFace.fishLoveObject.transform.localScale = localScale;
				if (GUIFace.fishMaterMode_)
				{
					// F1 gives one decimal, e.g. 3 becomes "3.0m".
					GUIFace.fishMeter.text = GUIFace.fishResistanceMeter_.ToString("F1") + "m";
				}
				else
				{
					// Centered distance: meter 3 with max 10 gives "-2.0m".
					GUIFace.fishMeter.text = (GUIFace.fishResistanceMeter_ - GUIFace.fishResistanceMeterMax_ / 2f).ToString("F1") + "m";
				}
			}
		}
	}

	/// <summary>
	/// The setter applies the speed to every AnimationState of the resistance and love animations;
	/// hook animations keep their own speed.
	/// </summary>
	public float resistanceAnimeSpeed
	{
		get
		{
			return this.resistanceAnimeSpeed_;
		}
		set
		{
			if (this.resistanceAnimeSpeed_ != value)
			{
				this.resistanceAnimeSpeed_ = value;
				foreach (Animation animation in this.fishResistanceAnime)
				{
					foreach (AnimationState animationState in animation)
					{
						animationState.speed = this.resistanceAnimeSpeed_;
					}
				}
				foreach (Animation animation2 in this.fishLoveAnime)
				{
					foreach (AnimationState animationState2 in animation2)
					{
						animationState2.speed = this.resistanceAnimeSpeed_;
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads the public property, so the objects found by InitChild must already exist.
	/// </summary>
	private static void ChangeFishMaterMode()
	{
		if (GUIFace.fishMaterMode)
		{
			GUIFace.fishResistanceObject.SetActive(true);
			GUIFace.fishLoveObject.SetActive(false);
			GUIFace.fishHookObject.SetActive(false);
		}
		else
		{
			GUIFace.fishResistanceObject.SetActive(false);
			GUIFace.fishLoveObject.SetActive(true);
			GUIFace.fishHookObject.SetActive(true);
		}
	}

	/// <summary>
	/// Depth-first walk. Entering fishBattoleHook, fishResistance or fishLove sets one flag, and
	/// descendants visited while it is set add their Animation to the matching list.
	/// </summary>
	public virtual void InitChild(Transform tran)
	{
		if (tran.name == "fishBattoleHook")
		{
			this.fishHookFlag = true;
			this.fishResistanceFlag = false;
			this.fishLoveFlag = false;
			GUIFace.fishHookObject = tran.gameObject;
		}
		if (tran.name == "fishResistance")
		{
			this.fishHookFlag = false;
			this.fishResistanceFlag = true;
			this.fishLoveFlag = false;
			GUIFace.fishResistanceObject = tran.gameObject;
		}
		if (tran.name == "fishLove")
		{
			this.fishHookFlag = false;
			this.fishResistanceFlag = false;
			this.fishLoveFlag = true;
			GUIFace.fishLoveObject = tran.gameObject;
		}
		// Children are visited before this node's own checks, so flags set by this node still
		// apply to its subtree.
		foreach (Transform tran2 in tran)
		{
			this.InitChild(tran2);
		}
		// Flags are cleared after the subtree, so the marker node's own Animation is not
		// collected; a nested marker also clears them for the outer node's later children.
		if (tran.name == "fishBattoleHook" || tran.name == "fishResistance" || tran.name == "fishLove")
		{
			this.fishHookFlag = false;
			this.fishResistanceFlag = false;
			this.fishLoveFlag = false;
		}
		if (this.fishHookFlag)
		{
			Animation component = tran.gameObject.GetComponent<Animation>();
			if (component != null)
			{
				this.fishHookAnime.Add(component);
			}
		}
		if (this.fishResistanceFlag)
		{
			Animation component2 = tran.gameObject.GetComponent<Animation>();
			if (component2 != null)
			{
				this.fishResistanceAnime.Add(component2);
			}
		}
		if (this.fishLoveFlag)
		{
			Animation component3 = tran.gameObject.GetComponent<Animation>();
			if (component3 != null)
			{
				this.fishLoveAnime.Add(component3);
			}
		}
		// Name dispatch: only the final else branch attaches the generic GUICollider handler, so
		// the named nodes above it do not route through ChangeState.
		if (tran.name == "fishResistance")
		{
			GUIFace.fishResistance = tran;
			this.fishResistanceFlag = false;
		}
		else if (tran.name == "fishbattole_meterDark")
		{
			GUIFace.fishMeterGaugeBar = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "FaceLocator")
		{
			GUIFace.faceLocator = tran;
		}
		else if (tran.name == "FishMeter")
		{
			GUIFace.fishMeter = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "FaceUIDailyButton")
		{
			this.faceUIDailyButton = tran.gameObject.GetComponent<GUICollider>();
			if (this.faceUIDailyButton != null)
			{
				// The daily gift is requested only when the touch ends with flag true.
				this.faceUIDailyButton.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
				{
					if (flag)
					{
						GUIMain.DailyGift();
					}
				};
			}
		}
		else
		{
			// For button containers, only the direct child named "New" (or "ONGOING") is cached as
			// a badge.
			if (tran.name == "FaceUIMap")
			{
				foreach (Transform transform in tran)
				{
					if (transform.name == "New")
					{
						this.faceUIMapNew = transform;
					}
				}
			}
			else if (tran.name == "FaceUIQuest")
			{
				foreach (Transform transform2 in tran)
				{
					if (transform2.name == "New")
					{
						this.questUINew = transform2;
					}
					else if (transform2.name == "ONGOING")
					{
						this.questUIOngoing = transform2;
					}
				}
			}
			else if (tran.name == "FaceUIBook")
			{
				this.UIBookPullDown = tran.gameObject.GetComponent<PullDown>();
				foreach (Transform transform3 in tran)
				{
					if (transform3.name == "New")
					{
						this.UIBookNew = transform3;
					}
				}
			}
			else if (tran.name == "FaceUIBookFish")
			{
				foreach (Transform transform4 in tran)
				{
					if (transform4.name == "New")
					{
						this.UIBookFishNew = transform4;
					}
				}
			}
			else if (tran.name == "FaceUIBookShip")
			{
				foreach (Transform transform5 in tran)
				{
					if (transform5.name == "New")
					{
						this.UIBookShipNew = transform5;
					}
				}
			}
			else if (tran.name == "FaceUIEquipCostume ")
			{
				foreach (Transform transform6 in tran)
				{
					if (transform6.name == "New")
					{
						this.UIBookCostumeNew = transform6;
					}
				}
			}
			else if (tran.name == "FaceUIEquipDrink")
			{
				foreach (Transform transform7 in tran)
				{
					if (transform7.name == "DRINKNUM_VALUE")
					{
						this.drinkNumFont = transform7.gameObject.GetComponent<exSpriteFont>();
					}
				}
			}
			// Any other node with a GUICollider routes touch end to ChangeState with its gName.
			// The selection is copied into the static pullDownVal and reset to -1 on the collider,
			// so a later plain tap does not reuse a stale entry.
			GUICollider component4 = tran.gameObject.GetComponent<GUICollider>();
			if (component4 != null)
			{
				component4.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
				{
					if (component4.pullDownVal >= 0 || flag)
					{
						GUIFace.pullDownVal = component4.pullDownVal;
						component4.pullDownVal = -1;
						GUIFace.ChangeState(component4.gName);
					}
				};
			}
		}
	}

	/// <summary>
	/// Besides the base call, shows only GUICollider components on direct children of FaceLocator;
	/// deeper descendants are not touched.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		foreach (Transform transform in base.transform)
		{
			if (transform.name == "FaceLocator")
			{
				foreach (Transform transform2 in transform)
				{
					GUICollider component = transform2.gameObject.GetComponent<GUICollider>();
					if (component != null)
					{
						component.ShowGUI();
					}
				}
			}
		}
	}

	public override void HideGUI()
	{
		base.HideGUI();
		foreach (Transform transform in base.transform)
		{
			if (transform.name == "FaceLocator")
			{
				foreach (Transform transform2 in transform)
				{
					GUICollider component = transform2.gameObject.GetComponent<GUICollider>();
					if (component != null)
					{
						component.HideGUI();
					}
				}
			}
		}
	}

	/// <summary>
	/// flag marks an accepted action, which always ends in a lock state request; flag2, flag5,
	/// flag4 and flag3 choose a tutorial lock, checked in that order, otherwise PAUSE_00. Most
	/// branches are gated on no fade and on game or top state or a pending tutorial request.
	/// </summary>
	public static void ChangeState(string name)
	{
		bool flag = false;
		bool flag2 = false;
		bool flag3 = false;
		bool flag4 = false;
		bool flag5 = false;
		// FaceUIDebug leaves flag false, so nothing happens.
		if (name == "FaceUIDebug")
		{
		}
		else if (name == "FaceUIMap")
		{
			bool tutorialNoFlag = Main.getReqTutorialFlag(Data.TUTORIAL_NO.FISHING_POINT);
			// True while tutorial 15 is not yet done and the equipped ship is BOAT_1.
			bool flag6 = !Data.GetTutorialNoFlag(15) && Data.GetEquipShip() == BoatBase.KIND.BOAT_1;
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop() || tutorialNoFlag || flag6))
			{
				MAP_KIND map_KIND = MAP_KIND.NONE;
				MapBase.FISHING_POINT fishing_POINT = MapBase.FISHING_POINT.NONE;
				// Known maps jump straight to their stage select; any other kind, including NONE,
				// opens UIMapSelect.
				Data.GetMap(ref map_KIND, ref fishing_POINT);
				if (map_KIND == MAP_KIND.BRINONO_LAND)
				{
					GUIMain.GoStageSelect("BrinonoLand");
				}
				else if (map_KIND == MAP_KIND.JUNGLE)
				{
					GUIMain.GoStageSelect("Jungle");
				}
				else if (map_KIND == MAP_KIND.SNOW_LAND)
				{
					GUIMain.GoStageSelect("SnowLand");
				}
				else if (map_KIND == MAP_KIND.RESORT)
				{
					GUIMain.GoStageSelect("Resort");
				}
				else if (map_KIND == MAP_KIND.SKY_LAND)
				{
					GUIMain.GoStageSelect("SkyLand");
				}
				else
				{
					GUIMain.ReqScreen("UIMapSelect");
				}
				if (tutorialNoFlag)
				{
					flag2 = true;
				}
				else if (flag6)
				{
					flag5 = true;
				}
				SoundManager.PlaySE("SE_019", -1f, 0f, false);
				flag = true;
			}
		}
		else if (name == "FaceUIShop")
		{
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop()))
			{
				GUIMain.ReqScreen("UIShopDrink");
				SoundManager.PlaySE("SE_019", -1f, 0f, false);
				flag = true;
			}
		}
		else if (name == "FaceUIShopDrink")
		{
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop()))
			{
				GUIMain.ReqScreen("UIShopDrink");
				SoundManager.PlaySE("SE_019", -1f, 0f, false);
				flag = true;
			}
		}
		else if (name == "FaceUIEquip")
		{
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop() || Main.getReqTutorialFlag(Data.TUTORIAL_NO.EQUIP_START)))
			{
				// A negative selection only plays the sound and returns, with no lock state.
				if (GUIFace.pullDownVal < 0)
				{
					SoundManager.PlaySE("SE_019", -1f, 0f, false);
					return;
				}
				// Entries: 0 Rod, 1 Reel, 2 Lure, 3 Drink. The drink branch leaves flag false, so
				// no lock state follows.
				if (GUIFace.pullDownVal == 3)
				{
					GUIMain.DrinkButton();
					SoundManager.PlaySE("SE_019", -1f, 0f, false);
				}
				else
				{
					if (GUIFace.pullDownVal == 0)
					{
						GUIMain.equipItem = "Rod";
						// The first visit marks the tutorial flag before showing the dialog, so
						// the dialog appears once.
						if (!Data.GetTutorialNoFlag(9))
						{
							Data.SetTutorialNoFlag(9, 1);
							GUIMain.ShowCommonDialog(null, "TU042ROD_MENU");
						}
					}
					else if (GUIFace.pullDownVal == 1)
					{
						GUIMain.equipItem = "Reel";
						if (!Data.GetTutorialNoFlag(7))
						{
							Data.SetTutorialNoFlag(7, 1);
							GUIMain.ShowCommonDialog(null, "TU041REEL_MENU");
						}
					}
					else if (GUIFace.pullDownVal == 2)
					{
						if (Main.getReqTutorialFlag(Data.TUTORIAL_NO.EQUIP_START))
						{
							flag4 = true;
						}
						else if (!Data.GetTutorialNoFlag(8))
						{
							Data.SetTutorialNoFlag(8, 1);
							GUIMain.ShowCommonDialog(null, "TU040LURE_MENU");
						}
						GUIMain.equipItem = "Lure";
					}
					// If the equip screen is already current it is re-shown through GUIForeman
					// rather than requested again.
					if (GUIMain.gUIScreen == "UIEquipSelect")
					{
						GUIForeman.ShowGUI(GUIMain.gUIScreen);
					}
					else
					{
						GUIMain.ReqScreen("UIEquipSelect");
					}
					SoundManager.PlaySE("SE_019", -1f, 0f, false);
					flag = true;
				}
			}
		}
		else if (name == "FaceUIBook")
		{
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop()))
			{
				// A selection outside 0 to 2 only plays the sound, with no screen and no lock.
				if (GUIFace.pullDownVal == 0)
				{
					GUIMain.ReqScreen("UIFishBook");
					flag = true;
				}
				else if (GUIFace.pullDownVal == 1)
				{
					GUIMain.ReqScreen("UIShipBook");
					flag = true;
				}
				else if (GUIFace.pullDownVal == 2)
				{
					GUIMain.ReqScreen("UIBrinonoSelect");
					flag = true;
				}
				SoundManager.PlaySE("SE_019", -1f, 0f, false);
			}
		}
		else if (name == "FaceUIQuest")
		{
			if (!GUIManager.IsFade() && (Main.IsGame() || Main.IsTop() || Main.getReqTutorialFlag(Data.TUTORIAL_NO.QUEST_START)))
			{
				flag3 = false;
				// The first quest open sets flag3, which leads to QUEST_MENU_TUTORIAL instead of
				// PAUSE_00.
				if (!Data.GetTutorialNoFlag(1))
				{
					Data.SetTutorialNoFlag(1, 1);
					flag3 = true;
				}
				GUIMain.ReqScreen("UIQuestSelect");
				GUIFace.TestAndOnQuestNewFlag();
				SoundManager.PlaySE("SE_019", -1f, 0f, false);
				flag = true;
			}
		}
		else if (name == "FaceUIConfigHelp" && !GUIManager.IsFade() && (Main.IsGame() || Main.IsTop()))
		{
			GUIMain.ReqScreen("UIMenu");
			SoundManager.PlaySE("SE_019", -1f, 0f, false);
			flag = true;
		}
		if (flag)
		{
			if (flag2)
			{
				flag2 = false;
				Main.ReqLockState(Main.LOCK_STATE.FISHING_POINT_SELECT_TUTORIAL_00);
			}
			else if (flag5)
			{
				flag5 = false;
				Main.ReqLockState(Main.LOCK_STATE.ISLAND_MOVE_TUTORIAL);
			}
			else if (flag4)
			{
				flag4 = false;
				Main.ReqLockState(Main.LOCK_STATE.EQUIP_LURE_TUTORIAL);
			}
			else if (flag3)
			{
				flag3 = false;
				Main.ReqLockState(Main.LOCK_STATE.QUEST_MENU_TUTORIAL);
			}
			else
			{
				Main.ReqLockState(Main.LOCK_STATE.PAUSE_00);
			}
		}
	}

	/// <summary>
	/// Shows by setting local z to -10 and hides by moving it to -10000, keeping x and y; the
	/// object stays active. A null transform is ignored.
	/// </summary>
	public void ShowGUI(Transform tm)
	{
		if (tm == null)
		{
			return;
		}
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10f);
	}

	public void HideGUI(Transform tm)
	{
		if (tm == null)
		{
			return;
		}
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10000f);
	}

	/// <summary>
	/// If QE_001 has never been cleared, only quest index 0 is marked; otherwise every unmarked
	/// quest that is ready at the current level gets its new-mark check flag set. Flags are only
	/// set here, never cleared.
	/// </summary>
	private static void TestAndOnQuestNewFlag()
	{
		sParamManager paramManager = Main.GetParamManager();
		if (paramManager != null)
		{
			if (Data.GetQuestClearCount(QUEST_KIND.QE_001) <= 0)
			{
				Data.SetQuestNewMarkCheckFlag(0, 1);
			}
			else
			{
				for (int i = 0; i < paramManager.GetQuestNum(); i++)
				{
					if (!Data.GetQuestNewMarkCheckFlag(i))
					{
						if (QuestUtil.CheckChallengeReady((QUEST_KIND)i, Data.GetLevel()))
						{
							Data.SetQuestNewMarkCheckFlag(i, 1);
						}
					}
				}
			}
		}
	}
}
