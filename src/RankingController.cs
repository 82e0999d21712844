/*
 * Sends the current ranking score to the ranking server as a GET request. A failure is only
 * logged, and no result comes back to the caller.
 */
using UnityEngine;
using System;
using System.Collections;

public class RankingController : MonoBehaviour
{
	public enum ORDER_TYPE {
		DESC,
		ASC,
	}

	public enum RANKING_TYPE {
		HIGH_SCORE,
	}

	public enum SCORE_CONDITION {
		ALL,
	}

	public const int ERROR_SCORE = -1;

	/// ランキングにスコアを送る.
	public void sendData() {
		GameControllerBase.RankingModeInfo mode = App.GameControl.RankingMode;
		// Only the user name is URL-escaped; the other values go in as they are. The app id and
		// mode come from App.GameControl.RankingMode.
		string url = Property.ApiUrl + "ranking/entry?app_id=" + mode.APP_ID
			+ "&mode=" + mode.Type
			+ "&name=" + Uri.EscapeDataString(SaveData.SystemSaveData.UserName)
			+ "&score=" + SaveData.SystemSaveData.CurrentRankingPoint
			+ "&market=" + GameControllerBase.MarketName();
		StartCoroutine(CR_Send(url));
	}

	IEnumerator CR_Send(string url) {
		WWW www = new WWW(url);
		// Waits for the request to finish before checking error, which is null on success.
		yield return www;
		if (www.error != null) {
			Debug.Log("Ranking : " + www.error);
		}
	}
}
