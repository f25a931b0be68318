/*
 * Sends m_State to the fish-complete steps 00 to 03 and the ending steps 00 to 12, one handler for
 * each state. MainUpdate calls it fifth on every frame, and any other state falls to the empty
 * default.
 */
using UnityEngine;
using ex2D.Anim;

/// <summary>
/// メインプロセス（通過禁止パート）
/// デモ（OPEDING）
/// </summary>
public partial class Main : MonoBehaviour
{
	/// <summary>
	/// メインプロセス５
	/// </summary>
	private void MainUpdate5()
	{
		// 各ステート処理
		switch ( m_State )
		{
			case STATE.FISH_COMPLETE_00: ExecFishComplete00(); break;
			case STATE.FISH_COMPLETE_01: ExecFishComplete01(); break;
			case STATE.FISH_COMPLETE_02: ExecFishComplete02(); break;
			case STATE.FISH_COMPLETE_03: ExecFishComplete03(); break;
			case STATE.ENDING_00: ExecEnding00(); break;
			case STATE.ENDING_01: ExecEnding01(); break;
			case STATE.ENDING_02: ExecEnding02(); break;
			case STATE.ENDING_03: ExecEnding03(); break;
			case STATE.ENDING_04: ExecEnding04(); break;
			case STATE.ENDING_05: ExecEnding05(); break;
			case STATE.ENDING_06: ExecEnding06(); break;
			case STATE.ENDING_07: ExecEnding07(); break;
			case STATE.ENDING_08: ExecEnding08(); break;
			case STATE.ENDING_09: ExecEnding09(); break;
			case STATE.ENDING_10: ExecEnding10(); break;
			case STATE.ENDING_11: ExecEnding11(); break;
			case STATE.ENDING_12: ExecEnding12(); break;
			default: break;
		}
	}
}
