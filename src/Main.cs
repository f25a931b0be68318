/*
 * Drives the game from one scene object that holds most of its state in static fields, so other
 * code can reach it through Main.self and the static accessors. Awake sets that singleton, and
 * Start then finds the camera, fish, parameter and map managers by object name. Each frame, Update
 * runs either the normal state machine or the lock update, then updates hunger unless Data is
 * locked. The switch methods run the Exec handler for the current value of the static m_State,
 * each covering its own set of states. OnGUI draws a debug panel outside release builds, and the
 * pause and quit hooks save Data and report summary page views.
 */
using System;
using UnityEngine;

public partial class Main : MonoBehaviour
{
	private const float SpecialStageTimeMax = 4f;

	private const float SPECIAL_STAGE_WARP_SPEED = 6f;

	private const float SMALL_SIZE_FISH_CAMERA_DISTANCE_OFFSET = 0f;

	private const float MIDDLE_SIZE_FISH_CAMERA_DISTANCE_OFFSET = 2f;

	private const float LERGE_SIZE_FISH_CAMERA_DISTANCE_OFFSET = 4f;

	private const float FISH_CLANE_SIZE = 100f;

	private const float ENDING_RUN_SPEED = 3.4f;

	/// <summary>
	/// Progress marker for the island-move tutorial, kept per instance.
	/// </summary>
	private Main.ISLAND_MOVE_TUTORIAL m_IslandMoveTutorial;

	[NonSerialized]
	public static Vector3 TitleBrinonoPosition = new Vector3(0f, 1.086032f, 3.3f);

	[NonSerialized]
	public static Vector3 TitleShipPosition = new Vector3(-22f, 1f, 3.3f);

	[NonSerialized]
	public static Vector3 RodPosition = new Vector3(0f, 1.5f, 2f);

	[NonSerialized]
	public static string showCallbackDialogName = string.Empty;

	private CommonDialog callbackDialog;

	private float m_PostImageTime;

	private float m_StampeTime;

	private bool m_StampeTimeFlag;

	private static FishingSuccessDialog successDialog = null;

	/// <summary>
	/// State to return to after the equipment-broken sequence; the debug break buttons set it to
	/// GAME before requesting EQUIP_BROKEN_00.
	/// </summary>
	private Main.STATE m_BrokenState;

	private float m_ProductionTime;

	private const int QUEST_TUTORIAL_TRIGGER_NUM = 3;

	private bool m_HookPressFlag;

	private float m_CastMotionTime;

	private LoginController m_Login;

	private string m_BrinonoAnimString = string.Empty;

	/// <summary>
	/// The rod, reel and lure broken kinds record which item broke so the broken sequence can
	/// report it; NONE means nothing broke.
	/// </summary>
	private RodBase.KIND m_RodBrokenKind = RodBase.KIND.NONE;

	private ReelBase.KIND m_ReelBrokenKind = ReelBase.KIND.NONE;

	private LureBase.KIND m_LureBrokenKind = LureBase.KIND.NONE;

	private MAP_KIND m_NewMapKind = MAP_KIND.NONE;

	private MapBase.FISHING_POINT m_NewFishingPoint = MapBase.FISHING_POINT.NONE;

	private FishingFailureDialog.KIND m_FishFailedKind = FishingFailureDialog.KIND.NONE;

	private float m_DemoTime;

	/// <summary>
	/// The AllowSendServer and drink flags are static, so their values outlive any single Main
	/// instance.
	/// </summary>
	private static bool AllowSendServer = false;

	private static bool m_DrinkGetFlag = false;

	private static bool m_DrinkUseFlag = false;

	private Vector3 m_DemoBoatStartPos = new Vector3(50.6f, 0.7f, 148f);

	private Vector3 m_DemoBoatEndPos = new Vector3(-81f, 0.7f, 106f);

	private Quaternion m_DemoBoatStartAngle = Quaternion.identity;

	private Quaternion m_DemoBoatEndAngle = Quaternion.identity;

	private Vector3 m_DemoBrinonoStartPos = Vector3.zero;

	private Vector3 m_DemoBrinonoEndPos = Vector3.zero;

	private Quaternion m_DemoBrinonoStartAngle = Quaternion.identity;

	private Quaternion m_DemoBrinonoEndAngle = Quaternion.identity;

	private Quaternion m_DemoMomoEndAngle = Quaternion.identity;

	private Quaternion m_DemoKinokoEndAngle = Quaternion.identity;

	private float m_DemoTimeLimit = 2f;

	private GameObject m_OPLocator;

	private GameObject m_EDLocator;

	private GameObject m_Kinoko;

	private GameObject m_Momo;

	private bool m_SkipRequest;

	/// <summary>
	/// When true, OnGUI shows only the VISIBLE toggle; it starts hidden.
	/// </summary>
	public static bool m_DebugHide = true;

