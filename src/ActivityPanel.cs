/*
 * Shows or hides its own object; PlatformSDKManager.activityCallback hides it.
 */
using UnityEngine;

public class ActivityPanel : MonoBehaviour
{
	public void show ()
	{
		gameObject.SetActive (true);
	}

	public void hide ()
	{
		gameObject.SetActive (false);
	}
}
