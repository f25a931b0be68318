/*
 * Drop-down control. Each child GUICollider becomes an option that is hidden and stacked at the
 * origin, and touching the control toggles between sliding the options out below its sprite and
 * sliding them back. Generated linear localPosition clips move the options. Update watches these
 * clips to finish closing, hiding each option once its clip stops, or opening. Choosing an option
 * stores its index in pullDownVal and sends a touch-ended to the control. While no clip runs, a
 * touch that GUIForeman.someOneTouch reports closes the list if activePulldown is set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プルダウン基底クラス.
/// </summary>
public class PullDown : GUICollider
{
	/// <summary>
	/// プルダウンの子供
	/// </summary>
	protected List<GUICollider> pullDowns = new List<GUICollider>();

	/// <summary>
	/// プルダウンを開いているフラグ.
	/// trueだったらopen,falseだったらclose.
	/// </summary>
	public bool pullDownFlag = false;

	bool openingFlag        = false;
	bool closingFlag        = false;
	public bool activePulldown = true;
	
	List<System.Action<Touch, Vector2, bool>> eventList;
	
	public float animeTime = 0.1f;
	
	/// <summary>
	/// 親のスプライトをキャッシュしておく
	/// </summary>
	exSpriteBase mySprite;

	/// <summary>
	/// 子オブジェクトのGUICollider初期化.
	/// </summary>
	/// <param name="tm">Tm.</param>
	public override void InitChild(Transform tm) {
		base.InitChild(tm);
		GUICollider col = tm.gameObject.GetComponent<GUICollider>();
		if(col != null) {
			// An Animation component is added when missing, because MakeOpenAnime later adds clips
			// to it without checking.
			Animation anime = col.gObject.animation;
			
			if(anime == null) {
				col.gObject.AddComponent<Animation>();
			}
			
			col.useSubPhase = true;
			col.gObject.SetActive(false);
			pullDowns.Add(col);
		}
	}
	
	public override void Awake() {
		base.Awake ();
		
		GUIForeman.AddPullDown(this);
		
		// プルダウンだす場所にあるほうが、手前に出てほしいのでソートする
		pullDowns.Sort( (x,y) => { return System.Math.Sign (x.gObject.transform.localPosition.z - y.gObject.transform.localPosition.z); });
		
		int idx = 0;
		foreach(GUICollider col in pullDowns) {
			// Copying the loop index gives each handler its own value. Capturing idx itself would
			// hand every handler the final count.
			int num = idx;
			col.onTouchEnded += (touch,pos,flag) => {
				if(flag) {
					pullDownVal = num;
					OnTouchEnded(new Touch(),new Vector2(),true);
				}};
			++idx;
		}
		
		mySprite = gameObject.GetComponent<exSpriteBase>();
		InitPullDown();
		
		pullDownFlag = false;
		openingFlag  = false;
		closingFlag  = false;
	}
	
	/// <summary>
	/// 押したときに呼ばれる.
	/// </summary>
	/// <param name="touch">Touch.</param>
	/// <param name="pos">Position.</param>
	public override void OnTouchBegan(Touch touch ,Vector2 pos) {
		base.OnTouchBegan(touch,pos);

		// Opening sets pullDownVal to -1, so no option counts as chosen until one is touched.
		if(pullDownFlag) {
			ClosePullDown();
			pullDownFlag = false;
		}else {
			pullDownVal = -1;
			OpenPullDown();
			pullDownFlag = true;
		}
	}
	
	/// <summary>
	/// GUIの表示.
	/// </summary>
	public override void ShowGUI() {
		// Puts every option back at the origin and hides it before the base shows or hides the
		// control, so an open list collapses without animation.
		InitPullDown();
		base.ShowGUI();
	}
	
	/// <summary>
	/// GUIの非表示.
	/// </summary>
	public override void HideGUI() {
		InitPullDown();
		base.HideGUI();
	}
	
	/// <summary>
	/// Animationクリップをつくる
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="firstPos">First position.</param>
	/// <param name="lastPos">Last position.</param>
	void MakeOpenAnime(GameObject go,float firstPos,float lastPos) {
		
		// Only y really changes. The x and z curves hold the values read here, so the clip keeps
		// them fixed at their current position.
		Vector3 pos = go.transform.localPosition;
		AnimationClip clip = new AnimationClip();
		AnimationCurve curve = AnimationCurve.Linear(0.0f,firstPos,animeTime,lastPos);
		
		clip.SetCurve("",typeof(Transform),"localPosition.y",curve);
		curve = AnimationCurve.Linear(0.0f,pos.x,animeTime,pos.x);
		clip.SetCurve("",typeof(Transform),"localPosition.x",curve);
		curve = AnimationCurve.Linear(0.0f,pos.z,animeTime,pos.z);
		clip.SetCurve("",typeof(Transform),"localPosition.z",curve);
		go.animation.AddClip(clip,"pullDownAnime");
		go.animation.wrapMode = WrapMode.Once;
		go.animation.Play("pullDownAnime");
		
	}
	
	/// <summary>
	/// PullDownの初期化
	/// </summary>
	void InitPullDown() {
		foreach(GUICollider guiCol in pullDowns) {
			guiCol.gObject.SetActive (true);
			Vector3 pos = guiCol.gObject.transform.localPosition;
			guiCol.gObject.transform.localPosition = new Vector3(0,0,pos.z);
			guiCol.HideGUI();
		}
	}
	
	/// <summary>
	/// プルダウンを出す.
	/// </summary>
	protected virtual void OpenPullDown() {
		
		// The running edge starts at the control's bottom. Subtracting an option's yMax places its
		// top there, and adding its yMin moves the edge to its bottom. Example: control yMin -20
		// and option rect from -15 to 15 put the first option at -35, the next edge at -50 and the
		// second option at -65.
		float lastPos = mySprite.boundingRect.yMin;
		
		foreach(GUICollider guiCol in pullDowns) {
			guiCol.ShowGUI();
			
			exSpriteBase sprite = guiCol.gameObject.GetComponent<exSpriteBase>();
			
			lastPos -= sprite.boundingRect.yMax;
			MakeOpenAnime(guiCol.gameObject,0.0f,lastPos);
			lastPos += sprite.boundingRect.yMin;
		}
		
		openingFlag = true;
	}
	
	/// <summary>
	/// プルダウンを閉じる.
	/// </summary>
	protected virtual void ClosePullDown() {

		float lastPos = mySprite.boundingRect.yMin;
		
		foreach(GUICollider guiCol in pullDowns) {
			
			exSpriteBase sprite = guiCol.gameObject.GetComponent<exSpriteBase>();
			
			lastPos -= sprite.boundingRect.yMax;
			// Uses the same stacked positions as OpenPullDown, animated back from each position to
			// 0.
			MakeOpenAnime(guiCol.gameObject,lastPos,0.0f);
			lastPos += sprite.boundingRect.yMin;
		}
		
		closingFlag = true;
	}
	
	public override void Update() {
		base.Update ();
		
		if(closingFlag) {
			bool anyPlaying = false;
			foreach(GUICollider guiCol in pullDowns) {
				// Each option is hidden once its clip has stopped. The flag clears when no clip is
				// still playing.
				if(guiCol.gameObject.animation.isPlaying) {
					anyPlaying = true;
				}else{
					guiCol.HideGUI();
				}
			}
			
			if(!anyPlaying) {
				closingFlag = false;
			}
			
		}else if(openingFlag) {
			bool anyPlaying = false;
			foreach(GUICollider guiCol in pullDowns) {
				if(guiCol.gameObject.animation.isPlaying) {
					anyPlaying = true;
				}
			}
			
			if(!anyPlaying) {
				openingFlag = false;
			}
			
		}else {
			// Only checked while neither opening nor closing, so a touch during an animation is
			// not treated as a touch outside.
			if(GUIForeman.someOneTouch && activePulldown) {
				ClosePullDown();
				pullDownFlag = false;
			}
		}
		
	}
}
