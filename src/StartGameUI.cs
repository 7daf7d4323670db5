/*
 * Runs the in-game start buttons for flying and double coins, which close themselves after
 * showTime seconds. Enabling it resets the timer and makes the Monkey King role take off at once.
 * OnFly spends a start flyer, or, if none are held, saves the game state, pauses and opens the
 * prop shop. OnDouble spends a double-coin item and starts the effect.
 */
using UnityEngine;
//游戏中看见
public class StartGameUI : MonoBehaviour {
	//游戏中道具使用UI的静态客户端
	public static StartGameUI self = null;
	//游戏界面中间的一坨按钮
	public UILabel doubleCoinNum;
	public UILabel flyerNum;
	public GameObject flyButton;
	public GameObject doubleCoinBtn;
	private float upTime = 0;
	
	public static float showTime = 3;

	//是否显示按钮
	public bool isActive = true;
	// Use this for initialization
	void Start () {
		// self is assigned in Start, so other scripts see null until this object's first frame.
		self = this;
	}
	
	void OnEnable()
	{
		// Resetting here lets the panel stay up for the full showTime each time it opens.
		upTime = 0;
		//如果是猴子就飞起来
		if(RoleManager.self.isMonkeyKing())
		{
			flyButton.SetActive(false);
			MusicManager.self.PlayFly ();
			// The automatic take-off passes 2 as the last argument, while a bought take-off in
			// OnFly passes 3.
			PlayerControl.self.StartFly(50,40,PropManager.self.GetStartFlyerTime(),2);
		}
	}
	// Update is called once per frame
	void Update () {
		flyerNum.text = PropManager.self.GetPropNum (PropType.StartFlyer).ToString ();
		// Counts up to showTime (3 s by default), then hides the whole panel.
		upTime += Time.deltaTime;
		if (upTime > showTime) {
			UIManager.self.ShowPanel (UIManager.self.StartGameUI, false);
		}
	}

	void OnFly(){
		// The prop count and the player's item store are both lowered by one.
		if (PropManager.self.GetPropNum (PropType.StartFlyer) > 0) {
			PropManager.self.AddPropNum (PropType.StartFlyer, -1);
			
			MusicManager.self.PlayFly ();
			PlayerData.self.UseItem (ItemType.StartFlyer, 1);
			PlayerControl.self.StartFly (50, 40, PropManager.self.GetStartFlyerTime (), 3);
			flyButton.SetActive (false);
		} else {
			//打开购买界面
			Master.preGameState = Master.gameState;
			// The previous state is stored first so the game can return to it after pausing.
			Master.gameState = GameState.Pause;
			UIManager.self.ShowPanel(UIManager.self.PropUI,true);
		}
	}


	void OnDouble ()
	{
		if (PropManager.self.GetPropNum (PropType.PlayTimeDoubleCoin) > 0) {
			// Nothing happens with no items, and the button is hidden only after a use.
			PlayerData.self.UseItem (ItemType.PlaytimeDoubleCoin, 1);
			PropManager.self.StartPlayTimeDoubleCoin ();
			doubleCoinBtn.SetActive (false);
		}
	}
}
