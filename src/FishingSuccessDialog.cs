/*
 * Fills and runs the result dialog shown after a catch. InitChild stores references to child
 * elements by name. Build writes the fish's name, size, experience, points and star counts into
 * them, shows the matching size-rank badge and the first-catch and record markers, and rewires the
 * Facebook and ranking buttons. Elements are shown or hidden by moving their local z to -10 or
 * -10000 rather than by deactivating them. Update counts down the ranking-button cooldown, closes
 * on Escape and refreshes the ranking-point text every frame.
 */
using UnityEngine;

/**
 * @brief 釣り成功モーダル
 */
public class FishingSuccessDialog : CommonDialog
{
	private exSpriteFont		fishSize;
	private exSpriteFont		fishName;
	private exSpriteFont		ex;
	private exSpriteFont		pt;
	private exSpriteFont		nx;
	private exSpriteBorder	border;
	private GUIRankStar 		rarityStar;
	private GUIRankStar 		sizeStar;
	private GameObject 		newObject;
	private GameObject 		hiScore;
	private GameObject 		rankingPoint;
	private GameObject 		rankingPointFont;
	private GameObject 		rankingSend;
	private GameObject 		nextPanel;
	private GUICollider		facebook;
	private GUICollider		rankingServer;
	private System.Action	facebookButton = null;
	private System.Action<Touch, Vector2, bool>	facebookTouch = null;
	private System.Action<Touch, Vector2, bool>	rankingTouch = null;
	/// <summary>
	/// Size-rank badges indexed by rank, from fishRnakA at index 0 to fishRnakE at index 4.
	/// </summary>
	private GameObject[] 	sizeRankTable = new GameObject[5];
	/// <summary>
	/// Cleared when a Facebook tap is accepted and set again only on the login branch, so extra
	/// taps while the post dialog opens do nothing.
	/// </summary>
	private bool			facebookClick = true;
	/// <summary>
	/// Seconds left before the ranking button responds again. An accepted tap sets it to 1, and
	/// Update lowers it by frame time, stopping at 0.
	/// </summary>
	private float			SendTouch;

	private exSpriteFont	rank_point;
	
