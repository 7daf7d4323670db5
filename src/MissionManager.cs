/*
 * Holds three fixed mission sets and picks the current one from the saved missionIndex.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
	public static MissionManager self;
	public MissionList curMission;

	MissionList[] missionLists = new MissionList[] {
		new MissionList { awardDetail = "金币x500", missions = new Mission[] {
			new Mission { detail = "跑到1000米" },
			new Mission { detail = "收集200个金币" },
			new Mission { detail = "使用1次起飞" } } },
		new MissionList { awardDetail = "金币x1000", missions = new Mission[] {
			new Mission { detail = "跑到3000米" },
			new Mission { detail = "收集500个金币" },
			new Mission { detail = "使用1次双倍金币" } } },
		new MissionList { awardDetail = "钻石x5", missions = new Mission[] {
			new Mission { detail = "跑到5000米" },
			new Mission { detail = "收集1000个金币" },
			new Mission { detail = "得到10000分" } } }
	};

	void Awake ()
	{
		self = this;
		// With no saved index, the first set is used.
		curMission = missionLists [PlayerPrefs.GetInt ("missionIndex", 0)];
	}

	public void GotoNextMission ()
	{
		// The index wraps around: after the last set (index 2) it goes back to 0.
		int index = (PlayerPrefs.GetInt ("missionIndex", 0) + 1) % missionLists.Length;
		PlayerPrefs.SetInt ("missionIndex", index);
		curMission = missionLists [index];
	}
}
