/*
 * Builds, in code, the object tree the game scripts expect. A root "Scene" object gets one child
 * per manager and panel, each carrying the component the scripts reach through their singletons or
 * public fields, and Build fills in those fields. The root stays inactive while children are added
 * and is activated at the end, after every field is set. Find searches this tree by name, depth
 * first, and Program uses it to resolve command targets. Some names repeat (score, level, label),
 * so the first match in child order wins.
 */
using UnityEngine;

// What a Unity scene would hold: the objects named as the scripts look them up and wired as their
// public fields need. Panels start inactive but the main UI.
public static class Scene
{
	/// <summary>
	/// Find starts from this root when it is given no parent, so Build must run before any lookup.
	/// </summary>
	public static GameObject root;

	public static GameObject Build ()
	{
		Engine.Reset ();
		root = new GameObject ("Scene");
		// The root stays inactive while the tree is built; it is activated at the end of Build.
		root.SetActive (false);

		UIManager ui = Add<UIManager> ("UIManager", root);
		Add<GameManager> ("GameManager", root);
		Add<PlayerData> ("PlayerData", root);
		Add<PropManager> ("PropManager", root);
		Add<ExpManager> ("ExpManager", root);
		Add<RankManager> ("RankManager", root);
		Add<RoleManager> ("RoleManager", root);
		Add<MissionManager> ("MissionManager", root);
		Add<PuzzleManager> ("PuzzleManager", root);
		Add<PaymentManagerDemo> ("PaymentManagerDemo", root);
		MusicManager music = Add<MusicManager> ("MusicManager", root);
		// The audio source and the two clips are plain fields on MusicManager, so they are filled
		// here; the clips are empty clips that carry only a name.
		music.source = music.gameObject.AddComponent<AudioSource> ();
		music.flyClip = new AudioClip { name = "fly" };
		music.roleMusic = new AudioClip { name = "roleMusic" };
		PlayerControl player = Add<PlayerControl> ("PlayerControl", root);
		// PlayerControl moves this role object up and down when flying.
		player.role = Make ("Role", player.gameObject);

		// The house behind the UI: the camera, the mirror, the prop view, the bear and the role select.
		UIHouse house = Add<UIHouse> ("UIHouse", root);
		GameObject camera = Make ("UICamera", house.gameObject);
		camera.AddComponent<UICameraControl> ();
		camera.AddComponent<Animation> ();
		// Mirror and Prop start hidden; UIHouse opens and closes them.
		house.mirror = Make ("Mirror", house.gameObject, false);
		house.prop = Make ("Prop", house.gameObject, false);
		house.xiongDa = Make ("XiongDa", house.gameObject);
		SelectRoleUI select = house.selectRole = Add<SelectRoleUI> ("SelectRoleUI", house.gameObject);
		select.buttons = Make ("buttons", select.gameObject);
		select.selectBtn = Add<UISprite> ("selectBtn", select.gameObject);
		select.roles = Make ("roles", select.gameObject);
		// Builds four hidden objects Role1 to Role4 under roles, each with walk-in and walk-out
		// clips of 1 second and an idle clip of 2 seconds.
		for (int i = 1; i <= 4; i++) {
			Animation clips = Make ("Role" + i, select.roles, false).AddComponent<Animation> ();
			clips ["WalkIntoMirror"].length = 1f;
			clips ["WalkOutMirror"].length = 1f;
			clips ["Idle"].length = 2f;
		}

		PlatformSDKManager sdkManager = Add<PlatformSDKManager> ("PlatformSDKManager", root);
		AldeniaSDK sdk = sdkManager.aldeniaSdk = Add<AldeniaSDK> ("AldeniaSDK", root);
		sdk.appId = 1001;
		sdk.gameId = 1;
		// The SDK's camera is a Camera component added to the same UICamera object.
		sdk.mCamera = camera.AddComponent<Camera> ();
		SDKLinkUIManager link = Add<SDKLinkUIManager> ("SDKLinkUIManager", root);
		link.activityPanel = Add<ActivityPanel> ("ActivityPanel", link.gameObject, false);
		sdk.activityImg = Make ("activityImg", link.activityPanel.gameObject);
		sdk.activityImg.AddComponent<Renderer> ();
		link.rankPanel = Make ("RankPanel", link.gameObject, false);
		link.rankLabel = Add<UILabel> ("rankLabel", link.rankPanel);

		MainUI main = Add<MainUI> ("MainUI", root);
		main.actIcon = Make ("actIcon", main.gameObject, false);
		// The reward panel starts hidden; MainUI.Start calls its show.
		SevenDayRewardUI reward = main.sevenDayReward = Add<SevenDayRewardUI> ("SevenDayRewardUI", main.gameObject, false);
		reward.arrowSp = Add<UISprite> ("arrow", reward.gameObject);
		reward.items = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			reward.items [i] = Make ("day" + (i + 1), reward.gameObject);
			// The days are spaced 100 units apart on x: day1 sits at 0 and day7 at 600.
			reward.items [i].transform.localPosition = new Vector3 (100f * i, 0f, 0f);
		}