	/// <summary>
	/// Deferred hide request, applied at the start of the next Update rather than inside OnGUI.
	/// </summary>
	private bool m_NextDebugHide;

	private Vector3 m_DemoBoatPosOffset = new Vector3(0f, -0.5f, 0f);

	public int CastLineLength = 10;

	public Color CastLineColorStart = new Color(0f, 1f, 0f, 0f);

	public Color CastLineColorEnd = new Color(0.5f, 1f, 0.5f, 1f);

	public GameObject m_LensFlarePrefab;

	private GameObject m_LensFlare;

	private FISH_RARITY m_FishRarity = FISH_RARITY.NONE;

	private FISH_INDEX m_FishLotteryIndex = FISH_INDEX.NONE;

	private FISH_SIZE_RARITY m_FishSizeRarity = FISH_SIZE_RARITY.NONE;

	private float m_FishSizeScale = 1f;

	private int m_hFish;

	private Vector3 m_LureTouchPosition = Vector3.zero;

	private float m_FishHitTime;

	private float m_FishSize;

	private float m_FishRodYEscapePullPower;

	private float m_CastTime;

	private float m_CastCheckTime;

	private bool m_LureTouchFlag;

	private bool m_LureMouseFlag;

	private bool m_FishGetSoundFlag;

	private bool m_FishTimeScaleFlag;

	private bool m_FishCastPointPushFlag;

	private float m_FishCastPointTime;

	private float m_FishCastTouchTime;

	private bool m_FishCastTouchFlag;

	private float m_FishMinDistance;

	private float m_FishCenterDistance;

	private float m_FishMaxDistance;

	private float m_FishInputBlankTime;

	private float m_FishInputBlankTimeMax = 2f;

	private float m_RodZAngle;

	private float m_SwipeAngle;

	private float m_SwipeAngleAdd;

	private float m_FishPickUpTime;

	private float m_FishRiseTime;

	private Vector3 m_FishGetPoint = Vector3.zero;

	private float m_FishGetTime;

	private float m_FishEffectTime;

	private float m_FishVibTime;

	private float m_ContinuousHitsCount;

	private float m_ContinuousHitsMax;

	private float m_FacebookPostTime;

	private sFishBase.ACTION m_FishPrevAction = sFishBase.ACTION.READY;

	private QUEST_KIND m_QuestKind = QUEST_KIND.NONE;

	private BoatBase.KIND m_BoatCompleteKind = BoatBase.KIND.NONE;

	/// <summary>
	/// Login bonus step to show; -1 means none is pending, and the debug buttons set it to 2, 4 or
	/// 6 for bonuses 3, 5 and 7.
	/// </summary>
	private int m_LoginBonusCount = -1;

	private float m_RangeCompensation;

	private float m_CastPointDistance;

	/// <summary>
	/// State saved before a detour, such as the login bonus, so the game can come back to it.
	/// </summary>
	private Main.STATE m_SpecialState;

	private float m_SpecialStageTime;

	private GameObject m_SpecialWarp;

	private bool m_EnterSpecialFromDialog;

	private Vector3 m_TutorialDialogPosOrign = Vector3.zero;

	private Vector3 m_TutorialBlockerPosOrigin = Vector3.zero;

	private float TUTORIAL_UI_Z_POS = -1010f;

	public GameObject p_Warp;

	public GameObject p_CastLineObj;

	public GameObject p_CastPointObj;

	public GameObject p_FishJumpObj;

	public GameObject p_CastMaxColObj;

	private GameObject m_CastLineInst;

	private GameObject m_CastPointInst;

	private GameObject m_TsuriLanding;

	private GameObject m_HitWaterSplash;

	private GameObject m_PickUpWaterSplash;

	public GameObject p_ShipRipple;

	public GameObject p_ShipSideRipple;

	public GameObject p_CastRipple;

	public GameObject p_HitSplash;

	public GameObject p_LineRipple;

	public GameObject p_HitWaterSplash;

	public GameObject p_PickUpWaterSplash;

	public GameObject p_TsuriLanding;

	public GameObject p_LineHardRipple;

	public GameObject p_ShipEventSplash;

	public GameObject m_KinokoPrefab;

	public GameObject m_MomoPrefab;

	/// <summary>
	/// Singleton handle set in Awake; a second Main would overwrite it.
	/// </summary>
	public static Main self = null;

	/// <summary>
	/// Current and next states are static, so they are shared across every Main and every scene
	/// load; INIT is where dispatch begins.
	/// </summary>
	private static Main.STATE m_State = Main.STATE.INIT;

	private static Main.STATE m_NextState = Main.STATE.NONE;

	private Main.STATE m_TutorialReturnState;

	private GameObject m_TutorialDialog;

	private GameObject m_TutorialBlocker;

	private GameObject m_FingerIcon;

	private float m_TutorialTimer;

	private Main.QUEST_TUTORIAL m_QuestTutorialState;

