/*
 * Caches references to the game's GUI objects and offers static calls that show, hide, move and
 * query them. Initialize must run first. It finds the "GUI" root and the "GUI/Face/GameFace" panel
 * by path, then looks up each named child once and keeps it in a static field, so later calls do
 * no searching. Each show/hide setter does nothing when its reference was not found, and calls
 * SetActive only when the requested state differs from the current one. Button queries read the
 * touch flags that GUIForeman keeps per collider name, and fade and dialog state are read from
 * their legacy Animation components.
 */
using UnityEngine;
using System;

/// <summary>
/// GUI管理用スクリプト
/// </summary>
public static class GUIManager
{
		/// <summary>
		/// [デバッグ用] ヘルプ与える最大値
		/// </summary>
	public const int	HelpMax	= 5;
	
		/// <summary>
		/// GUIグループ
		/// </summary>
	static GameObject	m_GUIGroup = null;
	
		/// <summary>
		/// 顔用GUI
		/// </summary>
	static GameObject	m_GUIFaceGameFace	= null;
	
		/// <summary>
		/// フェードイン
		/// </summary>
	static GameObject	m_GUIFadeIn			= null;
	
		/// <summary>
		/// フェードアウト
		/// </summary>	
	static GameObject	m_GUIFadeOut		= null;
	
		/// <summary>
		/// ダイアログ
		/// </summary>
	static GameObject	m_GUIDialog			= null;
	
		/// <summary>
		/// タイトル
		/// </summary>
	static GameObject	m_GUITitle			= null;
	
		/// <summary>
		/// 釣り口呼び出し
		/// </summary>
	static GameObject	m_GUIHook			= null;
	
		/// <summary>
		/// 釣り完了呼出
		/// </summary>
	static GameObject	m_GUIFinishTap		= null;

		/// <summary>
		/// チャンス
		/// </summary>
	static GameObject	m_GUITapChance		= null;
	
		/// <summary>
		/// 指左
		/// </summary>
	static GameObject	m_GUIArrowLeft		= null;
	
		/// <summary>
		/// 指右
		/// </summary>
	static GameObject	m_GUIArrowRight		= null;
	
		/// <summary>
		/// 釣り開始演出呼出
		/// </summary>
	static GameObject	m_GUIFishOn			= null;
	
		/// <summary>
		/// キャスト演出呼出
		/// </summary>	
	static GameObject	m_GUICastPanel		= null;
	
		/// <summary>
		/// 骨格呼出
		/// </summary>	
	static GameObject	m_GUISkelTonPanel	= null;
	
		/// <summary>
		/// タップエフェクト呼出
		/// </summary>	
	static GameObject	m_GUITapHit			= null;

		// タップ座標リセット用
	static Vector3		m_GUITapHitPos		= Vector3.zero;

		/// <summary>
		/// キャスト選択演出呼出
		/// </summary>
	static GameObject	m_GUICastSelectPanel = null;

		/// <summary>
		/// スキップボタン表示
		/// </summary>
	static GameObject	m_GUIOpeningSkip	= null;
	
		/// <summary>
		/// TitleBottomScreen TITLE_STARTボタン
		/// </summary>
	static GameObject	m_GUITitleStart	= null;
	
		/// <summary>
		/// ステータスアップ演出呼出
		/// </summary>
	static GameObject	m_GUILevelUp = null;

		/// <summary>
		/// 釣り上げ演出呼出
		/// </summary>
	static GameObject	m_GUIFishComplete = null;

		/// <summary>
		/// ドリンク使用ボタン
		/// </summary>
	static GameObject	m_GUIFaceUIDrink = null;

		/// <summary>
		/// ドリンク個数表示
		/// </summary>
	static GameObject	m_GUIFaceUIDrinkValue = null;

		/// <summary>
		/// ポーズ画面表示
		/// </summary>
	static GameObject	m_GUIGamePause = null;

		/// <summary>
		/// 巻き戻し画面表示
		/// </summary>
	static GameObject	m_GUIGameRewind = null;
	
		/// <summary>
		/// 炭酸水の使用確認ダイアログ
		/// </summary>
	static GameObject	m_GUIDrinkUseDialog	= null;

