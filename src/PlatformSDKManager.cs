/*
 * Holds the SDK reference. It starts the SDK in Start, reports each game's score and play data,
 * and hides the activity panel when the activity callback arrives.
 */
using UnityEngine;

public class PlatformSDKManager : MonoBehaviour
{
	public static PlatformSDKManager instance;
	public AldeniaSDK aldeniaSdk;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// These calls run in Start, after Awake has set the singletons, and always in this order.
		aldeniaSdk.initSDK ();
		aldeniaSdk.initLogFlag ();
		aldeniaSdk.getPackageListData ();
		// The activity is fetched only once, when the game starts.
		aldeniaSdk.getActivity ();
	}

	public void onGameOver (int score, int distance, int reviveCount)
	{
		// The score is sent to the ranking as text, while the play log gets the raw numbers.
		aldeniaSdk.addRankData (score + "");
		aldeniaSdk.sendPlayLog (score, distance, reviveCount);
	}

	public void activityCallback (int type)
	{
		SDKLinkUIManager.instance.activityPanel.hide ();
	}
}
