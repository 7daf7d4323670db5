/*
 * Holds references to every panel and shows or hides them. ShowPanel only sets an object active or
 * inactive. The way back from the shop goes through the camera control on UICamera.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager self;
	public GameObject MainUI;
	public GameObject ShopUI;
	public GameObject ScoreCountUI;
	public GameObject StartGameUI;
	public GameObject PropUI;
	public GameObject MissionUI;
	public GameObject UpgradeUI;
	public GameObject PuzzleUI;
	public GameObject RescurrectionUI;
	public GameObject UICamera;
	public GameObject AlertTipUI;
	public UILabel alertTipLabel;
	public InternetTipUI internetTipUI;
	public ActivityDesUI activityDesUI;
	public GameCenterUI gameCenterUI;

	void Awake ()
	{
		self = this;
	}

	/// <summary>
	/// No list of open panels is kept, so several panels can be shown at once.
	/// </summary>
	public void ShowPanel (GameObject panel, bool show)
	{
		panel.SetActive (show);
	}

	public void ShopBackMain ()
	{
		UICamera.GetComponent<UICameraControl> ().ShopBackMain ();
	}

	// The activity icon stays visible while the SDK reports a drop activity.
	public void refreshMainUIActIcon ()
	{
		MainUI.GetComponent<MainUI> ().actIcon.SetActive (PlatformSDKManager.instance.aldeniaSdk.dropActId != 0);
	}

	public void showAlertTip (string tip)
	{
		alertTipLabel.text = tip;
		// The text is set before the panel is shown.
		ShowPanel (AlertTipUI, true);
	}
}