		/// <summary>
		/// チュートリアルのタップコーチマーク
		/// </summary>
	static GameObject   m_GUITutorialTapReel = null;

		/// <summary>
		/// ダイアログ種別 
		/// </summary>
	public enum DIALOG_KIND
	{
		/// <summary>
		/// なし
		/// </summary>
		NONE    = 0,
		
		/// <summary>
		/// 一般メッセージ(OKのみ)
		/// </summary>
		COMMON_MSG,
		
		/// <summary>
		/// [※](弾との衝突時に必要な処理は以下)
		/// 跳ね返り1回目：GUI_DIALOG_TEST00参照
		/// 跳ね返り2回目：GUI_DIALOG_TEST01参照
		/// 画面端逆戻り：GUI_DIALOG_TEST02参照
		/// オブジェクト落下：何もしない
		/// </summary>
		TEST00,
		
		/// <summary>
		/// 通信接続中Waiting....
		/// </summary>		
		DAILY_PRESENT,
		
		/// <summary>
		/// 復活の確認[YES/NO]
		/// </summary>		
		REVAIVAL_CHECK,
	
		/// <summary>
		/// 回復の確認[YES/NO]
		/// </summary>
		RECOVERY_CHECK,
		
		/// <summary>
		/// パワーアップの確認[YES/NO]
		/// </summary>		
		POWERUP_CHECK,
		
		/// <summary>
		/// タイプ解放確認[YES/NO]
		/// </summary>		
		TYPE_UNLOCK,
		
		/// <summary>
		/// クリアボーナスメダル確認[YES/NO]
		/// </summary>
		CLEAR_BONUS,
		
		/// <summary>
		/// クリアボーナスメダル確認[YES/NO]
		/// </summary>
		NON_MEDAL,
	
		/// <summary>
		/// 種別数
		/// </summary>
		NUM
	};

		/// <summary>
		/// 管理画面の列挙型
		/// </summary>
	public enum KIND
	{
		/// <summary>
		/// なし
		/// </summary>
		NONE = 0,

		/// <summary>
		/// 開始
		/// </summary>
		START = 1,
		
		/// <summary>
		/// ダイアログ
		/// </summary>
		DIALOG,
		
		/// <summary>
		/// 種別数
		/// </summary>
		NUM
	};	

