/*
 * Coins and diamonds live in PlayerPrefs and are read on each access, while reviveCount counts
 * revives in the current run. A bought role is passed on to RoleManager, and each used item is
 * logged to the SDK once per unit.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
	public static PlayerData self;
	//本局复活次数
	public int reviveCount;

	public int coin { get { return PlayerPrefs.GetInt ("coin", 0); } }

	public int diamond { get { return PlayerPrefs.GetInt ("diamond", 0); } }

	void Awake ()
	{
		self = this;
	}

	public void AddCoin (int n)
	{
		// n may be negative to spend coins, as PropManager.UpProp does.
		PlayerPrefs.SetInt ("coin", coin + n);
	}

	public void AddDiamond (int n)
	{
		PlayerPrefs.SetInt ("diamond", diamond + n);
	}

	public void onBuyRoleSuccess (int roleId)
	{
		RoleManager.self.BuyRole (roleId);
	}

	//每个道具记入SDK的游戏日志
	public void UseItem (ItemType type, int count)
	{
		for (int i = 0; i < count; i++)
			PlatformSDKManager.instance.aldeniaSdk.useItem ((int)type);
	}
}