	private Main.EQUIP_TUTORIAL m_EquipLureState;

	private bool m_ReqCheckFishBookComplete;

	/// <summary>
	/// Offsets added to every debug button position; with pointY at -400, the first row drawn at
	/// 600 lands at y 200.
	/// </summary>
	private int pointX;

	private int pointY = -400;

	private int debugButtonH = 48;

	private float Acceleration = 12f;

	private GameObject m_QuestProgressDialog;

	/// <summary>
	/// When true, Update runs LockUpdate instead of MainUpdate.
	/// </summary>
	private static bool m_Lock = false;

	private static Main.LOCK_STATE m_LockState = Main.LOCK_STATE.NONE;

	private static Main.LOCK_STATE m_LockNextState = Main.LOCK_STATE.NONE;

	private static Main.DIALOG_STATE m_DialogState = Main.DIALOG_STATE.READY;

	private static int m_DialogSelect = -1;

	private static Main.CHANGE_KIND m_ChangeKind = Main.CHANGE_KIND.NONE;

	private static MAP_KIND m_MapNumber = MAP_KIND.NONE;

	private static MapBase.FISHING_POINT m_MapFishPointNum = MapBase.FISHING_POINT.NONE;

	/// <summary>
	/// Hunger time span in seconds as a double, static so it persists between scenes.
	/// </summary>
	private static double m_HungryTimeSpan = 0.0;

	private static Player m_Player = null;

	private static BoatBase m_Boat = null;

	private static MapManager m_MapManager = null;

	private static sCameraManager m_CameraManager = null;

	private static sFishManager m_FishManager = null;

	private static sParamManager m_ParamManager = null;

	private static LineRenderer m_CastLineRender = null;

	private static LureBase m_Lure = null;

	private static RodBase m_Rod = null;

	private static ReelBase m_Reel = null;

	private static sFishBase m_HitFish = null;

	private static CastPoint m_CastPoint = null;

	/// <summary>
	/// Handles for the loaded map and event map; 0 marks no instance.
	/// </summary>
	private static int m_hMapInstance = 0;

	private static MAP_KIND m_ReqMapNumber = MAP_KIND.NONE;

	private static MapBase.FISHING_POINT m_ReqPointNumber = MapBase.FISHING_POINT.NONE;

	/// <summary>
	/// Water surface height, used to flatten rod and lure positions onto the sea plane.
	/// </summary>
	private static float m_SeaHeight = -0.6392746f;

	private static GameObject m_CastMaxColObj = null;

	private static int m_hEventMap = 0;

	private static Player m_EventPlayer = null;

	private static BoatBase m_EventBoat = null;

	private static int m_PausePushFlag = 0;

	private static int m_CancelPushFlag = 0;

	private static bool m_AppPause = false;

	public static Vector3 CastDir = -Vector3.forward;

	/// <summary>
	/// One request flag per tutorial number, so TUTORIAL_NO values must stay below 16 or indexing
	/// throws.
	/// </summary>
	private static bool[] m_ReqTutorialFlag = new bool[16];

	private static bool m_ReturnGameFlag = false;

	public static bool m_CheckQuestArea = true;

	private static bool m_OpenQuestUpdate = false;

	private static bool m_OpenQuestDetail = false;

	private static bool m_ReOpenQuestProgress = false;

	public static bool SkelTonActiveFlag = false;

	public static bool GameRewindFlag = false;

	public static bool DrinkPanelActiveFlag = false;

	private static Vector3 m_SpecialBoatPosition = Vector3.zero;

	private static Quaternion m_SpecialBoatRotation = Quaternion.identity;

	/// <summary>
	/// When true, Save returns without writing; OnApplicationQuit calls Data.Save directly and is
	/// not held back by it.
	/// </summary>
	private static bool m_LockSave = false;

	/// <summary>
	/// Sets or clears the pending request for a tutorial; the flag defaults to true, so calling
	/// with just a number requests it.
	/// </summary>
	public static void ReqTutorial(Data.TUTORIAL_NO no, bool flag = true)
	{
		Main.m_ReqTutorialFlag[(int)no] = flag;
	}

	public static bool getReqTutorialFlag(Data.TUTORIAL_NO no)
	{
		return Main.m_ReqTutorialFlag[(int)no];
	}

	/// <summary>
	/// Runs before any Start, so Main.self and the GUI manager exist before other objects look for
	/// them. In debug-log builds it reports an error when the fish escape distance is not greater
	/// than the maximum cast distance, since a fish could then escape within casting range.
	/// </summary>
	private void Awake()
	{
		GUIManager.Initialize();
		Main.self = this;
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		if (Property.debugLog && sParamManager.GetFishEscapeDistance() <= sParamManager.GetCastMaxDis())
		{
			UnityEngine.Debug.LogError("FishEscapeDistance Error !!!! " + sParamManager.GetFishEscapeDistance());
		}
	}

