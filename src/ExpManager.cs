/*
 * Keeps the level and experience in PlayerPrefs and reports the fraction of the current level that
 * is filled.
 */
using UnityEngine;

public class ExpManager : MonoBehaviour
{
	public static ExpManager self;

	public int curLevel { get { return PlayerPrefs.GetInt ("level", 1); } }

	void Awake ()
	{
		self = this;
	}

	//跑的距离即经验，每级需要 curLevel * 1000
	public void AddExp (float distance)
	{
		int exp = PlayerPrefs.GetInt ("exp", 0) + Mathf.FloorToInt (distance);
		int level = curLevel;
		// Carried experience keeps raising the level: at level 1 with 2500 exp, 1000 is spent to
		// reach level 2, and 1500 is below 2000, so the result is level 2 with 1500 left.
		while (exp >= level * 1000) {
			exp -= level * 1000;
			level++;
		}
		PlayerPrefs.SetInt ("exp", exp);
		PlayerPrefs.SetInt ("level", level);
	}

	public float GetCurLevelPercent ()
	{
		return PlayerPrefs.GetInt ("exp", 0) / (curLevel * 1000f);
	}
}
