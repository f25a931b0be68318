/*
 * Friend screen that hooks three direct child buttons by object name in Start and keeps the
 * remaining-invite text current. Ending a touch on the invite button requests an invite only while
 * ItemShop reports invites left. The input button opens native invite entry when Data allows it,
 * or otherwise shows a "CantInvite" common dialog. The Facebook button opens a post dialog with
 * the player's fish count, points and experience when a session is valid, and otherwise starts a
 * login asking for publish and photo permissions.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class GUIFriend : GUIScreen
{
	/// <summary>
	/// A name that matches no direct child keeps a null value.
	/// </summary>
	private Dictionary<string, GUICollider> maps;
	public static string selectBook = null;
	public exSpriteFont lastInviteCount;

	public	GUIFriend () {
		maps = new global::System.Collections.Generic.Dictionary<string, GUICollider> {
			{"FriendIdGet", null},
			{"FriendInput", null},
			{"FriendFaceBook", null}
		};
	}
	// Use this for initialization
	public override void Start()
	{
		base.Start();

			foreach (Transform child in transform) {
				GameObject obj = child.gameObject;
				if (maps.ContainsKey(obj.name)) {
					maps[obj.name] = obj.GetComponent<GUICollider>();
					if ("FriendIdGet" == obj.name) {
						maps[obj.name].onTouchEnded += (touch, pos, flag) => {
							if (ItemShop.GetLastInviteCount() > 0) {
								Native.RequestInviteCreate();
							}
						};
					}
					else if ("FriendInput" == obj.name) {
						maps[obj.name].onTouchEnded += (touch, pos, flag) => {
							if (Data.GetIsCheckInvite()) {
								Native.ShowInviteInput();
							}
							else {
								GUIMain.ShowCommonDialog(null, "CantInvite");
							}
						};
					}
					else if ("FriendFaceBook" == obj.name) {
						maps[obj.name].onTouchEnded += (touch, pos, flag) => {
							if (FacebookAndroid.isSessionValid()) {
                				string message = string.Format(GameString.GetString("FACEBOOK_POST_MESSAGE"),Data.GetTotalFishCount(),Data.GetTotalPoint(),Data.GetTotalExp());
								FacebookAndroid.showPostMessageDialogWithOptions("https://www.facebook.com/examplestudiopage", GameString.GetString("GAME_TITLE"), "http://img.studio.example/resource/banner.png", message);
				            } else {
								FacebookAndroid.loginWithRequestedPermissions(new string[] {"publish_stream","photo_upload"});
				            }							
						};
					}
				}
			}
	}

	public override void ShowGUI()
	{
		if (lastInviteCount != null) {
			int count = ItemShop.GetLastInviteCount();
			// Negative counts are shown as 0; ShowGUI and Update format the same text, so it is
			// set before the screen appears and refreshed every frame afterwards.
			if (count < 0) {
				count = 0;
			}
			lastInviteCount.text = string.Format(GameString.GetString("FRIEND_LASTINVITECOUNT_TEXT"), count);
		}
		base.ShowGUI();
	}

	public void Update()
	{
		if (lastInviteCount != null) {
			int count = ItemShop.GetLastInviteCount();
			if (count < 0) {
				count = 0;
			}
			lastInviteCount.text = string.Format(GameString.GetString("FRIEND_LASTINVITECOUNT_TEXT"), count);
		}
	}
}
