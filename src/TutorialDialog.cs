/*
 * Tutorial conversation dialog that appears once its conditions hold and closes for good
 * afterwards. Awake reads the tutorial number from the object's name and parses comma-separated
 * AND and OR prerequisite lists. UpdateScreen and UpdateTrigger feed in the current screen and the
 * completed tutorial numbers. When the screen, AND and OR conditions all hold, UpdateTutorial
 * activates the object, and Update shows the dialog once no fade is running. While shown, it can
 * point a finger icon at a target collider and bring it forward so that tapping it closes the
 * dialog; HideGUI records the tutorial as done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// チュートリアル会話クラス
/// </summary>
[AddComponentMenu("GUI/TutorialDialog")]
public class TutorialDialog : CommonDialog
{	
	//! 閉じる
	public bool close;
	
	//! 表示
	private bool showTutorial;
	
	//! 使っている
	private bool useTutorial;

	//! チュートリアルNO
	private int tutorialNum;
	
	//! 許可する画面
	public string dependingScreen;
		
	//! 条件を満たしているか
	private bool screenTrigger;

	//! AND 条件のチュートリアル
	public string dependingTUAnd;
	private bool dependingAnd;
	private List<int> dependingTutorialAnd = new List<int>();
	
	//! OR 条件のチュートリアル
	public string dependingTUOr;
	private bool dependingOr;
	private List<int> dependingTutorialOr = new List<int>();
	
	//! タップ誘導:指の向き
	public GUIMain.TUFingerDirection fingerDirection;
	
	//! タップ誘導:指オブジェクトの名称
	public string fingerObjectName;
	//! タップ誘導:指オブジェクト
	public GameObject fingerObject;
	
	//! 誘導先のコライダー
	private GUICollider dependingCollider;
    private bool haveNoticeObject = false;
    private GameObject noticeObject;
	private Vector3 noticeObjectFirstPosition;
	
	private Action<Touch, Vector2, bool> touchEnded;
	
	//! タッチ以外で進めない
	public bool tutorialBarrier = true;
	
	private GameObject fingetAnimeObject = null;
			
	/**
	* 起き抜け
	*/
	public override void Awake()
	{
		base.Awake();
		
		showTutorial = false;
		useTutorial = false;
		
		// 登録
		GUIForeman.AddTutorialDialog(this);
		
		int n;
		
		// Takes three characters after the first two, so a name like "TU012Intro" gives 12. A
		// non-numeric slice gives -1, which skips recording on hide. A name shorter than five
		// characters makes Substring throw.
		if (int.TryParse(name.Substring(2, 3), out n)) {
			tutorialNum = n;
		} else {
			tutorialNum = -1;
		}
		
		// AND 条件取得
		string[] str = dependingTUAnd.Split(',');
		if (str.Length > 0) {
			foreach (string s in str) {
				if (int.TryParse(s, out n)) {
					dependingTutorialAnd.Add(n);
				}
			}
		}
		
		// OR 条件取得
		str = dependingTUOr.Split(',');
		if (str.Length > 0) {
			foreach (string s in str) {
				if (int.TryParse(s, out n)) {
					dependingTutorialOr.Add(n);
				}
			}
		}
			
		// An empty list means that condition already holds.
		if (dependingTutorialAnd.Count > 0) {
			dependingAnd = false;
		} else {
			dependingAnd = true;
		}
		
		if (dependingTutorialOr.Count > 0) {
			dependingOr = false;
		} else {
			dependingOr = true;
		}
	}
	
	/**
	 * ダイアログを表示
	 * @param f コールバック関数
	 * @param sizeX ダイアログX
	 * @param sizeY ダイアログY
	 * @param aT 全体のdlのサイズへの比率
	 */
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		
		if (tutorialBarrier) {
			GUIForeman.ShowGUI("TutorialDialogBarrier");
		}
	}
	
	/**
	 * ダイアログを非表示
	 */
	public override void HideGUI ()
	{
		base.HideGUI();
		
		if (tutorialBarrier) {
			GUIForeman.HideGUI("TutorialDialogBarrier");
		}
		
		// Also set here, so hiding ends the dialog just as closing does.
		close = true;

		
		// Records the tutorial as done only when a number was parsed from the name.
		if (tutorialNum >= 0) {
			GUIMain.SetTutorialFlag(tutorialNum, 1);
		}
	}
	
	/**
	 * 画面アップデート
	 * @param screen スクリーン
	 */
	public void UpdateScreen(string screen)
	{
		if (close) {
			return;
		}
		
		// An empty or null dependingScreen matches any screen. Once set, screenTrigger stays true.
		if (dependingScreen == null || dependingScreen == string.Empty || screen == dependingScreen) {
			screenTrigger = true;
		}
		
		UpdateTutorial();
	}
	
	/**
	* トリガーアップデートアップデート
	* @param tList tlist
	*/
	public void UpdateTrigger(List<int> tList)
	{
		if (close) {
			return;
		}
		
		// AND holds only if every listed number appears in tList. OR holds if any listed number
		// does. For example, AND [3, 5] against [3, 4, 5] holds, but against [3] it fails.
		dependingAnd = true;
		dependingOr = false;
		
		if (dependingTutorialAnd.Count > 0) {
			foreach (int m in dependingTutorialAnd) {
				bool result = false;
				foreach (int n in tList) {
					if (m == n) {
						result = true;
					}
				}
				if (result == false) {
					dependingAnd = false;
				}
			}
		}
		
		if (dependingTutorialOr.Count > 0) {
			foreach (int m in dependingTutorialOr) {
				foreach (int n in tList) {
					if (n == m) {
						dependingOr = true;
						UpdateTutorial();
						return;	
					}
				}
			}
		} else {
			dependingOr = true;
		}
		
		UpdateTutorial();
	}
	
	/**
	 * チュートリアル会話アップデート
	 */
	public void UpdateTutorial()
	{
		if (close) {
			return;
		}
		
		if(screenTrigger && dependingAnd && dependingOr) {
			// 表示指示
			gameObject.SetActive(true);
			showTutorial = true;
			useTutorial = false;
		}
	}

	/// <summary>
	/// First undoes any previous hookup: it unsubscribes the handler, restores the target's
	/// position and destroys the finger icon. It then resolves the target by name, looking for a
	/// GUICollider on it or its children. A completed tap on that collider closes this dialog with
	/// returnVal 0. The target is brought forward to z -1200, and the icon is placed at the
	/// collider's edge. Returns whether a target was hooked.
	/// </summary>
	private bool CheckDependingCollider()
	{
		if (dependingCollider != null && touchEnded != null) {
			dependingCollider.onTouchEnded -= touchEnded;
		}

		if (haveNoticeObject && noticeObject != null) {
			noticeObject.transform.position = noticeObjectFirstPosition;
		}

		haveNoticeObject = false;
	
		if (fingetAnimeObject != null) {
			Destroy(fingetAnimeObject);
			fingetAnimeObject = null;
		}
		
		if (fingerObjectName != null && fingerObjectName != string.Empty) {
			fingerObject = GUIForeman.GetColliderFirstActive(fingerObjectName);	
		}
		
		if (fingerObject != null) {
			// 誘導先からオブジェクトを検索
			dependingCollider = fingerObject.GetComponent<GUICollider>();
			
			if (dependingCollider == null) {
				dependingCollider = fingerObject.GetComponentInChildren<GUICollider>();
			}
			
			if (dependingCollider != null) {
				touchEnded = (Touch touch, Vector2 pos, bool flag)=>{
					if(flag) {
						returnVal = 0;
						ClosePanel(false);
					}
				};
				
				dependingCollider.onTouchEnded += touchEnded;
								
				if (dependingCollider.fosterParent == null) {
					noticeObject = dependingCollider.gameObject;
				} else {
					noticeObject = dependingCollider.fosterParent;
				}
				
				noticeObjectFirstPosition = noticeObject.transform.position;
				noticeObject.transform.position = new Vector3(noticeObjectFirstPosition.x, noticeObjectFirstPosition.y, -1200);
				
				Vector3 vv = dependingCollider.gameObject.transform.position;
				
				BoxCollider c = dependingCollider.gameObject.collider as BoxCollider;
				
				
				if (c != null) {
					vv += c.center;
					
					// The icon is placed on the side it points from. For example, with the
					// collider at x 100, center 0 and size.x 40, Right places it at x 80.
					if (fingerDirection == GUIMain.TUFingerDirection.Right) {
						vv.x -= (c.size.x / 2f);
					} else if(fingerDirection == GUIMain.TUFingerDirection.Left) {
						vv.x += c.size.x / 2f;
					} else if(fingerDirection == GUIMain.TUFingerDirection.Up) {
						vv.y -= c.size.y / 2f;
					} else if(fingerDirection == GUIMain.TUFingerDirection.Down) {
						vv.y += c.size.y / 2f;
					}
				}
				
				// The icon prefab is indexed by the direction's enum value.
				fingetAnimeObject = Instantiate(GUIMain.self.tUFingerIcon[(int)fingerDirection]) as GameObject;
		
				fingetAnimeObject.transform.position = vv;
				
				haveNoticeObject = true;
			}
		}
		
		return haveNoticeObject;
	}
	
	
	/**
	 * パネルを閉じる
	 */
	public override void ClosePanel(bool anmation = true)
	{
		// Reverses CheckDependingCollider's hookup. Setting close makes every later update return
		// early.
		base.ClosePanel(anmation);
		
		if (dependingCollider != null && touchEnded != null) {
			dependingCollider.onTouchEnded -= touchEnded;
		}
		
		if (haveNoticeObject) {
			if (noticeObject != null) {
				noticeObject.transform.position = noticeObjectFirstPosition;
			}
		}
		
		if (fingetAnimeObject != null) {
			fingetAnimeObject.SetActive(false);
			Destroy(fingetAnimeObject);
			fingetAnimeObject = null;
		}
		
		close = true;
	}
	
	public override void Update ()
	{
		base.Update();
		
		if (close) {
			return;
		}
		
		// Waits for any fade to finish before resolving the target and showing the dialog.
		if (showTutorial && !GUIManager.IsFade()) {

			CheckDependingCollider();
				
			GUIMain.ShowTutorialDialog(null, name);
			showTutorial = false;
			useTutorial = true;
		}
		
		// Unless permanentMode is set, any touch anywhere while the dialog is shown counts as a
		// completed tap on it.
		if (!permanentMode && useTutorial && GUIForeman.someOneTouch) {
			OnTouchEnded(new Touch(), new Vector2(), true);
			showTutorial = false;
			useTutorial = false;
		}
	}
		
	/*** 終了時 */
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		
		// 外す
		GUIForeman.DeleteTutorialDialog(this);
	}
}
