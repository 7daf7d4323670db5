using UnityEngine;
using LitJson;

public class RescurrectionUI : MonoBehaviour
{
	public UILabel beatLabel;

	// The reply's data is the percentage of players beaten, e.g. {"status":1,"data":85}.
	void onGotBeatOver (string data)
	{
		JsonData json = JsonMapper.ToObject (data);
		if (json ["status"] + "" == "1")
			beatLabel.text = "击败了" + json ["data"] + "%的玩家";
	}
}
