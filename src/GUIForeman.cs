/*
 * Keeps static registries of the game's GUI pieces (screens, pull-downs, common and tutorial
 * dialogs, touch handlers and gauge bars), which the pieces fill and empty through the Add and
 * Delete methods, and drives them from this component's Update. Each frame it clears the one-frame
 * touch flag and refills the health gauges from equipment HP. It then calls OnTouchInit on every
 * touch handler and, unless touch is handled elsewhere, raycasts each finger through the camera
 * and routes began, moved and ended events to the nearest registered handler. Screens are loaded,
 * shown and hidden by name, and only one common dialog can be open at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GUIForeman : MonoBehaviour {
	/*
	 * prefab名　ロード
	 */
	/*
	 * GUI参照
	 * - pullDowns
	 *  + prefabスクリプト生成後、自動でpullDowns管理に取得。
	 * - guiBases
	 *  + GUI名をキーにして、GUIパーツを管理
	 * - guiColliders
	 *  + GUIパーツ原画をキーにして、GUIパーツのオブジェクト管理
	 */
	public bool useOutsideTouchControl;
	/// <summary>
	/// Shared by all instances; Awake sets it, so it holds the camera of whichever GUIForeman awoke
	/// last.
	/// </summary>
	private static Camera	gUICamera_	= null;
	public static Camera	gUICamera
	{
		get {
			return gUICamera_;
		}
	}

	public static Dictionary<string, PullDown> pullDowns = new Dictionary<string, PullDown>();

	private static Dictionary<string, GUIBase> guiBases = new Dictionary<string, GUIBase>();

	private static Dictionary<string, CommonDialog> commonDialogs = new Dictionary<string, CommonDialog>();

	private static Dictionary<string, TutorialDialog> tutorialDialogs = new Dictionary<string, TutorialDialog>();

	/// <summary>
	/// Maps each registered collider to its handler so raycast hits can be turned into handlers;
	/// gUIColliders groups the same handlers by gName, newest first.
	/// </summary>
	private static Dictionary<Collider, ITouchEvent> colliders = new Dictionary<Collider, ITouchEvent>();
	public static Dictionary<string, LinkedList<ITouchEvent>> gUIColliders = new Dictionary<string, LinkedList<ITouchEvent>>();

	/// <summary>
	/// Keyed by gauge object name; the three Select entries exist from the start, and any other
	/// name gets a list on its first AddGuageBar.
	/// </summary>
	private static Dictionary<string, LinkedList<GUIGuageBar>> guageBars = new Dictionary<string, LinkedList<GUIGuageBar>>()
	{
		{"LureSelectHealth",new LinkedList<GUIGuageBar>()},
		{"ReelSelectHealth",new LinkedList<GUIGuageBar>()},
		{"RodSelectHealth",new LinkedList<GUIGuageBar>()},
	};

	/// <summary>
	/// Prefixes that GuageBarUpdate joins with "SelectHealth", or with a two-digit index plus
	/// "Health", to form gauge names.
	/// </summary>
	private string[] items = {"Lure", "Reel", "Rod"};

	public static bool HaveGuiBase(string gui)
	{
		if (guiBases.ContainsKey(gui) == false)
			return false;

		return true;
	}

	void Awake()
	{
		gUICamera_ = GetComponent<Camera>();
	}

	/* ---
	 * PullDown作成後、自動でPullDown管理に取得。
	 */
	public static void AddPullDown(PullDown pullDown)
	{
		// A second pull-down with a name already in use is ignored, so the first one keeps the
		// key.
		if ( pullDowns != null && ! pullDowns.ContainsKey(pullDown.name) )
		{
			pullDowns.Add(pullDown.name, pullDown);
		}
	}
	public static void DeletePullDown(PullDown pullDown)
	{
		if ( pullDowns != null && pullDowns.ContainsKey(pullDown.name) )
		{
			pullDowns.Remove(pullDown.name);
		}
	}

	/* GUIBase prefab生成後、自動でguiBases管理に取得。
	 */
	public static void AddGUIBase(GUIBase guiBase)
	{
		if (guiBase != null && guiBases.ContainsKey(guiBase.gameObject.name) == false)
		{
			guiBases.Add(guiBase.gameObject.name, guiBase);
		}
		// The object is deactivated whether or not its name was new, so a registered screen stays
		// hidden until ShowGUI or LoadGUI activates it.
		guiBase.gameObject.SetActive(false);
	}
	public static void DeleteGUIBase(GUIBase guiBase)
	{
		if (guiBase != null && guiBases.ContainsKey(guiBase.gameObject.name) == true)
		{
			guiBases.Remove(guiBase.gameObject.name);
		}
	}

	public static void AddCommonDialog(CommonDialog commonDialog)
	{
		// debug
		if (commonDialogs.ContainsKey(commonDialog.gName))
		{
			if (Property.debugLog) {
				Debug.LogError("have commonDialogs name=" + commonDialog.gName);
			}
			return;
		}
		else
		{
			commonDialogs.Add(commonDialog.gName, commonDialog);
		}
		// Only newly registered dialogs are hidden here; a duplicate gName returns earlier and
		// keeps its active state.
		commonDialog.gameObject.SetActive(false);
	}
	public static void DeleteCommonDialog(CommonDialog commonDialog)
	{
		if (commonDialog != null && commonDialogs.ContainsKey(commonDialog.gName) == true)
		{
			commonDialogs.Remove(commonDialog.gName);
		}
	}

	public static void AddTutorialDialog(TutorialDialog tutorialDialog)
	{
		// debug
		if (tutorialDialogs.ContainsKey(tutorialDialog.name))
		{
			if (Property.debugLog) {
				Debug.LogError("have tutorialDialogs name=" + tutorialDialog.name);
			}
			return;
		}
		else
		{
			// Keyed by object name, unlike common dialogs, which use gName; a duplicate returns
			// before being hidden.
			tutorialDialogs.Add(tutorialDialog.name, tutorialDialog);
		}
		tutorialDialog.gameObject.SetActive(false);
	}
	public static void DeleteTutorialDialog(TutorialDialog tutorialDialog)
	{
		if (tutorialDialog != null && tutorialDialogs.ContainsKey(tutorialDialog.name) == true)
		{
			tutorialDialogs.Remove(tutorialDialog.name);
		}
	}

	public static void UpdateTutorialScreen(string screen)
	{
		foreach (TutorialDialog dialog in tutorialDialogs.Values)
		{
			dialog.UpdateScreen(screen);
		}
	}
	public static void UpdateTutorialFlag()
	{
		// 現在達成しているチュートリアルの取得
		List<int> flag = new List<int>();
		foreach (TutorialDialog dialog in tutorialDialogs.Values)
		{
			// Characters at index 2 to 4 of the dialog's name are its tutorial number, so "007" in
			// that place gives 7; a shorter name or non-digits there make Substring or int.Parse
			// throw.
			int no = int.Parse(dialog.name.Substring(2, 3));
			if (Data.GetTutorialFlag(no))
			{
				flag.Add(no);
			}
		}
		// 現在達成している情報を各チュートリアルに渡し、
		// 条件が成立しているかチェック
		foreach (TutorialDialog dialog in tutorialDialogs.Values)
		{
			// The full set of achieved numbers is built before any dialog is updated, so every
			// dialog checks its trigger against the same set.
			dialog.UpdateTrigger(flag);
		}
	}

	/* ITouchEventをgName毎にgUIColliders管理に取得。
	 */
	private static void AddGUICollider(ITouchEvent iTouchEvent)
	{
		string gName = iTouchEvent.gName;
		// Handlers go to the front of their gName's list, so the most recently added one comes
		// first; a handler added twice appears twice.
		if ( ! gUIColliders.ContainsKey(gName) )
		{
			LinkedList<ITouchEvent> nList = new LinkedList<ITouchEvent>();
			gUIColliders.Add(gName, nList);
			gUIColliders[gName].AddFirst(iTouchEvent);
		}
		else
		{
			gUIColliders[gName].AddFirst(iTouchEvent);
		}
	}
	public static void AddCollider(ITouchEvent iTouchEvent)
	{
		// Objects without a Collider are not registered at all, so raycasts can never reach them.
		Collider collider = iTouchEvent.gObject.GetComponent<Collider>();
		if ( collider != null )
		{
			// If the collider is already mapped, the earlier handler keeps the mapping, yet this
			// handler is still added to its gName list.
			if ( ! colliders.ContainsKey(collider) )
			{
				colliders.Add(collider, iTouchEvent);
			}
			AddGUICollider(iTouchEvent);
		}
	}
	public static LinkedList<ITouchEvent> GetCollider(String colName)
	{
		// Returns the stored list itself; null when no handler with that name is registered.
		if ( gUIColliders.ContainsKey(colName) )
		{
			return gUIColliders[colName];
		}
		return null;
	}

	public static GameObject GetColliderFirstActive(String colName)
	{
		LinkedList<ITouchEvent> list = GetCollider(colName);
		if ( list == null ) return null;
		// Walks newest first, so the most recently added object with that name whose own active
		// flag is on wins; activeSelf ignores the parents' state.
		for ( LinkedListNode<ITouchEvent> node = list.First; node != null; )
		{
			ITouchEvent temp = node.Value;
			node = node.Next;
			if ( temp.gObject.activeSelf )
			{ return temp.gObject; }
		}
		return null;
	}

	private static void DeleteGUICollider(ITouchEvent iTouchEvent)
	{
		string gName = iTouchEvent.gName;
		if ( gUIColliders.ContainsKey(gName) )
		{
			// Removes every node holding this handler, reading Next before removal so the walk can
			// go on; the name is dropped once its list is empty, after which GetCollider returns
			// null for it.
			LinkedListNode<ITouchEvent> node = gUIColliders[gName].First;
			while ( node != null )
			{
				ITouchEvent temp = node.Value;
				LinkedListNode<ITouchEvent> newNode = node;
				node = node.Next;
				if ( temp == iTouchEvent )
				{
					gUIColliders[gName].Remove(newNode);

					// カウント0になったら削除
					if (gUIColliders[gName].Count < 1)
					{
						gUIColliders.Remove(gName);
					}
				}
			}
		}
	}


	public static void DeleteCollider(Collider collider)
	{
		if ( collider != null )
		{
			if ( colliders.ContainsKey(collider) )
			{
				// Only the handler of this collider leaves its name's list.
				DeleteGUICollider(colliders[collider]);
				colliders.Remove(collider);
			}
		}
	}

	public static void DeleteCollider(ITouchEvent iTouchEvent)
	{
		Collider collider = iTouchEvent.gObject.GetComponent<Collider>();
		if ( collider != null )
		{
			if ( colliders.ContainsKey(collider) )
			{
				colliders.Remove(collider);
			}

			// Other handlers of the same name stay listed.
			DeleteGUICollider(iTouchEvent);
		}
	}

	public static void ClearColliderTouch() {
		// Update calls this before touches are processed, so each handler's OnTouchInit runs once
		// per frame ahead of that frame's touch events.
		foreach ( ITouchEvent value in colliders.Values ) {
			value.OnTouchInit();
		}
	}

	public static bool AddGuageBar(GUIGuageBar guageBar)
	{
		if ( guageBars == null )
		{
			guageBars = new Dictionary<string, global::System.Collections.Generic.LinkedList<GUIGuageBar>>();
		}
		if ( ! guageBars.ContainsKey(guageBar.name) )
		{
			guageBars.Add(guageBar.name, new LinkedList<GUIGuageBar>());
		}

		// Several bars may share a name; all of them receive the same value in GuageBarUpdate.
		guageBars[guageBar.name].AddFirst(guageBar);
		return true;
	}

	public static bool DeleteGuageBar(GUIGuageBar guageBar)
	{
		if ( guageBars != null && guageBars.ContainsKey(guageBar.name) )
		{
			// Removes every node holding this bar; unlike the collider lists, an emptied list
			// keeps its key.
			LinkedListNode<GUIGuageBar> node = guageBars[guageBar.name].First;
			while ( node != null )
			{
				GUIGuageBar temp = node.Value;
				LinkedListNode<GUIGuageBar> newNode = node;
				node = node.Next;
				if ( temp == guageBar )
				{
					guageBars[guageBar.name].Remove(newNode);
				}
			}
		}
		return false;
	}

	private void GuageBarUpdate()
	{
		// For each of the three kinds, the Select bars show the equipped item's HP as a fraction
		// of its HitPoint parameter, then the indexed bars do the same for kind numbers 0 to
		// count-1.
		sParamManager paramManager = Main.GetParamManager();

		foreach (var list in items)
		{
			int count = 0;

			// Selectのみ
			string nameBase = list + "SelectHealth";
			if ( guageBars.ContainsKey(nameBase) &&
				guageBars[nameBase].Count > 0 )
			{
				// 設定値
				int temp;
				int equipHp = 0;
				int paraHp = 1;

				// count is set only inside this branch, so the indexed bars of a kind are updated
				// only in frames where that kind's Select bars are registered.
				if (list == items[0])
				{
					temp = (int)Data.GetEquipLure();
					equipHp = Data.GetEquipLureHP((LureBase.KIND)temp);
					paraHp = paramManager.GetLureParam(temp).HitPoint;

					count = paramManager.GetLureNum();
				}
				else if (list == items[1])
				{
					temp = (int)Data.GetEquipReel();
					equipHp = Data.GetEquipReelHP((ReelBase.KIND)temp);
					paraHp = paramManager.GetReelParam(temp).HitPoint;

					count = paramManager.GetReelNum();
				}
				else if (list == items[2])
				{
					temp = (int)Data.GetEquipRod();
					equipHp = Data.GetEquipRodHP((RodBase.KIND)temp);
					paraHp = paramManager.GetRodParam(temp).HitPoint;

					count = paramManager.GetRodNum();
				}

				// GuageBar更新
				for ( LinkedListNode<GUIGuageBar> node = guageBars[nameBase].First;
					node != null; node = node.Next )
				{
					// Example: an equipped HP of 30 against a HitPoint of 60 gives 0.5. A float
					// division by 0 yields infinity or NaN rather than an exception, and the next
					// line replaces it with 1.0.
					float val = (float)equipHp / (float)paraHp;
					if (paraHp == 0)
						val = 1.0f;

					node.Value.SetGuageVal(val);
				}
			}


			// 種類増減分のループ
			for (int i = 0; i < count; ++i)
			{
				// With i = 3 and the Lure prefix the name is "Lure03Health"; D2 pads the index to
				// two digits.
				nameBase = list + i.ToString("D2") + "Health";
				if ( guageBars.ContainsKey(nameBase) &&
					guageBars[nameBase].Count > 0 )
				{
					// 設定値
					int equipHp = 0;
					int paraHp = 1;

					if (list == items[0])
					{
						equipHp = Data.GetEquipLureHP((LureBase.KIND)i);
						paraHp = paramManager.GetLureParam(i).HitPoint;
					}
					else if (list == items[1])
					{
						equipHp = Data.GetEquipReelHP((ReelBase.KIND)i);
						paraHp = paramManager.GetReelParam(i).HitPoint;
					}
					else if (list == items[2])
					{
						equipHp = Data.GetEquipRodHP((RodBase.KIND)i);
						paraHp = paramManager.GetRodParam(i).HitPoint;
					}

					for ( LinkedListNode<GUIGuageBar> node = guageBars[nameBase].First;
						node != null; node = node.Next )
					{
						// As with the Select bars, a maximum of 0 is shown as full.
						node.Value.SetGuageVal(paraHp == 0 ? 1.0f : (float)equipHp / (float)paraHp);
					}
				}
			}
		}
	}

	// GUIパーツをCurrentに生成し、guiBases管理に取得。
	public static bool LoadGUI(string guiName)
	{
		// Returns false when the screen is already loaded and also when the prefab has no GUIBase;
		// the prefab comes from Resources under "Screen/" plus the name.
		if ( guiBases == null || guiBases.ContainsKey(guiName) == false )
		{
			string scrPath = "Screen/" + guiName;
			GameObject obj = (GameObject)Instantiate(Resources.Load(scrPath, typeof(GameObject)));
			// Renamed so that AddGUIBase, which keys by object name, files it under guiName.
			obj.name = guiName;
			GUIBase guiBase = (GUIBase)obj.GetComponent<GUIBase>();
			if ( guiBase == null )
			{
				return false;
			}
			else
			{
				// AddGUIBase deactivates the object, which the following SetActive turns on again.
				guiBase.gameObject.transform.parent = GUIMain.self.gameObject.transform;
				AddGUIBase(guiBase);
				obj.SetActive(true);
				return true;
			}
		}
		return false;
	}

	public static bool ReadyGUI(string guiName)
	{
		if ( guiBases == null || guiBases.ContainsKey(guiName) == false )
		{
			return false;
		}
		GUIBase guib = guiBases[guiName];
		// startFlag comes from the GUIBase itself; the result is also false when the name is not
		// loaded.
		return guib.startFlag;
	}

	public static bool ShowGUI(string guiName)
	{
		if ( guiBases == null || guiBases.ContainsKey(guiName) == false )
		{
			return false;
		}
		GUIBase guib = guiBases[guiName];

		// For GameFace the optional children are switched on only when their Main flags are set;
		// none of them is switched off here.
		if (guiName == "GameFace")
		{
			// GameFace は上の子GUIを操作する
			guib.gameObject.SetActive(true);

			foreach (Transform child in guib.transform)
			{
				if (child.name == "GameRewind")
				{
					if (Main.GameRewindFlag)
						child.gameObject.SetActive(true);
				}
				if (child.name == "SkeletonPlate")
				{
					if (Main.SkelTonActiveFlag)
						child.gameObject.SetActive(true);
				}
				if (child.name == "FaceUIDrink")
				{
					if (Main.DrinkPanelActiveFlag)
						child.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			guib.gameObject.SetActive(true);
		}

		Vector3 pos = guib.gameObject.transform.position;
		// A shown screen is moved to world x 0, y 0 and keeps its depth.
		guib.gameObject.transform.position = new Vector3(0.0f, 0.0f, pos.z);
		guib.ShowGUI();
		return true;
	}

	public static bool HideGUI(string guiName)
	{
		if ( guiBases == null || guiBases.ContainsKey(guiName) == false )
		{
			return false;
		}
		GUIBase guib = guiBases[guiName];
		guib.gameObject.SetActive(false);

		guib.returnPos();

		guib.HideGUI();
		// Non-resident screens are unregistered and destroyed after hiding, so the next use needs
		// LoadGUI again; resident ones stay registered but hidden.
		if ( ! guib.resident )
		{
			DeleteGUIBase(guib);
			Destroy(guib.gameObject);
		}
		return true;
	}


	/*
	 * CommonDialog
	 */
	private static bool finishDialog_ = true;
	/// <summary>
	/// False from ShowCommonDialog until the dialog's callback runs or HideCommonDialog is called;
	/// meanwhile GetDialog returns null and no other common dialog can be shown.
	/// </summary>
	public static bool finishDialog { get { return finishDialog_; } }
	private static int  dialogValue_  = 0;
	/// <summary>
	/// The value the dialog passed to its callback most recently.
	/// </summary>
	public  static int  dialogValue  { get { return dialogValue_; } set { dialogValue_ = value; } }
	public static GameObject GetDialog(string dialogName = "CommonDialog")
	{
		if ( commonDialogs == null || commonDialogs.ContainsKey(dialogName) == false || ! finishDialog_ )
		{
			return null;
		}
		return commonDialogs[dialogName].gameObject;
	}

	private	static bool blockBGCollider = true;
	public static bool ShowCommonDialog(Action<int> action = null, bool blockBg = true, string dialogName = "CommonDialog", string textname = null, string text = null,
									float showTime = 0.2f, float posX = 0.0f, float posY = 0.0f, float sizeX = -1.0f, float sizeY = -1.0f)
	{
		if ( commonDialogs == null || commonDialogs.ContainsKey(dialogName) == false || ! finishDialog_ )
		{
			return false;
		}
		// action実行に加え、OKした後GUIのActionへ自動で制御
		Action<int> newAction = (x) => {
			finishDialog_ = true;
			dialogValue_ = x;
		};
		if ( action != null )
		{
			newAction += action;
		}

		CommonDialog commonDialog = commonDialogs[dialogName];

		// Set before Show, so the dialog counts as open from this point on.
		finishDialog_ = false;
		Vector3 pos = commonDialog.gameObject.transform.position;
		commonDialog.gameObject.transform.position = new Vector3(posX, posY, pos.z);
		commonDialog.Show(newAction, sizeX, sizeY, showTime);

		// Remembered so that HideCommonDialog hides the barrier only if the latest show put it up.
		blockBGCollider = blockBg;
		if (blockBGCollider)
		{
			ShowGUI("CommonDialogBarrier");
		}

		return true;
	}
	public static bool HideCommonDialog()
	{
		if (blockBGCollider)
		{
			HideGUI("CommonDialogBarrier");
		}

		finishDialog_ = true;
		return true;
	}

	private static bool someOneTouch_ = false;
	public static bool someOneTouch
	{
		private set {
			someOneTouch_ = value;
		}
		get {
			return someOneTouch_;
		}
	}

	void Update()
	{
		// 1フレームタッチ用
		someOneTouch = false;

		GuageBarUpdate();
		ClearColliderTouch();
		// With outside touch control nothing below runs, the release sweep included, so existing
		// grabs are left as they are.
		if ( useOutsideTouchControl )
		{
			return;
		}
		// Frame counter; a grabbed handler's generation is stamped with it on each touch of the
		// finger that grabbed it.
		gennerationLookTouch++;
		if ( Input.touchCount > 0 )
		{
			for ( int i = 0; i < Input.touchCount; ++i )
			{
				lookAtTouch(Input.GetTouch(i));
			}
		}
		// 操作が無かった場合スライド要素を解除
		// 画面端でdrag終了出来ない対応
		List<int> delKey = new List<int>();
		foreach ( KeyValuePair<int, ITouchEvent> p in spriteSelected )
		{
			// Releases a grab whose handler generation is at least two frames behind this
			// counter, sending a non-hit end with an empty Touch.
			if ( gennerationLookTouch >= p.Value.generation + 2 )
			{
				p.Value.OnTouchEnded(new Touch(), new Vector2(0, 0), false);
				delKey.Add(p.Key);
			}
		}
		foreach (int key in delKey)
		{
			spriteSelected.Remove(key);
		}
	}
	/// <summary>
	/// Maps each finger id to the handler that finger grabbed when its touch began.
	/// </summary>
	private static Dictionary<int, ITouchEvent> spriteSelected = new Dictionary<int, ITouchEvent>();
	private static Dictionary<int, ITouchEvent> subSelected = new Dictionary<int, ITouchEvent>();
	private static int gennerationLookTouch = 0;
	private void lookAtTouch(Touch touch)
	{
		Vector2 touchPosition = new Vector2(touch.position.x, touch.position.y);
		// Hits come sorted nearest first, so sprites[0] is the closest registered handler.
		List<ITouchEvent> sprites = getButtonForScreenPositions(touchPosition);

		// タッチ開始
		if ( touch.phase == TouchPhase.Began )
		{
			if ( sprites.Count > 0 )
			{
				// The nearest handler becomes the finger's grab and replaces any earlier one
				// without an end event being sent to it.
				if ( spriteSelected.ContainsKey(touch.fingerId) )
				{ spriteSelected[touch.fingerId] = sprites[0]; }
				else
				{ spriteSelected.Add(touch.fingerId, sprites[0]); }
				spriteSelected[touch.fingerId].generation = gennerationLookTouch;
				sprites[0].OnTouchBegan(touch, touchPosition);
				// someOneTouch is raised when a touch begins on no handler or on one without
				// useSubPhase; a sub-phase handler raises it only when a touch ends on it.
				if ( ! sprites[0].useSubPhase )
				{
					someOneTouch = true;
				}
			}
			else
			{
				// Touching empty space ends, as a miss, any grab this finger still held.
				if ( spriteSelected.ContainsKey(touch.fingerId) )
				{
					spriteSelected[touch.fingerId].OnTouchEnded(touch, touchPosition, false);
					spriteSelected.Remove(touch.fingerId);
				}
				someOneTouch = true;
			}
		}
		// タッチ移動中
		else if ( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary )
		{
			if ( spriteSelected.ContainsKey(touch.fingerId) )
			{
				// The finger is still seen, on its handler or not, so the grab is kept.
				spriteSelected[touch.fingerId].generation = gennerationLookTouch;
				bool hit = false;
				foreach ( ITouchEvent sprite in sprites )
				{
					// Stops at the first handler with removePhase set, so handlers behind it
					// cannot match the grab.
					if ( sprite.removePhase )
					{ break; }
					if ( spriteSelected[touch.fingerId] == sprite )
					{
						hit = true;
						spriteSelected[touch.fingerId].OnTouchMoved(touch, touchPosition);
					}
				}
				// When the grabbed handler is not among the reachable hits, the nearest handler
				// under the finger gets the move instead; the grab itself does not change.
				if ( ! hit && sprites.Count > 0 )
				{
					sprites[0].OnTouchMoved(touch, touchPosition);
				}

			}
		}
		// タッチ終了
		else if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
		{
			if ( spriteSelected.ContainsKey(touch.fingerId) )
			{
				// サブ終了
				foreach ( ITouchEvent sprite in sprites )
				{
					// Ending on the grabbed handler reports a hit, ending anywhere else reports a
					// miss, and either way the grab is dropped.
					if ( spriteSelected[touch.fingerId] == sprite )
					{
						spriteSelected[touch.fingerId].OnTouchEnded(touch, touchPosition, true);
						if(sprite.useSubPhase) { someOneTouch = true; }
						spriteSelected.Remove(touch.fingerId);
						return;
					}
				}
				// 元が掴んでいた物が終了
				spriteSelected[touch.fingerId].OnTouchEnded(touch, touchPosition, false);
				spriteSelected.Remove(touch.fingerId);
			}
		}
	}

	private List<ITouchEvent> getButtonForScreenPositions(Vector2 touchPosition)
	{
		List<ITouchEvent> list = new List<ITouchEvent>();
		// Casts through every collider along the ray and keeps only hits whose collider is
		// registered.
		Ray ray = camera.ScreenPointToRay(new Vector3(touchPosition.x, touchPosition.y, 0.0f));
		RaycastHit[] hits = Physics.RaycastAll(ray);
		if ( hits.Length <= 0 )
		{
			return list;
		}
		ITouchEvent outResult;
		for ( int i = 0; i < hits.Length; ++i )
		{
			if ( colliders.TryGetValue(hits[i].collider, out outResult) )
			{
				// The hit distance is written onto the handler, replacing any earlier value, and
				// drives the sort below.
				outResult.distance = hits[i].distance;
				list.Add(outResult);
			}
		}
		// Math.Sign turns the float difference into -1, 0 or 1 for the comparer, which gives
		// nearest first.
		list.Sort((x, y) => Math.Sign(x.distance - y.distance));
		return list;
	}
}
