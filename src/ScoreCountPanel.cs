/*
 * Runs the results panel shown after a game. On enable it parks the reward objects at x = 2000,
 * clears their labels, fills in the puzzle, peach and melon totals, and hands itself to
 * ItemDropMgr.OpenBox as an IOpenBox. ShowAnim takes the drop list (one [type, count, total] row
 * per reward), restarts the gold box's fall tween and sets each reward's type, texture and count.
 * When the fall finishes, onBoxDownAnimOver plays the box's open clip, and openAnimOver then
 * tweens the rewards out of the box and hides the box. The panel also slides mission rows to the
 * next mission, rotates a strip of images with next and last, and routes its buttons to the menu,
 * shop and other panels.
 */
using UnityEngine;
using System.Collections;

public class ScoreCountPanel : MonoBehaviour,IOpenBox
{
	//user数据
	public UILabel score;	//分数
	public UILabel distance;//距离
	public UILabel coin;	//金币
	public UILabel award;	//得到的任务奖励

	//任务
	private MissionList curMission;
	/// <summary>
	/// Set in Awake, so it points at the latest instance to wake.
	/// </summary>
	public static ScoreCountPanel self;
	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;
	public GameObject goldBox;

	//掉落物品展示
	public GameObject[] rewards;
	public UILabel[] rewardLabels;

	public GameObject[] imgs;

	private bool allcomplete;
	public UILabel puzzlelabel;
	public UILabel peachlabel;
	public UILabel melonlabel;

	private bool isBoxDown = true;//开箱前宝箱会从场景上下落并开箱
	//掉落物品个数
	private int rewardCount = 2;


	void Awake ()
	{
		self = this;
	}
	
	void onRankClick ()
	{
		SDKLinkUIManager.instance.showRank ();
	}
	/**
	 * 宝箱下落动画结束
	 */
	void onBoxDownAnimOver ()
	{
		// isBoxDown is raised by ShowAnim and cleared by openAnimOver, so a second tween callback
		// in the same cycle does nothing.
		if (!isBoxDown) {//这个函数时TweenTool的回调函数，只在宝箱下落时运行一次
			return;
		}
		Debug.Log ("onBoxDownAnimOver");
		StartCoroutine ("openBoxAnim");

	}
	/**
	 * 宝箱打开动画
	 **/
	IEnumerator openBoxAnim ()
	{		
		// The wait below matches the clip length so the rewards only appear once the box has
		// opened.
		goldBox.animation.Play ("tanchu");
		yield return new WaitForSeconds (goldBox.animation ["tanchu"].length);
		openAnimOver ();

	}

	/**
	 * 宝箱打开动画完成，显示物品
	 */
	void openAnimOver ()
	{
		Debug.Log ("AnimationOver.ShowReward.");
		//第一次打开后将isBoxDown设为false
		isBoxDown = false;
		// Called by name, so the coroutine can be stopped by name later.
		StartCoroutine ("showReward");
	}
	/**
	 * 显示物品（伸出，缩放，转动）
	 */
	IEnumerator showReward ()
	{
		//物品设到原位
		for (int i=0; i<rewardCount; i++) {
			// Every reward starts tiny at the box's centre, the point the tweens below move it
			// from.
			rewards [i].transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			rewards [i].transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<rewardCount; i++) {
			//物品伸出
			TweenScale.Begin (rewards [i], 0.3f, new Vector3 (22f, 0.72f, 23f));
			// Layout by count: with two rewards, index 0 goes to x = 145 and index 1 to x = -145.
			// Otherwise index 0 stays at the centre, index 1 goes to x = 220, and every later
			// index goes to x = -220.
			if (rewardCount != 2) {
				if(i!=0){
					TweenPosition.Begin (rewards [i], 0.3f, new Vector3 (220f*(i==1?1:-1), 0f, 0f));
				}
			} else {
				TweenPosition.Begin (rewards [i], 0.3f, new Vector3 (145f * (i==0?1:-1), 0f, 0f));
			}

			//将缩放设回原始大小
			rewards [i].transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			// Set right after TweenScale.Begin and TweenPosition.Begin, these take the same tiny,
			// centred values as the first loop.
			rewards [i].transform.localPosition = Vector3.zero;
		}
		// The box is deactivated 0.1 s into the 0.3 s reward tweens.
		yield return new WaitForSeconds (0.1f);
		goldBox.SetActive (false);
	}

	void Start ()
	{
		
	}

	void OnUpgrade ()
	{
		UIManager.self.ShowPanel (UIManager.self.UpgradeUI, true);
	}

	void onDetailClick ()
	{
		UIManager.self.ShowPanel (UIManager.self.PuzzleUI, true);
	}

	public void UpdatePlayerData ()
	{
	}

	void OnEnable ()
	{
		foreach (GameObject obj in rewards) {
			// Moves each reward to x = 2000 so it stays apart until showReward puts it back at the
			// origin.
			obj.transform.localPosition = new Vector3 (2000f, 0f, 0f);
		}
		foreach (UILabel label in rewardLabels) {
			label.text = string.Empty;
		}
		setLabelValues ();
		// Labels are filled before the drop request, so the totals show whatever ItemDropMgr holds
		// at this moment.
		getDropItems ();
	}
	/**
	 * 获取物品掉落信息
	 */
	void getDropItems ()
	{
		
		ItemDropMgr.OpenBox (this);
	}

