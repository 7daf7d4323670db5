/*
 * Static store of dropped items, each counted in PlayerPrefs: peaches, melons, activity items per
 * activity id, and a 4×4 grid of puzzle cards under the keys card_i_j. InitActivity sets the
 * current activity, and OpenBox reads it to decide whether a third item drops. ServerCallback
 * fills the card grid one cell at a time.
 */
using UnityEngine;

//掉落物品，总数存在PlayerPrefs
public static class ItemDropMgr
{
	//当前掉落活动，0表示没有
	static int actId;
	static System.Random random = new System.Random ();
	static string[] names = new string[2] {"桃子", "西瓜"};

	public static int GetPeach ()
	{
		return PlayerPrefs.GetInt ("peach", 0);
	}

	public static int GetMelon ()
	{
		return PlayerPrefs.GetInt ("melon", 0);
	}

	public static int GetCard (int i, int j)
	{
		return PlayerPrefs.GetInt ("card_" + i + "_" + j, 0);
	}

	public static int GetActivity (int actId)
	{
		return PlayerPrefs.GetInt ("activity_" + actId, 0);
	}

	public static void InitActivity (int id)
	{
		actId = id;
	}

	//两个桃子或西瓜（各1~3个），活动期间再加一个活动物品（类型12）
	public static void OpenBox (IOpenBox box)
	{
		// When an activity is set, n is 3, and the third entry is type 12 with count 1, stored
		// under activity_<id>.
		int n = actId != 0 ? 3 : 2;
		int[][] iconArr = new int[n][];
		string[] tipArr = new string[n];
		for (int i = 0; i < n; i++) {
			// random.Next(2) gives 0 for a peach or 1 for a melon; Next(1, 4) gives a count of 1
			// to 3.
			int type = i < 2 ? random.Next (2) : 12;
			int count = i < 2 ? random.Next (1, 4) : 1;
			string key = type == 0 ? "peach" : type == 1 ? "melon" : "activity_" + actId;
			int total = PlayerPrefs.GetInt (key, 0) + count;
			PlayerPrefs.SetInt (key, total);
			// Each entry holds the type, the amount dropped and the new total: 2 peaches added to
			// 5 stored gives {0, 2, 7}.
			iconArr [i] = new int[] {type, count, total};
			tipArr [i] = (i < 2 ? names [type] : "活动物品") + "x" + count;
		}
		box.ShowAnim (iconArr, tipArr);
	}

	//服务器发了一块拼图：放进第一个空格子，全满时加到0,0
	public static void ServerCallback (bool ok)
	{
		if (!ok)
			return;
		// Cells are checked row by row: card_0_0, card_0_1 and so on up to card_3_3.
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				if (GetCard (i, j) == 0) {
					PlayerPrefs.SetInt ("card_" + i + "_" + j, 1);
					return;
				}
			}
		}
		PlayerPrefs.SetInt ("card_0_0", GetCard (0, 0) + 1);
	}
}
