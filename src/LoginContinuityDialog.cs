using UnityEngine;

/**
 * @brief 連続ログインボーナスモーダル
 */
public class LoginContinuityDialog : CommonDialog
{
	private exSpriteFont		itemPoint;
	private int					dayNumber;
	private Transform[]			brinonoST = new Transform[7];

	/**
	 * lookup tableを使って各UI名称から、UI要素を取得
	 * @alias lookup table 
	 * @param tm UnityEngine TransformのChild要素から順次検索
	 */
	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);
		int num;
		// Children are expected to be named "Frame1" to "Frame7"; other names are skipped, and a
		// digit outside 1 to 7 indexes out of range.
		if(tm.name.Length > 5 && tm.name.Substring(0,5) == "Frame" && int.TryParse(tm.name.Substring(5, 1), out num))
		{
			brinonoST[num - 1] = tm.FindChild("BonusStamp");
		}
	}
	
	/**
	 * ダイアログに日数を指定することで描画する画像を選択可能
	 * @param num 日数
	 */
	public void Build(int num)
	{
		dayNumber = num;
		foreach(Transform tm in brinonoST)
		{
			HideGUI(tm);
		}
	}

	private void StartUp()
	{
		// 日数がはみ出る場合
		if(dayNumber > 8)
		{
			dayNumber = 8;
		}
		
		if(dayNumber < 0)
		{
			dayNumber = 0;
		}

		// 現在表示している日数より後にあるクマを消す
		for(int i = dayNumber; i < 7; i ++ )
		{
			// Every stamp from index dayNumber upward is assumed to exist, because gameObject is
			// read without a null check.
			HideGUI(brinonoST[i] );
			Util.switchAnimations( brinonoST[i].gameObject, false );
		}

		// 現在より過去の分は回転してみせる
		if( dayNumber > 1)
		{
			for(int j = 0; j < dayNumber - 1; j++)
			{
				ShowGUI(brinonoST[j]);
				// Past days are set to the end of their animation so they appear already stamped.
				Util.normalizedTimeAnimations(brinonoST[j].gameObject, 1.0f );
				Util.switchAnimations( brinonoST[j].gameObject, true );
			}
		}

		// 今回の分をローテーションして見せる
		if(dayNumber > 0 && dayNumber < 8)
		{
			ShowGUI(brinonoST[dayNumber - 1]);
			// Today's stamp plays from the start.
			Util.normalizedTimeAnimations(brinonoST[dayNumber - 1].gameObject, 0f);
			Util.switchAnimations( brinonoST[dayNumber - 1].gameObject, true );
		}
	}
	public override void Update()
	{
		// StartUp runs once, on the frame the base update clears startShow, so stamps animate only
		// after the open animation ends.
		if(startShow)
		{
			base.Update();
			if(!startShow)
			{
				StartUp();
			}
		}
		else
		base.Update();
	}
	/**
	 * UI要素を表示する
	 * @param tm UI要素
	 */
	public void ShowGUI(Transform tm)
	{
		if(tm == null)
		{
			return;
		}

		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10f );
	}
	public void HideGUI(Transform tm)
	{
		if(tm == null)
		{
			return;
		}
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10000f );
	}
}