	/**
	 * 显示宝箱下落动画（获取的物品从宝箱中伸出开箱）
	 */
	public void ShowAnim (int[][] iconArr, string[] tipArr)
	{
		//显示宝箱
		goldBox.SetActive (true);
		//宝箱开始降落
		isBoxDown = true;
		// Reset rewinds the fall tween and enabling it replays it; its end is what reaches
		// onBoxDownAnimOver.
		goldBox.GetComponent<TweenPosition> ().Reset ();
		goldBox.GetComponent<TweenPosition> ().enabled = true;
		int[] icon = null;
		rewardCount = 3;

		// rewardCount follows the drop list, so rewards and rewardLabels need at least
		// iconArr.Length entries, and each row needs at least two values (three for the log line).
		rewardCount = iconArr.Length;
		for (int i = 0; i < iconArr.Length; i++) {
			icon = iconArr [i];
			Debug.Log ("Type:" + icon [0] + " Count:" + icon [1] + " TotalCount:" + icon [2]);
			//根据掉落类型显示不同的奖励图片
			//兼容以前的类型，后台给的类型为0,1...配置表用的类型为1,2...需要+1
			string imgName = (icon [0] + 1) + string.Empty;
			// Type 9 picks a sprite by count: under 300 uses _1, 300 to 499 uses _2, and 500 or more
			// uses _3.
			if (imgName == "9") {//初级重生鹅
				if (icon [1] < 300)
					imgName += "_1";
				else if (icon [1] >= 300 && icon [1] < 500)
					imgName += "_2";
				else
					imgName += "_3";
			} else if (imgName == "13") {//天启鹅
				imgName += "_" + PlatformSDKManager.instance.aldeniaSdk.dropActId;
			}

			rewards [i].GetComponent<ItemTipProperty> ().type = icon [0];
			// StartCoroutine by name takes one argument, so the index and name are joined with
			// "|". E.g. a row [8, 350, ...] makes "9", then "9_2", and sends "0|reward_9_2" for
			// the first reward.
			StartCoroutine ("loadRewardImg", i + "|reward_" + imgName);

			
			
			//物品数量设在子节点中
			rewardLabels [i].text = "x" + icon [1];
			

		}

	}
	/**
	 * 拆解普通物品为卡片碎片，通知服务器
	 */
	public void SendCardToServer ()
	{
		PlatformSDKManager.instance.aldeniaSdk.getPuzzlePieceData ();
		
	
	}

	void loadRewardImgs ()
	{
		for (int i=0; i<rewardCount; i++) {
		}
	}
	IEnumerator loadRewardImg (string data)
	{
		string[] dataArr = data.Split ("|" [0]);
		// The texture comes from Resources path "reward/<name>". A missing asset makes the as-cast
		// give null, and that null is assigned.
		rewards [int.Parse (dataArr [0])].renderer.material.mainTexture = Resources.Load ("reward/" + dataArr [1]) as Texture;
		yield return 1;
	}
	/**
	 * 返回到游戏首页
	 **/
	void OnClose ()
	{
		OnMenu ();
	}

	/**
	 * 显示奖励物品
	 * */
	void setLabelValues ()
	{
		puzzlelabel.text = getCardCount () + string.Empty;
		peachlabel.text = ItemDropMgr.GetPeach () + string.Empty;
		melonlabel.text = ItemDropMgr.GetMelon () + string.Empty;
	}

	/**
	 * 返回有几个批次的卡片
	 */
	int getCardCount ()
	{
		// Counts the cells of a 4×4 card grid that hold at least one card, so the result is 0 to
		// 16.
		int count = 0;
		for (int i=0; i<4; i++) {
			for (int j=0; j<4; j++) {
				if (ItemDropMgr.GetCard (i, j) > 0) {
					count++;
				}
			}
		}
		return count;
	}
	IEnumerator ShowAwardPuzzle ()
	{
		yield return new WaitForSeconds (1f);

		PuzzleManager.self.ShowAwardPuzzle ();
	}
	void UpdateMissionInfo (GameObject missionUI, int id)
	{
		// Needs curMission.missions to have an entry at id; the row's child objects named "detail"
		// and "icon" must exist.
		missionUI.transform.FindChild ("detail").GetComponent<UILabel> ().text = curMission.missions [id].detail;
		UISprite icon = missionUI.transform.FindChild ("icon").GetComponent<UISprite> ();
		// An incomplete mission also clears allcomplete; this method never sets it back to true.
		if (curMission.missions [id].isComplete) {
			icon.spriteName = "7";
		} else {
			allcomplete = false;
			icon.spriteName = "6";
		}
	}

	IEnumerator GetAward ()
	{
		Debug.Log ("Get Award");

		yield return new WaitForSeconds (2);
		
		award.text = string.Empty;

		StartCoroutine ("ChangeMission");
	}

