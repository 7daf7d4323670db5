/*
 * Drives the game's screens through the messages their buttons and animation events send, then
 * checks panel visibility, coins, levels, labels and textures. Each test starts from the fresh
 * launch that SceneTest builds and moves game time with Wait, which runs whole frames of 1/30 s,
 * so waits straddle the time under test, such as 2.9 s and then 0.2 s around a three-second delay.
 * The static helpers at the top look objects up by name in the built scene. Prefs set after
 * launch, as in the skill and chest tests, stand for saved data the game is expected to pick up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	static T Get<T> (string name) where T : Component => Find (name).GetComponent<T> ();
	/// <summary>
	/// Uses activeSelf, so an object counts as shown by its own flag even when a parent is
	/// inactive.
	/// </summary>
	static bool On (string name) => Find (name).activeSelf;
	static void Open (string name, bool show = true) => UIManager.self.ShowPanel (Find (name), show);
	/// <summary>
	/// Reads the local x, not the world position, so the parent's placement doesn't enter these
	/// checks.
	/// </summary>
	static float X (string name) => Find (name).transform.localPosition.x;
	static int Coin => PlayerData.self.coin;
	/// <summary>
	/// Looks up a part under a skill row by a '/' path, such as "buyBtn/price" in Price.
	/// </summary>
	static Transform Skill (int i, string part) => Find ("skill" + i).transform.Find (part);
	static string Price (int i) => Skill (i, "buyBtn/price").GetComponent<UILabel> ().text;
	static ScoreCountPanel Result => Get<ScoreCountPanel> ("ScoreCountUI");

	[Fact]
	public void LoginRewardPaysByStreakDay ()
	{
		// The first launch opens the login reward at once, with the arrow at the first day's x of
		// 6.5.
		Assert.True (On ("SevenDayRewardUI"));
		Assert.Equal (6.5f, X ("arrow"));
		Send ("SevenDayRewardUI", "OnSure");
		Assert.True (Coin == 500 && !On ("SevenDayRewardUI") && On ("AlertTipUI"));
		Assert.Contains ("500", Get<UILabel> ("alertTipLabel").text);
		// After the first claim, the stored login day decodes to today's date followed by "_1_1".
		Assert.Equal (DateTime.Now.ToString ("yyyyMMdd") + "_1_1", MD5Code.Decode (PlayerPrefs.GetString ("loginDay")));
		// day 3 claimed on another day of the month
		PlayerPrefs.SetString ("loginDay", MD5Code.Encode (DateTime.Now.Day % 28 + 1 + "_3_1"));
		// DateTime.Now.Day % 28 + 1 never equals today's day: the 27th gives 28, the 28th gives 1
		// and the 31st gives 4.
		Get<MainUI> ("MainUI").sevenDayReward.show ();
		// Shown again, the arrow is expected 300 further on, at 306.5, and OnSure is expected to
		// add 2000 to the 500 from the first claim.
		Assert.Equal (306.5f, X ("arrow"));
		Send ("SevenDayRewardUI", "OnSure");
		Assert.Equal (2500, Coin);
	}

	[Fact]
	public void SameDayRewardShowsNothing ()
	{
		// Claiming first means a second show on the same day leaves the panel hidden.
		Send ("SevenDayRewardUI", "OnSure");
		Get<MainUI> ("MainUI").sevenDayReward.show ();
		Assert.False (On ("SevenDayRewardUI"));
		// Building the scene and running its first frame repeats a launch as SceneTest does, but
		// without clearing prefs, so the stored login day still holds and the coin stays at 500.
		Scene.Build ();
		Engine.Tick (0f);
		Assert.False (On ("SevenDayRewardUI"));
		Assert.Equal (500, Coin);
	}

	[Fact]
	public void ShopTabsAndBack ()
	{
		// Opening the shop hides MainUI, and each tab then shows only its own panels.
		Send ("MainUI", "OnShop");
		Send ("ShopUI", "OnSkill");
		Assert.True (On ("Mirror") && On ("Prop") && On ("Role1") && !On ("MainUI"));
		Send ("ShopUI", "OnRole");
		Assert.True (On ("RolePanel") && !On ("Mirror") && !On ("Prop"));
		Send ("ShopUI", "OnProp");
		Assert.True (!On ("RolePanel") && On ("Mirror") && !On ("Prop"));
		Send ("ShopUI", "OnPet");
		// Plays the shop clip so the test can check that OnBack stops it.
		Find ("UICamera").animation.Play ("shop");
		Send ("ShopUI", "OnBack");
		Assert.True (!On ("Role1") && !On ("ShopUI") && !On ("Mirror") && On ("XiongDa") && On ("MainUI"));
		Assert.False (Find ("UICamera").animation.IsPlaying ("shop"));
	}

	[Fact]
	public void CameraEventsSwitchPanels ()
	{
		// Role 2 is set first, so ShowShopUI is expected to bring up Role2 walking into the mirror
		// instead of XiongDa.
		SelectRoleUI.self.curRoleId = 2;
		Send ("UICamera", "ShowShopUI");
		Assert.True (!On ("XiongDa") && On ("Role2") && On ("ShopUI"));
		Assert.True (Find ("Role2").animation.IsPlaying ("WalkIntoMirror"));
		Send ("UICamera", "ShowMissionUI");
		Assert.True (On ("MissionUI"));
		// MainUI is hidden before each return, so the check shows that the event itself reopens
		// it.
		Open ("MainUI", false);
		Find ("UICamera").animation.Play ("shop");
		Send ("UICamera", "ShopBackMain");
		Assert.True (On ("XiongDa") && On ("MainUI") && !Find ("UICamera").animation.IsPlaying ("shop"));
		Open ("MainUI", false);
		Send ("UICamera", "ShowMainUI");
		Assert.True (On ("MainUI"));
	}

	[Fact]
	public void RoleSelectWalksBoundedSelectsAndShowsInfo ()
	{
		// From the first role, OnPre and then 1.1 s leave the role at 1; 1.1 s is 33 frames of
		// 1/30 s, enough for the walk-out.
		Send ("SelectRoleUI", "OnPre");
		Wait (1.1f);
		Send ("SelectRoleUI", "OnNext");
		Assert.True (Find ("Role1").animation.IsPlaying ("WalkOutMirror"));
		Wait (1.1f);
		Assert.Equal (2, SelectRoleUI.self.curRoleId);
		Assert.True (!On ("Role1") && On ("Role2") && Find ("Role2").animation.IsPlaying ("WalkIntoMirror"));
		Assert.True (MusicManager.self.source.isPlaying);
		Send ("SelectRoleUI", "OnSelect");
		// Wait(0f) still runs one frame, since Tick runs at least one.
		Wait (0f);
		Assert.True (RoleManager.self.roleId == 2 && Get<UISprite> ("selectBtn").spriteName == "77");
		// Second taps during the walk-out stop at the first / last role.
		Send ("SelectRoleUI", "OnPre");
		Send ("SelectRoleUI", "OnPre");
		Wait (1.1f);
		Assert.True (SelectRoleUI.self.curRoleId == 1 && On ("Role1") && !On ("Role2") && Get<UISprite> ("selectBtn").spriteName == "76");
		// Setting curRoleId directly skips walking from role 1 to role 3.
		SelectRoleUI.self.curRoleId = 3;
		Send ("SelectRoleUI", "OnNext");
		Send ("SelectRoleUI", "OnNext");
		Wait (1.1f);
		Assert.Equal (4, SelectRoleUI.self.curRoleId);
		// OnAttri hides the buttons row while the role info shows, and CloseRoleInfo brings it
		// back.
		Send ("SelectRoleUI", "OnAttri");
		Assert.False (On ("buttons"));
		Send ("SelectRoleUI", "CloseRoleInfo");
		Assert.True (On ("buttons"));
	}

	[Fact]
	public void SkillUpgradesPayAndRaiseLevels ()
	{
		// A saved DoubleCoinLevel of 3 gives the third skill's bar 0.6 and a price of 1800; after
		// its upgrade to 4 the bar is 0.8, one fifth per level.
		PlayerPrefs.SetInt ("DoubleCoinLevel", 3);
		// The 3300 coins cover 1800 for the third skill and 1500 for the three level-0 upgrades,
		// leaving exactly 0.
		PlayerData.self.AddCoin (3300);
		Open ("SkillUI");
		Assert.Equal (0.6f, Skill (3, "level").GetComponent<UISprite> ().fillAmount);
		Assert.Equal ("1800", Price (3));
		foreach (string up in new[] { "UpMagnet", "UpFlyer", "UpDoublecoin", "UpStartFlyer" })
			Send ("SkillUI", up);
		PropManager p = PropManager.self;
		Assert.Equal (new[] { 0, 1, 1, 4, 1 }, new[] { Coin, p.magnetLevel, p.flyerLevel, p.doubleCoinLevel, p.startflyerLevel });
		Assert.Equal (new[] { "800", "800", "2600", "800" }, new[] { Price (1), Price (2), Price (3), Price (4) });
		Assert.Equal (0.8f, Skill (3, "level").GetComponent<UISprite> ().fillAmount);
		Send ("SkillUI", "OnClose");
		Assert.False (On ("SkillUI"));
	}

	[Fact]
	public void UnpaidUpgradeChangesNothingAndLevel5HidesBuy ()
	{
		// 499 coins don't pay for the magnet upgrade, so coins and level stay as they were; adding
		// 2101 makes 2600, which pays exactly for the start-flyer step from level 4 to 5.
		PlayerData.self.AddCoin (499);
		PlayerPrefs.SetInt ("StartFlyerLevel", 4);
		Open ("SkillUI");
		Send ("SkillUI", "UpMagnet");
		Assert.True (Coin == 499 && PropManager.self.magnetLevel == 0);
		PlayerData.self.AddCoin (2101);
		Send ("SkillUI", "UpStartFlyer");
		Assert.True (Coin == 0 && PropManager.self.startflyerLevel == 5);
		// At level 5 the buy button is hidden.
		Assert.False (Skill (4, "buyBtn").gameObject.activeSelf);
	}

	[Fact]
	public void StartPanelUsesFlyerAndDoubleCoin ()
	{
		PropManager p = PropManager.self;
		// With one start flyer and no double-coin item, OnDouble changes nothing; once an item is
		// added, OnDouble uses it up and hides the button.
		p.AddPropNum (PropType.StartFlyer, 1);
		Open ("StartGameUI");
		Send ("StartGameUI", "OnDouble");
		Assert.True (!p.isDoubleCoin && On ("doubleCoinBtn"));
		p.AddPropNum (PropType.PlayTimeDoubleCoin, 1);
		Send ("StartGameUI", "OnDouble");
		Assert.True (p.isDoubleCoin && !On ("doubleCoinBtn") && p.GetPropNum (PropType.PlayTimeDoubleCoin) == 0);
		Send ("StartGameUI", "OnFly");
		Assert.True (p.GetPropNum (PropType.StartFlyer) == 0 && PlayerControl.self.isFlying && !On ("flyButton"));
		Assert.Contains ("PlayOneShot fly", log.ToString ());
		// The play log's item list is a JSON string inside the logged JSON, hence the escaped
		// quotes; each entry reads as an item and its count.
		Sdk.sendPlayLog (0, 0, 0);
		Assert.Contains ("[\\\"2_1\\\",\\\"1_1\\\"]", log.ToString ());
	}

	[Fact]
	public void MonkeyKingFliesOnEnableAndPanelHidesAfter3s ()
	{
		// Role 4 is expected to start flying as soon as the panel opens, without OnFly.
		RoleManager.self.roleId = 4;
		Open ("StartGameUI");
		Assert.True (PlayerControl.self.isFlying && !On ("flyButton"));
		Assert.Contains ("PlayOneShot fly", log.ToString ());
		// 2.9 s is 87 frames and the panel stays; 0.2 s more passes three seconds and it hides.
		Wait (2.9f);
		Assert.True (On ("StartGameUI"));
		Wait (0.2f);
		Assert.False (On ("StartGameUI"));
	}

	[Fact]
	public void FlyWithoutStartFlyerPausesAndOpensProps ()
	{
		// With no start flyer during play, OnFly pauses, keeps Playing as the state to go back to
		// and opens the prop panel.
		Master.gameState = GameState.Playing;
		Open ("StartGameUI");
		Send ("StartGameUI", "OnFly");
		Assert.True (Master.gameState == GameState.Pause && Master.preGameState == GameState.Playing && On ("PropUI"));
		Assert.True (On ("flyButton") && !PlayerControl.self.isFlying);
	}

	[Fact]
	public void ScoreBoardCountsBonusesAndReportsHighScore ()
	{
		PlayerControl pc = PlayerControl.self;
		// Score 1000 and coin 100 are expected to show as 1020 and 110 for role 2 with a start
		// flyer used, with the +20 and +10 bonuses in their own labels.
		pc.Score = 1000;
		pc.Distance = 2500;
		pc.PlayCoin = 100;
		RoleManager.self.roleId = 2;
		PlayerData.self.UseItem (ItemType.StartFlyer, 1);
		Open ("ScoreBoard");
		Wait (3f);
		ScoreBoard b = Get<ScoreBoard> ("ScoreBoard");
		Assert.Equal (new[] { "1020", "110", "2500M", "2", "加成\n+20", "加成\n+10" },
			new[] { b.score.text, b.coin.text, b.distance.text, b.level.text, b.scoreAddLabel.text, b.coinAddLabel.text });
		// The bar's scale is compared to three decimal places because it is a float product.
		Assert.Equal (375.2406f * 0.75f, b.exp.transform.localScale.x, 3);
		Assert.True (Called ("addRankDataT({\"score\":\"1020\"") && Called ("addRechargeLogT"));
		Assert.Contains ("[\\\"1_1\\\"]", log.ToString ());
	}

	[Fact]
	public void ChestDropsOpensAndShowsDrops ()
	{
		PlayerPrefs.SetInt ("peach", 5);
		PlayerPrefs.SetInt ("card_1_2", 1);
		Open ("ScoreCountUI");
		ScoreCountPanel c = Result;
		Assert.Equal ("1 5 0", c.puzzlelabel.text + " " + c.peachlabel.text + " " + c.melonlabel.text);
		int got = 0;
		for (int i = 0; i < 2; i++) {
			Assert.Matches ("^x[1-3]$", c.rewardLabels [i].text);
			// The digit after 'x' is the count, so the peach and melon total must grow by the sum
			// of both rewards.
			got += c.rewardLabels [i].text [1] - '0';
			// Each reward's texture is expected to be named after its item type plus 1;
			// Resources.Load names a texture by its path.
			Assert.Equal ("reward/reward_" + (c.rewards [i].GetComponent<ItemTipProperty> ().type + 1), c.rewards [i].renderer.material.mainTexture.name);
		}
		Assert.Equal (5 + got, ItemDropMgr.GetPeach () + ItemDropMgr.GetMelon ());
		Assert.True (On ("goldBox"));
		// At 0.6 s the box plays its opening clip; by 1.6 s it is gone and the two rewards sit at
		// x 145 and -145.
		Wait (0.6f);
		Assert.True (c.goldBox.animation.IsPlaying ("tanchu"));
		Wait (1f);
		Assert.True (!On ("goldBox") && X ("reward1") == 145f && X ("reward2") == -145f);
	}

	[Fact]
	public void Type9DropOf300TakesImage2 ()
	{
		Open ("ScoreCountUI");
		// Three type-8 drops of 299, 300 and 500 take textures 9_1, 9_2 and 9_3, so 299 keeps
		// image 1 and 300 already takes image 2.
		Result.ShowAnim (new[] { new[] { 8, 299, 0 }, new[] { 8, 300, 0 }, new[] { 8, 500, 0 } }, new string[3]);
		Assert.Equal (new[] { "reward/reward_9_1", "reward/reward_9_2", "reward/reward_9_3" },
			Result.rewards.Select (r => r.renderer.material.mainTexture.name));
	}

	[Fact]
	public void ResultButtonsLeadToMenuShopRankAndPanels ()
	{
		Open ("MainUI", false);
		Open ("ScoreCountUI");
		// The state is set to Playing so that OnClose can be seen returning it to Menu.
		Master.gameState = GameState.Playing;
		Send ("ScoreCountUI", "OnClose");
		Assert.True (!On ("ScoreCountUI") && On ("MainUI") && Master.gameState == GameState.Menu);
		// After BuyRole(2), OnRestart is expected to open the shop with Role3 shown.
		RoleManager.self.BuyRole (2);
		Open ("ScoreCountUI");
		Send ("ScoreCountUI", "OnRestart");
		Assert.True (!On ("ScoreCountUI") && !On ("MainUI") && On ("ShopUI") && On ("Role3"));
		Open ("ScoreCountUI");
		Send ("ScoreCountUI", "ShowRoleUI", 2);
		Assert.True (SelectRoleUI.self.curRoleId == 2 && On ("Role2"));
		// The rank call reaches the SDK only on Android, as the SDK tests show for getGameRank.
		Application.platform = RuntimePlatform.Android;
		Send ("ScoreCountUI", "onRankClick");
		Assert.True (On ("RankPanel") && Called ("getAddRankT(1, onGotRankInfo)"));
		Send ("ScoreCountUI", "OnUpgrade");
		Send ("ScoreCountUI", "onDetailClick");
		Assert.True (On ("SkillUI") && On ("PuzzleUI"));
	}

	[Fact]
	public void CarouselNextAndLastMoveEvenlyBothWays ()
	{
		Open ("ScoreCountUI");
		Send ("ScoreCountUI", "next");
		Wait (0.4f);
		// After next, every image moves 240 to the left and img1, pushed past -480, wraps to 480;
		// last undoes it. 0.4 s is 12 frames, and Imgs rounds each position to a whole number.
		Assert.Equal (new[] { 480f, -480, -240, 0, 240 }, Imgs ());
		Send ("ScoreCountUI", "last");
		Wait (0.4f);
		Assert.Equal (new[] { -480f, -240, 0, 240, 480 }, Imgs ());
	}

	static IEnumerable<float> Imgs () => Enumerable.Range (1, 5).Select (i => (float)Math.Round (X ("img" + i)));

	[Fact]
	public void LimitTipShowsLimitAndEachButtonClosesWithCode1 ()
	{
		List<int> codes = new List<int> ();
		// codes.Add becomes the payment callback and collects every code it is given.
		PaymentManagerDemo.instance.paymentSdk.callbackFunc = codes.Add;
		PaymentManagerDemo.instance.paymentSdk.limitPrice = 50;
		foreach (string button in new[] { "OnSure", "OnCancel", "OnClose" }) {
			Get<PaymentLimitTipUI> ("PaymentLimitTipUI").Show ();
			Assert.True (On ("PaymentLimitTipUI"));
			Send ("PaymentLimitTipUI", button);
			Assert.False (On ("PaymentLimitTipUI"));
		}
		// The label keeps the limit price of 50.
		Assert.Equal ("50", Get<UILabel> ("tipLabel").text);
		Assert.Equal (new[] { 1, 1, 1 }, codes);
	}

	[Fact]
	public void LoadingShowsHidesAndTimesOutAfter10s ()
	{
		ShotLoadingUI loading = Get<ShotLoadingUI> ("ShotLoadingUI");
		loading.show ();
		Assert.True (On ("ShotLoadingUI"));
		loading.hide ();
		Assert.False (On ("ShotLoadingUI"));
		loading.show ();
		// 9.9 s is 297 frames, still inside the ten-second timeout; 0.2 s more passes it.
		Wait (9.9f);
		Assert.True (On ("ShotLoadingUI"));
		Wait (0.2f);
		Assert.False (On ("ShotLoadingUI"));
	}

	[Fact]
	public void TiltMovesPointerAndTurnsRoleClamped ()
	{
		Master.gameMode = GameMode.SinglePlankBridge;
		// A tilt of 0.5 moves the pointer to 91.5 and turns the role by -10 over 0.1 s, which is 3
		// frames; a tilt of 2 gives 183 and -20, so the test expects a tilt past 1 to be clamped.
		Input.acceleration = new Vector3 (0.5f, 0f, 0f);
		Wait (0.1f);
		Assert.Equal (91.5f, X ("pointer"));
		Assert.Equal (-10f, PlayerControl.self.role.transform.localRotation.eulerAngles.z);
		Input.acceleration = new Vector3 (2f, 0f, 0f);
		Wait (0.1f);
		Assert.Equal (183f, X ("pointer"));
		Assert.Equal (-20f, PlayerControl.self.role.transform.localRotation.eulerAngles.z);
	}

	[Fact]
	public void TextureStepsBySeventhsAndStopsAtSixSevenths ()
	{
		Material m = Find ("TextureMove").renderer.material;
		// One frame moves the offset by one seventh; a further second, 30 frames, leaves it at six
		// sevenths with the script disabled.
		Wait (1 / 30f);
		Assert.Equal (1 / 7f, m.mainTextureOffset.x);
		Wait (1f);
		Assert.Equal (6 / 7f, m.mainTextureOffset.x);
		Assert.False (Get<TextureMove> ("TextureMove").enabled);
	}
}
