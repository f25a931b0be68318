/*
 * Singleton that talks to the ranking server through coroutines posting form data. Start asks
 * Native for the user key, and getUniqueId stores the key that every later request sends as
 * user_key. The public entry points gather the key, score, name and query settings; sendData2 or
 * getData then append ranking/send or ranking/get to Property.ApiUrl and start sendScore or
 * getRankingData. Both coroutines show the native loading indicator while waiting and parse the
 * reply into a public JSONObject. They then either update the saved name and ranking point or
 * refill the GUIRanking panel, showing a native message on network failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingController : EL_Singleton<RankingController>
{
    /// <summary>
    /// Null until getUniqueId runs, and each request reads it at the moment it is built.
    /// </summary>
    public string encryptedUniqueId;
    public JSONObject rankingData;
    public JSONObject sendResponse;

// Use this for initialization
    protected override void Initialize()
    {

    }

    void Start()
    {
        Native.getUserKey();
    }

    public void getUniqueId (string uniqueId)
    {
        encryptedUniqueId = uniqueId;
    }

	public IEnumerator sendScore(string url, string userKey, string os, int appId, int rankingId, int rankingType, int score, string userName, string data)
	{

		WWWForm form = new WWWForm();
		form.AddField( "user_key" , userKey);
		form.AddField( "os" , os);
		form.AddField( "app_id" , appId);
		form.AddField( "ranking_id" , rankingId);
		form.AddField( "ranking_type" , rankingType);
		form.AddField( "score" , score);
		form.AddField( "user_name" , userName);
		form.AddField( "data" , data);

		WWW www = new WWW (url,form);
		Native.loadingStart ();
		yield return www;

        // Parsed before the error check, so this field is replaced even when the request failed.
        sendResponse = new JSONObject(www.text);
		
		if (www.error == null && sendResponse != null) {
            // On success the server's userName is kept only when no name is saved yet, and the
            // ranking point is reset to 0 in either case.
            if (sendResponse.GetField("status").b == true)
            {
                string saveUserName = Data.GetUserName();
                if (saveUserName == string.Empty)
                {
                    Data.SetUserName(sendResponse.GetField("userName").str);
                }
                Data.SetRankingPoint(0);
                if (Data.GetRankingPoint() == 0)
                {
                }
            }
            else if (sendResponse.GetField("status").b == false && sendResponse.GetField("message").str == "User name error")
            {
                Native.ShowMessage(GameString.GetString("RANKING_USER_NAME_ERROR_TITLE"), GameString.GetString("RANKING_USER_NAME_ERROR_MESSAGE"), GameString.GetString("RANKING_USER_NAME_ERROR_BUTTONCAPTION"));
            }
		} else {
			Native.ShowMessage(GameString.GetString("RANKING_NETWORK_ERROR_TITLE"),GameString.GetString("RANKING_NETWORK_ERROR_MESSAGE"), GameString.GetString("RANKING_USER_NAME_ERROR_BUTTONCAPTION"));
		}
		// Runs on every path once the request returns, closing the indicator started above.
		Native.loadingStop ();
		
	}
	
	public IEnumerator getRankingData(string url, string userKey, string os, int appId, int rankingId, int rankingType, int rankingTerm, string order, int limit)
	{
		
		WWWForm form = new WWWForm();
		form.AddField( "user_key" , userKey);
		form.AddField( "os" , os);
		form.AddField( "app_id" , appId);
		form.AddField( "ranking_id" , rankingId);
		form.AddField( "ranking_type" , rankingType);
		form.AddField( "ranking_term" , rankingTerm);
		form.AddField( "order" , order);
		form.AddField( "limit" , limit);

		WWW www = new WWW (url,form);
		Native.loadingStart ();
		yield return www;
		
		rankingData = new JSONObject(www.text);

        resetRankingView();

        // The panel is looked up by scene path on each call, and its rows and own-score line are
        // cleared before the error check, so a failed fetch leaves the panel empty.
        GameObject ui_ranking = GameObject.Find("GUI/UIRanking");

        GUIRanking ranking = null;
        if (ui_ranking!=null)
        {
            ranking = ui_ranking.GetComponent<GUIRanking>();
        }

        if (ranking != null)
        {
            ranking.clearMyScore(false);
            ranking.ClearRanking();
        }        

        if (www.error == null && rankingData != null)
        {
            JSONObject rankingDataField = rankingData.GetField("rankingData");
            // Both a true status and a nested rankingData object are needed, so the expected shape
            // is rankingData.rankingData with rows keyed "1", "2" and so on.
            var rankingStatus = rankingData.GetField("status").b && rankingDataField.keys.Contains("rankingData");
            

            if (rankingStatus)
            {
                JSONObject rankingData_ = rankingDataField.GetField("rankingData");
                List<RankingData> newRankingData = new List<RankingData>();
                var index = 1;
                // Rows are read from consecutive keys starting at "1", and the first missing key
                // ends the loop, so with keys 1, 2 and 4 only two rows are kept.
                while (rankingData_.keys.Contains(index.ToString()))
                {
                    RankingData data = new RankingData();
                    var tmp = rankingData_.GetField(index.ToString());
                    data.userName = tmp.GetField("userName").str;
                    // Convert.ToInt32 rounds the JSON number to the nearest integer instead of
                    // truncating it.
                    data.score = System.Convert.ToInt32(tmp.GetField("score").n);
                    newRankingData.Add(data);
                    index++;
                }

                // Stays 0 when the reply has no userRanking, which leads to the empty own-score
                // row below.
                var userRanking = 0;
                if (rankingDataField.keys.Contains("userRanking"))
                {
                    userRanking = System.Convert.ToInt32(rankingDataField.GetField("userRanking").n);
                }

                if (ui_ranking != null)
                {

                    if (ranking != null)
                    {
                        ranking.UpdateRanking(newRankingData);

                        // A rank beyond the fetched list (rank 30 with limit 20) shows the empty
                        // row, as for a player who is not ranked.
                        if (userRanking != 0 && userRanking <= newRankingData.Count)
                        {
                            // userRanking is 1-based: rank 3 reads newRankingData[2].
                            ranking.setMyScore(userRanking.ToString(), newRankingData[userRanking - 1].score.ToString(), newRankingData[userRanking - 1].userName);
                        }
                        else
                        {
                            ranking.clearMyScore(true);
                        }
                    }

                }

            }
        }
        else
        {
            Native.ShowMessage(GameString.GetString("RANKING_NETWORK_ERROR_TITLE"), GameString.GetString("RANKING_NETWORK_ERROR_MESSAGE"), GameString.GetString("RANKING_USER_NAME_ERROR_BUTTONCAPTION"));
        }
        Native.loadingStop();

	}

	public void sendData2(string userKey, int score, string userName, string data)
	{

		string os = string.Empty;
		// The platform string is always "android".
		os = "android";

		string ApiUrl = Property.ApiUrl;
		// Every send uses the normal ranking id and the increment type.
		StartCoroutine(sendScore(ApiUrl + "ranking/send", userKey, os, Property.APP_ID, Property.RANKING_ID_NORMAL, Property.RANKING_TYPE_INCREMENT, score, userName, data));
	}

	public void getData(string userKey, int term, string order, int limit)
	{

		string os = string.Empty;
		os = "android";
		
		string ApiUrl = Property.ApiUrl;
		StartCoroutine(getRankingData(ApiUrl + "ranking/get", userKey, os, Property.APP_ID, Property.RANKING_ID_NORMAL, Property.RANKING_TYPE_INCREMENT, term, order, limit));
	}

    public void resetRankingView()
    {
    }

    /// <summary>
    /// Sends the saved ranking point under the given name with empty data, while sendData uses the
    /// saved name instead.
    /// </summary>
    public void sendDataAndUserCreate(string userName)
    {
        string userKey = RankingController.GetInstance().encryptedUniqueId;

        int score = Data.GetRankingPoint();
        string user_name = userName;
        string data_ = string.Empty;
        sendData2(userKey, score, user_name, data_);
    }

    public void sendData()
    {
        string userKey = RankingController.GetInstance().encryptedUniqueId;

        int score = Data.GetRankingPoint();
        string user_name = Data.GetUserName();
        string data_ = string.Empty;
        sendData2(userKey, score, user_name, data_);
    }

    public void getDataTotal()
    {
        string userKey = RankingController.GetInstance().encryptedUniqueId;
        // Uses the weekly term; getDataDaily differs only in using the daily term, and both
        // request up to RANKING_MAX_LIMIT rows in DESC order.
        int rankingTerm = Property.RANKING_TERM_WEEKLY;
        string order = "DESC";
        int limit = Property.RANKING_MAX_LIMIT;

        getData(userKey, rankingTerm, order, limit);
    }

    public void getDataDaily()
    {
        string userKey = RankingController.GetInstance().encryptedUniqueId;
        int rankingTerm = Property.RANKING_TERM_DAILY;
        string order = "DESC";
        int limit = Property.RANKING_MAX_LIMIT;

        getData(userKey, rankingTerm, order, limit);
    }
}

/// <summary>
/// ランキングの1行
/// </summary>
public class RankingData
{
	public string userName;
	public int score;
}