	/// <summary>
	/// Looks up each manager by its scene object name; if an object is missing, that static field
	/// keeps its previous value, which may be null. The LoginController must sit on the same
	/// GameObject as Main.
	/// </summary>
	private void Start()
	{
		GameObject gameObject = null;
		gameObject = GameObject.Find("CameraManager");
		if (gameObject != null)
		{
			Main.m_CameraManager = gameObject.GetComponent<sCameraManager>();
		}
		gameObject = GameObject.Find("FishManager");
		if (gameObject != null)
		{
			Main.m_FishManager = gameObject.GetComponent<sFishManager>();
		}
		gameObject = GameObject.Find("ParamManager");
		if (gameObject != null)
		{
			Main.m_ParamManager = gameObject.GetComponent<sParamManager>();
		}
		gameObject = GameObject.Find("MapManager");
		if (gameObject != null)
		{
			Main.m_MapManager = gameObject.GetComponent<MapManager>();
		}
		this.m_Login = base.transform.GetComponent<LoginController>();
	}

	/// <summary>
	/// Writes the rod tip and lure positions into vec1 and vec2, with both heights set to sea
	/// level, and returns the unit vector from lure to rod tip on that plane. For example, tip
	/// (0,y,2) and lure (0,y,12) give (0,0,-1). If both points coincide, Vector3.Normalize returns
	/// the zero vector. m_Rod and m_Lure must already be set.
	/// </summary>
	private Vector3 GetWindingUpVector(ref Vector3 vec1, ref Vector3 vec2)
	{
		Vector3 vector = Vector3.zero;
		vec1 = Main.m_Rod.GetTipPosition();
		vec2 = Main.m_Lure.GetPosition();
		vec1.y = Main.GetSeaHeight();
		vec2.y = Main.GetSeaHeight();
		vector = vec1 - vec2;
		vector = Vector3.Normalize(vector);
		return vector;
	}

	/// <summary>
	/// Resets the per-catch counters and timers, with the rod tilt starting at 10 degrees, clears
	/// the fishing GUI and returns lure and rod to ready. It needs m_Lure and m_Rod to be non-null.
	/// </summary>
	private void FishingClear()
	{
		this.m_LureTouchFlag = false;
		this.m_LureMouseFlag = false;
		this.m_RodZAngle = 10f;
		this.m_SwipeAngle = 0f;
		this.m_SwipeAngleAdd = 0f;
		this.m_FishPickUpTime = 0f;
		this.m_FishRiseTime = 0f;
		this.m_FishGetTime = 0f;
		this.m_FacebookPostTime = 0f;
		this.m_ContinuousHitsCount = 0f;
		this.m_ContinuousHitsMax = 0f;
		this.m_FishPrevAction = sFishBase.ACTION.READY;
		this.GUIClear();
		Main.m_Lure.ReqReady();
		Main.m_Rod.ReqReady();
	}

	/// <summary>
	/// Single save path for game code, so m_LockSave can suppress writes during sequences that must
	/// not persist partway.
	/// </summary>
	private void Save()
	{
		if (Main.m_LockSave)
		{
			return;
		}
		Data.Save();
	}

	/// <summary>
	/// Treats going to background like quitting, so progress and analytics are flushed; resuming
	/// does nothing here. m_AppPause is true only while that quit handling runs, because
	/// OnApplicationQuit clears it at the end.
	/// </summary>
	private void OnApplicationPause(bool iPause)
	{
		if (iPause)
		{
			Main.m_AppPause = true;
			this.OnApplicationQuit();
		}
	}

	/// <summary>
	/// Saves first, then sends page views for level, paying status and tutorial progress.
	/// </summary>
	private void OnApplicationQuit()
	{
		Data.Save();
		Native.TrackPageView("/L/" + Data.GetLevel());
		Native.TrackPageView("/P/" + Data.GetPayUser());
		Native.TrackPageView("/T/" + Data.calcTutorialProgress());
		if (Main.m_ParamManager != null)
		{
			// Counts fish kinds caught at least once and reports them as caught over total, for
			// example 12 of 150 species gives "/F/12/150"; this is skipped when the parameter
			// manager was not found.
			int caughtKinds = 0;
			for (int i = 0; i < Main.m_ParamManager.GetFishNum(); i++)
			{
				if (Data.GetFishCount((FISH_INDEX)i) > 0)
				{
					caughtKinds++;
				}
			}
			Native.TrackPageView(string.Concat(new object[]
			{
				"/F/",
				caughtKinds,
				"/",
				Main.m_ParamManager.GetFishNum()
			}));
		}
		Main.m_AppPause = false;
	}

