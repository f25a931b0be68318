/*
 * Runs the fishing sequence frame by frame, from waiting for a hook through the fight, pick-up and
 * catch presentation, plus the callbacks that choose a server result dialog. Most Exec methods
 * handle one frame of their state and advance with ReqState, ending at FISH_END_CHECK or in a
 * failure reported through HookFailed or ReqFishFailed. Shared Main fields such as m_HitFish,
 * m_FishLotteryIndex, the distance bounds set on hook and the timers m_FishPickUpTime,
 * m_FishRiseTime and m_FishGetTime carry data between states. A landed fish updates saved counters
 * in Data once, before the presentation states run.
 */
using UnityEngine;

public partial class Main : MonoBehaviour
{
	// フッキング失敗
	private void HookFailed(FishingFailureDialog.KIND kind)
	{
		// Hides and empties the fish meter and drops the hit fish handle before rewind is
		// re-enabled and the failure kind is reported; these are the same meter fields ExecHook01
		// fills in.
		GUIMain.uIFaceState = GUIMain.UIFaceState.HIDE;
		GUIFace.fishResistanceMeter_ = 0f;
		GUIMain.fishResistanceMeterLocation = 0f;
		GUIMain.fishResistanceMeterMax = 1f;
		GUIFace.fishMaterMode = false;
		GUIFace.fishHookTime.SetActive(false);
		m_HitFish = null;
		m_hFish = 0;
		m_FishHitTime = 0f;
		SetGameRewindActive(true);
		GUIManager.SetGamePauseActive(false);
		GUIManager.SetHookActive(false);
		GUIClear();
		ReqFishFailed(true, kind);
	}

	// フッキング待ち
	private void ExecHook00()
	{
		m_ReqCheckFishBookComplete = true;
		bool tutorialFinished = false;
		// Tutorial 14 runs once: the first frame opens the hook dialog and returns, later frames
		// return until it finishes, and the finishing frame counts as hook input through
		// tutorialFinished, so no tap or shake is needed.
		if (!Data.GetTutorialNoFlag(14)) {
			if (m_TutorialDialog == null) {
				m_ReqTutorialFlag[14] = true;
				string dialogName = "TU046_HOOK";
				m_TutorialDialog = GUIForeman.GetDialog(dialogName);
				GUIMain.ShowCommonDialog(null, dialogName);
				return;
			}
			if (GUIMain.finishDialog) {
				m_ReqTutorialFlag[14] = false;
				Data.SetTutorialNoFlag(14, 1);
				tutorialFinished = true;
				m_TutorialDialog = null;
			} else {
				return;
			}
		}
		float shake = 0f;
		if (PauseFishing()) {
			return;
		}
		// Acceleration magnitude acts as a shake input; reaching the cast shake threshold hooks
		// just like a released tap.
		shake = Input.acceleration.magnitude;
		m_Rod.SetRodYAngle(-m_SwipeAngle * sParamManager.GetRodYAngleMax());
		m_Rod.SetRodZAngle(m_RodZAngle);
		m_Rod.SetCarryPower(Random.Range(0f, 0.02f));
		// A press is latched in m_HookPressFlag so the button-up check below only counts when a
		// press was seen earlier.
		if (Common.IsButtonPress()) {
			m_HookPressFlag = true;
		}
		// If the fish is gone or has stopped biting before valid input arrives, the player was too
		// slow.
		if (m_HitFish == null || !m_HitFish.IsBite()) {
			HookFailed(FishingFailureDialog.KIND.HOOK_SLOW);
			return;
		}
		// && binds tighter than ||, so this reads as (release after a latched press) or shake or
		// tutorial finish.
		if (Common.IsButtonUp() && m_HookPressFlag || (shake >= sParamManager.GetCastShakePower() || tutorialFinished)) {
			// ReqHook returning false means the input came too early, reported as HOOK_QUICK.
			if (m_HitFish.ReqHook()) {
				GUIManager.SetHookActive(false);
				CancelButtonClear();
				SoundManager.PlaySE("SE_006", -1f, 0f, false);
				m_Rod.ReqFishingNow();
				ReqState(Main.STATE.HOOK_01);
				return;
			}
			HookFailed(FishingFailureDialog.KIND.HOOK_QUICK);
		}
	}