	/// <summary>
	/// Every field starts null and is filled only here, so this must be called before any other
	/// member. Objects looked up by full path with GameObject.Find must be active at that moment,
	/// because GameObject.Find returns only active objects.
	/// </summary>
	static public void Initialize()
	{
		// GUIを検索
		Transform subG = null;
		// If the root is missing, every field stays null and the hiding calls at the end are
		// skipped, so all setters become no-ops.
		m_GUIGroup = GameObject.Find( "GUI" );	// ※[Warning] 初期化時にしか検出されない
		if ( Property.debugLog && (m_GUIGroup == null) ) { Debug.LogWarning( "GUI Error" ); }
		if ( m_GUIGroup == null ) { return; }
		
		// GUI顔
		m_GUIFaceGameFace = GameObject.Find( "GUI/Face/GameFace" );	// ※[Warning] 初期化時にしか検出されない
		if ( Property.debugLog && (m_GUIFaceGameFace == null) ) { Debug.LogWarning( "GUIFaceGameFace Error" ); }
		// This early return works the same way for the face panel. Fade, dialog and every later
		// lookup are skipped, and only the root stays cached.
		if ( m_GUIFaceGameFace == null ) { return; }
		
		// 炭酸水の使用ダイアログ
		m_GUIDrinkUseDialog = GameObject.Find( "GUI/DrinkUseDialogYN" );	// ※[Warning] 初期化時にしか検出されない
		// Unlike the two checks above, a missing drink use dialog does not stop initialization. A
		// warning is logged only when Property.debugLog is on.
		if ( Property.debugLog && (m_GUIDrinkUseDialog == null) ) { Debug.LogWarning( "m_GUIDrinkUseDialog Error" ); }
		
		// フェードイン
		subG = m_GUIGroup.transform.FindChild( "FadeIn" );
		// Children are found with FindChild on a cached parent, which, unlike GameObject.Find,
		// also finds inactive children. That is how objects hidden at the end of this method stay
		// reachable.
		if ( subG != null )
		{
			m_GUIFadeIn = subG.gameObject;
			// The fade-in object is switched on here and the fade-out object off, the same pair of
			// states that FadeIn sets.
			m_GUIFadeIn.SetActive( true );
		}
		if ( Property.debugLog && (m_GUIFadeIn == null) ) { Debug.LogWarning( "FadeIn Error" ); }
		
		// フェードアウト
		subG = m_GUIGroup.transform.FindChild( "FadeOut" );
		if ( subG != null )
		{
			m_GUIFadeOut = subG.gameObject;
			m_GUIFadeOut.SetActive( false );
		}
		if ( Property.debugLog && (m_GUIFadeOut == null) ) { Debug.LogWarning( "FadeOut Error" ); }
		
		// ダイアログ
		subG = m_GUIGroup.transform.FindChild( "Dialog" );
		if ( subG != null ) 
		{ 
			m_GUIDialog = subG.gameObject; 
		}
		if ( Property.debugLog && (m_GUIDialog == null) ) { Debug.LogWarning( "Dialog Error" ); }
		
		// キャストやめるパネル
		subG = m_GUIFaceGameFace.transform.FindChild( "CastPanel" );
		if ( subG != null )
		{
			m_GUICastPanel = subG.gameObject;
		}
		if ( Property.debugLog && (m_GUICastPanel == null) ) { Debug.LogWarning( "CastPanel Error" ); }

		// 骨格
		subG = m_GUIFaceGameFace.transform.FindChild( "SkeletonPlate" );
		if ( subG != null )
		{
			m_GUISkelTonPanel = subG.gameObject;
		}
		if ( Property.debugLog && (m_GUISkelTonPanel == null) ) { Debug.LogWarning( "m_GUISkelTonPanel Error" ); }

		// タップエフェクト
		subG = m_GUIFaceGameFace.transform.FindChild( "hit" );
		if ( subG != null )
		{
			// The local position placed in the scene is recorded once, before anything moves the
			// effect. SetTapHitPosition always offsets from this base, never from the last random
			// spot.
			m_GUITapHit = subG.gameObject;

			// タップ座標リセット用に保持しておく
			if ( m_GUITapHit != null ) { m_GUITapHitPos = m_GUITapHit.transform.localPosition; }
		}
		if ( Property.debugLog && (m_GUITapHit == null) ) { Debug.LogWarning( "m_GUITapHit Error" ); }

		// キャスト選択
		subG = m_GUIFaceGameFace.transform.FindChild( "CastselectPanel" );
		if ( subG != null )
		{
			m_GUICastSelectPanel = subG.gameObject;
		}
		if ( Property.debugLog && (m_GUICastSelectPanel == null) ) { Debug.LogWarning( "CastPanel Error" ); }

		// ステータスアップ
		subG = m_GUIFaceGameFace.transform.FindChild( "levelUP" );
		if ( subG != null )
		{
			m_GUILevelUp = subG.gameObject;
		}
		if ( Property.debugLog && (m_GUILevelUp == null) ) { Debug.LogWarning( "levelUP Error" ); }

		// 釣り上げ
		subG = m_GUIFaceGameFace.transform.FindChild( "CompleteFish" );
		if ( subG != null )
		{
			m_GUIFishComplete = subG.gameObject;
		}
		if ( Property.debugLog && (m_GUIFishComplete == null) ) { Debug.LogWarning( "CompleteFish Error" ); }
		
		// ドリンク使用
		subG = m_GUIFaceGameFace.transform.FindChild( "FaceUIDrinkButton" );
		if ( subG != null )
		{
			m_GUIFaceUIDrink = subG.gameObject;
			
			if ( m_GUIFaceUIDrink != null )
			{
				// The count label is searched only under the drink button, so it stays null
				// whenever the button itself is missing.
				subG = m_GUIFaceUIDrink.transform.FindChild( "DRINKNUM_VALUE" );
				if ( subG != null ) { m_GUIFaceUIDrinkValue = subG.gameObject; }
			}
		}
		// Both drink references are checked after the nested lookup, so a missing button logs two
		// warnings, one for the button and one for its label.
		if ( Property.debugLog )
		{
			if ( m_GUIFaceUIDrink		== null ) { Debug.LogWarning( "m_GUIFaceUIDrink Error" ); }
			if ( m_GUIFaceUIDrinkValue	== null ) { Debug.LogWarning( "m_GUIFaceUIDrinkValue Error" ); }
		}
		
		// ポーズ画面
		subG = m_GUIFaceGameFace.transform.FindChild( "GamePause" );
		if ( subG != null ) { m_GUIGamePause = subG.gameObject; }
		if ( Property.debugLog && (m_GUIGamePause == null) ) { Debug.LogWarning( "m_GUIGamePause Error" ); }
		
		// 巻き戻し
		subG = m_GUIFaceGameFace.transform.FindChild( "GameRewind" );
		if ( subG != null ) { m_GUIGameRewind = subG.gameObject; }
		if ( Property.debugLog && (m_GUIGameRewind == null) ) { Debug.LogWarning( "m_GUIGameRewind Error" ); }

		// チュートリアルのタップリール用コーチマーク
		subG = m_GUIGroup.transform.FindChild( "Cast_TapReelDialog" );
		if ( subG != null ) { m_GUITutorialTapReel = subG.gameObject; }
		if ( Property.debugLog && (m_GUITutorialTapReel == null) ) { Debug.LogWarning( "m_GUITutorialTapReel Error" ); }

		// タイトルロゴ取得
		subG = m_GUIGroup.transform.FindChild( "Title" );
		// From here on, nothing is logged when a child is missing. The matching setters simply
		// ignore the null field.
		if ( subG != null ) { m_GUITitle = subG.gameObject; }

		// フック
		subG = m_GUIGroup.transform.FindChild( "fishtap" );
		if ( subG != null ) { m_GUIHook = subG.gameObject; }
		
		// 釣り終了演出
		subG = m_GUIGroup.transform.FindChild( "fishtapFinish" );
		if ( subG != null ) { m_GUIFinishTap = subG.gameObject; }

		// フィッシュオン
		subG = m_GUIGroup.transform.FindChild( "fishon" );
		if ( subG != null ) { m_GUIFishOn = subG.gameObject; }

		// 矢印
		subG = m_GUIGroup.transform.FindChild( "FingarLeft" );
		if ( subG != null ) { m_GUIArrowLeft = subG.gameObject; }

		subG = m_GUIGroup.transform.FindChild( "FingarRight" );
		if ( subG != null ) { m_GUIArrowRight = subG.gameObject; }

		subG = m_GUIGroup.transform.FindChild( "chanceTap" );
		if ( subG != null ) { m_GUITapChance = subG.gameObject; }
		
		// スキップ
		subG = m_GUIGroup.transform.FindChild( "OPENING_SKIP" );
		if ( subG != null ) { m_GUIOpeningSkip = subG.gameObject; }
		
		// タイトル開始ボタン
		subG = m_GUIGroup.transform.FindChild( "TITLE_START" );
		if ( subG != null ) { m_GUITitleStart = subG.gameObject; }
	
		// 非表示のものをもろもろ設定
		SetActive( GUIManager.KIND.START		, true );
		
		// Every optional panel is hidden here, so each one stays off until a later call turns it
		// on. Each call is a no-op for a reference that was not found.
		SetActive( GUIManager.KIND.DIALOG		, false );
		SetCastPanelActive(false);
		SetCastSelectPanelActive(false);
		SetArrowLeftActive(false);
		SetArrowRightActive(false);
		SetTapChanceActive(false);
		SetHookActive(false);
		SetFisnishTap(false);
		SetFishOnActive(false);
		SetTitleActive(false);
		SetOpeningSkip(false);
		SetTitleStart(false);
		SetCastSelectPanelActive(false);
		SetLevelUpActive(false);
		SetFishCompleteActive(false);
		SetUseDrinkActive(false);
		SetGamePauseActive(false);
		SetGameRewindActive(false);
		SetTutorialTapReel(false);
		SetTapHitActive(false);
	}
	
