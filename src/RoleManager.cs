/*
 * Tracks the chosen role and which of the four roles are bought, in PlayerPrefs; role 1 always
 * counts as bought.
 */
using UnityEngine;

public class RoleManager : MonoBehaviour
{
	public static RoleManager self;
	//角色1..4的金币加成，4号是猴王
	float[] coinAdds = new float[4] {0f, 0.1f, 0.2f, 0.3f};

	public int roleId {
		get { return PlayerPrefs.GetInt ("roleId", 1); }
		set { PlayerPrefs.SetInt ("roleId", value); }
	}

	void Awake ()
	{
		self = this;
	}

	public void BuyRole (int id)
	{
		PlayerPrefs.SetInt ("role_" + id, 1);
	}

	//1号角色一开始就有
	public bool IsBought (int id)
	{
		return id == 1 || PlayerPrefs.GetInt ("role_" + id, 0) == 1;
	}

	public float GetCoinAdd ()
	{
		// roleId 1 to 4 maps to index 0 to 3: role 3 gives a bonus of 0.2.
		return coinAdds [roleId - 1];
	}

	public int GetNextLockId ()
	{
		// Returns the first unbought id from 1 to 4; when all are bought it returns the current
		// role.
		for (int id = 1; id <= coinAdds.Length; id++) {
			if (!IsBought (id))
				return id;
		}
		return roleId;
	}

	public bool isMonkeyKing ()
	{
		return roleId == 4;
	}
}