	// フッキング成功
	private void ExecHook01()
	{
		float maxDistance = 0f;
		float centerDistance = 0f;
		if (PauseFishing()) {
			return;
		}
		// Adds a random 160 to 320 to the rod Z angle each frame; the fight is only set up once it
		// reaches 50.
		m_Rod.AddRodZAngle(Random.Range(160f, 320f));
		m_Rod.SetCarryPower(1f);
		if (m_Rod.GetRodZAngle() >= 50f) {
			// Example: center 30 with escape distance 40 gives max 50 capped to 40; center 45
			// gives max 40 and center moved to 35, so center never exceeds max.
			centerDistance = GetFishDistance(true);
			maxDistance = centerDistance + 20f;
			if (maxDistance > sParamManager.GetFishEscapeDistance()) {
				maxDistance = sParamManager.GetFishEscapeDistance();
			}
			if (centerDistance > maxDistance) {
				centerDistance = maxDistance - 5f;
			}
			m_FishInputBlankTime = 0f;
			// m_CastPointDistance becomes the escape limit tested each fight frame, and the min,
			// center and max values drive the meter mapping in ExecHit00.
			m_CastPointDistance = maxDistance;
			m_FishMinDistance = 0f;
			m_FishCenterDistance = centerDistance;
			m_FishMaxDistance = maxDistance;
			GUIManager.SetFishOnActive(true);
			GUIMain.uIFaceState = GUIMain.UIFaceState.FISHMETER;
			GUIFace.fishResistanceMeter_ = centerDistance;
			GUIMain.fishResistanceMeterLocation = 0.5f;
			GUIMain.fishResistanceMeterMax = 1f;
			GUIFace.fishMaterMode = true;
			GUIFace.fishHookTime.SetActive(false);
			SoundManager.FadeBGM("BGM_007", 0.3f);
			// Equipment wear is applied once per hooked fish, here.
			ApplyEquip(m_FishLotteryIndex);
			ReqState(Main.STATE.HIT_00);
		}
	}

