using UnityEngine;
using System;

/// <summary>
/// Seven-day login reward; the day count is kept as an encoded "date_count_claimed" string.
/// </summary>
public class SevenDayRewardUI : MonoBehaviour
{
	public UISprite arrowSp;
	public GameObject[] items;
	private int loginDay = 1;
	private bool isGet = true;

	public void show ()
	{
		getLoginDay ();
		if (isGet)
			return;
		gameObject.SetActive (true);
		// loginDay is limited to 1 to 7 here, so it indexes items safely as long as the stored
		// count is 0 or more.
		arrowSp.transform.localPosition = items [loginDay - 1].transform.localPosition + new Vector3 (6.5f, 0f, 0f);
	}



	void OnSure ()
	{
		if (loginDay >= 7)
			loginDay = 7;
		// Records today's date, the streak and claimed = 1, so reopening the same day shows nothing.
		PlayerPrefs.SetString ("loginDay", MD5Code.Encode (System.DateTime.Now.ToString ("yyyyMMdd") + "_" + loginDay+"_1"));
		// Day n pays n*500 coins, e.g. day 7 pays 3500.
		PlayerData.self.AddCoin (loginDay * 500);
		UIManager.self.showAlertTip ("恭喜获得金币x" + loginDay * 500);
		gameObject.SetActive (false);
	}
	
	void getLoginDay ()
	{
		isGet = true;
		// The default "-1_0_0" never matches a real day, so the first launch counts as a new day
		// 1.
		string decodeStr = MD5Code.Decode (PlayerPrefs.GetString ("loginDay", MD5Code.Encode ("-1_0_0")));
		//20141213_6_0
		string[] loginInfo = decodeStr.Split ('_');
		
		loginDay = int.Parse (loginInfo [1]);
		// Any other date, even after a gap of weeks, still extends the streak.
		if (loginInfo [0] != System.DateTime.Now.ToString ("yyyyMMdd")) {
			isGet = false;
			loginDay++;
		} else {
			if(int.Parse(loginInfo[2])==0){//未领取0  已经领取1
				isGet = false;
				 
			}
		}
		
		if (loginDay >= 7)
			loginDay = 7;
		
	}
}
