/*
 * Keeps the game's persistent state in PlayerPrefs through a static class of paired getters and
 * setters. Every key starts with Property.SaveVersion(), so a different prefix reads as a fresh
 * save. Initialize must run first: it builds the map and fishing-point unlock key tables, and on a
 * device with no GAME_INIT marker it writes the starting settings, gauges, equipment and unlocks,
 * marks the save as created and flushes it. Most numbers are stored as decimal text and parsed
 * back as int, long or float, while several flags and counters use PlayerPrefs integers. Setters
 * only change PlayerPrefs in memory; Save writes them to disk, and only after SetLock(false) and
 * once the save exists.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Security;

//データクラス
public static class Data
{
	/// <summary>
	/// Key suffix for the boot time that UpdateDailyPresentStatus reads back; it is stored under
	/// the version prefix like every other key.
	/// </summary>
	public const string BOOT_SERVER_TIME = "BootServerTime";

	// 釣った魚総数
	public const int TotalMaxFishCount = 9999999;
	//総経験値
	public const int TotalMaxExp = 9999999;
	//総ポイント
	public const int TotalMaxPoint	= 9999999;
	/// <summary>
	/// Upper bound applied by SetRankingPoint. It is smaller than the other totals because the
	/// ranking score is cleared day by day in resetRankingPoint.
	/// </summary>
	public const int RankingMaxPoint = 99999;

	// レベル
	public const int MaxLevel			= 99;
	/// <summary>
	/// Base for GetSpecialGaugeMax, which subtracts 80 or 70 from it. The gauge therefore never
	/// reaches this value itself.
	/// </summary>
	public const int MaxSpecialGauge	= 100;

	public const int MaxHungry			= 100;
	public const int MaxDrinkCount		= 99;	// ドリンク

	/// <summary>
	/// Number of size records kept per fish. AddFishSize loops this many times, so with 1 only rank
	/// 0 is ever written.
	/// </summary>
	public const int FISH_RANK_LENGTH	= 1;
	
	/// <summary>
	/// Gate for Save. It starts true, so nothing is flushed to disk until some caller runs
	/// SetLock(false), even though setters keep changing PlayerPrefs in memory.
	/// </summary>
	private static bool m_Lock = true;

	/// <summary>
	/// Builds the unlock key tables, seeds a brand-new save, syncs the native screen-lock mode and
	/// applies debug overrides. It must run before any unlock getter or setter, because those index
	/// StrMapUnLock and StrFishUnLock, which hold null until this method fills them.
	/// </summary>
	public static void Initialize()
	{
		// hitPoint and num exist only to be passed by ref to Common.ExpApply in the debug branch
		// at the end.
		int hitPoint	= 0;
		int num			= 0;
		sParamManager pm = null;
		// The parameter manager may be null here; the first-run block checks for that and falls
		// back to the 100 defaults below.
		pm = Main.GetParamManager();

		// マップアンロック
		for (int i = 0; i < 5; i++) {
			// Five map keys, one per map index 0 to 4. This matches the range check in
			// GetUnlockMap and SetUnlockMap.
			StrMapUnLock[i] = Property.SaveVersion() + "MAP_UNLOCK_" + i;
			for (int x = 0; x < 3; x++) {
				// Flattened index: map i, point x lands at i*3+x, so map 2 point 1 uses slot 7,
				// and the 15-slot array covers 5 maps with 3 points each.
				StrFishUnLock[(i * 3) + x] = Property.SaveVersion() + "MAP_FISH_UNLOCK_" + i + "_" + x;
			}
		}

		//初めて起動したら
		if (GetGameInitialize()) {
			// Starting values for the first-run block. Each stays at its default unless the
			// parameter manager and the matching level-0 or kind-0 record exist.
			int					hungryPoint	= 0;
			LevelParam			lParam		= null;
			RodParam			pParam		= null;
			LureParam			mParam		= null;
			ReelParam			reelParam	= null;
			// tempPow feeds the rod's durability, tempRef the reel's and tempLare the lure's. 100
			// is the value used when no parameter record is found.
			int					tempPow		= 100;
			int					tempRef		= 100;
			int					tempLare	= 100;

			if (null != pm) {
				//満腹度
				lParam = pm.GetLevelParam(0);
				if (null != lParam) {
					// Starting hunger is the level-0 HitPoint. SetHungry is called with its
					// default max of 100, so a level-0 value above 100 is stored as 100.
					hungryPoint = lParam.HitPoint;
				}
				//ルアー
				mParam = pm.GetLureParam(0);
				if (null != mParam) {
					tempLare = mParam.HitPoint;
				}
				//釣り竿
				pParam = pm.GetRodParam(0);
				if (null != pParam) {
					tempPow = pParam.HitPoint;
				}
				//リール
				reelParam = pm.GetReelParam(0);
				if (null != reelParam) {
					tempRef = reelParam.HitPoint;
				}
			}
			//項目追加
			SetBgmEnable(1);	// ON
			SetSEEnable(1);	// ON
			SetEnvEnable(1);	// ON
			SetHandSet(0);	// 右手
			// Stores 0 here; the block after the first-run branch turns this into a native
			// setScreenLockMode(true) call.
			SetScreenLockEnable(0);		// OFF
			SetVibrateEnable(1);	// ON

			//メーター的なもの。
			SetLevel(0);
			// Exp and point are reset without touching the TOTAL_EXP and TOTAL_POINT running
			// totals, which only the private Add helpers change.
			SetExp(0);
			SetPoint(0);
			// SetSpecialGauge clamps against GetSpecialGaugeMax, which is 20 here because
			// FIRST_SPECIAL_STAGE has not been written yet; 0 is within range either way.
			SetSpecialGauge(0);
			SetHungry(hungryPoint);

			//マップアンロック
			SetUnlockMap(MAP_KIND.BRINONO_LAND);
			// These two maps have indices below 5, so SetUnlockMap accepts them and writes "1" to
			// their prepared keys.
			SetUnlockMap(MAP_KIND.SKY_LAND);

			// マップ初登場
			SetMapInEnable(MAP_KIND.BRINONO_LAND);

			//船アンロック
			SetShipNew(BoatBase.KIND.DEFAULT, 1);
		
			// 魚種ダイアログ
			SetDialogFishingPoint(MAP_KIND.BRINONO_LAND, MapBase.FISHING_POINT.LEVEL1);
			// Marks the first fishing point of each starting map as having shown its dialog, so
			// GetDialogFishingPoint returns true for them from the start.
			SetDialogFishingPoint(MAP_KIND.SKY_LAND, MapBase.FISHING_POINT.LEVEL1);

			// 服
			SetEquipClothEnable(	Player.KIND.DEFAULT, 1);
			// The default outfit is both owned (enable flag 1) and worn.
			SetEquipCloth(			Player.KIND.DEFAULT);

			// 船
			SetEquipShipEnable(BoatBase.KIND.DEFAULT, 1);
			// The default boat is owned and equipped, and the loop below marks all six of its
			// pieces as collected.
			SetEquipShip(BoatBase.KIND.DEFAULT);
			for (int i = 0; i < 6; i++) {
				// Pieces are addressed by casting 0 to 5 to BoatBase.PIECE; each gets its own
				// EQUIP_SHIP_PIECE_kind_piece key.
				SetEquipShipPiece(BoatBase.KIND.DEFAULT, (BoatBase.PIECE)i, 1);
			}

			// ルアー
			SetEquipLureCount(		LureBase.KIND.DEFAULT, 1);
			// SetEquipLureCount has already written a durability because the owned count went from
			// 0 to 1. This call overwrites it with the level-0 lure value read above, so the two
			// values agree unless the manager is missing.
			SetEquipLureHP(			LureBase.KIND.DEFAULT, tempLare);
			SetEquipLure(			LureBase.KIND.DEFAULT);

			// リール
			SetEquipReelCount(		ReelBase.KIND.DEFAULT, 1);
			// Same order as the lure: the count is set first, then durability is forced to the
			// reel value read above.
			SetEquipReelHP(			ReelBase.KIND.DEFAULT, tempRef);
			SetEquipReel(			ReelBase.KIND.DEFAULT);

			// 竿
			SetEquipRodCount(  RodBase.KIND.DEFAULT, 1);
			// Same pattern for the rod: durability is forced to tempPow after the count is raised.
			SetEquipRodHP(			RodBase.KIND.DEFAULT, tempPow);
			SetEquipRod(			RodBase.KIND.DEFAULT);

			// SetLastTime only moves forward, so this first write succeeds unless a later time is
			// already stored.
			SetLastTime(System.DateTime.Now);
			// Writes the GAME_INIT marker. It must come before Data.Save below, because Save
			// refuses to flush while GetGameInitialize still reports a new game.
			SetGameInitialize();
			
			//タイトル画面
			SetOPWatchedFLag(false);
			
			
			//スペシャル初回フラグ
			SetOnceEnterSpecialStageFLag(false);
			SetEquipClothNew(Player.KIND.DEFAULT, 1);
			// Flushes the new save only if SetLock(false) has already been called; otherwise the
			// values stay in memory until a later Save.
			Data.Save();
		}
				
		// The native mode is set to the inverse of the stored flag: stored 1 sends false, stored 0
		// sends true. This runs on every call, not only on first launch.
		if (!GetScreenLockEnable())
		{
			Native.setScreenLockMode(true);
		}
		else
		{
			Native.setScreenLockMode(false);
		}

		///////////////////////////
		//デバック用
		if (!Property.release) {
			//船完成させるか
			if (Property.debugBoatComp) {
				// Four boat kinds times six pieces, the same ranges that CheckShipNew and the
				// first-run piece loop use.
				for (int i = 0; i < 4; i++) {
					for (int j = 0; j < 6; j++) {
						SetEquipShipPiece((BoatBase.KIND)i, (BoatBase.PIECE)j, 1);
					}
				}
			}
		}
		
		//所持数マックス位　デバック
		if (Property.debugMax) {
			// Loops over every lure, reel and rod kind the parameter manager reports. Each gains
			// one owned item and 100 more durability on top of what it already has.
			pm = Main.GetParamManager();
			for (int i = 0; i < pm.GetLureNum(); i++) {
				// The count is raised before the HP add. A kind that owned nothing first has its
				// HP reset to its parameter value by SetEquipLureCount, and then 100 is added.
				AddEquipLureCount((LureBase.KIND)i, 1);
				AddEquipLureHP((LureBase.KIND)i, 100);
			}
			
			for (int i = 0; i < pm.GetReelNum(); i++) {
				AddEquipReelCount((ReelBase.KIND)i, 1);
				AddEquipReelHP((ReelBase.KIND)i, 100);
			}
			
			for (int i = 0; i < pm.GetRodNum(); i++) {
				AddEquipRodCount((RodBase.KIND)i, 1);
				AddEquipRodHP((RodBase.KIND)i, 100);
			}
			
			// These setters accept only values 0 to 9 and fall back to DEFAULT otherwise, so this
			// relies on LURE_1, REEL_1 and ROD_1 lying in that range.
			SetEquipLure(LureBase.KIND.LURE_1);
			SetEquipReel(ReelBase.KIND.REEL_1);
			SetEquipRod(RodBase.KIND.ROD_1);
			
			// Sets the largest value SetPoint allows, TotalMaxPoint.
			SetPoint(9999999);
			
			SetExp(9999999);
			
			// Called after the exp is set, with the two local counters passed by reference.
			Common.ExpApply(ref hitPoint, ref num);
		}
	}
	
	/// <summary>
	/// Pass false to allow Save to write to disk, and true to block it again.
	/// </summary>
	public static void SetLock(bool flag)
	{
		m_Lock = flag;
	}
	
	public static bool GetLock()
	{
		return m_Lock;
	}
	

	//ロックされていたら何もしない
	//何か不正を働かれたりして円とかやポイントが異常に増えるのを防止する。
	//Save
	public static bool Save()
	{
		// While locked, Save returns false and PlayerPrefs.Save is not called. Values written
		// through the setters stay in memory only.
		if(m_Lock)
		{
			if(Property.debugLog)
				Debug.LogWarning("!!!!Save!!!! UnLock " + m_Lock);
			return false;
		}
		
		// No flush before the GAME_INIT marker exists, so a half-built first-run save is never
		// written to disk by this method.
		if (GetGameInitialize())
		{
			return false;
		}
		
		//デバッグ用
		if (Property.debugLog) {
			Debug.Log("!!!!Save!!!!");
		}
		// Only here are pending PlayerPrefs changes forced to storage; a true result means this
		// call reached it.
		PlayerPrefs.Save();
			
		return true;
	}

	public static bool Load()
	{
		return true;
	}

	
	//セーブデータ作成
	public static void SetGameInitialize()
	{
		//Save Dataが無かったら
		if (GetGameInitialize()) {
			PlayerPrefs.SetInt(Property.SaveVersion() + "GAME_INIT", 1);
		}
	}
	
	/// <summary>
	/// True means no save has been created yet: the marker is absent, which reads as the default 0,
	/// or it was stored as 0.
	/// </summary>
	public static bool GetGameInitialize()
	{
		//初めて起動するなら
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "GAME_INIT", 0);
		if (0 == val) {
			return true;
		}
		return false;
	}
	
	
	// 最後にゲームを起動した時間
	public static void SetLastTime(System.DateTime time)
	{
	
		if (Data.GetLastTime () > time)
						return;
		
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", time.ToString());
		
	}
	
	public static System.DateTime GetLastTime()
	{
		string val;
		
		// A missing key falls back to the current time's text, so callers see "now" rather than an
		// exception. DateTime.Parse throws if the stored text is not readable in the current
		// culture.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "LAST_TIME", System.DateTime.Now.ToString());
		
		return System.DateTime.Parse(val);
	}

	// 最後にログインした日時
	public static void SetLastLoginDate(System.DateTime time)
	{
		// Same forward-only rule as SetLastTime, applied to the LAST_LOGIN_TIME key.
		if (Data.GetLastLoginDate () > time)
						return;
		
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_LOGIN_TIME", time.ToString());
		
	}
	
	public static System.DateTime GetLastLoginDate()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "LAST_LOGIN_TIME", System.DateTime.Now.ToString());
		
		return System.DateTime.Parse(val);
	}
	
	//ログインボーナス
	public static void SetLoginBonusFlag(bool isBonus)
	{
		// Stored as 1 or 0. The getter treats only 1 as true, and a missing key reads as false.
		PlayerPrefs.SetInt(Property.SaveVersion() + "LOGIN_BONUS_FLAG", isBonus == true ? 1 : 0);
	}
	
	public static bool GetLoginBonusFlag()
	{
		int val	= PlayerPrefs.GetInt(Property.SaveVersion() + "LOGIN_BONUS_FLAG", 0);
		return 1 == val;
	}
	
	public static void SetLoginCount(int count)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "LOGIN_BONUS_COUNT", count);
	}
	
	public static int GetLoginCount()
	{
		// -1 is returned when no count has ever been stored, which lets callers tell "never
		// counted" apart from 0.
		return PlayerPrefs.GetInt(Property.SaveVersion() + "LOGIN_BONUS_COUNT", -1);
	}

	// レビューの有無
	public static void SetReView()
	{
		// There is no way to clear this flag here; once set, GetReView stays true for this save.
		PlayerPrefs.SetInt(Property.SaveVersion() + "REVIEW_CHECK", 1);	// ON
	}
	
	public static bool GetReView()
	{
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "REVIEW_CHECK", 0);
		// Any nonzero stored value counts as true, so only 0 or a missing key reads false.
		if(val == 0 ) return false;
		return true;
	}

	//---送りもんチェック------
	public static void UpdateDailyPresentStatus()
	{
		// Reads the native boot time and, when BOOT_SERVER_TIME holds text, parses the previous
		// boot time from it.
		System.DateTime	bootTime = Native.GetApplicationBootTime();
		System.DateTime	prevBootTime;
		string			strPrevBootTime = PlayerPrefs.GetString(Property.SaveVersion() + BOOT_SERVER_TIME, string.Empty);

		// An empty string means the key was never written, because the default passed above is
		// string.Empty.
		if (!strPrevBootTime.Equals(string.Empty)) {	//	開始したことがある
			prevBootTime = System.DateTime.Parse(strPrevBootTime);
		}
	}
	//-------------------------
	// 招待しちゃう用の上限値?
	public static int GetCheckInviteCount()
	{
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "IS_INVITE_COUNT", 0);
		return val;
	}

	public static void AddCheckInviteCount(int count)
	{
		// Adds to the stored value, which starts at 0 when missing. There is no clamp, so negative
		// counts are possible.
		count = GetCheckInviteCount() + count;
		PlayerPrefs.SetInt(Property.SaveVersion() + "IS_INVITE_COUNT", count);
	}

	public static void SetCheckInviteCount(int count)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "IS_INVITE_COUNT", count);
	}

	public static bool GetIsCheckInvite()
	{
		// The missing-key default is 1, so a fresh save reads true until SetIsCheckInvite(false)
		// is called.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "IS_INVITE", 1);
		return val != 0;
	}

	public static void SetIsCheckInvite(bool flag)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "IS_INVITE", flag == true ? 1 : 0);
	}


	// 招待内容が自分宛てなのかのチェック
	public static bool GetIsCheckInviteOwner()
	{
		// Also defaults to true when the key is absent; only a stored 0 reads false.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "IS_INVITE_OWNER", 1);
		return val != 0;
	}
	
	public static void SetIsCheckInviteOwner(bool flag)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "IS_INVITE_OWNER", flag == true ? 1 : 0);
	}
	
	//招待数
	public static int GetInviteCount()
	{
		int val;
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "INVITE_COUNT", 0);
		return val;
	}
	
	public static void SetInviteCount(int count)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "INVITE_COUNT", count);
	}
	
	//最後のやつ
	public static int GetLastInviteCount()
	{
		int val;
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "LAST_INVITE_COUNT", 0);
		return val;
	}
	
	public static void SetLastInviteCount(int count)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "LAST_INVITE_COUNT", count);
	}
	
	///////////

	// 課金しているか
	public static int GetPayUser()
	{
		// Returns the raw integer: 0 for not paying and 1 once SetPayUser has run. No setter here
		// writes 0 back.
		return PlayerPrefs.GetInt(Property.SaveVersion() + "P_USER", 0);
	}
	
	public static void SetPayUser()
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "P_USER", 1);
	}

	////
	// 音楽のON OFF?
	public static bool GetBgmEnable()
	{
		int val;
		// Missing key defaults to 1, so the music setting reads on for a save that never wrote it.
		// Any value other than exactly 1 reads off.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "BGM_ENABLE", 1);
		
		if(val == 1 ) return true;
		return false;
	}
	
	public static void SetBgmEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "BGM_ENABLE", val);	// ON
	}
	
	// 時々BGM切り替えるのに使うかもしれないフラグだっぽ?
	public static bool GetEnvEnable()
	{
		int val;
		// Same rules as the BGM flag: on by default and true only for exactly 1.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "ENV_ENABLE", 1);
		
		if(val == 1 ) return true;
		return false;
	}
	
	public static void SetEnvEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "ENV_ENABLE", val);	// ON
	}

	// 効果音ON OFF
	public static bool GetSEEnable()
	{
		// Effects sound is on when the key is missing; only the stored value 1 counts as on.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SE_ENABLE", 1);
		if(1 == val) return true;
		return false;
	}

	public static void SetSEEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "SE_ENABLE", val);	// ON
	}
	
	public static bool GetHandSet()
	{
		// 0, including a missing key, reads as false; only 1 reads true. Initialize stores 0 on
		// first launch.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "HAND_SET", 0);
		
		if(val == 1) return true;
		return false;	// 右手
	}
	
	public static void SetHandSet(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "HAND_SET", val);
	}
	
	// バイブ
	public static bool GetVibrateEnable()
	{
		// Defaults to on; any value other than 1 reads off.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "VIBRATE_ENABLE", 1);
		if(val == 1 ) return true;
		return false;
	}
	
	public static void SetVibrateEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "VIBRATE_ENABLE", val);	// ON
	}

	// スクリーンロック ?
	public static bool GetScreenLockEnable()
	{
		// The missing-key default is 1, but Initialize stores 0 on a new save. Initialize sends
		// the inverse of this value to Native.setScreenLockMode.
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", 1);
		if(val == 1 ) return true;
		return false;
	}
	
	public static void SetScreenLockEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", val);
	}

	// 釣り上げた連続数? 
	public static void SetFishSameCount(int point)
	{
		if (point < 0) {
			point = 0;
		}
		if (point > 3) {
			point = 3;
		}
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_SAME_COUNT", "" + point);
	}
	
	public static void AddFishSameCount(int addPoint)
	{
		// Reads the stored count, which is 0 when missing, adds the change and lets
		// SetFishSameCount clamp it. Stored 2 plus 5 gives 7, which is saved as 3.
		int tempPoint = GetFishSameCount() + addPoint;
		SetFishSameCount(tempPoint);
	}

	public static int GetFishSameCount()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_SAME_COUNT");
		// PlayerPrefs.GetString with no default returns an empty string for a missing key; it is
		// mapped to "0" so int.Parse does not throw.
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	public static void SetFishSameIndex(FISH_INDEX index)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_SAME_INDEX", "" + (int)index);
	}

	public static FISH_INDEX GetFishSameIndex()
	{
		string val;
		// -1 means no fish has been recorded. The cast yields a FISH_INDEX value of -1, which
		// callers need to handle.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_SAME_INDEX", "" + -1);
		return (FISH_INDEX)int.Parse(val);
	}

	// フィッシュのエスケープ数?
	public static void SetFishEscapeCount(int point)
	{
		if (point < 0)  point = 0;
		if (point > 3) point = 3;
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_ESCAPE_COUNT", "" + point);
	}

	public static void AddFishEscapeCount(int addPoint)
	{
		// Stored 1 plus 1 gives 2; stored 3 plus 1 stays 3 after the clamp.
		int tempPoint = GetFishEscapeCount() + addPoint;
        SetFishEscapeCount(tempPoint);
	}

	public static int GetFishEscapeCount()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_ESCAPE_COUNT");
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	///////////
	// カウント
	public static int GetFishingCount()
	{
		return PlayerPrefs.GetInt(Property.SaveVersion() + "FISHING_COUNT", 0);
	}
	
	/// <summary>
	/// Increments FISHING_COUNT by one, starting from 0 when missing. There is no upper clamp. This
	/// overload is separate from AddFishCount(FISH_INDEX, int), which counts catches per species.
	/// </summary>
	public static void AddFishCount()
	{
		int addTemp;
		addTemp = GetFishingCount();
		PlayerPrefs.SetInt(Property.SaveVersion() + "FISHING_COUNT", ++addTemp);
	}
	
	// 図鑑完成
	public static bool GetFishComplete()
	{
		int val;
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "FISH_COMPLETE", 0);	// OFF
		// Only exactly 1 reads as complete; SetFishComplete stores whatever integer it is given.
		if (val == 1) {
			return true;
		}
		return false;
	}
	
	public static void SetFishComplete(int flag)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "FISH_COMPLETE", flag);
	}
	
	////////
	// メーター的なあれ
	//// ポイント
	public static void SetPoint(int point)
	{
		if (point < 0) {
			point = 0;
		}
		if (point > TotalMaxPoint) {
			point = TotalMaxPoint;
		}

		PlayerPrefs.SetString(Property.SaveVersion() + "POINT", "" + point);
	}
	
	public static void AddPoint(int addPoint)
	{
		// The running total receives the raw change, not the clamped one. At 9,999,990 points,
		// adding 20 stores 9,999,999 points, and TOTAL_POINT rises by 20 before its own clamp. A
		// negative change lowers both values.
		int tempPoint = GetPoint() + addPoint;
		AddTotalPoint(addPoint);
		SetPoint(tempPoint);
	}
	
	public static int GetPoint()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "POINT");
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	//// レベル
	public static void SetLevel(int level)
	{
		if (level < 0) {
			level = 0;
		}
		if (level > MaxLevel) {
			level = MaxLevel;
		}
		
		if (Property.debugLog) {
			Debug.Log("SetLevel " + level);
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "LEVEL", "" + level);
	}
	
	public static void AddLevel(int addPoint)
	{
		// Level-ups go through SetLevel, so adding beyond 99 stops at 99.
		int tempPoint = GetLevel() + addPoint;
		SetLevel(tempPoint);
	}
	
	public static int GetLevel()
	{
		string val;
		// Unlike the other text getters, an empty stored string is not mapped to "0", so int.Parse
		// would throw on it. A missing key reads as "0".
		val = PlayerPrefs.GetString(Property.SaveVersion() + "LEVEL", "0");
		return int.Parse(val);
	}
	
	// 経験値
	public static void SetExp(int exp)
	{
		if (exp < 0) {
			exp = 0;
		}
		if (exp > TotalMaxExp) {
			exp = TotalMaxExp;
		}

		if (Property.debugLog) {
			Debug.Log("SetExp " + exp);
		}

		PlayerPrefs.SetString(Property.SaveVersion() + "EXP", "" + exp);
	}
	
	public static void AddExp(int addPoint)
	{
		// Same split as AddPoint: TOTAL_EXP receives the raw change and clamps on its own, while
		// EXP is clamped by SetExp.
		int tempPoint = GetExp() + addPoint;
		AddTotalExp(addPoint);
		SetExp(tempPoint);
	}
	
	public static int GetExp()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EXP");
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	//// 満腹度
	public static void SetHungry(int hungry ,int max=100)
	{
		if (hungry < 0) {
			hungry = 0;
		}
		if (hungry > max) {
			hungry = max;
		}

		if (Property.debugLog) {
			// Logs only when the value actually changes, which means a GetHungry read happens
			// before the write.
			if (hungry != GetHungry()) {
				Debug.Log("SetHungry " + hungry);
			}
		}
	
		PlayerPrefs.SetString(Property.SaveVersion() + "HUNGRY", "" + hungry);
	}
	
	public static void AddHungry(int addPoint,int max=100)
	{
		// The current value plus the change is clamped to the given max. Stored 30 plus 50 with
		// max 60 gives 60.
		int tempPoint = GetHungry() + addPoint;
		SetHungry(tempPoint,max);
	}
	
	public static int GetHungry()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "HUNGRY", "0");
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	//// スペシャルゲージ
	public static void SetSpecialGauge(int gauge)
	{
		// The upper bound comes from GetSpecialGaugeMax: 20 before the first special stage is
		// recorded and 30 after.
		if (gauge < 0) {
			gauge = 0;
		}
		if (gauge > GetSpecialGaugeMax()) {
			gauge = GetSpecialGaugeMax();
		}
		if (Property.debugLog) {
			Debug.Log("SetSpecialGauge " + gauge);
		}
		PlayerPrefs.SetString(Property.SaveVersion() + "SPECIAL_GAUGE", "" + gauge);
	}
	
	public static void AddSpecialGauge(int addPoint)
	{
		// Stored 15 plus 10 gives 25, which is saved as 20 while GetSpecialGaugeMax is 20 and as
		// 25 once it is 30.
		int tempPoint = GetSpecialGauge() + addPoint;
		SetSpecialGauge(tempPoint);
	}
	
	public static int GetSpecialGauge()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SPECIAL_GAUGE");
		if (val == "") {
			val = "0";
		}
		return int.Parse(val);
	}
	
	//// スペシャルゲージの制限時間
	public static int GetSpecialLimitTime()
	{
		System.TimeSpan span;
		System.DateTime temp;
		int itemp = 0;
		
		if (GetSpecialFlag()) {
			// With SPECIAL_TIME missing, the getter returns the current time, so the elapsed span
			// is about zero and nearly the full duration comes back.
			temp = GetSpecialLastTime();
		
			span = System.DateTime.Now - temp;
		
			itemp = (int)sParamManager.GetSpecialMinutes() * 60 * 1000 - (int)span.TotalMilliseconds;
		
			if (itemp < 0) {
				itemp = 0;
			}
		
			return itemp;
		}
		
		return 0;
	}

	public static void SetSpecialLastTime(System.DateTime time)
	{
		// The time is stored through string concatenation, which uses the current culture's
		// DateTime text, the same form GetSpecialLastTime parses.
		PlayerPrefs.SetString(Property.SaveVersion() + "SPECIAL_TIME", "" + time);
	}
	
	public static void SetSpecialFlag(int flag)
	{
		// Any integer is stored. GetSpecialFlag treats values of 1 or more as on and 0 or below as
		// off.
		PlayerPrefs.SetString(Property.SaveVersion() + "SPECIAL_FLAG", "" + flag);
	}
	
	public static System.DateTime GetSpecialLastTime()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SPECIAL_TIME", System.DateTime.Now.ToString());
		return System.DateTime.Parse(val);
	}
	
	public static bool GetSpecialFlag()
	{
		string val;
		// A missing key reads "0", so the special mode is off until SetSpecialFlag stores a
		// positive value.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SPECIAL_FLAG", "0");
		if (val == "") {
			val = "0";
		}
		if (int.Parse(val) <= 0) {
			return false;
		}
		return true;
	}
	
	//// 前の地域の記録
	public static void SetSpecialMap(MAP_KIND kind, MapBase.FISHING_POINT fishLoc)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "SPECIAL_MAP", ""	+ (int)kind);
		PlayerPrefs.SetString(Property.SaveVersion() + "SPECIAL_MAP_POINT", ""	+ (int)fishLoc);
	}
	
	public static void GetSpecialMap(ref MAP_KIND kind, ref MapBase.FISHING_POINT fishLoc)
	{
		string val;
		
		// Both outputs become -1 casts when nothing was stored, so callers receive enum values
		// outside the usual range rather than an error.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SPECIAL_MAP", "" + -1);
		kind = (MAP_KIND)int.Parse(val);
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SPECIAL_MAP_POINT", "" + -1);
		fishLoc = (MapBase.FISHING_POINT)int.Parse(val);
	}
	
	public static void SetMap(MAP_KIND kind, MapBase.FISHING_POINT fishLoc)
	{
		// Uses the MAP and MAP_POINT keys, kept apart from the SPECIAL_MAP pair, so saving one
		// location does not overwrite the other.
		PlayerPrefs.SetString(Property.SaveVersion() + "MAP", "" + (int)kind);
		PlayerPrefs.SetString(Property.SaveVersion() + "MAP_POINT", "" + (int)fishLoc);
	}
	
	//// 前の地域の記録
	public static void GetMap(ref MAP_KIND kind, ref MapBase.FISHING_POINT fishLoc)
	{
		string val;
		
		// As with GetSpecialMap, missing keys produce -1 for both outputs.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "MAP", "" + -1);
		kind = (MAP_KIND)int.Parse(val);
		val = PlayerPrefs.GetString(Property.SaveVersion() + "MAP_POINT", "" + -1);
		fishLoc = (MapBase.FISHING_POINT)int.Parse(val);
	}
	
	//////
	public static bool GetUnlockEffectMap(MAP_KIND kind)
	{
		string					val;
		bool					b_temp	= false;

		// Keyed by map number and unguarded by the 0 to 4 range check, so any map kind gets its
		// own key. Missing means 0, which reads false.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "MAP_UNLOCK_EFFECT_" + (int)kind, "" + 0);
		if (0 != int.Parse(val)) {
			b_temp = true;
		}

		return b_temp;
	}
	
	public static void SetUnlockEffectMap(MAP_KIND kind)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "MAP_UNLOCK_EFFECT_" + (int)kind, "" + 1);
	}
	
	// 歩いていけるマップだったら
	public static bool GetUnlockMap(MAP_KIND kind)
	{
		string					val;
		bool					b_temp	= false;
		
		// Kinds outside 0 to 4 read as locked without touching PlayerPrefs, because the key table
		// has only five entries.
		if((int)kind < 0 || (int)kind >= 5) return false;
		// The key comes from the table Initialize built. Calling this before Initialize passes a
		// null key.
		val = PlayerPrefs.GetString(StrMapUnLock[(int)kind], "0");
		
		if (0 != int.Parse(val)) {
			b_temp = true;
		}
		return b_temp;
	}
	
	// 歩いていけるマップがアンロック
	public static void SetUnlockMap(MAP_KIND kind)
	{
		// Out-of-range kinds are ignored rather than indexing past the five-entry table.
		if((int)kind < 0 || (int)kind >= 5) return;
		PlayerPrefs.SetString(StrMapUnLock[(int)kind], "1");
	}
	
	// 歩いていけるマップでアンロックした釣りポイント
	public static bool GetUnlockFishingPoint(MAP_KIND kind ,MapBase.FISHING_POINT point)
	{
		string					val;
		bool					b_temp	= false;
		
		if((int)kind < 0 || (int)kind >= 5) return false;
		// The point must be 0 to 2, matching the three slots reserved per map.
		if((int)point < 0 || (int)point >= 3) return false;
		// Flattened slot kind*3+point: map 4 point 2 reads slot 14, the last of the 15.
		val = PlayerPrefs.GetString(StrFishUnLock[((int)kind * 3) + (int)point], "0");
		if (0 != int.Parse(val)) {
			b_temp = true;
		}
		return b_temp;
	}

	// 歩いていけるマップでアンロックした釣りポイント
	public static void SetUnlockFishingPoint(MAP_KIND kind ,MapBase.FISHING_POINT point)
	{
		// Same range checks as the getter, so only the 15 prepared keys can be written.
		if((int)kind < 0 || (int)kind >= 5) return;
		if((int)point < 0 || (int)point >= 3) return;
		PlayerPrefs.SetString(StrFishUnLock[((int)kind * 3) + (int)point], "1");
	}
	
	public static void SetMapInEnable(MAP_KIND kind)
	{
		// Unlike the unlock keys, this key is built directly from the map number, so it needs no
		// table and works before Initialize.
		PlayerPrefs.SetString(Property.SaveVersion() + "MAP_IN_FIRST_" + (int)kind, "" + 1);
	}

	public static bool GetMapInEnable(MAP_KIND kind)
	{
		string					val;
		bool					b_temp	= false;

		val = PlayerPrefs.GetString(Property.SaveVersion() + "MAP_IN_FIRST_" + (int)kind, "" + 0);
		if (0 != int.Parse(val)) {
			b_temp = true;
		}
		return b_temp;
	}
	//// ダイアログ
	public static bool GetDialogFishingPoint(MAP_KIND kind, MapBase.FISHING_POINT point)
	{
		string					val;
		bool					b_temp	= false;

		// The key joins map and point numbers with underscores, e.g. map 1 point 0 gives
		// MAP_FISH_UNLOCK_DIALOG_1_0; there is no range check.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "MAP_FISH_UNLOCK_DIALOG_" + (int)kind + "_" + (int)point, "" + 0);
		if (0 != int.Parse(val)) {
			b_temp = true;
		}
		return b_temp;
	}

	public static void SetDialogFishingPoint(MAP_KIND kind, MapBase.FISHING_POINT point)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "MAP_FISH_UNLOCK_DIALOG_" + (int)kind + "_" + (int)point, "" + 1);
	}

	////////
	// 釣り竿
	public static void SetEquipRod(RodBase.KIND kind)
	{
		// Kinds outside 0 to 9 are replaced with DEFAULT, so the stored rod is always a value in
		// that range.
		if((int)kind <= -1 || (int)kind >= 10)
			kind = RodBase.KIND.DEFAULT;	//釣竿が無ければ初期値をデフォルトに
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_ROD", "" + (int)kind);
	}
	
	public static RodBase.KIND GetEquipRod()
	{
		string val;
		// A missing key reads "0". A stored empty string becomes "-1", which casts to a rod kind
		// of -1.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_ROD", "" + 0);
		
	    if (val == "")  val = "-1";
		
		return (RodBase.KIND)(int.Parse(val));
	}

	// 釣り竿 数
	public static void SetEquipRodCount(RodBase.KIND number, int count)
	{
		// 0個以下なら HP 初期値をセット
		sParamManager		pm			= null;
		RodParam			param		= null;
		int					rodPower	= 100;	// 耐久力
		int					temp		= 0;
		
		pm = Main.GetParamManager();
		
		//初期値セット
		if (null != pm) {
			param = pm.GetRodParam((int)number);
			if (null != param) {
				rodPower = param.HitPoint;
			}
		}
				
		// Must read the old count before the new one is written at the end; otherwise the
		// 0-to-positive test could never match.
		temp = GetEquipRodCount(number);
		
		//0以下なら耐久力セットする。
		if (temp <= 0 && count > 0) {
			SetEquipRodHP(number, rodPower);
		}
	
		if (count < 0)  count = 0;
		// Clamp after the HP decision, so a request of 150 still counts as a positive count and is
		// stored as 99.
		if (count > 99)  count = 99;
		
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_ROD_COUNT_" + (int)number ,"" + count);
	}
	
	public static void AddEquipRodCount(RodBase.KIND number, int addTemp)
	{
		// 新しくセット
		int temp = GetEquipRodCount(number) + addTemp;
		SetEquipRodCount(number, temp);
	}
	
	public static int GetEquipRodCount(RodBase.KIND number)
	{
	    string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_ROD_COUNT_" + (int)number);
	    if (val == "")  val = "0";
		return int.Parse(val);
	}

	// 釣り竿 耐久度
	public static void AddEquipRodHP(RodBase.KIND number, int addTemp)
	{
		// The current durability, which is 0 when missing, plus the change. The result is clamped
		// only from below, in SetEquipRodHP.
		int temp = GetEquipRodHP(number) + addTemp;
		SetEquipRodHP(number, temp);
	}
	
	public static void SetEquipRodHP(RodBase.KIND number, int hitPoint)
	{
		// Durability can go to 0 but not below. There is no upper limit, so adds can push it past
		// the parameter HitPoint.
		if (hitPoint < 0) {
			hitPoint = 0;
		}
		if (Property.debugLog) {
			// The log reads the old HP before the new value is written, so it shows old >> new.
			Debug.Log("SetEquipRodHP " + number + " " + GetEquipRodHP(number) + " >> " + hitPoint);
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_ROD_HP_" + (int)number ,"" + hitPoint);
	}
	
	public static int GetEquipRodHP(RodBase.KIND number)
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_ROD_HP_" + (int)number
			, "0");
		
		if (val == "")  val = "0";
		return int.Parse(val);
	}

	//////
	// リール
	public static void SetEquipReel(ReelBase.KIND kind)
	{
		// Kinds outside 0 to 9 fall back to DEFAULT, the same rule as for rods and lures.
		if((int)kind <= -1 || (int)kind >= 10)
		{
			kind = ReelBase.KIND.DEFAULT;	//リールが無ければ初期値をデフォルトに
		}
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_REEL", "" + (int)kind);
	}

	public static ReelBase.KIND GetEquipReel()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_REEL", "" + 0);
		
	    // A stored empty string becomes -1; a missing key reads as kind 0.
	    if (val == "")  val = "-1";
		return (ReelBase.KIND)(int.Parse(val));
	}

	// リール 数
	public static void SetEquipReelCount(ReelBase.KIND number, int count)
	{
		// 0個以下なら HP 初期値をセット
		sParamManager		pm			= null;
		ReelParam			param		= null;
		int					reelPower	= 100;
		int					temp		= 0;
		
		pm = Main.GetParamManager();
		
		//初期値セット
		if (null != pm) {
			param = pm.GetReelParam((int)number);
			if (null != param) {
				reelPower = param.HitPoint;
			}
		}
		// The old count must be read before the write at the end of this method.
		temp = GetEquipReelCount(number);
		
		//0以下なら耐久力セットする。
		if (temp <= 0 && count > 0) {
			SetEquipReelHP(number, reelPower);
		}
		if (count < 0)  count = 0;
		if (count > 99)  count = 99;

		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_REEL_COUNT_" + (int)number ,"" + count);
	}
	
	
	public static void AddEquipReelCount(ReelBase.KIND number, int addTemp)
	{
		// Sums with the stored count; SetEquipReelCount applies the clamp and the durability
		// reset.
		int temp = GetEquipReelCount(number) + addTemp;
		SetEquipReelCount(number, temp);
	}
	
	public static int GetEquipReelCount(ReelBase.KIND number)
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_REEL_COUNT_" + (int)number);
		if (val == "")  val = "0";
		return int.Parse(val);
	}

	// リール 耐久度
	public static void AddEquipReelHP(ReelBase.KIND number, int addPoint)
	{
		int temp = GetEquipReelHP(number) + addPoint;
		SetEquipReelHP(number, temp);
	}
	
	public static void SetEquipReelHP(ReelBase.KIND number, int hitPoint)
	{
		// Durability is floored at 0 with no upper cap, like the rod.
		if (hitPoint < 0) {
			hitPoint = 0;
		}
		
		if (Property.debugLog) {
			Debug.Log("SetEquipReelHP " + number + " " + GetEquipReelHP(number) + " >> " + hitPoint);
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_REEL_HP_" + (int)number ,"" + hitPoint);
	}
	
	public static int GetEquipReelHP(ReelBase.KIND number)
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_REEL_HP_" + (int)number);
		if (val == "")  val = "0";
		return int.Parse(val);
	}
	
	///////
	// ルアー
	public static void SetEquipLure(LureBase.KIND kind)
	{
		// Kinds outside 0 to 9 become DEFAULT before storing.
		if((int)kind <= -1 || (int)kind >= 10)
			kind = LureBase.KIND.DEFAULT;	//ルアーが無ければ初期値をデフォルトに
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_LURE", "" + (int)kind);
	}
	
	public static LureBase.KIND GetEquipLure()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_LURE", "" + 0);
		
	    if (val == "")  val = "-1";
		
		return (LureBase.KIND)(int.Parse(val));
	}
	
	// ルアー 数
	public static void SetEquipLureCount(LureBase.KIND number, int count)
	{
		// 0個以下なら HP 初期値をセット
		sParamManager		pm			= null;
		LureParam			param		= null;
		int					lurePower	= 100;
		int					temp		= 0;
		
		pm = Main.GetParamManager();
		
		//初期値セット
		if (null != pm) {
			param = pm.GetLureParam((int)number);
			if (null != param) {
				lurePower = param.HitPoint;
			}
		}
		temp = GetEquipLureCount(number);
		
		//0以下なら耐久力セットする。
		if (temp <= 0 && count > 0) {
			SetEquipLureHP(number, lurePower);
		}
		
		if (count < 0)  count = 0;
		if (count > 99)  count = 99;

		// This count key is built from the kind's enum name rather than its number, unlike the HP
		// key. Renaming a LureBase.KIND member changes which key its count is read from.
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_LURE_COUNT_" + number ,"" + count);
	}
	
	public static void AddEquipLureCount(LureBase.KIND number, int addTemp)
	{
		// 新しくセット
		int temp = GetEquipLureCount(number) + addTemp;
		SetEquipLureCount(number, temp);
	}

	public static int GetEquipLureCount(LureBase.KIND number)
	{
		string val;
		// Reads the name-based key that SetEquipLureCount writes, so both must build the key the
		// same way.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_LURE_COUNT_" + number);
		if (val == "")  val = "0";
		return int.Parse(val);
	}

	// ルアー 耐久度
	public static void AddEquipLureHP(LureBase.KIND number, int addTemp)
	{
		// The durability key uses the numeric kind value, e.g. EQUIP_LURE_HP_0 for the default
		// lure.
		int temp = GetEquipLureHP(number) + addTemp;
		SetEquipLureHP(number, temp);
	}
	
	public static void SetEquipLureHP(LureBase.KIND number, int hitPoint)
	{
		// Floored at 0, with no upper cap.
		if (hitPoint < 0) {
			hitPoint = 0;
		}

		if (Property.debugLog) {
			Debug.Log("SetEquipLureHP " + number + " " + GetEquipLureHP(number) + " >> " + hitPoint);
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_LURE_HP_" + (int)number ,"" + hitPoint);
	}
	
	public static int GetEquipLureHP(LureBase.KIND number)
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_LURE_HP_" + (int)number);
		if (val == "")  val = "0";
		return int.Parse(val);
	}
	
	////////
	// シップ
	public static void SetEquipShip(BoatBase.KIND kind)
	{
		// Only boat kinds 0 to 3 are kept, matching the four kinds that CheckShipNew scans.
		if((int)kind <= -1 || (int)kind >= 4)
			kind = BoatBase.KIND.DEFAULT;	//船がなければ初期値をデフォルトに
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_SHIP", "" + (int)kind);
	}
	
	public static BoatBase.KIND GetEquipShip()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_SHIP", "" + 0);
		
	    // Here an empty stored string maps to 0, the default boat, rather than -1 as for rod,
	    // reel, lure and cloth.
	    if (val == "")  val = "" + 0;
		return (BoatBase.KIND)(int.Parse(val));
	}

	// シップパーツ
	public static void SetEquipShipPiece(BoatBase.KIND number, BoatBase.PIECE piece, int flag)
	{
		// Stores the flag as given; the getter treats 1 or more as collected.
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_SHIP_PIECE_"	+ (int)number + "_" + (int)piece ,"" + flag);
	}
	
	public static bool GetEquipShipPiece(BoatBase.KIND number, BoatBase.PIECE piece)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_SHIP_PIECE_"	+ (int)number + "_" + (int)piece
			,"0");
		
		// A missing key reads "0", so an uncollected piece is false. A stored empty string would
		// make int.Parse throw, since it is not remapped here.
		if (int.Parse(val) <= 0)  return false;
		return true;
	}

	// 船の装備状態
	public static void SetEquipShipEnable(BoatBase.KIND number, int flag)
	{
		// Any integer is stored. The getter treats 1 or more as owned and 0 or below as not owned.
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_SHIP_ENABLE_" + (int)number ,"" + flag);
	}
	
	public static bool GetEquipShipEnable(BoatBase.KIND number)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_SHIP_ENABLE_"	+ (int)number);
		
		if (val == "")  val = "0";
		if (int.Parse(val) <= 0)  return false;
		return true;
	}
	
	///////
	// 服
	public static void SetEquipCloth(Player.KIND kind)
	{
		// Outfit kinds outside 0 to 7 are replaced with DEFAULT.
		if((int)kind <= -1 || (int)kind >= 8)
			kind = Player.KIND.DEFAULT;	//服がなければ初期値をデフォルトに
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_CLOTH", "" + (int)kind);
	}
	
	public static Player.KIND GetEquipCloth()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_CLOTH", "" + 0);
		
	    // A stored empty string reads as outfit -1, while a missing key reads as 0.
	    if (val == "")  val = "-1";
		return (Player.KIND)(int.Parse(val));
	}

	// 服の装備状態
	public static void SetEquipClothEnable(Player.KIND number, int flag)
	{
		// Flag for one outfit kind; 1 or more means owned.
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_CLOTH_ENABLE_" + (int)number ,"" + flag);
	}

	public static bool GetEquipClothEnable(Player.KIND number)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_CLOTH_ENABLE_"	+ (int)number);
		
		if (val == "")  val = "0";
		// A missing or empty value is treated as 0, which reads as not owned.
		if (int.Parse(val) <= 0)  return false;
		return true;
	}

	// 服の新規フラグ
	public static void SetEquipClothNew(Player.KIND number, int flag)
	{
		// Stored as given. Initialize writes 1 for the default outfit, and the getter reads 1 or
		// more as true.
		PlayerPrefs.SetString(Property.SaveVersion() + "EQUIP_CLOTH_NEW_" + (int)number ,"" + flag);
	}

	public static bool GetEquipClothNew(Player.KIND number)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "EQUIP_CLOTH_NEW_"	+ (int)number);
		
		if (val == "")  val = "0";
		if (int.Parse(val) <= 0)  return false;
		return true;
	}

	//////////
	// ユーザー名
	public static void SetNameFlag(bool flag)
	{
		// Stored as 1 or -1 rather than 1 or 0. The getter's missing-key default of -1 reads
		// false.
		PlayerPrefs.SetInt(Property.SaveVersion() + "SET_NAME_FLAG", flag == true ? 1 : -1);
	}
	
	public static bool GetNameFlag()
	{
		int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SET_NAME_FLAG", -1);
		return val > 0;
	}
	
	public static void SetUserName(string userName)
	{
		// Null and empty both store an empty string, so GetUserName never returns null for this
		// key.
		PlayerPrefs.SetString(Property.SaveVersion() + "USER_NAME_2", (userName == string.Empty || userName == null) ? string.Empty: userName);
	}

	public static string GetUserName()
	{
		return PlayerPrefs.GetString(Property.SaveVersion() + "USER_NAME_2", string.Empty);
	}

	//ランキング
	public static void SetFishRanking(int index, int rank ,float size)
	{
		// Key joins the index and rank with an underscore, e.g. FISH_RANK_3_0, and the float is
		// stored as culture-formatted text.
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_RANK_" + index + "_" + rank, "" + size);
	}
	
	public static float GetFishRanking(int index, int rank)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_RANK_" + index + "_" + rank);
		
		if (val == "")  val = "0";
		// float.Parse uses the current culture, matching how the value was written by string
		// concatenation.
		return float.Parse(val);
	}
	
	// ステージ総数
	public static int GetStageNumber()
	{
		 return PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_NUMBER", 0);
	}
		
	public static void SetStageNumber(int number)
	{
		// Negative values are stored as 0; there is no upper clamp.
		if (number < 0) {
			number = 0;
		}
		PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", number);
	}

	public static void AddStageNumber(int number)
	{
		int				temp = 0;

		// Stored 2 plus -5 gives -3, which is saved as 0.
		temp = GetStageNumber() + number;
		if(temp < 0) 	temp = 0;

		PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", temp);
	}
	
	//釣った魚総数
	public static void AddTotalFishCount(int count)
	{
		// Summed as long, so the sum itself cannot overflow before the clamp to 0 to
		// TotalMaxFishCount.
		long num = GetTotalFishCount() + count;
		if (num < 0) {
			num = 0;
		}
		if (num > TotalMaxFishCount) {
			num = TotalMaxFishCount;
		}

		PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_FISH_COUNT", "" + num);
	}

	public static long GetTotalFishCount()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_FISH_COUNT");
		
		if (val == "")  val = "0";
		// Parsed as long to match the long arithmetic in AddTotalFishCount.
		return long.Parse(val);
	}
	
	//総経験値
	private static void AddTotalExp ( int count )
	{
		long temp = GetTotalExp() + count;
		
		if (temp < 0) {
			temp = 0;
		}
		if (temp > TotalMaxExp) {
			temp = TotalMaxExp;
		}

		PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_EXP", "" + temp);
	}

	public static long GetTotalExp()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_EXP");
		
		if (val == "")  val = "0";
		return long.Parse(val);
	}

	//総ポイント
	private static void AddTotalPoint(int count)
	{
		long temp = GetTotalPoint() + count;
			
		if (temp < 0) {
			temp = 0;
		}
		if (temp > TotalMaxPoint) {
			temp = TotalMaxPoint;
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_POINT", "" + temp);
	}
	
	public static long GetTotalPoint()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_POINT");
		if (val == "")  val = "0";
		return long.Parse(val);
	}
	
	
	public static void AddFishCount(FISH_INDEX index, int count)
	{
		long temp = GetFishCount(index) + count;
		
		if (temp < 0) {
			temp = 0;
		}
		if (temp > TotalMaxFishCount) {
			temp = TotalMaxFishCount;
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_COUNT_" + (int)index, "" + temp);
	}
	
	/// <summary>
	/// Returns int even though the sum is computed as long; the clamp keeps stored values within
	/// int range.
	/// </summary>
	public static int GetFishCount(FISH_INDEX index)
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_COUNT_" + (int)index);

		if (val == "")  val = "0";
		return int.Parse(val);
	}
	
	public static void SetFishSize(FISH_INDEX index, int rank ,float size)
	{
		if (Property.debugLog) {
			Debug.Log("index " + index + " rank" + rank + "size" + size);
		}

		// Key is FISH_SIZE_species_rank; the float is stored as culture text.
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_SIZE_" + (int)index + "_" + rank, "" + size);
	}
	
	/// <summary>
	/// Stores the size in every rank slot that holds a smaller value and returns true if any slot
	/// changed. With one rank, a stored 28.0 and a new 30.5 gives 30.5 and true; a new 25.0 returns
	/// false.
	/// </summary>
	public static bool AddFishSize(FISH_INDEX index, float size)
	{
		float temp = 0;
		bool flag = false;
		
		for (int i = 0; i < FISH_RANK_LENGTH; i++) {
			temp = GetFishSize(index, i);
			if (temp < size) {
				SetFishSize(index, i, size);
				flag = true;
			}
		}
		return flag;
	}
	
	public static float GetFishSize(FISH_INDEX index, int rank)
	{
		string val;
		
		// A missing record reads "0.0", so any positive size beats it.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_SIZE_" + (int)index + "_" + rank, "0.0");
		return float.Parse(val);
	}

	//船更新
	public static void SetShipNew(BoatBase.KIND index ,int flag=1)
	{
		// flag defaults to 1. Initialize writes 1 for the default boat so it is not reported as
		// new.
		PlayerPrefs.SetString(Property.SaveVersion() + "SHIP_NEW_" + (int)index,"" + flag);
	}
	
	public static bool GetShipNew(BoatBase.KIND index)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "SHIP_NEW_" + (int)index, "0");
		if (long.Parse(val) == 0) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns true as soon as one of the four boat kinds is owned but still has SHIP_NEW at 0. The
	/// default boat is excluded after first launch because Initialize sets its flag to 1.
	/// </summary>
	public static bool CheckShipNew()
	{
		// 新しい船があるか調べる。True ならあり
		bool flag = false;
		
		for (int i = 0; i < 4; i++) {
			if (!GetShipNew((BoatBase.KIND)i)) {
				// Owning the boat is tested second, so a kind with SHIP_NEW set to 1 skips the
				// ownership read.
				if (GetEquipShipEnable((BoatBase.KIND)i)) {
					flag = true;
					break;
				}
			}
		}
		return flag;
	}
	
	//魚更新
	public static void SetFishNew(FISH_INDEX index ,int flag=1)
	{
		// Stores the flag for one species; the default of 1 marks it as seen.
		PlayerPrefs.SetString(Property.SaveVersion() + "FISH_NEW_" + (int)index,"" + flag);
	}
	
	public static bool GetFishNew(FISH_INDEX index)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FISH_NEW_" + (int)index, "0");
		if (long.Parse(val) == 0)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Scans fish indices 0 to 164 for one of the given kind that has been caught at least once but
	/// still has FISH_NEW at 0. Returns false when the parameter manager is missing.
	/// </summary>
	public static bool CheckFishNew(FISH_KIND kind = FISH_KIND.FISH)
	{
		//リストに入ってる対象の釣れた魚に新しいやつがあるか
		sParamManager		pm					= null;
		FishParam			param				= null;
		bool				flag				= false;
		
		pm = Main.GetParamManager();
		if (null == pm)  return false;
		
		for (int i = 0; i < 165; i++) {
			param = pm.GetFishParam((FISH_INDEX)i);
			
			// Indices with no parameter record are skipped, so gaps in the index range are
			// allowed.
			if (null == param) { continue; }
			if (param.Kind != kind) {continue;}
			
			// Both conditions are needed: a species never caught is not new, and one with FISH_NEW
			// set to 1 has already been seen.
			if (    !(GetFishNew((FISH_INDEX)i))
				 && (0 < GetFishCount((FISH_INDEX)i))
				) {
				flag = true;
				break;
			}
		}
        return flag;
	}
	
	// マップのチェック
	public static bool CheckFishNew(MAP_KIND kind)
	{
		//リストに入ってる対象の釣れた魚に新しいやつがあるか
		sParamManager		pm					= null;
		FishParam			param				= null;
		bool				flag				= false;
		
		pm = Main.GetParamManager();
		if (null == pm) { return false; }
		
		for (int i = 0; i < 165; i++) {
			param = pm.GetFishParam((FISH_INDEX)i);
			
			if (null == param) { continue; }
			if ((int)param.Kind != 0) {	continue; }
			
			// The map kind indexes MapSelect directly, so it must be a valid index into that
			// array.
			if (    (param.MapSelect[(int)kind].Point1)
				 || (param.MapSelect[(int)kind].Point2)
				 || (param.MapSelect[(int)kind].Point3)
				) {
				if (    !(GetFishNew((FISH_INDEX)i))
					 && (0 < GetFishCount((FISH_INDEX)i))
					) {
					flag = true;
					break;
				}
			}
		}
		return flag;
	}
	
	//////
	// チュートリアル
	public static void SetTutorialFlag(int index, int flag)
	{
	    // Any integer is stored; GetTutorialFlag treats nonzero as done.
	    PlayerPrefs.SetString(Property.SaveVersion() + "TUTORIAL_FLAG_" + index, "" + flag);
	}
	
	public static bool GetTutorialFlag(int index)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "TUTORIAL_FLAG_" + index, "0");
		if (long.Parse(val) == 0) {
			return false;
		}
		return true;
	}

	public static void SetTutorialNoFlag(int index, int flag)
	{
		// Separate key family, TUTORIAL_NO_, indexed by TUTORIAL_NO values. calcTutorialProgress
		// reads from it.
		PlayerPrefs.SetString(Property.SaveVersion() + "TUTORIAL_NO_" + index, "" + flag);
	}
	
	public static bool GetTutorialNoFlag(int index)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "TUTORIAL_NO_" + index, "0");
		if (long.Parse(val) == 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the furthest milestone reached, checked from latest to earliest. If both EQUIP_START
	/// and REEL are set, the first test returns 4; with only QUEST_START set, it returns 2; with
	/// none set, it returns 0.
	/// </summary>
	public static int calcTutorialProgress()
	{
		if (GetTutorialNoFlag((int)Data.TUTORIAL_NO.EQUIP_START))	 return 4;
		if (GetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST))			 return 3;
		if (GetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST_START))	 return 2;
		if (GetTutorialNoFlag((int)Data.TUTORIAL_NO.REEL))			 return 1;
		
		return 0;
	}

	//////

	// 使用回数
	public static void AddDrinkCount(int count)
	{
		// Summed as long and clamped to 0 to MaxDrinkCount (99). Stored 97 plus 5 is saved as 99.
		long num = GetDrinkCount() + count;
		if (num < 0) {
			num = 0;
		}
		if (num > MaxDrinkCount) {
			num = MaxDrinkCount;
		}

		PlayerPrefs.SetString(Property.SaveVersion() + "DRINK_COUNT","" + num);
	}

	public static int GetDrinkCount()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "DRINK_COUNT", "0");
		
		return int.Parse(val);
	}
	
	//////////
	public static void SetForceFishFlag()
	{
		// One-way flag: nothing here writes it back to 0.
		PlayerPrefs.SetString(Property.SaveVersion() + "FORCE_FISH_FLAG", "1");	// OK!
	}
	
	public static bool GetForceFishFlag()
	{
		string val;
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FORCE_FISH_FLAG","0");	// 未確認
		if (int.Parse(val) == 0) {
			return false;
		}
		return true;
	}

	//////
	// レビューの行った回数?
	public static void AddGoReviewCount(int count)
	{
		// Clamped to 0 to 3, the same range as the fish streak counters. Stored 2 plus 4 gives 3.
		long num = GetGoReviewCount() + count;
		if (num < 0) {
			num = 0;
		}
		if (num > 3) {
			num = 3;
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "GO_REVIEW_COUNT","" + num);
	}

	public static int GetGoReviewCount()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "GO_REVIEW_COUNT","0");
		
		return int.Parse(val);
	}

	// レビューの行った記録
	public static void SetGoReviewFlag()
	{
		// One-way flag like SetForceFishFlag; the getter reads nonzero as true.
		PlayerPrefs.SetString(Property.SaveVersion() + "GO_REVIEW_FLAG", "1");	// OK!
	}
	
	public static bool GetGoReviewFlag()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "GO_REVIEW_FLAG", "0");	// 未確認
		if (int.Parse(val) == 0) {
			return false;
		}
		return true;
	}

	//////
	// クエスト
	
	// クエスト総数
	public static void AddQuestCastCount(int count)
	{
		// Floored at 0 with no upper clamp. SetQuestCastCount, below, writes the value as given
		// without a floor.
		int temp = GetQuestCastCount() + count;
		if (temp < 0) {
			temp = 0;
		}
			
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_CAST_COUNT", "" + temp);
	}
		
	public static int GetQuestCastCount()
	{
		string val;
			
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_CAST_COUNT", "0");
			
		return int.Parse(val);
	}
		
	public static void SetQuestCastCount(int count)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_CAST_COUNT", "" + count);
	}

	// クエスト成功数
	public static void AddQuestClearCount(QUEST_KIND kind, int count)
	{
		// Per-quest-kind clear count, floored at 0 and stored under QUEST_COUNT_kind.
		int temp = GetQuestClearCount(kind) + count;
		if (temp < 0) {
			temp = 0;
		}
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_COUNT_" + (int)kind, "" + temp);
	}

	public static int GetQuestClearCount(QUEST_KIND kind)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_COUNT_" + (int)kind, "0");
		
		return int.Parse(val);
	}
	
	// クエストの新規フラグ
	public static void SetQuestNewFlag(QUEST_KIND kind, int flag)
	{
		// Any integer is stored; GetQuestNewFlag reads nonzero as true.
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_NEW_FLAG_" + (int)kind, "" + flag);
	}
	
	public static bool GetQuestNewFlag(QUEST_KIND kind)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_NEW_FLAG_" + (int)kind, "0");
		if (long.Parse(val) == 0) {
			return false;
		}
		return true;
	}
	
	// 進行中のクエスト
	public static void SetQuestPlaying(QUEST_KIND kind)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_PLAYING", "" + (int)kind);
	}
	
	public static QUEST_KIND GetQuestPlaying()
	{
		string val;
		
		// -1 means no quest is in progress. The cast gives a QUEST_KIND of -1 that callers must
		// handle.
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_PLAYING", "" + -1);
		
		return (QUEST_KIND)int.Parse(val);
	}
	
	// クエストで釣った数
	public static void SetQuestFishCount(int count)
	{
		// Negative counts are stored as 0; there is no upper clamp.
		if (count < 0) {
			count = 0;
		}
		
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_FISH_COUNT", "" + count);
	}

	
	public static void AddQuestFishCount(int count)
	{
		int temp = GetQuestFishCount() + count;
		SetQuestFishCount(temp);
	}
	
	public static int GetQuestFishCount()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_FISH_COUNT", "0");
		
		return int.Parse(val);
	}
	
	// クエストの残り時間
	public static void SetQuestTime(System.DateTime time)
	{
		// Stored as culture-formatted DateTime text. GetQuestTime parses it back, and returns the
		// current time when the key is missing.
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_TIME", "" + time);
	}
	
	public static System.DateTime GetQuestTime()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_TIME", System.DateTime.Now.ToString());
		
		return System.DateTime.Parse(val);
	}
	
	// 未クリアキラキラのフラグ
	public static void SetQuestNewMarkCheckFlag(int quest_kind,int flag)
	{
		// The key uses the quest kind as a plain integer. Only a stored value of exactly 1 reads
		// true.
		PlayerPrefs.SetString(Property.SaveVersion() + "QUEST_CHECK_FLAG_" + quest_kind.ToString(),flag.ToString());
	}
	
	public static bool GetQuestNewMarkCheckFlag(int quest_kind)
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "QUEST_CHECK_FLAG_" + quest_kind.ToString(),"0");
		
		return (int.Parse(val) == 1) ? true : false;
	}
	
	////////
	// 一回でも装備を変えたか
	public static bool GetEvenOnceChangeEquip()
	{
		int val;
		// Only exactly 1 reads true; the setter writes 1 and nothing here resets it.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "EVEN_ONCE_EQUIP", 0);
		return (val == 1);
	}

	public static void SetEvenOnceChangeEquip()
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "EVEN_ONCE_EQUIP", 1);
	}

	//////
	// 新規クエスト加入時ダイアログフラグ
	public static bool GetNewQuestDialogFlag(QUEST_KIND kind)
	{
		int val;
		// No separator before the kind number, e.g. kind 3 gives NEW_QUEST_DIALOG3.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "NEW_QUEST_DIALOG" + ((int)kind).ToString(), 0);
		return (val == 1);
	}
	
	public static void SetNewQuestDialogFlag(QUEST_KIND kind)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "NEW_QUEST_DIALOG" + ((int)kind).ToString(), 1);
	}
	
	////////
	// OP
	public static bool GetOPWatchedFLag()
	{
		int val;
		
		// The missing-key default is 1, so a save that never wrote the key reads as watched.
		// Initialize stores 0 on a new save.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "OP_FLAG",1);
		
		return (val == 1);
	}
	
	public static void SetOPWatchedFLag(bool flag)
	{
		int val = 0;
		if(flag == true) val = 1;
		
		PlayerPrefs.SetInt(Property.SaveVersion() + "OP_FLAG", val);
	}

	//////////  魚図鑑
	public enum FISH_BOOK_COMPLETE
	{
		FIVE = 0,
		FIFTEEN,
		ALL,
		NUM
	}

	// フラグ
	public static bool GetFishbookComplete(MAP_KIND kind , FISH_BOOK_COMPLETE type)
	{
		int val;
		
		// The map and tier numbers are appended with no separator, e.g. map 1 tier ALL (2) gives
		// FISH_BOOK_COMPLETE12.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "FISH_BOOK_COMPLETE" + ((int)kind).ToString() + ((int)type).ToString(),0);
		
		return (val == 1);
	}
	
	public static void SetFishbookComplete(MAP_KIND kind , FISH_BOOK_COMPLETE type)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "FISH_BOOK_COMPLETE" + ((int)kind).ToString() + ((int)type).ToString(), 1);
	}
	
	////////
	// スペシャルを遊ぶ場合、モードの説明or演出を行う。
	public static bool GetOnceEnterSpecialStageFLag()
	{
		int val;
		
		// Like the OP flag, a missing key reads true, and Initialize stores 0 on a new save.
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "SP_STAGE_FLAG",1);
		
		return (val == 1);
	}
	
	public static void SetOnceEnterSpecialStageFLag(bool flag)
	{
		int val = 0;
		if(flag == true) val = 1;
		
		PlayerPrefs.SetInt(Property.SaveVersion() + "SP_STAGE_FLAG", val);
	}

	public static void SetDebugFishIndex(FISH_INDEX index)
	{
		// Indices of 165 or more, past the 0 to 164 range that CheckFishNew scans, are replaced
		// with SHADOW_LARGE before storing.
		if ((int)index >= 165) {
			index = FISH_INDEX.SHADOW_LARGE;
		}
		PlayerPrefs.SetString(Property.SaveVersion() + "DBGFIDEX", "" + (int)index);
	}
	
	public static FISH_INDEX GetDebugFishIndex()
	{
		return(FISH_INDEX.NONE);
	}
	
	//満腹度MAX取得
	public static int GetHungryMax(int lv)
	{
		LevelParam l = null;
		sParamManager pm = null;
		//レベルパラメーターを取得する
		pm = Main.GetParamManager();
		if(pm == null)return 20;
		l = pm.GetLevelParam(lv);
		if(l == null)return 20;
		return l.HitPoint;
	}
	
	//満腹度をMAXにする
	public static void SetHungryMax()
	{
		LevelParam l = null;
		sParamManager pm = null;
		//レベルパラメーターを取得する
		pm = Main.GetParamManager();
		if(pm == null)return;
		l = pm.GetLevelParam(GetLevel());
		if(l == null)return;
		AddHungry(100,l.HitPoint);
	}
	
	////////////
	//スペシャルを遊ぶ場合、モードの説明or演出を行う。
	public static void SetFirstSpecialStqge(int flag=1)
	{
		// flag defaults to 1. Once any nonzero value is stored, GetFirstSpecialStqge turns false
		// and the gauge cap rises.
		PlayerPrefs.SetString(Property.SaveVersion() + "FIRST_SPECIAL_STAGE", (string.Empty + flag));
	}
	
	public static bool GetFirstSpecialStqge()
	{
		string val;
		
		// True while nothing nonzero has been stored; a missing key reads "0".
		val = PlayerPrefs.GetString(Property.SaveVersion() + "FIRST_SPECIAL_STAGE", "0");
		if(long.Parse(val) == 0)
		{
			return true;
		}
		
		return false;
	}
	
	//スペシャルをMAXで貯められる量。初回は貯められる量減らす。
	public static int GetSpecialGaugeMax()
	{
		if(Data.GetFirstSpecialStqge() == true)
			return Data.MaxSpecialGauge - 80;
		else
			return Data.MaxSpecialGauge - 70;
	}
	
	//ランキング用ポイント
	public static void AddRankingPoint(int point)
	{
		// The sum is passed to SetRankingPoint, which applies only the upper clamp to
		// RankingMaxPoint; negative results are stored as they are.
		int temp = GetRankingPoint() + point;
		
		SetRankingPoint(temp);
	}
	
	public static void SetRankingPoint(int point)
	{
		// Values above 99,999 are stored as 99,999.
		if(point > RankingMaxPoint)point = RankingMaxPoint;
		PlayerPrefs.SetInt(Property.SaveVersion() + "RANKING_POINT", point);
	}
	
	public static int GetRankingPoint()
	{
		int val;
		
		val = PlayerPrefs.GetInt(Property.SaveVersion() + "RANKING_POINT",0);
		
		return val;
	}

	public static void SetRankingPointDateTime(string time)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "RANKING_POINT_DATE_TIME", time);
	}
	
	public static string GetRankingPointDateTime()
	{
		string val;
		
		val = PlayerPrefs.GetString(Property.SaveVersion() + "RANKING_POINT_DATE_TIME", string.Empty);
		
		return val;
	}

	/// <summary>
	/// Clears the ranking score when the native boot time falls on a later date than the stored
	/// one, and records the first boot time if none is stored. Nothing happens while the native
	/// time is DateTime.MinValue.
	/// </summary>
	public static void resetRankingPoint()
	{
		System.DateTime	bootTime = Native.GetApplicationBootTime();
		string			val = GetRankingPointDateTime();

		if (bootTime == System.DateTime.MinValue) {
			if (!Native.IsNativeTimeReceived()) {
			}
		}
		else {
			if (val.Equals(string.Empty)) {
				// The first valid boot records its time without resetting the score.
				SetRankingPointDateTime(bootTime.ToString());
			}
			else {	//	前回の開いた時間
				System.DateTime prevBootTime = System.DateTime.Parse(val);
				//	日付が異なっていればランキングポイントはリセットされる
				if (bootTime.Day > prevBootTime.Day || bootTime.Month > prevBootTime.Month || bootTime.Year > prevBootTime.Year) {
					SetRankingPointDateTime(bootTime.ToString());
					// The new date is stored before the score is zeroed, so a second call on the
					// same date finds equal dates and leaves the score alone.
					SetRankingPoint(0);
				}
			}
		}
	}

	// チュートリアルの番号
	public enum TUTORIAL_NO
	{
		REEL = 0,
		QUEST,
		SHIP,
		QUEST_START,
		FISHING_POINT,
		QUEST_OPEN,
		EQUIP_START,
		EQUIP_REEL_DIALOG,
		EQUIP_LUAR_DIALOG,
		EQUIP_ROD_DIALOG,
		EQUIP_TUTORIAL,
		EQUIP_COSTUME,
		CAST_RED_POINT,
		CAST_BUTTON,
		HOOK,
		ISLAND_MOVE,
		NUM
	}

	// 名前
	private static string[] StrMapUnLock = new string [5];
	/// <summary>
	/// Keys for 5 maps times 3 fishing points, filled by Initialize and indexed as map*3+point.
	/// </summary>
	private static string[] StrFishUnLock = new string[15];
}
