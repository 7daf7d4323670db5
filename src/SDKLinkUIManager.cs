using UnityEngine;
using System.Collections.Generic;

public class SDKLinkUIManager : MonoBehaviour
{
	public static SDKLinkUIManager instance;
	public ActivityPanel activityPanel;
	public GameObject rankPanel;
	public UILabel rankLabel;

	void Awake ()
	{
		instance = this;
	}

	public void showRank ()
	{
		UIManager.self.ShowPanel (rankPanel, true);
		// 1 is the whole-server rank; the reply comes back through refreshRank.
		PlatformSDKManager.instance.aldeniaSdk.getGameRank (1);
	}

	// My rank on the first line, then one line per ranked player: "rank nickName score".
	public void refreshRank ()
	{
		UIManager.self.ShowPanel (rankPanel, true);
		AldeniaSDK sdk = PlatformSDKManager.instance.aldeniaSdk;
		List<string> lines = new List<string> ();
		if (sdk.mUserInfo != null)
			lines.Add (sdk.mUserInfo.rank + " " + sdk.mUserInfo.nickName + " " + sdk.mUserInfo.score);
		if (sdk.rankUsersInfo != null) {
			foreach (AldeniaUserInfo user in sdk.rankUsersInfo) {
				if (user != null)
					lines.Add (user.rank + " " + user.nickName + " " + user.score);
			}
		}
		rankLabel.text = string.Join ("\n", lines);
	}
}