	private float			fishSizeData;
	/**
	 * lookup tableを使って各UI名称から、UI要素を取得
	 * @alias lookup table
	 * @param tm UnityEngine TransformのChild要素から順次検索
	 */
	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);
		if(tm.name == "fishRnakE")
		{
			sizeRankTable[4] = tm.gameObject;
		}
		else
		if(tm.name == "fishRnakD")
		{
			sizeRankTable[3] = tm.gameObject;
		}
		else
		if(tm.name == "fishRnakC")
		{
			sizeRankTable[2] = tm.gameObject;
		}
		else
		if(tm.name == "fishRnakB")
		{
			sizeRankTable[1] = tm.gameObject;
		}
		else
		if(tm.name == "fishRnakA")
		{
			sizeRankTable[0] = tm.gameObject;
		}
		else
		if(tm.name == "FISH_NAME")
		{
			fishName = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else
		if(tm.name == "FISH_SIZE")
		{
			fishSize = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else
		if(tm.name == "FISHINGSUCCESS_EX")
		{
			ex = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else
		if(tm.name == "FISHINGSUCCESS_PT")
		{
			pt = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else
		if(tm.name == "Rarity_Star")
		{
			rarityStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else
		if(tm.name == "Size_Star")
		{
			sizeStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else
		if(tm.name == "New")
			{
			newObject = tm.gameObject;
		}
		else
		if(tm.name == "HI_SCORE")
		{
			hiScore= tm.gameObject;
		}
		else
		if(tm.name == "Next")
		{
			nextPanel = tm.gameObject;
		}
		else
		if(tm.name == "Facebook")
		{
			facebook = tm.gameObject.GetComponent<GUICollider>();
		}
		else
		if(tm.name == "RankingServer")
		{
			rankingServer = tm.gameObject.GetComponent<GUICollider>();
			rankingSend = tm.gameObject;
		}
		else
		if(tm.name == "RANKING_POINT")
		{
			rank_point = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else
		if(tm.name == "UI_RANKPOINT")
		{
			rankingPoint = tm.gameObject;
		}
		else
		if(tm.name == "FishingRankingPoint")
		{
			rankingPointFont = tm.gameObject;
		}
	
	}

	/**
	 * いくつかのUI要素をデータ入力で変更することが出来る
	 * 釣った魚の名前や大きさを変更
	 * @param fname 釣った魚の名前
	 */
	public void Build( System.Action facebookAction, System.Action rankingServer, string fname, float size, int sizeRank, int rarity, int exp, int ptp, bool first, bool biggest)
	{
		border = gameObject.GetComponent<exSpriteBorder>();
		gameObject.SetActive(true);
		SendTouch = 0;
		// Every badge is first pushed to z -10000, so only the one brought forward below stays
		// visible even when Build runs again with a different rank.
		foreach(var a in sizeRankTable)
		{
			if(a != null)
			{
				a.transform.localPosition = new Vector3(a.transform.localPosition.x, a.transform.localPosition.y,-10000);
			}
		}

		// sizeRank indexes the badge table directly, so it must lie from 0 to 4.
		GameObject b = sizeRankTable[sizeRank];
		if(b != null)
		{
			b.transform.localPosition = new Vector3(b.transform.localPosition.x, b.transform.localPosition.y,-10);
		}

		facebookClick = true;
		if(facebook!=null)
		{
			// The previous Build's handler is taken off first, so a tap runs one handler.
			facebook.onTouchEnded -= facebookTouch;
			facebookTouch = (Touch touch, Vector2 pos,bool flag ) =>
			{
				if(facebookClick)
				{
					facebookClick = false;
					if(FacebookAndroid.isSessionValid())
					{
						ClosePanel();
						Main.ReqState(Main.STATE.FACEBOOK_POST_DIALOG);
					}
					else
					{
						FacebookAndroid.loginWithRequestedPermissions( new string[] { "publish_stream", "photo_upload" } );
						facebookClick = true;
					}
				}
			};
			facebook.onTouchEnded += facebookTouch;
		}

		if(this.rankingServer!=null)
		{
			// The handler stored by the previous Build is removed first, so each tap runs one
			// handler. On the first Build the stored value is null.
			this.rankingServer.onTouchEnded -= rankingTouch;
			rankingTouch = (Touch touch, Vector2 pos,bool flag ) =>
			{
				string user_name = Data.GetUserName();

				// Taps within about one second of an accepted tap are ignored while Update counts
				// SendTouch down from 1.
				if( SendTouch <= 0)
				{
					SoundManager.PlaySE("SE_019", -1f, 0f, false );
					SendTouch = 1;
					// A user with no name yet is sent to the name-entry ranking dialog instead of
					// the ranking dialog.
					if(user_name == string.Empty)
					{
						Native.ShowRankingInputDialog();
					}
					else
					{
						Native.ShowRankingDialog();
					}

				}
			};
			this.rankingServer.onTouchEnded += rankingTouch;
		}

		if(fishName!= null)
		{
			fishName.text = fname;
		}

		fishSizeData = size;

		if(fishSize != null)
		{
			string fs;
			// Sizes under 100 show as whole centimetres and larger ones as metres with one
			// decimal. For example, 42.6 gives 43cm and 152 gives 1.5m.
			if(size < 100)
			{
				fs = size.ToString("F0") + "cm";
			}
			else
			{
				fs = (size / 100.0).ToString("F1") + "m";
			}

			fishSize.text = fs;
		}

		if(ex != null)
		{
			ex.text = exp.ToString("D");
		}

		if(pt != null)
		{
			pt.text = ptp.ToString("D");
		}

		if(rarityStar!=null)
		{
			// Rank 0 is the best, so the star count is 5 minus the rank: rarity 0 gives 5 stars
			// and rarity 4 gives 1.
			rarityStar.starNum = 5 - rarity;
		}

		if(sizeStar != null)
		{
			sizeStar.starNum = 5 - sizeRank;
		}

		if(first && newObject != null)
		{
			newObject.transform.localPosition = new Vector3(newObject.transform.localPosition.x, newObject.transform.localPosition.y,-10);
		}
		else
		{
			newObject.transform.localPosition = new Vector3(newObject.transform.localPosition.x, newObject.transform.localPosition.y,-10000);
		}

		if(biggest && hiScore != null)
		{
			hiScore.transform.localPosition = new Vector3(hiScore.transform.localPosition.x, hiScore.transform.localPosition.y,-10);
		}
		else
		{
			hiScore.transform.localPosition = new Vector3(hiScore.transform.localPosition.x, hiScore.transform.localPosition.y,-10000);
		}

		// The Next caption is found here by path rather than through InitChild.
		Transform tm = transform.FindChild("Next/Text");
		
		if(tm != null)
		{
			nx = tm.gameObject.GetComponent<exSpriteFont>();
		}
		
		if(nx != null)
		{
			nx.text = GameString.GetString("FISHING_CONTINUE_TEXT");
		}

		if(rank_point!=null)
		{
			rank_point.text = Data.GetRankingPoint().ToString();
		}
		
	}
	/// <summary>
	/// When Escape is pressed, the dialog closes and returnVal is set to 1, and the base update is
	/// skipped for that frame.
	/// </summary>
	private void Update()
	{

		SendTouch -= Time.deltaTime;
		if(SendTouch <= 0.0f)
		{
			SendTouch = 0.0f;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClosePanel();
			returnVal = 1;
		}
		else
		base.Update();

		// 獲得RPの表示
		if(rank_point!=null)
		{
			// Refreshed every frame, so ranking points gained while the dialog is open appear
			// without calling Build again.
			rank_point.text = Data.GetRankingPoint().ToString();
		}
	}
	/// <summary>
	/// Left empty, so this dialog neither adds anything here nor runs the base version.
	/// </summary>
	public override void SetShowUI()
	{}
}