	IEnumerator ChangeMission ()
	{
		Debug.LogWarning ("Score Count Panel ChangeMission");
		
		MissionManager.self.GotoNextMission ();
		curMission = MissionManager.self.curMission;
		
		// Each row slides 200 units past the left edge, starting 0.5 s apart, and the rows are
		// refilled only after all three have left.
		TweenPosition.Begin (mission1, 0.6f, new Vector3 (-Screen.width - 200, mission1.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		TweenPosition.Begin (mission2, 0.6f, new Vector3 (-Screen.width - 200, mission2.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		TweenPosition.Begin (mission3, 0.6f, new Vector3 (-Screen.width - 200, mission3.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		
		
		// Rows 1 to 3 show missions 0 to 2, so the new mission needs at least three entries.
		UpdateMissionInfo (mission1, 0);
		// Each row jumps to 200 units past the right edge and slides in to x = -150, keeping its
		// own y.
		mission1.transform.localPosition = new Vector3 (Screen.width + 200, mission1.transform.localPosition.y, 0);
		TweenPosition.Begin (mission1, 0.6f, new Vector3 (-150, mission1.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		
		UpdateMissionInfo (mission2, 1);
		mission2.transform.localPosition = new Vector3 (Screen.width + 200, mission2.transform.localPosition.y, 0);
		TweenPosition.Begin (mission2, 0.6f, new Vector3 (-150, mission2.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		
		UpdateMissionInfo (mission3, 2);
		mission3.transform.localPosition = new Vector3 (Screen.width + 200, mission3.transform.localPosition.y, 0);
		TweenPosition.Begin (mission3, 0.6f, new Vector3 (-150, mission3.transform.localPosition.y, 0));
		yield return new WaitForSeconds (0.5f);
		
		
		// The award text appears only after all three rows have slid in.
		award.text = "奖励:" + curMission.awardDetail;
	}
	
	void OnMenu ()
	{
		UIManager.self.ShowPanel (UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu ();

		// Cancels any Invoke or InvokeRepeating calls still pending on this component.
		CancelInvoke ();
	}

	void ShowRoleUI (int roleId)
	{
		SelectRoleUI.self.curRoleId = roleId;
		GameManager.self.OnMenu ();
		UIManager.self.MainUI.SendMessage ("OnShop");
	}

	void OnRestart ()
	{
		UIManager.self.ShowPanel (UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu ();
		// Restart opens the shop with the role browser on RoleManager's next locked role.
		SelectRoleUI.self.curRoleId = RoleManager.self.GetNextLockId ();
		UIManager.self.MainUI.SendMessage ("OnShop");
		CancelInvoke();
	}
	/// <summary>
	/// curImg starts at -1, so the first next moves to 0 and the first last wraps to imgs.Length -
	/// 1.
	/// </summary>
	int lastImg = -1;
	int curImg = -1;
	bool fromRight = true;
	void next ()
	{
		// Ignored while the panel is hidden.
		if (!this.gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg++;

		if (curImg >= imgs.Length)
			curImg = 0;
		fromRight = true;
		changeImg ();
	}

	void last ()
	{

		if (!this.gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg--;

		if (curImg < 0)
			curImg = imgs.Length - 1;
		fromRight = false;
		changeImg ();
	}
	
	void changeImg ()
	{
		if (curImg < 0 || curImg > imgs.Length)
			return;
		Vector3 dir = new Vector3 (200f, 0f, 0f);
		// Rotates the images by one before they move: left for next, right for last.
		GameObject[] lastImgs = (GameObject[])imgs.Clone ();
		// For next, slot i takes the old slot i + 1, wrapping round. With six images the new
		// imgs[0] is the old imgs[1] and the new imgs[5] is the old imgs[0]; last does the
		// reverse.
		for (int i=0; i<imgs.Length; i++)
			imgs [i] = lastImgs [(i + (fromRight ? 1 : imgs.Length - 1)) % imgs.Length];
		for (int i=0; i<imgs.Length; i++) {
			// Only slots 0 to 4 are placed, at x = -480, -240, 0, 240 and 480.
			if (Mathf.Abs (i - 2) <= 2) {
				// The five slots are spaced evenly, 240 apart, around the centre slot 2.
				TweenPosition.Begin (imgs [i], 0.3f, dir * (i - 2) * 1.2f);
			} else {
				// Any slot past 4, such as the sixth of six images, is parked at twice the screen
				// width.
				imgs [i].transform.localPosition = new Vector3 (Screen.width * 2f, 0f, 0f);
			}
		}
		
	}
	private IEnumerator loadImgs ()
	{
		// Only six paths exist, so imgs must not have more than six entries.
		string[] imgPath = new string[6]{
			"1",
			"2",
			"3",
			"4",
			"5",
			"6"
		};
		for (int i = 0; i < imgs.Length; i++) {
			Texture tex = Resources.Load ("scoreCount/" + imgPath [i]) as Texture;
			// Waits one frame after each load before assigning it.
			yield return 1;
			imgs [i].renderer.material.mainTexture = tex;
		}
	}
}