	/// <summary>
	/// カメラ取得
	/// </summary>
	public static Camera GetCamera()
	{
		// Returns whatever GUIMain holds at call time; nothing is cached in this class.
		return GUIMain.mainCamera;
	}
	
	/// <summary>
	/// GUIの表示設定
	/// </summary>
	public static void SetActive( KIND kind, bool act )
	{
		// Only KIND.DIALOG is handled. Any other kind, START included, leaves everything
		// unchanged.
		switch( kind )
		{
		case KIND.DIALOG: 
            if ( m_GUIDialog != null ) {
                m_GUIDialog.SetActive(act); 
            }
			break;
		}	
	}

	/// <summary>
	///  フェードイン開始
	/// </summary>
	public static void FadeIn()
	{
		// The opposite fade is switched off before this one is switched on, so this call never
		// leaves both fade objects active.
		if ( m_GUIFadeOut != null ) { m_GUIFadeOut.SetActive( false ); }
		if ( m_GUIFadeIn  != null ) { m_GUIFadeIn.SetActive( true );   }
	}
	
	/// <summary>
	///  フェードアウト開始
	/// </summary>
	public static void FadeOut()
	{
		// This mirrors FadeIn: fade-in is switched off first, then fade-out on.
		if ( m_GUIFadeIn  != null ) { m_GUIFadeIn.SetActive( false );   }
		if ( m_GUIFadeOut != null ) { m_GUIFadeOut.SetActive( true ); }
	}