	// ファイト中
	private void ExecHit00()
	{
		float pullRate = 0f;
		float pressure = 1f;
		float fishDistance = 0f;
		float rodDistance = 0f;
		float escapeAngle = 0f;
		float escapePower = 0f;
		float pullPerSec = 0f;
		float rodPower = 0f;
		int side = 0;
		float rodAngle = 0f;
		bool inputFlag = false;
		sFishBase.ACTION action = sFishBase.ACTION.READY;
		if (PauseFishing()) {
			return;
		}
		// The escape action picks the prompt; the arrow shown is on the side opposite the escape.
		action = m_HitFish.GetEscapeIndex();
		escapePower = m_HitFish.GetEscapePower();
		escapeAngle = m_HitFish.GetEscapeAngle(sParamManager.GetRodYAngleMax());
		pullPerSec = m_HitFish.GetPullPersec();
		rodPower = m_Rod.GetRodYAnglePower();
		rodAngle = TransFormToAngle(m_HitFish.transform, m_Rod.transform, ref side);
		if (action == sFishBase.ACTION.ESC_CENTER) {
			GUIManager.SetArrowLeftActive(false);
			GUIManager.SetArrowRightActive(false);
			GUIManager.SetTapChanceActive(true);
		}
		if (action == sFishBase.ACTION.ESC_LEFT) {
			GUIManager.SetArrowLeftActive(false);
			GUIManager.SetArrowRightActive(true);
			GUIManager.SetTapChanceActive(false);
			GUIManager.SetTapHitActive(false);
		}
		if (action == sFishBase.ACTION.ESC_RIGHT) {
			GUIManager.SetArrowLeftActive(true);
			GUIManager.SetArrowRightActive(false);
			GUIManager.SetTapChanceActive(false);
			GUIManager.SetTapHitActive(false);
		}
		// RodControll reports whether the player gave input this frame; the result feeds the
		// no-input timer below.
		if (RodControll(ref rodPower, true, pullPerSec, action)) {
			inputFlag = true;
		}
		// For a left escape only negative escapePower counts and only positive rodPower pulls;
		// e.g. rodPower 0.6 and escapePower -0.4 give 0.6 - 0.4 + 1 = 1.2. The right branch
		// mirrors the signs.
		if (action == sFishBase.ACTION.ESC_LEFT) {
			if (escapePower > 0f) {
				escapePower = 0f;
			}
			if (rodPower > 0f) {
				pullRate = System.Math.Abs(rodPower) - System.Math.Abs(escapePower) + 1f;
			} else {
				pullRate = 0f;
			}
		}
		if (action == sFishBase.ACTION.ESC_RIGHT) {
			if (escapePower < 0f) {
				escapePower = 0f;
			}
			if (rodPower < 0f) {
				pullRate = System.Math.Abs(rodPower) - System.Math.Abs(escapePower) + 1f;
			} else {
				pullRate = 0f;
			}
		}
		if (m_Player != null) {
			if (action == sFishBase.ACTION.ESC_CENTER) {
				m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "good");
			}
			if (action == sFishBase.ACTION.ESC_LEFT) {
				m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "right");
			}
			if (action == sFishBase.ACTION.ESC_RIGHT) {
				m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "left");
			}
		}
		// When the escape action changes, the tap gauge restarts at zero and its cap is recomputed
		// from the fish.
		if (m_FishPrevAction != action) {
			m_FishPrevAction = action;
			m_ContinuousHitsMax = m_HitFish.GetContinuousHitsMax() * m_HitFish.GetRodDisPer(true);
			m_ContinuousHitsCount = 0f;
		}
		// During a center escape the gauge drains by its cap per second and each release adds 60 *
		// deltaTime, so pullRate is the fill fraction; a frame with no release clears inputFlag
		// even if RodControll saw input.
		if (action == sFishBase.ACTION.ESC_CENTER) {
			bool tapped = false;
			m_ContinuousHitsCount -= Time.deltaTime * m_ContinuousHitsMax;
			m_FishEffectTime += Time.deltaTime;
			m_FishVibTime += Time.deltaTime;
			// The timers reset at 1000 to stay bounded; tap sound plays at most every 0.4 s and
			// vibration every 2 s.
			if (m_FishEffectTime >= 1000f) {
				m_FishEffectTime = 0f;
			}
			if (m_FishVibTime >= 1000f) {
				m_FishVibTime = 0f;
			}
			if (Common.IsButtonUp()) {
				tapped = true;
				m_ContinuousHitsCount += 60f * Time.deltaTime;
				GUIManager.SetTapHitPosition();
			} else {
				inputFlag = false;
			}
			if (m_ContinuousHitsCount < 0f) {
				m_ContinuousHitsCount = 0f;
			}
			if (m_ContinuousHitsCount > m_ContinuousHitsMax) {
				m_ContinuousHitsCount = m_ContinuousHitsMax;
			}
			// Testing the count instead of the cap avoids a division when the cap is zero, since
			// the count was clamped into 0..cap.
			if (m_ContinuousHitsCount != 0f) {
				pullRate = m_ContinuousHitsCount / m_ContinuousHitsMax;
			} else {
				pullRate = 0f;
			}
			if (tapped) {
				if (m_FishEffectTime >= 0.4f) {
					SoundManager.PlaySE("SE_029", Random.Range(0.8f, 1f), 0f, false);
					m_FishEffectTime = 0f;
				}
				if (m_FishVibTime >= 2f) {
					Common.Vibrate();
					m_FishVibTime = 0f;
				}
				tapped = false;
			}
			GUIManager.SetTapChanceScale(pullRate * 0.3f);
		}
		// Seconds without input accumulate up to m_FishInputBlankTimeMax and reset on any input;
		// GetNonInputPenalty turns them into extra pull.
		if (!inputFlag) {
			m_FishInputBlankTime += Time.deltaTime;
			if (m_FishInputBlankTimeMax < m_FishInputBlankTime) {
				m_FishInputBlankTime = m_FishInputBlankTimeMax;
			}
		} else {
			m_FishInputBlankTime = 0f;
		}
		if (m_HitFish != null) {
			if (pullRate < 0f) {
				pullRate = 0f;
			}
			// Pressure is (0.2 + 0.8 * rod Z power) * pullRate; e.g. Z power 0.5 and pullRate 1.2
			// give 0.6 * 1.2 = 0.72.
			pressure *= 0.2f + m_Rod.GetRodZAnglePower() * 0.8f;
			pressure *= pullRate;
			m_HitFish.SetPressureCount(pressure, m_Rod.GetAttackPoint());
			m_HitFish.SetPenalty(GetNonInputPenalty(m_FishInputBlankTime, 30f));
			fishDistance = m_HitFish.GetDistance();
		}
		m_Reel.SetAnimHandle(fishDistance * 0.4f);
		m_Rod.AddRodYAngle(-m_SwipeAngleAdd * sParamManager.GetRodYAngleMax(), false);
		CheckRodDir(side, m_Rod, m_HitFish, rodAngle * m_FishRodYEscapePullPower, m_FishInputBlankTime);
		// The rod Z angle rises by 400 * pullRate and falls by 180 to 200 per frame, so a pullRate
		// near 0.5 roughly holds it steady.
		m_Rod.AddRodZAngle(400f * pullRate - Random.Range(180f, 200f));
		float carryPower = Random.Range(0.8f, 0.85f);
		// Larger fish get a higher carry power range: 0.8 to 0.85 by default, 0.85 to 0.9 from
		// middle size, 0.9 to 1 from big size.
		if (m_HitFish.GetSize() >= sParamManager.GetFishMiddleSize()) {
			carryPower = Random.Range(0.85f, 0.9f);
		}
		if (m_HitFish.GetSize() >= sParamManager.GetFishBigSize()) {
			carryPower = Random.Range(0.9f, 1f);
		}
		m_Rod.SetCarryPower(carryPower);
		GUIManager.SetArrowRotate(escapeAngle);
		rodDistance = GetFishDistance(false);
		if (m_HitFish != null) {
			m_HitFish.SetRodDistance(rodDistance);
			float pitch = GetBattlePitch(rodDistance, m_CastPointDistance);
			SoundManager.SetPitch("BGM_007", pitch);
		}
		// Maps distance piecewise: 0..center to 0..0.5 and center..max to 0.5..1; with center 20
		// and max 40, distance 10 gives 0.25 and 30 gives 0.75.
		float meterDistance = GetFishDistance(false);
		float meterLocation = 0f;
		if (meterDistance <= 0f) {
			meterLocation = 0f;
		} else if (meterDistance <= m_FishCenterDistance) {
			meterLocation = meterDistance / m_FishCenterDistance * 0.5f;
		} else {
			meterLocation = 0.5f + (meterDistance - m_FishCenterDistance) / (m_FishMaxDistance - m_FishCenterDistance) * 0.5f;
		}
		GUIMain.fishResistanceMeterLocation = meterLocation;
		GUIFace.fishResistanceMeter_ = meterDistance;
		// Reaching the rod ends the fight: pick-up time is preset to 3 seconds and the meter is
		// hidden before the pick-up input state.
		if (rodDistance <= 0f) {
			// 引き寄せ完了
			m_FishPickUpTime = 3f;
			m_HitFish.ReqPickUpLock();
			GameCancelClear();
			GUIManager.SetArrowLeftActive(false);
			GUIManager.SetArrowRightActive(false);
			GUIManager.SetTapChanceActive(false);
			GUIManager.SetTapHitActive(false);
			GUIManager.SetFisnishTap(true);
			if (m_CameraManager != null) {
				m_CameraManager.Push(sCameraManager.MODE.FISH_NEAR, true);
			}
			GUIFace.uIFaceState = GUIMain.UIFaceState.HIDE;
			GUIFace.fishResistanceMeterLocation = 0f;
			GUIFace.fishResistanceMeter_ = 0f;
			ReqState(Main.STATE.FISH_PICKUP_01);
			return;
		}
		// Distance at or past the limit set on hook means escape; the failure is only reported
		// when ReqEscape returns true.
		if (m_CastPointDistance <= rodDistance) {
			// 逃げられた
			if (m_HitFish != null && m_HitFish.ReqEscape()) {
				SoundManager.StopBGM(string.Empty, 0.2f);
				FishEscapeApply(true);
				ReqFishFailed(true, FishingFailureDialog.KIND.ESCAPE);
			}
		}
	}

	// 無入力時のペナルティ
	private float GetNonInputPenalty(float time, float per)
	{
		// No penalty for the first 0.4 s, then it grows linearly; e.g. max 2.4, time 1.4, per 30
		// give (1.0 / 2.0) * 30 = 15 per second, times deltaTime.
		float penalty = 0f;
		if (time <= 0.4f) {
			return 0f;
		}
		penalty = (time - 0.4f) / (m_FishInputBlankTimeMax - 0.4f) * Time.deltaTime * per;
		return penalty;
	}

	// 竿の向きを魚の逃げる方向に引っ張る
	private bool CheckRodDir(int side, RodBase rod, sFishBase fish, float angle, float nonInputTime)
	{
		// Pushes the rod Y angle toward the escape side by angle plus the no-input penalty, with
		// side from TransFormToAngle choosing the sign.
		float rodYAngle = 0f;
		rodYAngle = m_Rod.GetRodYAngle();
		if (fish.GetEscapeIndex() == sFishBase.ACTION.ESC_LEFT) {
			angle += GetNonInputPenalty(nonInputTime, 30f);
			if (side > 0) {
				// With side above zero the push is cut to the current angle; e.g. rodYAngle 5 and
				// angle 8 give angle 5, and adding -5 leaves the rod at 0.
				if (rodYAngle - angle <= 0f) {
					angle = rodYAngle;
				}
			} else if (rodYAngle + angle >= 0f) {
				angle = rodYAngle;
			}
			if (side > 0) {
				m_Rod.AddRodYAngle(-angle, false);
			} else {
				m_Rod.AddRodYAngle(angle, false);
			}
		}
		if (fish.GetEscapeIndex() == sFishBase.ACTION.ESC_RIGHT) {
			angle += GetNonInputPenalty(nonInputTime, 30f);
			if (side > 0) {
				if (rodYAngle + -angle >= 0f) {
					angle = rodYAngle;
				}
			} else if (rodYAngle + angle >= 0f) {
				angle = rodYAngle;
			}
			if (side > 0) {
				m_Rod.AddRodYAngle(-angle, false);
			} else {
				m_Rod.AddRodYAngle(angle, false);
			}
		}
		// Center escapes add no penalty and scale angle by 30.
		if (fish.GetEscapeIndex() == sFishBase.ACTION.ESC_CENTER) {
			if (side > 0) {
				m_Rod.AddRodYAngle(-angle * 30f, false);
			} else {
				m_Rod.AddRodYAngle(angle * 30f, false);
			}
		}
		return false;
	}

	// 釣り上げ開始
	private void ExecFishPickUp00()
	{
		FishParam fishParam = null;
		float fishLength = 0f;
		if (m_HitFish != null) {
			// The catch point is the fish position, or the lure's if no fish is held; it anchors
			// the pick-up and the splash effect.
			m_FishGetPoint = m_HitFish.transform.position;
		} else {
			m_FishGetPoint = m_Lure.transform.position;
		}
		FishGetClear(false);
		// A new fish object is built from the lottery index and stored size values; it replaces
		// m_HitFish only when the handle is nonzero.
		m_hFish = m_FishManager.Create(m_FishLotteryIndex, m_FishSize, m_FishSizeScale, m_FishSizeRarity, Vector3.zero);
		if (m_ParamManager != null) {
			fishParam = m_ParamManager.GetFishParam(m_FishLotteryIndex);
			if (fishParam != null) {
				fishLength = fishParam.FullLength;
				// Length is FullLength * (scale magnitude / 2) * size scale; e.g. 1.0, magnitude 2
				// and size scale 1.5 give 1.5.
				fishLength = fishLength * (fishParam.Scale.magnitude / 2f) * m_FishSizeScale;
			}
		}
		if (m_hFish != 0) {
			m_HitFish = m_FishManager.GetObj(m_hFish);
		}
		if (m_HitFish != null) {
			m_HitFish.ReqPickUp(m_FishGetPoint, fishLength);
			m_HitFish.SetPause(true);
		}
		m_CameraManager.Push(sCameraManager.MODE.FISH_PICKUP, true);
		m_CameraManager.ReqApply();
		// 3 seconds is the fallback when no fish object exists; otherwise the fish supplies the
		// limit.
		m_FishPickUpTime = 3f;
		if (m_HitFish != null) {
			m_FishPickUpTime = m_HitFish.GetPickUpLimitTime();
			CameraBase camera = m_CameraManager.m_Stack.Peek();
			CameraFishPickup pickupCamera = camera as CameraFishPickup;
			if (pickupCamera != null) {
				// Big fish move the pick-up camera 4 farther back, mid-size fish 2.
				if (m_HitFish.GetSize() >= sParamManager.GetFishBigSize()) {
					pickupCamera.g_DefCameraDistance += 4f;
				} else if (m_Player != null && m_Player.isMidFish(m_HitFish.GetSize(), m_HitFish.GetHandKind())) {
					pickupCamera.g_DefCameraDistance += 2f;
				}
			}
		}
		GUIManager.SetArrowLeftActive(false);
		GUIManager.SetArrowRightActive(false);
		ReqState(Main.STATE.FISH_RISE_00);
	}

	// 釣り上げ入力待ち
	private void ExecFishPickUp01()
	{
		float shake = 0f;
		shake = Input.acceleration.magnitude;
		// Counts down the pick-up window; at zero the catch fails as PICKUP_SLOW, otherwise a
		// release or shake moves on to FISH_PICKUP_00.
		m_FishPickUpTime -= Time.deltaTime;
		if (m_FishPickUpTime <= 0f) {
			m_FishPickUpTime = 0f;
			FishGetClear(false);
			GUIManager.SetHookActive(false);
			SoundManager.StopBGM(string.Empty, 0.2f);
			ReqFishFailed(true, FishingFailureDialog.KIND.PICKUP_SLOW);
			return;
		}
		if (Common.IsButtonUp() || shake >= sParamManager.GetCastShakePower()) {
			m_FishPickUpTime = 0f;
			Common.Vibrate();
			GUIManager.SetFisnishTap(false);
			ReqState(Main.STATE.FISH_PICKUP_00);
		}
	}

	// 魚ゲット
	private void ExecFishRise00()
	{
		if (m_HitFish != null) {
			m_HitFish.SetPause(false);
		}
		m_Rod.ReqReady();
		SoundManager.PlaySE("SE_011", -1f, 0f, false);
		SoundManager.StopBGM("BGM_007", 0.3f);
		GUIManager.SetArrowLeftActive(false);
		GUIManager.SetArrowRightActive(false);
		GUIManager.SetFishOnActive(false);
		GUIManager.SetHookActive(false);
		Common.ReqParticle(p_PickUpWaterSplash, ref m_PickUpWaterSplash, m_FishGetPoint);
		if (m_Rod != null) {
			m_Rod.ReleaseEffect();
		}
		// Rewards are applied once here: ranking points are reset and then get this fish only when
		// ranking is on, and the special gauge grows only while the special flag is off.
		Data.AddExp(m_HitFish.GetExp());
		Data.AddPoint(m_HitFish.GetPoint());
		Data.resetRankingPoint();
		if (Property.rankingFlag) {
			Data.AddRankingPoint(m_HitFish.GetPoint());
		}
		if (!Data.GetSpecialFlag()) {
			Data.AddSpecialGauge(1);
		}
		Data.AddTotalFishCount(1);
		Data.AddFishCount(m_FishLotteryIndex, 1);
		FishSameApply(m_FishLotteryIndex);
		// A landed fish clears the consecutive escape count.
		FishEscapeApply(false);
		QuestUtil.FishApply(m_FishLotteryIndex, m_HitFish.GetSize(), m_HitFish.GetRarity(), m_MapNumber, m_MapFishPointNum);
		ReqState(Main.STATE.FISH_RISE_01);
	}

	// 同じ魚の連続カウント
	private void FishSameApply(FISH_INDEX fish)
	{
		FISH_INDEX sameIndex = FISH_INDEX.NONE;
		QuestParam quest = null;
		quest = QuestUtil.GetPlayQuest();
		// Catching the current quest's target resets the streak; otherwise the same index adds one
		// and a new index restarts the count at 1.
		if (quest != null && quest.FishIndex != FISH_INDEX.NONE && quest.FishIndex == fish) {
			Data.SetFishSameIndex(FISH_INDEX.NONE);
			Data.SetFishSameCount(0);
			return;
		}
		sameIndex = Data.GetFishSameIndex();
		if (sameIndex != fish) {
			Data.SetFishSameIndex(fish);
			Data.SetFishSameCount(0);
			Data.AddFishSameCount(1);
		} else {
			Data.AddFishSameCount(1);
		}
	}

	// 連続で逃げられたカウント
	private void FishEscapeApply(bool escape)
	{
		if (escape) {
			Data.AddFishEscapeCount(1);
		} else {
			Data.SetFishEscapeCount(0);
		}
	}

	// 装備の使用回数を進め、壊れたらデフォルトに戻す
	private bool ApplyEquip(FISH_INDEX index)
	{
		bool reelBroken = false;
		bool rodBroken = false;
		bool lureBroken = false;
		// Each of reel, rod and lure reports whether this use broke it; a broken item's kind is
		// stored in its BrokenKind field before the saved equipment falls back to DEFAULT, and the
		// result is true if any broke.
		reelBroken = m_Reel.UseApply(-1);
		rodBroken = m_Rod.UseApply(index);
		lureBroken = m_Lure.UseApply(-1);
		if (Property.debugLog) {
			if (reelBroken) {
				Debug.LogWarning("reelBrokenFlag " + Data.GetEquipReel());
			}
			if (rodBroken) {
				Debug.LogWarning("rodBrokenFlag " + Data.GetEquipRod());
			}
			if (lureBroken) {
				Debug.LogWarning("lureBrokenFlag " + Data.GetEquipLure());
			}
		}
		if (reelBroken) {
			m_ReelBrokenKind = Data.GetEquipReel();
			Data.SetEquipReel(ReelBase.KIND.DEFAULT);
		}
		if (rodBroken) {
			m_RodBrokenKind = Data.GetEquipRod();
			Data.SetEquipRod(RodBase.KIND.DEFAULT);
		}
		if (lureBroken) {
			m_LureBrokenKind = Data.GetEquipLure();
			Data.SetEquipLure(LureBase.KIND.DEFAULT);
		}
		if (reelBroken || rodBroken || lureBroken) {
			return true;
		}
		return false;
	}

	// 魚が水面から上がる演出
	private void ExecFishRise01()
	{
		// Timeline by scaled time: sound at 0.01, slow motion at 0.1 scale with a lens flare at
		// 0.4, then finish from 0.6 once the fish's full length is 0 or less; the 0.4 to 0.6
		// stretch takes about 2 real seconds.
		m_FishRiseTime += Time.deltaTime;
		if (!m_FishGetSoundFlag && m_FishRiseTime >= 0.01f) {
			SoundManager.PlaySE("SE_010", -1f, 0f, false);
			m_FishGetSoundFlag = true;
		}
		if (!m_FishTimeScaleFlag && m_FishRiseTime >= 0.4f) {
			Time.timeScale = 0.1f;
			m_FishTimeScaleFlag = true;
			m_LensFlare = (GameObject)Instantiate(m_LensFlarePrefab);
			if (m_LensFlare != null) {
				CameraBase camera = m_CameraManager.m_Stack.Peek();
				if (camera != null) {
					// The flare sits 0.2 beyond the fish head along the camera-to-head direction
					// and 0.2 above it.
					Vector3 flarePosition = m_HitFish.GetHeadPosition() + (m_HitFish.GetHeadPosition() - camera.transform.position).normalized * 0.2f + new Vector3(0f, 0.2f, 0f);
					m_LensFlare.transform.position = flarePosition;
				}
			}
		}
		// Flags and time scale are reset here so the next catch replays the whole sequence.
		if (m_FishRiseTime >= 0.6f && m_HitFish.GetFishFullLength() <= 0f) {
			Data.AddFishCount();
			Time.timeScale = 1f;
			m_FishRiseTime = 0f;
			m_FishGetSoundFlag = false;
			m_FishTimeScaleFlag = false;
			GUIMain.uIFaceState = GUIMain.UIFaceState.HIDE;
			if (m_Rod != null) {
				m_Rod.Clear();
			}
			if (m_PickUpWaterSplash != null) {
				Destroy(m_PickUpWaterSplash);
				m_PickUpWaterSplash = null;
			}
			SoundManager.PlaySE("SE_014", -1f, 0f, false);
			if (m_LensFlare != null) {
				Destroy(m_LensFlare);
			}
			string prefabName = m_HitFish.GetFishParam().PrefabName;
			// Prefab names containing 155, 156 or 157 take the special sequence; otherwise size at
			// or above FISH_CLANE_SIZE or a BIG hand kind takes the big one.
			if (prefabName.Contains("155") || prefabName.Contains("156") || prefabName.Contains("157")) {
				ReqState(Main.STATE.FISH_SPECIAL_GET_00);
			} else if (m_HitFish.GetSize() >= FISH_CLANE_SIZE || m_HitFish.GetHandKind() == FISH_HAND_KIND.BIG) {
				ReqState(Main.STATE.FISH_BIG_GET_00);
			} else {
				ReqState(Main.STATE.FISH_MEDIUM_GET_00);
			}
		}
	}

	// 中サイズの魚ゲット
	private void ExecFishMediumGet00()
	{
		bool midFish = false;
		m_CameraManager.Push(sCameraManager.MODE.BRINONO, true);
		m_CameraManager.ReqApply();
		if (m_Player != null) {
			// The player's catch animation starts first; the isMidFish result is then passed to
			// ReqGetFish.
			m_Player.ReqFishGet(m_HitFish.transform, m_HitFish.GetSize(), m_HitFish.GetHandKind());
			if (m_HitFish != null) {
				midFish = m_Player.isMidFish(m_HitFish.GetSize(), m_HitFish.GetHandKind());
				m_HitFish.ReqGetFish(midFish);
			}
		}
		ReqState(Main.STATE.FISH_MEDIUM_GET_01);
	}

	private void ExecFishMediumGet01()
	{
		// Waits for the player's catch animation to end.
		if (m_Player.IsAnimFinish()) {
			ReqState(Main.STATE.FISH_MEDIUM_GET_02);
		}
	}

	private void ExecFishMediumGet02()
	{
		bool ready = true;
		m_FishGetTime += Time.deltaTime;
		// ready is always true, so the dialog opens one second after entry or once m_PostImageTime
		// reaches 10.
		if (m_FishGetTime >= 1f && ready || m_PostImageTime >= 10f) {
			m_PostImageTime = 0f;
			m_FishGetTime = 0f;
			CommonFishSuccessDialog(m_HitFish);
			ReqState(Main.STATE.FISH_MEDIUM_GET_03);
		}
	}

	private void ExecFishMediumGet03()
	{
		// Waits for the success dialog to close.
		if (GUIMain.finishDialog) {
			ReqState(Main.STATE.FISH_END_CHECK);
		}
	}

	// 大物ゲット
	private void ExecFishGetBig00()
	{
		// Same camera as the medium catch but 3.5 farther back and 2.4 higher; the fish is
		// attached through the boat's chr_null, root_joint, root_mot, fish_get child chain.
		m_CameraManager.Push(sCameraManager.MODE.BRINONO, true);
		m_CameraManager.ReqApply();
		CameraBase camera = m_CameraManager.m_Stack.Peek();
		CameraBrinono brinonoCamera = camera as CameraBrinono;
		if (brinonoCamera != null) {
			brinonoCamera.g_DefCameraDistance += 3.5f;
			brinonoCamera.g_TargetHeight += 2.4f;
		}
		if (m_Player != null) {
			m_Player.ReqBigFishGet();
		}
		if (m_Boat != null) {
			Transform chrNull = m_Boat.transform.FindChild("chr_null");
			Transform rootJoint = chrNull.FindChild("root_joint");
			Transform rootMot = rootJoint.FindChild("root_mot");
			Transform fishGet = rootMot.FindChild("fish_get");
			m_Boat.SetBigGetMode();
			m_HitFish.ReqGetBigFish(fishGet);
		}
		ReqState(Main.STATE.FISH_BIG_GET_01);
	}

	private void ExecFishGetBig01()
	{
		bool ready = true;
		// Moves on when the player animation ends or m_PostImageTime reaches 10.
		if (m_Player.IsAnimFinish() && ready || m_PostImageTime >= 10f) {
			m_PostImageTime = 0f;
			ReqState(Main.STATE.FISH_BIG_GET_02);
		}
	}

	private void ExecFishGetBig02()
	{
		m_FishGetTime += Time.deltaTime;
		if (m_FishGetTime >= 1f) {
			m_FishGetTime = 0f;
			CommonFishSuccessDialog(m_HitFish);
			ReqState(Main.STATE.FISH_BIG_GET_03);
		}
	}

	private void ExecFishGetBig03()
	{
		if (GUIMain.finishDialog) {
			// Fades out after the dialog; FISH_BIG_GET_04 waits for the fade to end, restores
			// fishing mode and fades back in.
			GUIManager.FadeOut();
			ReqState(Main.STATE.FISH_BIG_GET_04);
		}
	}

	private void ExecFishGetBig04()
	{
		// The fade-in only runs when a boat exists, but the state advances either way.
		if (!GUIManager.IsFade()) {
			if (m_Boat != null) {
				m_Boat.SetFishingMode();
				GUIManager.FadeIn();
			}
			ReqState(Main.STATE.FISH_END_CHECK);
		}
	}

	// スペシャルフィッシュゲット
	private void ExecFishGetSpecial00()
	{
		// Reuses the big catch flow from FISH_BIG_GET_01 onward, with camera distance 3 and the
		// fish moved to the boat's lev_loc.
		m_CameraManager.Push(sCameraManager.MODE.BRINONO, true);
		m_CameraManager.ReqApply();
		CameraBase camera = m_CameraManager.m_Stack.Peek();
		CameraBrinono brinonoCamera = camera as CameraBrinono;
		if (brinonoCamera != null) {
			brinonoCamera.g_DefCameraDistance += 3f;
			brinonoCamera.g_TargetHeight += 2.4f;
		}
		if (m_Player != null) {
			m_Player.ReqBigFishGet();
		}
		if (m_Boat != null) {
			Transform chrNull = m_Boat.transform.FindChild("chr_null");
			Transform levLoc = chrNull.FindChild("lev_loc");
			m_Boat.SetBigGetMode();
			m_HitFish.transform.position = levLoc.position;
			m_HitFish.ReqGetSpecialFish();
		}
		ReqState(Main.STATE.FISH_BIG_GET_01);
	}

	private void ExecFishGetSpecial01()
	{
	}

	private void ExecFacebookPostDialog()
	{
		if (GUIMain.finishDialog) {
			ReqState(Main.STATE.FACEBOOK_POST_WAIT);
		}
	}

	// 投稿
	private void ExecFacebookPostWait()
	{
		// Name and size fall back to empty and zero when parameters or the fish are missing.
		string fishName = string.Empty;
		float fishSize = 0f;
		sParamManager paramManager = GetParamManager();
		if (paramManager != null) {
			FishParam fishParam = paramManager.GetFishParam(m_FishLotteryIndex);
			if (fishParam != null) {
				fishName = fishParam.GetName();
			}
		}
		if (m_HitFish != null) {
			fishSize = m_HitFish.GetSize();
		}
		FaceBookPostManager.sInstance.showPostMessage(fishName, fishSize);
		m_FacebookPostTime = 0f;
		ReqState(Main.STATE.FISH_END_CHECK);
	}

	// ユーザー名登録のコールバック
	public static void ExecCallbackUserName(string callbackStr)
	{
		Debug.LogWarning(" !---- Name ");
		// Closes any open success dialog first; a name of 1 to 7 characters is saved, any other
		// length clears the name flag, and null changes no flags but still shows the failure
		// dialog.
		if (successDialog != null) {
			successDialog.ClosePanel(true);
		}
		bool success = false;
		if (callbackStr != null) {
			if (callbackStr.Length > 0 && callbackStr.Length < 8) {
				Data.SetUserName(callbackStr);
				Data.SetNameFlag(true);
				success = true;
			} else {
				Data.SetNameFlag(false);
			}
		}
		if (success) {
			showCallbackDialogName = "SetUserNameSuccessDialog";
		} else {
			showCallbackDialogName = "SetUserNameFailureDialog";
		}
		ReqState(Main.STATE.FISH_GET_SERVER_RESULT);
	}

	// 魚データ送信のコールバック
	public static void ExecCallbackSendFishData(string callbackStr)
	{
		Debug.Log(" !---- FishData ");
		if (successDialog != null) {
			successDialog.ClosePanel(true);
		}
		// Only exactly "ok" counts as success, which also clears AllowSendServer.
		if (callbackStr == "ok") {
			showCallbackDialogName = "SendFishDataSuccessDialog";
			AllowSendServer = false;
		} else {
			showCallbackDialogName = "SendFishDataFailureDialog";
		}
		ReqState(Main.STATE.FISH_GET_SERVER_RESULT);
	}

	// 送信済み
	private void ExecAlreadySendFishData()
	{
		if (successDialog != null) {
			successDialog.ClosePanel(true);
		}
		// Shows the already-sent dialog through the same server result state the callbacks use.
		showCallbackDialogName = "SendFishDataAlreadyDialog";
		ReqState(Main.STATE.FISH_GET_SERVER_RESULT);
	}
}