	/// <summary>
	/// A pending debug hide consumes the whole frame: it sets m_DebugHide and returns before the
	/// state machine and hunger update run.
	/// </summary>
	private void Update()
	{
		if (this.m_NextDebugHide)
		{
			this.m_NextDebugHide = false;
			Main.m_DebugHide = true;
			return;
		}
		if (!Main.m_Lock)
		{
			this.MainUpdate();
		}
		else
		{
			this.LockUpdate();
		}
		// Hunger time advances only while Data is not locked.
		if (!Data.GetLock())
		{
			this.UpdateHungryTime();
		}
	}

	/// <summary>
	/// Debug panel for non-release builds; every button acts on click and writes straight into Data
	/// or the state machine.
	/// </summary>
	private void OnGUI()
	{
		if (Property.release)
		{
			return;
		}
		if (Main.m_DebugHide)
		{
			if (GUI.Button(new Rect(0f, 16f, 60f, 48f), "VISIBLE"))
			{
				Main.m_DebugHide = false;
			}
		}
		else if (GUI.Button(new Rect(0f, 16f, 60f, 48f), "HIDE"))
		{
			// Hiding is deferred to the next Update and also skips the rest of this panel right
			// away through the check below.
			this.m_NextDebugHide = true;
		}
		if (Main.m_DebugHide || this.m_NextDebugHide)
		{
			return;
		}
		FishParam fishParam = null;
		// Label of the fish-select button shows the chosen debug fish's name, or "FISH" when the
		// index has no parameter, such as NONE.
		fishParam = Main.m_ParamManager.GetFishParam(Property.debugFishIndex);
		string fishLabel = "FISH";
		if (fishParam != null)
		{
			fishLabel = fishParam.ArticleNamw;
		}
		if (GUI.Button(new Rect((float)(0 + this.pointX), (float)(600 + this.pointY), 96f, (float)this.debugButtonH), "HP MAX"))
		{
			// Fills hunger up to the current level's hit points; with no parameter manager or
			// level data, 0 is passed as the limit.
			int hitPoint = 0;
			if (Main.m_ParamManager != null)
			{
				LevelParam levelParam = Main.m_ParamManager.GetLevelParam(Data.GetLevel());
				if (levelParam != null)
				{
					hitPoint = levelParam.HitPoint;
				}
			}
			Data.AddHungry(100, hitPoint);
		}
		if (GUI.Button(new Rect((float)(96 + this.pointX), (float)(600 + this.pointY), 96f, (float)this.debugButtonH), "POINT MAX"))
		{
			Data.AddPoint(9999999);
		}
		if (GUI.Button(new Rect((float)(192 + this.pointX), (float)(600 + this.pointY), 96f, (float)this.debugButtonH), "EXP MAX"))
		{
			Data.AddExp(1000);
		}
		if (GUI.Button(new Rect((float)(288 + this.pointX), (float)(600 + this.pointY), 96f, (float)this.debugButtonH), "SHIP CHANGE"))
		{
			// Cycles the equipped ship to the next kind, wrapping to DEFAULT once it reaches NUM,
			// then reapplies equipment so the model updates.
			BoatBase.KIND kind = Data.GetEquipShip();
			kind++;
			if (kind >= BoatBase.KIND.NUM)
			{
				kind = BoatBase.KIND.DEFAULT;
			}
			Data.SetEquipShip(kind);
			this.UpdateEquip();
		}
		if (GUI.Button(new Rect((float)(400 + this.pointX), (float)(600 + this.pointY), 96f, (float)this.debugButtonH), "Fish Complete"))
		{
			// Adds one catch of every fish except shadow kinds to fill the fish book.
			for (int i = 0; i < Main.m_ParamManager.GetFishNum(); i++)
			{
				FishParam param = Main.m_ParamManager.GetFishParam((FISH_INDEX)i);
				if (param.Kind != FISH_KIND.SHADOW)
				{
					Data.AddFishCount((FISH_INDEX)i, 1);
				}
			}
		}
		if (GUI.Button(new Rect((float)(0 + this.pointX), (float)(648 + this.pointY), 96f, (float)this.debugButtonH), "HP MIN"))
		{
			Data.AddHungry(-100, 100);
		}
		// The name button resets the debug fish to NONE; "+" and "-" step through FISH_001 to
		// SHADOW_LARGE, wrapping at both ends.
		if (GUI.Button(new Rect((float)(0 + this.pointX), (float)(696 + this.pointY), 120f, (float)this.debugButtonH), fishLabel))
		{
			Property.debugFishIndex = FISH_INDEX.NONE;
		}
		if (GUI.Button(new Rect((float)(120 + this.pointX), (float)(696 + this.pointY), 36f, (float)this.debugButtonH), "+"))
		{
			Property.debugFishIndex++;
			if (Property.debugFishIndex > FISH_INDEX.SHADOW_LARGE)
			{
				Property.debugFishIndex = FISH_INDEX.FISH_001;
			}
		}
		if (GUI.Button(new Rect((float)(156 + this.pointX), (float)(696 + this.pointY), 36f, (float)this.debugButtonH), "-"))
		{
			Property.debugFishIndex--;
			if (Property.debugFishIndex < FISH_INDEX.FISH_001)
			{
				Property.debugFishIndex = FISH_INDEX.SHADOW_LARGE;
			}
		}
		// When special mode is on, it moves its last time back 10 minutes; otherwise it fills the
		// special gauge by 100.
		if (GUI.Button(new Rect((float)(96 + this.pointX), (float)(648 + this.pointY), 128f, (float)this.debugButtonH), "SPECIAL"))
		{
			if (Data.GetSpecialFlag())
			{
				Data.SetSpecialLastTime(DateTime.Now.AddMinutes(-10.0));
			}
			else
			{
				Data.AddSpecialGauge(100);
			}
		}
		if (GUI.Button(new Rect((float)(224 + this.pointX), (float)(648 + this.pointY), 48f, (float)this.debugButtonH), "LvUP"))
		{
			Data.AddLevel(1);
		}
		if (GUI.Button(new Rect((float)(272 + this.pointX), (float)(648 + this.pointY), 48f, (float)this.debugButtonH), "LvDn"))
		{
			Data.AddLevel(-1);
		}
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(648 + this.pointY), 96f, (float)this.debugButtonH), "LvNx"))
		{
			// Sets experience to one below the current level's Exp value, so the next gain
			// triggers a level up.
			int exp = Main.m_ParamManager.GetLevelParam(Data.GetLevel()).Exp;
			Data.SetExp(exp - 1);
		}
		if (GUI.Button(new Rect((float)(192 + this.pointX), (float)(696 + this.pointY), 128f, (float)this.debugButtonH), "SHIP COMP"))
		{
			// Marks every piece, 6 per ship, as owned for the first 4 ship kinds.
			for (int j = 0; j < 4; j++)
			{
				for (int k = 0; k < 6; k++)
				{
					Data.SetEquipShipPiece((BoatBase.KIND)j, (BoatBase.PIECE)k, 1);
				}
			}
		}
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(696 + this.pointY), 128f, (float)this.debugButtonH), "AREA"))
		{
			// Toggles the fish area display flag.
			if (Property.fishAreaFlag)
			{
				Property.fishAreaFlag = false;
			}
			else
			{
				Property.fishAreaFlag = true;
			}
		}
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(760 + this.pointY), 128f, (float)this.debugButtonH), "EQUIP ALL"))
		{
			// Gives one of each rod, reel and lure kind up to the counts the parameter manager
			// reports.
			for (int l = 0; l < Main.m_ParamManager.GetRodNum(); l++)
			{
				Data.AddEquipRodCount((RodBase.KIND)l, 1);
			}
			for (int m = 0; m < Main.m_ParamManager.GetReelNum(); m++)
			{
				Data.AddEquipReelCount((ReelBase.KIND)m, 1);
			}
			for (int n = 0; n < Main.m_ParamManager.GetLureNum(); n++)
			{
				Data.AddEquipLureCount((LureBase.KIND)n, 1);
			}
		}
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(808 + this.pointY), 128f, (float)this.debugButtonH), "CLOTH ALL"))
		{
			for (int clothIndex = 0; clothIndex < Main.m_ParamManager.GetBrinonoClothNum(); clothIndex++)
			{
				Data.SetEquipClothEnable((Player.KIND)clothIndex, 1);
			}
		}
		// Each break button applies use to the equipped item until UseApply reports it broken,
		// records the kind, re-equips DEFAULT and plays the broken sequence before returning to
		// GAME; DEFAULT items are skipped.
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(856 + this.pointY), 128f, (float)this.debugButtonH), "Broken Rod"))
		{
			if (Data.GetEquipRod() != RodBase.KIND.DEFAULT)
			{
				bool rodBroken = false;
				while (!rodBroken)
				{
					rodBroken = Main.m_Rod.UseApply(FISH_INDEX.FISH_149);
				}
				this.m_RodBrokenKind = Data.GetEquipRod();
				Data.SetEquipRod(RodBase.KIND.DEFAULT);
				this.m_BrokenState = Main.STATE.GAME;
				ReqState(Main.STATE.EQUIP_BROKEN_00);
			}
		}
		// In this branch the equip check is joined to the click with &&, so the button is still
		// drawn when the reel is DEFAULT.
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(904 + this.pointY), 128f, (float)this.debugButtonH), "Broken Reel") && Data.GetEquipReel() != ReelBase.KIND.DEFAULT)
		{
			bool reelBroken = false;
			while (!reelBroken)
			{
				reelBroken = Main.m_Reel.UseApply(-1);
			}
			this.m_ReelBrokenKind = Data.GetEquipReel();
			Data.SetEquipReel(ReelBase.KIND.DEFAULT);
			this.m_BrokenState = Main.STATE.GAME;
			ReqState(Main.STATE.EQUIP_BROKEN_00);
		}
		if (GUI.Button(new Rect((float)(320 + this.pointX), (float)(952 + this.pointY), 128f, (float)this.debugButtonH), "Broken Lure"))
		{
			if (Data.GetEquipLure() != LureBase.KIND.DEFAULT)
			{
				bool lureBroken = false;
				int useCount = 0;
				// Use on the lure is capped at 99999 applications, and the count reached is
				// logged.
				while (!lureBroken)
				{
					if (useCount >= 99999)
					{
						break;
					}
					lureBroken = Main.m_Lure.UseApply(-1);
					useCount++;
				}
				Debug.Log(useCount);
				this.m_LureBrokenKind = Data.GetEquipLure();
				Data.SetEquipLure(LureBase.KIND.DEFAULT);
				this.m_BrokenState = Main.STATE.GAME;
				ReqState(Main.STATE.EQUIP_BROKEN_00);
			}
		}
		if (GUI.Button(new Rect((float)(32 + this.pointX), (float)(760 + this.pointY), 128f, (float)this.debugButtonH), "ADD DRINK"))
		{
			Data.AddDrinkCount(1);
		}
		if (GUI.Button(new Rect((float)(32 + this.pointX), (float)(808 + this.pointY), 128f, (float)this.debugButtonH), "DEL DRINK"))
		{
			Data.AddDrinkCount(-1);
		}
		if (GUI.Button(new Rect((float)(32 + this.pointX), (float)(856 + this.pointY), 128f, (float)this.debugButtonH), "LOGIN BONUS 3"))
		{
			// Login bonus buttons save the current state to return to, hide the panel next frame
			// and start the bonus sequence.
			this.m_LoginBonusCount = 2;
			this.m_SpecialState = Main.m_State;
			this.m_NextDebugHide = true;
			ReqState(Main.STATE.LOGIN_BONUS_00);
		}
		if (GUI.Button(new Rect((float)(32 + this.pointX), (float)(904 + this.pointY), 128f, (float)this.debugButtonH), "LOGIN BONUS 5"))
		{
			this.m_LoginBonusCount = 4;
			this.m_SpecialState = Main.m_State;
			this.m_NextDebugHide = true;
			ReqState(Main.STATE.LOGIN_BONUS_00);
		}
		if (GUI.Button(new Rect((float)(32 + this.pointX), (float)(952 + this.pointY), 128f, (float)this.debugButtonH), "LOGIN BONUS 7"))
		{
			this.m_LoginBonusCount = 6;
			this.m_SpecialState = Main.m_State;
			this.m_NextDebugHide = true;
			ReqState(Main.STATE.LOGIN_BONUS_00);
		}
	}

	/// <summary>
	/// Dispatches the startup, opening, title and map or special selection states; states not
	/// listed fall through with no action.
	/// </summary>
	private void MainUpdate1()
	{
		switch (Main.m_State)
		{
		case Main.STATE.INIT:
			this.ExecInit();
			break;
		case Main.STATE.START:
			this.ExecStart();
			break;
		case Main.STATE.INVITE_CHECK:
			this.ExecInviteCheck();
			break;
		case Main.STATE.OPENING_00:
			this.ExecOpening00();
			break;
		case Main.STATE.OPENING_01:
			this.ExecOpening01();
			break;
		case Main.STATE.OPENING_02:
			this.ExecOpening02();
			break;
		case Main.STATE.OPENING_03:
			this.ExecOpening03();
			break;
		case Main.STATE.OPENING_04:
			this.ExecOpening04();
			break;
		case Main.STATE.OPENING_05:
			this.ExecOpening05();
			break;
		case Main.STATE.OPENING_06:
			this.ExecOpening06();
			break;
		case Main.STATE.OPENING_07:
			this.ExecOpening07();
			break;
		case Main.STATE.OPENING_END:
			this.ExecOpeningEnd();
			break;
		case Main.STATE.OPENING_08:
			this.ExecOpening08();
			break;
		case Main.STATE.TITLE_00:
			this.ExecTitle00();
			break;
		case Main.STATE.TITLE_01:
			this.ExecTitle01();
			break;
		case Main.STATE.TITLE_02:
			this.ExecTitle02();
			break;
		case Main.STATE.MAP_SELECT_00:
			this.ExecMapSelect00();
			break;
		case Main.STATE.SPECIAL_SELECT_00:
			this.ExecSpecialSelect00();
			break;
		}
	}

	/// <summary>
	/// Dispatches the loading, in-game, level-up, casting, hooking and hit states.
	/// </summary>
	private void MainUpdate2()
	{
		switch (Main.m_State)
		{
		case Main.STATE.UI_WAIT:
			this.ExecUIWait();
			break;
		case Main.STATE.LOAD_00:
			this.ExecLoad00();
			break;
		case Main.STATE.LOAD_01:
			this.ExecLoad01();
			break;
		case Main.STATE.GAME_READY:
			this.ExecGameReady();
			break;
		case Main.STATE.GAME:
			this.ExecGame();
			break;
		case Main.STATE.GAME_HUNGRY:
			this.ExecGameHungry();
			break;
		case Main.STATE.TOUCH_CAST_POINT:
			this.ExecTouchCastPoint();
			break;
		case Main.STATE.TOUCH_CAST_PANEL:
			this.ExecTouchCastPanel();
			break;
		case Main.STATE.LEVEL_UP_00:
			this.ExecLevelUp00();
			break;
		case Main.STATE.LEVEL_UP_01:
			this.ExecLevelUp01();
			break;
		case Main.STATE.LEVEL_UP_02:
			this.ExecLevelUp02();
			break;
		case Main.STATE.LEVEL_UP_03:
			this.ExecLevelUp03();
			break;
		case Main.STATE.CAST_FIRST:
			this.ExecCastFirst();
			break;
		case Main.STATE.CAST_NOW:
			this.ExecCastNow();
			break;
		case Main.STATE.CAST_CHECK:
			this.ExecCastCheck();
			break;
		case Main.STATE.CAST_WAIT:
			this.ExecCastWait();
			break;
		case Main.STATE.CAST_WINDING_UP:
			this.ExecWindingUp();
			break;
		case Main.STATE.HOOK_00:
			this.ExecHook00();
			break;
		case Main.STATE.HOOK_01:
			this.ExecHook01();
			break;
		case Main.STATE.HIT_00:
			this.ExecHit00();
			break;
		}
	}

	/// <summary>
	/// Dispatches the landing, result, equipment-broken, hunger, post and failure states that
	/// follow a hit.
	/// </summary>
	private void MainUpdate3()
	{
		switch (Main.m_State)
		{
		case Main.STATE.FISH_PICKUP_00:
			this.ExecFishPickUp00();
			break;
		case Main.STATE.FISH_PICKUP_01:
			this.ExecFishPickUp01();
			break;
		case Main.STATE.FISH_RISE_00:
			this.ExecFishRise00();
			break;
		case Main.STATE.FISH_RISE_01:
			this.ExecFishRise01();
			break;
		case Main.STATE.FISH_MEDIUM_GET_00:
			this.ExecFishMediumGet00();
			break;
		case Main.STATE.FISH_MEDIUM_GET_01:
			this.ExecFishMediumGet01();
			break;
		case Main.STATE.FISH_MEDIUM_GET_02:
			this.ExecFishMediumGet02();
			break;
		case Main.STATE.FISH_MEDIUM_GET_03:
			this.ExecFishMediumGet03();
			break;
		case Main.STATE.FISH_BIG_GET_00:
			this.ExecFishGetBig00();
			break;
		case Main.STATE.FISH_BIG_GET_01:
			this.ExecFishGetBig01();
			break;
		case Main.STATE.FISH_BIG_GET_02:
			this.ExecFishGetBig02();
			break;
		case Main.STATE.FISH_BIG_GET_03:
			this.ExecFishGetBig03();
			break;
		case Main.STATE.FISH_BIG_GET_04:
			this.ExecFishGetBig04();
			break;
		case Main.STATE.FISH_SPECIAL_GET_00:
			this.ExecFishGetSpecial00();
			break;
		case Main.STATE.FISH_SPECIAL_GET_01:
			this.ExecFishGetSpecial01();
			break;
		case Main.STATE.FISH_END_CHECK:
			this.ExecFishEndCheck();
			break;
		case Main.STATE.EQUIP_BROKEN_00:
			this.ExecEquipBroken00();
			break;
		case Main.STATE.EQUIP_BROKEN_01:
			this.ExecEquipBroken01();
			break;
		case Main.STATE.FISH_GET_HUNGRY_00:
			this.ExecFishGetHungry00();
			break;
		case Main.STATE.FISH_GET_HUNGRY_01:
			this.ExecFishGetHungry01();
			break;
		case Main.STATE.FISH_GET_END:
			this.ExecFishGetEnd();
			break;
		case Main.STATE.FACEBOOK_POST_DIALOG:
			this.ExecFacebookPostDialog();
			break;
		case Main.STATE.FACEBOOK_POST_WAIT:
			this.ExecFacebookPostWait();
			break;
		case Main.STATE.FISH_GET_SERVER_RESULT:
			this.ExecFishGetServerResult();
			break;
		case Main.STATE.FISH_FAILED_00:
			this.ExecFishFailed00();
			break;
		case Main.STATE.FISH_FAILED_01:
			this.ExecFishFailed01();
			break;
		case Main.STATE.FISH_FAILED_02:
			this.ExecFishFailed02();
			break;
		case Main.STATE.FISH_FAILED_03:
			this.ExecFishFailed03();
			break;
		}
	}
}