	/// <summary>
	/// フェード中チェック
	/// </summary>
	public static bool IsFade()
	{
		// Returns true while either fade object is both active and playing its legacy Animation. A
		// fade whose animation has finished, or a fade that was never found, counts as not fading.
		if ( m_GUIFadeIn  != null && m_GUIFadeIn.activeSelf  && m_GUIFadeIn.animation.isPlaying  ) { return true; }
		if ( m_GUIFadeOut != null && m_GUIFadeOut.activeSelf && m_GUIFadeOut.animation.isPlaying ) { return true; }
		return false;
	}

	/// <summary>
	/// ボタンを押したかどうかを調べる
	/// </summary>
	public static bool IsButtonPress( string buttonName )
	{
		// An unknown name and a null collider table both give false. Several colliders can share
		// one name, and the list is walked until one is found that is itself active and reports
		// isTouchBegan.
		if ( GUIForeman.gUIColliders != null && GUIForeman.gUIColliders.ContainsKey( buttonName ) )
		{
			for ( var it = GUIForeman.gUIColliders[buttonName].First; it != null; it = it.Next )
			{
				if ( it.Value.gObject.activeSelf && it.Value.isTouchBegan ) { return true; }
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// ボタンの上をスライドしてるかどうかを調べる
	/// </summary>
	public static bool IsButtonMove( string buttonName )
	{
		// Uses the same search as IsButtonPress but tests isTouchMoved, so it reports a finger
		// sliding over any active collider with this name.
		if ( GUIForeman.gUIColliders != null && GUIForeman.gUIColliders.ContainsKey( buttonName ) )
		{
			for ( var it = GUIForeman.gUIColliders[buttonName].First; it != null; it = it.Next )
			{
				if ( it.Value.gObject.activeSelf && it.Value.isTouchMoved ) { return true; }
			}
			return false;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// ボタンを押して離したかどうかを調べる
	/// </summary>
	public static bool IsButtonUp( string buttonName )
	{
		// Uses the same search again with isTouchEnded, giving true when a touch on an active
		// collider of this name has ended.
		if ( GUIForeman.gUIColliders != null && GUIForeman.gUIColliders.ContainsKey( buttonName ) )
		{
			for ( var it = GUIForeman.gUIColliders[buttonName].First; it != null; it = it.Next )
			{
				if ( it.Value.gObject.activeSelf && it.Value.isTouchEnded ) { return true; }
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// ダイアログを開く
	/// </summary>
	public static void OpenDialog( string text )
	{
		if ( m_GUIDialog == null ) 
		{ 
			return; 
		}
		else
		{
			// The dialog is made active before the open clip is played, so the clip runs on a
			// visible object. IsMoveDialog reports true until the clip ends.
			SetActive( GUIManager.KIND.DIALOG, true );
			m_GUIDialog.animation.Play( "DialogOpen" );
		}
	}
	
	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	public static void CloseDialog()
	{
		Transform obj = null;
		
		if ( m_GUIDialog == null ) 
		{ 
			return; 
		}
		else
		{
			// The dialog is kept active here rather than hidden, so the close clip is still shown.
			// The ItemGet and Continue children are switched off before it plays.
			SetActive( GUIManager.KIND.DIALOG, true );
			
			// 非表示にしてから終了する
			obj = m_GUIDialog.transform.FindChild("ItemGet");
			obj.gameObject.SetActive(false);
			obj = m_GUIDialog.transform.FindChild("Continue");
			obj.gameObject.SetActive(false);
			
			m_GUIDialog.animation.Play( "DialogClose" );
		}
	}

	/// <summary>
	/// ダイアログが移動中かどうかを取得
	/// </summary>
	public static bool IsMoveDialog()
	{
		if ( m_GUIDialog == null ) { return false; }
		// Only the legacy Animation's playing state is checked, so this is true during both
		// DialogOpen and DialogClose. It is false when no dialog was found.
		return m_GUIDialog.animation.isPlaying;
	}

	/// <summary>
	/// ダイアログの更新処理 
	/// </summary>
	public static void UpdateDialog()
	{
	}
	
	/// <summary>
	/// タイトルの表示/非表示
	/// </summary>
	public static void SetTitleActive( bool act )
	{
		if ( m_GUITitle == null ) { return; }
		// Nothing happens when the title was not found or was already removed by DestroyTitle.
		if ( m_GUITitle.activeSelf != act ) { m_GUITitle.SetActive( act ); }
	}

	/// <summary>
	/// キャスト中止の表示/非表示
	/// </summary>
	public static void SetCastPanelActive( bool act )
	{
		if ( m_GUICastPanel == null ) { return; }
		if ( m_GUICastPanel.activeSelf != act ) { m_GUICastPanel.SetActive( act ); }
	}
	
	/// <summary>
	/// キャストやめるパネルの取得
	/// </summary>
	public static GameObject GetCastPanle()
	{
		// Returns the cached panel, or null if Initialize did not find it.
		return m_GUICastPanel;
	}
	
	/// <summary>
	/// キャスト時の顔の表示/非表示
	/// </summary>
	public static void SetSkelTonActive( bool act )
	{
		if ( m_GUISkelTonPanel == null ) { return; }
		if ( m_GUISkelTonPanel.activeSelf != act  ) { m_GUISkelTonPanel.SetActive( act  ); }
	}
	
	/// <summary>
	/// 骨格の取得
	/// </summary>
	public static GameObject GetSkelton()
	{
		// Returns the cached skeleton plate, or null if it was not found.
		return m_GUISkelTonPanel;
	}

	/// <summary>
	/// タップエフェクトの表示/非表示
	/// </summary>
	public static void SetTapHitActive( bool act )
	{
		if ( m_GUITapHit == null ) { return; }
		if ( m_GUITapHit.activeSelf != act ) { m_GUITapHit.SetActive( act ); }
	}

	/// <summary>
	/// タップエフェクト座標設定
	/// </summary>
	public static void SetTapHitPosition()
	{
		Vector3 p = Vector3.zero;
		if ( m_GUITapHit == null ) { return; }

		// 前回のデータが残っているので元に戻す
		p = m_GUITapHitPos;

		// 座標変更
		p.x += UnityEngine.Random.Range( -64.0f, 64.0f );
		p.y += UnityEngine.Random.Range( -64.0f, 64.0f );
		// Each call restarts from the base position saved in Initialize and adds separate random
		// offsets between -64 and 64 on x and y, so offsets never build up. For example, base (10,
		// 20) with rolls 30 and -50 gives (40, -30). The effect then copies the chance marker's
		// current scale, so after SetTapChanceScale(0.5) it is drawn at 1.5 as well.
		m_GUITapHit.transform.localPosition = p;

		// チャンスのスケールと同じにする
		if ( m_GUITapChance != null ) { m_GUITapHit.transform.localScale = m_GUITapChance.transform.localScale; }

		// タップエフェクトを表示する
		SetTapHitActive( true );
	}
    
	/// <summary>
	/// キャストパネル選択
	/// </summary>
	public static void SetCastSelectPanelActive( bool act )
	{
		if ( m_GUICastSelectPanel == null ) { return; }
		if ( m_GUICastSelectPanel.activeSelf != act ) { m_GUICastSelectPanel.SetActive( act ); }
	}
	
	/// <summary>
	/// ステータスアップ
	/// </summary>
	public static void SetLevelUpActive( bool act )
	{
		if ( m_GUILevelUp == null ) { return; }
		if ( m_GUILevelUp.activeSelf != act ) { m_GUILevelUp.SetActive( act ); }
	}
	
	/// <summary>
	/// 釣り上げ演出
	/// </summary>
	public static void SetFishCompleteActive( bool act )
	{
		if ( m_GUIFishComplete == null ) { return; }
		if ( m_GUIFishComplete.activeSelf != act ) { m_GUIFishComplete.SetActive( act ); }
	}
	
	/// <summary>
	/// 灰買うドリンク
	/// </summary>
	public static void SetUseDrinkActive( bool act )
	{
		if ( m_GUIFaceUIDrink == null ) { return; }
		if ( m_GUIFaceUIDrink.activeSelf != act ) { m_GUIFaceUIDrink.SetActive( act ); }
	}
	
	/// <summary>
	/// ドリンク数表示変更
	/// </summary>
	public static void SetDrinkCount( int count )
	{
		exSpriteFont	sFont	= null;	// ドリンク個数表示用
		int				num		= 0;	// ドリンク個数
		
		if ( m_GUIFaceUIDrinkValue == null ) { return; }
		// The label changes only if it carries an exSpriteFont component.
		sFont = m_GUIFaceUIDrinkValue.GetComponent<exSpriteFont>();
		if ( sFont != null ) 
		{
			// 所持数で更新する
			num = Data.GetDrinkCount();
			// The text comes from Data.GetDrinkCount at call time, padded by the D2 format to at
			// least two digits: 3 shows as "X03", 12 as "X12" and 123 as "X123".
			sFont.text = "X" + num.ToString( "D2" );
		}
	}
	
	/// <summary>
	/// ポーズ画面
	/// </summary>
	public static void SetGamePauseActive( bool act )
	{
		if ( m_GUIGamePause == null ) { return; }
		if ( m_GUIGamePause.activeSelf != act ) { m_GUIGamePause.SetActive( act ); }
	}
	
	/// <summary>
	/// 巻き戻し
	/// </summary>
	public static void SetGameRewindActive( bool act )
	{
		if ( m_GUIGameRewind == null ) { return; }

		// The position is applied only when the active state actually changes. Data.GetHandSet
		// picks the side: true puts the panel at x = 180, false at x = -180, with the same y and z
		// either way. Both positions are world-space.
		if ( m_GUIGameRewind.activeSelf != act ) { 
			m_GUIGameRewind.SetActive( act ); 

			// こっちはポーズの左上に配置する必要がある為
			// 場所を指定し直す
			if ( Data.GetHandSet() ) {
				m_GUIGameRewind.transform.position = new Vector3( 180, 260, -1 );
			}
			else {
				m_GUIGameRewind.transform.position = new Vector3( -180, 260, -1 );
			}


		}
	}

	/// <summary>
	/// チュートリアルの巻き出しタップ用
	/// </summary>
	public static void SetTutorialTapReel( bool act )
	{
		if ( m_GUITutorialTapReel == null ) { return; }

		if ( m_GUITutorialTapReel.activeSelf != act ) { 
			m_GUITutorialTapReel.SetActive( act ); 
		}

		// Unlike the visibility change above, the position is reset on every call with act true,
		// even when the object is already active.
		if ( act ) {
			// 場所決定
			m_GUITutorialTapReel.transform.position = new Vector3 ( 0, -200, -1100 );	// ※たまに吹っ飛ぶので保険で再度指定
		}
	}

	/// <summary>
	/// 指の左の表示/非表示
	/// </summary>

	public static void SetArrowLeftActive( bool act )
	{
		if ( m_GUIArrowLeft == null ) { return; }
		if ( m_GUIArrowLeft.activeSelf != act ) { m_GUIArrowLeft.SetActive( act ); }
	}

	/// <summary>
	/// 指の右の表示/非表示
	/// </summary>
	public static void SetArrowRightActive( bool act )
	{
		if ( m_GUIArrowRight == null ) { return; }
		if ( m_GUIArrowRight.activeSelf != act ) { m_GUIArrowRight.SetActive( act ); }
	}

	/// <summary>
	/// チャンスの表示/非表示
	/// </summary>
	public static void SetTapChanceActive( bool act )
	{
		if ( m_GUITapChance == null ) { return; }
		if ( m_GUITapChance.activeSelf != act ) { m_GUITapChance.SetActive( act ); }
	}
	
	/// <summary>
	/// チャンスのスケール調整
	/// </summary>
	public static void SetTapChanceScale( float scale )
	{
		if ( m_GUITapChance == null ) { return; }
		// All three axes become 1 + scale, so 0 gives size 1 and 0.5 gives 1.5. The value is added
		// to 1, not used as a factor, and a negative one shrinks the marker.
		m_GUITapChance.transform.localScale = new Vector3( 1.0f + scale, 1.0f + scale, 1.0f + scale );
	}

	/// <summary>
	/// 指の回転
	/// </summary>
	public static void SetArrowRotate( float angle )
	{
	}

	/// <summary>
	/// 波フックの表示/非表示
	/// </summary>
	public static void SetHookActive( bool act )
	{
		if ( m_GUIHook == null ) { return; }
		if ( m_GUIHook.activeSelf != act ) { m_GUIHook.SetActive( act ); }
	}
	
	/// <summary>
	/// 融資終了演出(釣り)
	/// </summary>
	public static void SetFisnishTap( bool act )
	{
		if ( m_GUIFinishTap == null ) { return; }
		if ( m_GUIFinishTap.activeSelf != act ) { m_GUIFinishTap.SetActive( act ); }
	}

	/// <summary>
	/// 釣り開始演出
	/// </summary>
	public static void SetFishOnActive( bool act )
	{
		if ( m_GUIFishOn == null ) { return; }
		if ( m_GUIFishOn.activeSelf != act ) { m_GUIFishOn.SetActive( act ); }
	}

	/// <summary>
	/// Shows or hides the opening skip button, with the same null check and change-only rule as the
	/// other setters.
	/// </summary>
	public static void SetOpeningSkip( bool act )
	{
		if ( m_GUIOpeningSkip == null ) { return; }
		if ( m_GUIOpeningSkip.activeSelf != act ) { m_GUIOpeningSkip.SetActive( act ); }
	}

	
	/// <summary>
	/// Shows or hides the title start button in the same way.
	/// </summary>
	public static void SetTitleStart( bool act )
	{
		if ( m_GUITitleStart == null ) { return; }
		if ( m_GUITitleStart.activeSelf != act ) { m_GUITitleStart.SetActive( act ); }
	}
	
	/// <summary>
	/// 炭酸水の使用数を書き換える
	/// </summary>
	public static void SetDrinkUseDialog()
	{
		Transform		tr		= null;
		exSpriteFont	sFont	= null;	// ドリンクUI：ドリンク個数表示用

		// The count text is built from the localized DRINK_USE_COUNT_TEXT format string, with the
		// current Data.GetDrinkCount value as its argument. A missing child or font leaves the
		// dialog unchanged.
		tr = m_GUIDrinkUseDialog.transform.FindChild("DRINKUSE_COUNT_TEXT");
		if ( tr != null ) 
		{
			sFont = tr.GetComponent<exSpriteFont>();
			if ( sFont != null ) { sFont.text = string.Format( GameString.GetString("DRINK_USE_COUNT_TEXT"), Data.GetDrinkCount() ); }
		}
	}
	
	/// <summary>
	/// デバッグメニュー解放
	/// </summary>
	public static void ClearDebugMenu()
	{
	}
	
	/// <summary>
	/// デバッグメニュー
	/// </summary>
	public static void UpdateDebugMenu()
	{
	}

	/// <summary>
	/// タイトルを破棄する
	/// </summary>
	public static void DestroyTitle()
	{
		// The title object is destroyed and the field cleared, so later SetTitleActive calls are
		// no-ops. Only another Initialize run would look up a title again.
		if ( m_GUITitle != null ) { GameObject.Destroy( m_GUITitle ); m_GUITitle = null; }
	}
};
