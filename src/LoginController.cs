/*
 * Tracks daily login bonuses. On start and on each resume, it compares today's date with the
 * stored last login date. A new day raises the bonus flag, and a gap of two or more days resets
 * the streak. GetLoginCount uses up the flag and advances the streak.
 */
using UnityEngine;
using System;

public class LoginController : MonoBehaviour {

	private const int BONUS_COUNT_LIMIT = 7;

	private void OnApplicationPause (bool isPaused) {
		if (!isPaused) {
			this.SetLoginBonus();
		}
	}

  /// <summary>
  /// 起動時にログインボーナスを加算
  /// </summary>
  /// <remarks>
  /// ログインはシーンごとのロードを行うが、
  /// アプリ起動時 = ログインのみと認識している
  /// </remarks>
	private void Start ()
	{
		this.SetLoginBonus();
	}

  /// <summary>
  /// ログインボーナスを受け取れるかをチェック
  /// </summary>
  public void SetLoginBonus()
	{
		// Comparing dates alone makes 23:59 followed by 00:01 count as one day.
		TimeSpan difference = DateTime.Now.Date - Data.GetLastLoginDate().Date;
		if ( difference.Days >= 1 ) {
			Data.SetLoginBonusFlag ( true );
		}
    if ( difference.Days >= 2 ) {
      // -1 so the next GetLoginCount increment yields 0.
      Data.SetLoginCount( -1 );
    }

		Data.SetLastLoginDate ( DateTime.Now );
	}


  /// <summary>
  /// 現在のログイン連続数を取得
  /// </summary>
  /// <returns></returns>
	public int GetLoginCount()
	{
    if ( Data.GetLoginBonusFlag() ) {  // ボーナスが受け取れるか
			int loginCount = Data.GetLoginCount() + 1;
			// The streak wraps: a stored 6 becomes 7, which is reset to 0.
			if (loginCount >= BONUS_COUNT_LIMIT) {
				loginCount = 0;
			}
	    Data.SetLoginBonusFlag( false );
			Data.SetLoginCount( loginCount );
			return loginCount;
		}

		return -1;
  }

  /// <summary>
  /// ログインボーナスの上限を取得
  /// </summary>
  /// <returns></returns>
	public int GetCountLimit()
	{
    return BONUS_COUNT_LIMIT;
  }
}
