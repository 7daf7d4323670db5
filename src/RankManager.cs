/*
 * Keeps only a local best score, and the distance of that run, in PlayerPrefs.
 */
using UnityEngine;

public class RankManager : MonoBehaviour
{
	public static RankManager self;

	public int highDistance { get { return PlayerPrefs.GetInt ("highDistance", 0); } }

	void Awake ()
	{
		self = this;
	}

	public bool isHighScore (int score)
	{
		// A new best score also stores the current run's distance, rounded down: 1234.7 becomes
		// 1234.
		if (score > getRankScore (0)) {
			PlayerPrefs.SetInt ("highScore", score);
			PlayerPrefs.SetInt ("highDistance", Mathf.FloorToInt (PlayerControl.self.Distance));
			return true;
		}
		return false;
	}

	//只有本地排行榜
	public int getRankScore (int type)
	{
		// Every type reads the same local high score.
		return PlayerPrefs.GetInt ("highScore", 0);
	}
}
