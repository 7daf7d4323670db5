/*
 * Shows the end-of-run results on this UI. Enabling it restarts the scale tweens on the score,
 * coin and distance labels and starts ScoreAnim. ScoreAnim first adds the run distance as
 * experience and submits the level-boosted score when it is a high score. It then reveals the
 * score, coin and distance labels one after another and counts the score up from the raw value.
 * Last, it refreshes the level, the experience bar and the two bonus labels.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoard : MonoBehaviour
{
	public UILabel coin;
	public UILabel distance;
	public UILabel score;
	public UILabel scoreAddLabel;
	public UILabel coinAddLabel;
	public UILabel level;
	public UISprite exp;
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnEnable ()
	{
		// Started by name, ScoreAnim runs at once up to its first yield, so AddExp has already
		// happened by the time the lines below read the level and the level percent.
		StartCoroutine ("ScoreAnim");
		score.GetComponent<TweenScale> ().Reset ();
		score.GetComponent<TweenScale> ().enabled = true;

		coin.GetComponent<TweenScale> ().Reset ();
		coin.GetComponent<TweenScale> ().enabled = true;
		distance.GetComponent<TweenScale> ().Reset ();
		distance.GetComponent<TweenScale> ().enabled = true;
		
		// The bar's x scale is linear in the level fraction, e.g. 0.5 gives 187.6203; y and z stay
		// fixed.
		exp.transform.localScale = new Vector3 (375.2406f * ExpManager.self.GetCurLevelPercent (), 43.81f, 0f);
		level.text = ExpManager.self.curLevel.ToString ();
	}

	private IEnumerator ScoreAnim ()
	{
		score.text = string.Empty;
		coin.text = string.Empty;
		distance.text = string.Empty;
		scoreAddLabel.text = string.Empty;
		// This runs before curLevel is read, so a level gained from this run's distance already
		// boosts this run's score.
		ExpManager.self.AddExp (PlayerControl.self.Distance);

		// Each level adds one percent, e.g. Score 1000 at level 20 gives totalScore 1200.
		float totalScore = PlayerControl.self.Score * (1 + ExpManager.self.curLevel / 100f);
		float curScore = PlayerControl.self.Score;
		// Five percent of the bonus per tick, so the count-up takes about 20 ticks, e.g. 1200 -
		// 1000 = 200 and a step of 10. With no bonus (level 0 or score 0) the step is 0 and the
		// loop below is skipped.
		float stepf = (totalScore - curScore) * 0.05f;
		//排行榜
		
		if (RankManager.self.isHighScore (Mathf.FloorToInt (PlayerControl.self.Score * (1 + ExpManager.self.curLevel / 100f)))) {
			// The submitted score is the same floored boosted total shown later, along with the
			// floored distance and the revive count.
			PlatformSDKManager.instance.onGameOver (Mathf.FloorToInt (PlayerControl.self.Score * (1 + ExpManager.self.curLevel / 100f)), 
				Mathf.FloorToInt (PlayerControl.self.Distance), PlayerData.self.reviveCount);
		}
		

		yield return new WaitForSeconds (0.1f);
		// The final total flashes first, and the count-up below then restarts from the raw score.
		score.text = Mathf.FloorToInt (totalScore) + string.Empty;
		yield return new WaitForSeconds (0.3f);
		// The coin shown includes the role's coin bonus fraction, e.g. 200 coins with a 0.1 bonus
		// shows 220.
		coin.text = Mathf.FloorToInt (PlayerControl.self.PlayCoin * (1 + RoleManager.self.GetCoinAdd ())).ToString ();
		yield return new WaitForSeconds (0.3f);
		distance.text = Mathf.FloorToInt (PlayerControl.self.Distance).ToString () + "M";
		yield return new WaitForSeconds (0.3f);
		// The last tick can step past totalScore, e.g. a 150.5 step lands on 1000 + 20 × 150.5
		// before the loop ends, and the label shows that floored value.
		while (curScore < totalScore) {
			yield return new WaitForSeconds (0.01f);
			curScore += stepf;
			score.text = Mathf.FloorToInt (curScore).ToString ();
		}
		float targetFillamount = ExpManager.self.GetCurLevelPercent ();
		float step = 0;
		level.text = ExpManager.self.curLevel.ToString ();
		// Repeats the OnEnable bar update so the bar matches the level after the count-up.
		exp.transform.localScale = new Vector3 (375.2406f * ExpManager.self.GetCurLevelPercent (), 43.81f, 0f);

		// Each bonus label shows only the added part: score × level / 100 and coins × coin bonus,
		// both floored.
		scoreAddLabel.text = "加成\n+" + Mathf.FloorToInt (PlayerControl.self.Score * (ExpManager.self.curLevel / 100f));
		coinAddLabel.text = "加成\n+" + Mathf.FloorToInt (PlayerControl.self.PlayCoin * RoleManager.self.GetCoinAdd ());
	}
}
