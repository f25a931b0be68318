/*
 * Applies in-app purchases and invitation rewards to saved game data. buyItem strips the
 * bundle-identifier prefix from a product ID and checks it for the drink, rod, reel and lure
 * keywords. On a match it passes the trailing number to the matching buy method, records a page
 * view and marks the user as paying. The callback methods forward their strings to Main. The
 * invitation methods cap credited invites at INVITE_LIMIT, measured against the stored last invite
 * count.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{
	public enum KIND
	{
		ADS_REMOVER=0,
		DRINK_1,
		DRINK_3,
		DRINK_9,
		ROD_1,
		ROD_2,
		ROD_3,
        ROD_4,
        ROD_5,
        ROD_6,
		REEL_1,
		REEL_2,
		REEL_3,
        REEL_4,
        REEL_5,
        REEL_6,
		LURE_1,
		LURE_2,
		LURE_3,
        LURE_4,
        LURE_5,
        LURE_6,
		NUM
	};

	public void buyItem( string productId ) {
		// For "<bundle>.drink3" this leaves "drink3", then numStr "3", so buyDrink adds 3 drinks;
		// a non-numeric remainder makes int.Parse throw.
		string cutTitleStr = productId.Replace( Property.BundleIdentifier + ".", string.Empty );
		if( cutTitleStr.IndexOf( "drink" ) >= 0) {
			// ドリンク購入
			string numStr = cutTitleStr.Replace( "drink", string.Empty );
			buyDrink( numStr );
			Native.TrackPageView( "/buy/" + productId );
            Data.SetPayUser();

		}
		// The keyword checks are separate ifs, so an ID containing two keywords runs both
		// purchases.
		if(cutTitleStr.IndexOf ("rod") >= 0) {
			// 竿購入
			string numStr = cutTitleStr.Replace ("rod", string.Empty);
			buyRod (numStr);
			Native.TrackPageView( "/buy/" + productId );
            Data.SetPayUser();
            
		}
		if (cutTitleStr.IndexOf ("reel") >= 0) {
			// リール購入
			string numStr = cutTitleStr.Replace ("reel", string.Empty);
			buyReel (numStr);
			Native.TrackPageView( "/buy/" + productId );
            Data.SetPayUser();
		}
		if (cutTitleStr.IndexOf ("lure") >= 0) {
			// 疑似餌購入
			string numStr = cutTitleStr.Replace ("lure", string.Empty);
			buyLure (numStr);
			Native.TrackPageView( "/buy/" + productId );
            Data.SetPayUser();
		}
	}

	public void buyDrink( string num ) {
		int n = int.Parse( num );
		Data.AddDrinkCount( n );
	}

	public void buyRod( string num ) {
		int n = int.Parse( num ) ;
        if(Property.debugLog) Debug.Log ("buyRod "+(RodBase.KIND)(n+1));
		// The product number is shifted by one: "rod1" grants the RodBase.KIND whose numeric value
		// is 2. Reels and lures use the same offset.
		Data.AddEquipRodCount( (RodBase.KIND)(n+1), 1 );
	}

	public void buyReel( string num ) {
        int n = int.Parse( num ) ;
        if(Property.debugLog) Debug.Log ("buyReel "+(ReelBase.KIND)(n+1));
		Data.AddEquipReelCount( (ReelBase.KIND)(n+1), 1 );
	}

	public void buyLure( string num ) {
		int n = int.Parse( num ) ;
        if(Property.debugLog) Debug.Log ("buyLure "+(LureBase.KIND)(n+1));
		Data.AddEquipLureCount( (LureBase.KIND)(n+1), 1 );
	}


	/// <summary>
	/// ax3からユーザ名を受け取るコールバック用関数
	/// </summary>
	/// <param name="callbackStr">ax3側での引数</param>
	public void CallbackUserName( string callbackStr ) {
		Main.ExecCallbackUserName( callbackStr );
	}

	/// <summary>
	/// ax3から魚データを受け取るコールバック用関数
	/// </summary>
	/// <remarks>
	/// 魚日記はax3にて管理しているため
	/// Unity側で保持しているデータを送ることで魚日記の更新が行われる
	/// </remarks>
	/// <param name="callbackStr"> ax3でのパラメータ</param>
	public void CallbackSendFishData( string callbackStr ) {
		Main.ExecCallbackSendFishData( callbackStr );
	}

	public  void InvitationSucceed( string value ) {
		Native.TrackPageView( "/invited" );
		Data.AddCheckInviteCount( 1 );
		Data.SetIsCheckInvite( false );
	}

	public void InvitationOwnerSucceed( string aCountString ) {
		int currentInviteCount = int.Parse( aCountString );

		// Works on the new invites beyond the stored count, capped so the stored count plus the
		// credit never exceeds INVITE_LIMIT. E.g. stored 3 and total 10 gives 7, capped to 5, then
		// reduced by the overflow of 3 to 2. Nothing is recorded when the result is 0 or less.
		if (Data.GetLastInviteCount() < INVITE_LIMIT) {
			currentInviteCount -= Data.GetLastInviteCount();

			if (currentInviteCount > INVITE_LIMIT) {
				currentInviteCount = INVITE_LIMIT;
			}

			int overflowCount = INVITE_LIMIT - (Data.GetLastInviteCount() + currentInviteCount);
			if (overflowCount < 0){
				currentInviteCount += overflowCount;
			}

			if (currentInviteCount > 0 && currentInviteCount <= INVITE_LIMIT) {
				Data.SetIsCheckInviteOwner( false );
				Native.TrackPageView( "/invite/" + currentInviteCount );
				Data.SetInviteCount ( currentInviteCount );
			}
		}
	 }

	private static int INVITE_LIMIT = 5;
	/// <summary>
	/// Returns the invite slots still left, e.g. 2 when 3 are stored, and 0 once the stored count
	/// reaches INVITE_LIMIT.
	/// </summary>
	public static int GetLastInviteCount() {

		if (INVITE_LIMIT > Data.GetLastInviteCount()) {
			return ( INVITE_LIMIT - Data.GetLastInviteCount() );
		} else {
			return 0;
		}
	}
}