		ShopUI shop = Add<ShopUI> ("ShopUI", root, false);
		shop.RolePanel = Make ("RolePanel", shop.gameObject, false);
		shop.PropPanel = Make ("PropPanel", shop.gameObject, false);
		shop.uiHouse = house;

		SkillUI skill = Add<SkillUI> ("SkillUI", root, false);
		skill.tweenBoard = Make ("tweenBoard", skill.gameObject);
		TweenPosition slide = skill.tweenBoard.AddComponent<TweenPosition> ();
		// The skill board slides from 600 below to the tween's default end point (0,0,0) over 0.3
		// seconds.
		slide.from = new Vector3 (0f, -600f, 0f);
		slide.duration = 0.3f;
		Transform[] skills = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Each of skill1 to skill4 gets a level sprite and a buyBtn child that holds a price
			// label.
			skills [i] = Make ("skill" + (i + 1), skill.gameObject).transform;
			Add<UISprite> ("level", skills [i].gameObject);
			Add<UILabel> ("price", Make ("buyBtn", skills [i].gameObject));
		}
		skill.skill1 = skills [0];
		skill.skill2 = skills [1];
		skill.skill3 = skills [2];
		skill.skill4 = skills [3];

		StartGameUI start = Add<StartGameUI> ("StartGameUI", root, false);
		start.doubleCoinNum = Add<UILabel> ("doubleCoinNum", start.gameObject);
		start.flyerNum = Add<UILabel> ("flyerNum", start.gameObject);
		start.flyButton = Make ("flyButton", start.gameObject);
		start.doubleCoinBtn = Make ("doubleCoinBtn", start.gameObject);

		ScoreBoard scoreBoard = Add<ScoreBoard> ("ScoreBoard", root, false);
		// The coin, distance and score labels each get a scale tween that ends at scale 1.
		scoreBoard.coin = Tweened ("coin", scoreBoard.gameObject);
		scoreBoard.distance = Tweened ("distance", scoreBoard.gameObject);
		scoreBoard.score = Tweened ("score", scoreBoard.gameObject);
		scoreBoard.scoreAddLabel = Add<UILabel> ("scoreAddLabel", scoreBoard.gameObject);
		scoreBoard.coinAddLabel = Add<UILabel> ("coinAddLabel", scoreBoard.gameObject);
		scoreBoard.level = Add<UILabel> ("level", scoreBoard.gameObject);
		scoreBoard.exp = Add<UISprite> ("exp", scoreBoard.gameObject);

		ScoreCountPanel count = Add<ScoreCountPanel> ("ScoreCountUI", root, false);
		count.score = Add<UILabel> ("score", count.gameObject);
		count.distance = Add<UILabel> ("distance", count.gameObject);
		count.coin = Add<UILabel> ("coin", count.gameObject);
		count.award = Add<UILabel> ("award", count.gameObject);
		count.puzzlelabel = Add<UILabel> ("puzzlelabel", count.gameObject);
		count.peachlabel = Add<UILabel> ("peachlabel", count.gameObject);
		count.melonlabel = Add<UILabel> ("melonlabel", count.gameObject);
		GameObject[] missions = new GameObject[3];
		// Builds three mission rows, each with a detail label and an icon sprite.
		for (int i = 0; i < 3; i++) {
			missions [i] = Make ("mission" + (i + 1), count.gameObject);
			Add<UILabel> ("detail", missions [i]);
			Add<UISprite> ("icon", missions [i]);
		}
		count.mission1 = missions [0];
		count.mission2 = missions [1];
		count.mission3 = missions [2];
		count.goldBox = Make ("goldBox", count.gameObject, false);
		TweenPosition drop = count.goldBox.AddComponent<TweenPosition> ();
		// The gold box drops from y 400 over 0.5 seconds; when the tween ends it sends
		// onBoxDownAnimOver to the count panel.
		drop.from = new Vector3 (0f, 400f, 0f);
		drop.duration = 0.5f;
		drop.eventReceiver = count.gameObject;
		drop.callWhenFinished = "onBoxDownAnimOver";
		count.goldBox.AddComponent<Animation> () ["tanchu"].length = 0.5f;
		count.rewards = new GameObject[3];
		count.rewardLabels = new UILabel[3];
		// Builds three reward slots, each with a Renderer, an ItemTipProperty and a label.
		for (int i = 0; i < 3; i++) {
			count.rewards [i] = Make ("reward" + (i + 1), count.gameObject);
			count.rewards [i].AddComponent<Renderer> ();
			count.rewards [i].AddComponent<ItemTipProperty> ();
			count.rewardLabels [i] = Add<UILabel> ("label", count.rewards [i]);
		}
		count.imgs = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			count.imgs [i] = Make ("img" + (i + 1), count.gameObject);
			count.imgs [i].AddComponent<Renderer> ();
		}

		PaymentLimitTipUI limit = Add<PaymentLimitTipUI> ("PaymentLimitTipUI", root, false);
		limit.tipLabel = Add<UILabel> ("tipLabel", limit.gameObject);
		Add<ShotLoadingUI> ("ShotLoadingUI", root, false);
		ui.internetTipUI = Add<InternetTipUI> ("InternetTipUI", root, false);
		ui.activityDesUI = Add<ActivityDesUI> ("ActivityDesUI", root, false);
		ui.activityDesUI.info = Add<UILabel> ("info", ui.activityDesUI.gameObject);
		ui.gameCenterUI = Add<GameCenterUI> ("GameCenterUI", root, false);
		ui.gameCenterUI.tipLabel = Add<UILabel> ("tipLabel", ui.gameCenterUI.gameObject);
		RescurrectionUI revive = Add<RescurrectionUI> ("RescurrectionUI", root, false);
		revive.beatLabel = Add<UILabel> ("beatLabel", revive.gameObject);
		ui.AlertTipUI = Make ("AlertTipUI", root, false);
		ui.alertTipLabel = Add<UILabel> ("alertTipLabel", ui.AlertTipUI);

		SingleplankBridge bridge = Add<SingleplankBridge> ("SingleplankBridge", root);
		bridge.gameObject.AddComponent<GravityController> ();
		bridge.pointer = Add<UISprite> ("pointer", bridge.gameObject);
		Add<TextureMove> ("TextureMove", root).gameObject.AddComponent<Renderer> ();

		// UIManager's panel fields point at the panels built above; PropUI, MissionUI and PuzzleUI
		// are empty inactive objects.
		ui.MainUI = main.gameObject;
		ui.ShopUI = shop.gameObject;
		ui.ScoreCountUI = count.gameObject;
		ui.StartGameUI = start.gameObject;
		ui.PropUI = Make ("PropUI", root, false);
		ui.MissionUI = Make ("MissionUI", root, false);
		ui.UpgradeUI = skill.gameObject;
		ui.PuzzleUI = Make ("PuzzleUI", root, false);
		ui.RescurrectionUI = revive.gameObject;
		ui.UICamera = camera;

		root.SetActive (true);
		return root;
	}

	// The first object of that name in the scene, depth first.
	public static GameObject Find (string name, Transform parent = null)
	{
		parent = parent ?? root.transform;
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild (i);
			// A child's own name is tested before its subtree, and its later siblings after that.
			// Looking up "score" finds the ScoreBoard label before the ScoreCountUI one, because
			// ScoreBoard was added first.
			GameObject found = child.gameObject.name == name ? child.gameObject : Find (name, child);
			if (found != null)
				return found;
		}
		// Returns null when nothing matches; Program.Named turns that into an error.
		return null;
	}

	static GameObject Make (string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	static UILabel Tweened (string name, GameObject parent)
	{
		UILabel label = Add<UILabel> (name, parent);
		// The scale tween's target is set to scale 1.
		label.gameObject.AddComponent<TweenScale> ().to = new Vector3 (1f, 1f, 1f);
		return label;
	}
}
