/*
 * The main menu panel: on Start it shows the seven-day reward; on the OnShop message it asks the
 * camera control to show the shop and then hides itself.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
	public GameObject actIcon;
	public SevenDayRewardUI sevenDayReward;

	void Start ()
	{
		sevenDayReward.show ();
	}

	void OnShop ()
	{
		UIManager.self.UICamera.GetComponent<UICameraControl> ().ShowShopUI ();
		UIManager.self.ShowPanel (gameObject, false);
	}
}
