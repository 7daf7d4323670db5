/*
 * Shows itself and, when the reply's status is 1, passes the data to the SDK's reward call; it
 * shows a success or failure text.
 */
using UnityEngine;
using LitJson;

public class GameCenterUI : MonoBehaviour
{
	public UILabel tipLabel;

	public void onGotPackageData (string data)
	{
		UIManager.self.ShowPanel (gameObject, true);
		// Adding "" turns the JSON value into text, so a number 1 and a string "1" both match.
		if (JsonMapper.ToObject (data) ["status"] + "" == "1") {
			PlatformSDKManager.instance.aldeniaSdk.giveUserReward (data);
			tipLabel.text = "领取成功";
		} else {
			tipLabel.text = "领取失败";
		}
	}
}
