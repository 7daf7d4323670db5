/*
 * Checks the SDK object's side of the game: the calls it logs, the replies it parses and what
 * those replies change in panels, prefs and player data. Replies go in as JSON strings through
 * SendMessage on AldeniaSDK, and outgoing calls are read back from the log with Called. The
 * platform is switched to Android where a call is expected only on the phone. Several tests stay
 * on the default LinuxPlayer and check what still gets logged there.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkTests : SceneTest
{
	/// <summary>
	/// Builds a rank reply listing the given number of players, where player i has uid and rank i,
	/// the name p followed by i, and score 1000 - i, so Rank(2) lists p1 999 and p2 998. Passing ""
	/// as count drops the count key.
	/// </summary>
	static string Rank (int players, string count = "\"count\":2,")
	{
		string list = string.Join (",", Enumerable.Range (1, players).Select (i => "{\"uid\":" + i + ",\"rank\":" + i + ",\"nickname\":\"p" + i + "\",\"score\":" + (1000 - i) + "}"));
		return "{\"status\":1,\"data\":{\"time\":10," + count + "\"reward\":{},\"myrank\":{\"rank\":2,\"nickname\":\"me\",\"score\":\"900\"},\"rank\":[" + list + "]}}";
	}

	/// <summary>
	/// The label's first line is the player's own rank, name and score, followed by one line per
	/// listed player.
	/// </summary>
	static string RankText { get { return Find ("rankLabel").GetComponent<UILabel> ().text; } }

	[Fact]
	public void StartInitsSdkAndOpensActivity ()
	{
		// These calls are logged during the launch's first frame, before the test does anything.
		Assert.True (Called ("initAPIT(, 1001, 1, 1, )"));
		Assert.True (Called ("getLogInitT(onGotInitLog)"));
		Assert.True (Called ("getPacksListT(onGotPackageListData)"));
		// One more frame is needed before the activity panel shows; its image is named after the
		// address because WWW downloads nothing here.
		Wait (0f);
		Assert.True (Find ("ActivityPanel").activeSelf);
		Assert.Equal ("http://images.example:8100/images/bear/shop.png", Find ("activityImg").renderer.material.mainTexture.name);
	}

	[Fact]
	public void ActivityClickRemovesImageAndClosesPanel ()
	{
		Wait (0f);
		// The click is expected to take activityImg out of the scene, so it can no longer be
		// found.
		Send ("AldeniaSDK", "onActivityClick");
		Assert.Null (Find ("activityImg"));
		Assert.False (Find ("ActivityPanel").activeSelf);
	}

	[Fact]
	public void TypeThreeActivityOpensItsLink ()
	{
		// No launch can answer a type-3 activity: the editor data is private.
		typeof (AldeniaSDK).GetField ("activityStr_editor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (Sdk, "{'status':1,'data':{'type':3,'value':'http://link','image':'pic.png'}}");
		Send ("AldeniaSDK", "getActivity");
		Send ("AldeniaSDK", "onActivityClick");
		Assert.Contains ("OpenURL http://link", log.ToString ());
	}

	[Fact]
	public void RankReplyShownAndRankCallsReachSdk ()
	{
		Send ("AldeniaSDK", "onGotRankInfo", Rank (2));
		Assert.True (Find ("RankPanel").activeSelf);
		Assert.Equal ("2 me 900\n1 p1 999\n2 p2 998", RankText);
		// overTime comes from the reply's time of 10, and curUserCount comes from its count of 2,
		// as a string.
		Assert.Equal (10, Sdk.overTime);
		Assert.Equal ("2", Sdk.curUserCount);
		// On the default LinuxPlayer, getGameRank logs nothing; after the switch to Android it
		// does.
		Send ("AldeniaSDK", "getGameRank", 1);
		Assert.False (Called ("getAddRankT"));
		Application.platform = RuntimePlatform.Android;
		Send ("AldeniaSDK", "getGameRank", 1);
		Assert.True (Called ("getAddRankT(1, onGotRankInfo)"));
		Send ("AldeniaSDK", "addRankData", "500");
		Assert.True (Called ("addRankDataT({\"score\":\"500\""));
		// openOldRank sends the run's distance, score, drop count and total price, all 0 in a
		// fresh launch.
		Send ("AldeniaSDK", "openOldRank", "o");
		Assert.True (Called ("oldRank(o, {\"distance\":\"0\",\"score\":\"0\",\"dropCount\":\"0\",\"totalPrice\":\"0\"})"));
	}

	[Fact]
	public void RankReplyWithoutCount ()
	{
		// With no count in the reply, curUserCount falls back to 100000+.
		Send ("AldeniaSDK", "onGotRankInfo", Rank (1, ""));
		Assert.Equal ("100000+", Sdk.curUserCount);
		Assert.Equal ("2 me 900\n1 p1 999", RankText);
	}

	[Fact]
	public void EachRankReplyReplacesTheList ()
	{
		Send ("AldeniaSDK", "onGotRankInfo", Rank (2));
		// Each reply replaces the list instead of adding to it: after Rank(2), Rank(1) shows one
		// player, and Rank(3) then shows three.
		Send ("AldeniaSDK", "onGotRankInfo", Rank (1));
		Assert.Equal ("2 me 900\n1 p1 999", RankText);
		Send ("AldeniaSDK", "onGotRankInfo", Rank (3));
		Assert.Equal ("2 me 900\n1 p1 999\n2 p2 998\n3 p3 997", RankText);
	}

	[Fact]
	public void PackageListKeepsDropActivityAndPackage ()
	{
		// dropid 5 later gives one activity drop when the result panel opens; sys "2" is kept as
		// the image path with local images on, while sys "0" below uses the image name instead.
		Send ("AldeniaSDK", "onGotPackageListData", "{\"dropid\":5,\"status\":1,\"data\":{\"id\":\"7\",\"image\":\"a.png\",\"sys\":\"2\"}}");
		Assert.True (Find ("actIcon").activeSelf);
		Assert.Equal ("7", Sdk.packageId);
		Assert.Equal ("2", Sdk.packageImgPath);
		Assert.True (Sdk.isUseLocalImg);
		UIManager.self.ShowPanel (Find ("ScoreCountUI"), true);
		Assert.Equal (1, ItemDropMgr.GetActivity (5));
		Send ("AldeniaSDK", "onGotPackageListData", "{\"dropid\":0,\"status\":1,\"data\":{\"id\":\"8\",\"image\":\"b.png\",\"sys\":\"0\"}}");
		Assert.Equal ("b.png", Sdk.packageImgPath);
		Assert.False (Sdk.isUseLocalImg);
	}

	[Fact]
	public void PackagesAndCDKeysAskSdkAndGrantReward ()
	{
		Send ("AldeniaSDK", "getPackageData", "7");
		Assert.True (Called ("getPacksT(7, onGotPackgeData)"));
		Send ("AldeniaSDK", "getCDKeyData", "K1");
		Assert.True (Called ("getCDKeyT(K1, onGotCDKeyData)"));
		// A status-1 package reply shows the game center tip and grants the 2_100 entry as 100
		// coins; a status-0 CD-key reply shows failure and grants nothing.
		Send ("AldeniaSDK", "onGotPackgeData", "{\"status\":1,\"data\":[\"2_100\"]}");
		Assert.True (Find ("GameCenterUI").activeSelf);
		Assert.Equal ("领取成功", UIManager.self.gameCenterUI.tipLabel.text);
		Assert.Equal (100, PlayerData.self.coin);
		Send ("AldeniaSDK", "onGotCDKeyData", "{\"status\":0,\"data\":[\"2_100\"]}");
		Assert.Equal ("领取失败", UIManager.self.gameCenterUI.tipLabel.text);
		Assert.Equal (100, PlayerData.self.coin);
	}

	[Fact]
	public void UserRewardGrantsEachKind ()
	{
		// As the asserts below expect, entries of type 1 are props by number and count (1 helmet,
		// 2 magnet, 3 start flyer), type 2 gives coins, 3 gives diamonds and 4 buys a role, while
		// 5 on its own triggers getFreeVersion.
		Send ("AldeniaSDK", "giveUserReward", "{\"data\":[\"1_1_2\",\"1_2_3\",\"1_3_4\",\"2_100\",\"3_5\",\"4_3\",\"5\"]}");
		Assert.Equal (2, PropManager.self.GetPropNum (PropType.Helmet));
		Assert.Equal (3, PropManager.self.GetPropNum (PropType.Magnet));
		Assert.Equal (4, PropManager.self.GetPropNum (PropType.StartFlyer));
		Assert.Equal (100, PlayerData.self.coin);
		Assert.Equal (5, PlayerData.self.diamond);
		Assert.True (RoleManager.self.IsBought (3));
		Assert.Contains ("getFreeVersion", log.ToString ());
	}

	[Fact]
	public void PuzzlePieceAskedAndAdded ()
	{
		UIManager.self.ShowPanel (Find ("ScoreCountUI"), true);
		// SendCardToServer on the result panel asks the SDK for a piece; each accepted reply with
		// data 1 fills the next card, first (0, 0) and then (0, 1).
		Send ("ScoreCountUI", "SendCardToServer");
		Assert.True (Called ("getPuzzlePiecesT(onGotPuzzlePieceData)"));
		Send ("AldeniaSDK", "onGotPuzzlePieceData", "{\"state\":1,\"data\":1}");
		Send ("AldeniaSDK", "onGotPuzzlePieceData", "{\"state\":1,\"data\":1}");
		Assert.Equal (1, ItemDropMgr.GetCard (0, 0));
		Assert.Equal (1, ItemDropMgr.GetCard (0, 1));
	}

	[Fact]
	public void RefusedPuzzlePieceAddsNothing ()
	{
		// Neither data 2 nor state 0 adds a card.
		Send ("AldeniaSDK", "onGotPuzzlePieceData", "{\"state\":1,\"data\":2}");
		Send ("AldeniaSDK", "onGotPuzzlePieceData", "{\"state\":0,\"data\":1}");
		Assert.Equal (0, ItemDropMgr.GetCard (0, 0));
	}

	[Fact]
	public void LogsSentWithRunItems ()
	{
		// All five log flags are 1, so every kind of log is sent here.
		Send ("AldeniaSDK", "onGotInitLog", "{\"status\":1,\"data\":[1,1,1,1,1]}");
		// Item 1 used twice and item 2 used once are reported as "1_2" and "2_1"; resetPlayInfo
		// empties the list for the next run.
		Sdk.useItem (1);
		Sdk.useItem (1);
		Sdk.useItem (2);
		Sdk.sendPlayLog (100, 200, 1);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"1\",\"score\":\"100\",\"distance\":\"200\",\"revieveCount\":\"1\",\"itemCosts\":\"[\\\"1_2\\\",\\\"2_1\\\"]\"}, )"));
		Sdk.resetPlayInfo ();
		Sdk.sendPlayLog (1, 2, 0);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"1\",\"score\":\"1\",\"distance\":\"2\",\"revieveCount\":\"0\",\"itemCosts\":\"[]\"}, )"));
		// Coin-cost, task and charge logs use logids 2, 4 and 3; charge 5 is expected to report
		// money 4.
		Sdk.sendCoinCostLog (57);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"2\",\"itemId\":\"57\"}, )"));
		Sdk.sendTaskLog (9);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"4\",\"taskId\":\"9\"}, )"));
		Sdk.sendChargeLog (5);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"3\",\"chargeId\":\"5\",\"money\":\"4\"}, )"));
	}

	[Fact]
	public void LogFlagZeroSendsNothingOnPhone ()
	{
		// The scene is rebuilt after the switch to Android so that the launch itself runs as on
		// the phone.
		Application.platform = RuntimePlatform.Android;
		Scene.Build ();
		Engine.Tick (0f);
		// Only the third and fifth flags are 1, and of the four logs only the charge log, logid 3,
		// is expected to be sent.
		Send ("AldeniaSDK", "onGotInitLog", "{\"status\":1,\"data\":[0,0,1,0,1]}");
		Sdk.sendPlayLog (1, 2, 0);
		Sdk.sendCoinCostLog (1);
		Sdk.sendTaskLog (1);
		Assert.False (Called ("addRechargeLogT"));
		Sdk.sendChargeLog (1);
		Assert.True (Called ("addRechargeLogT({\"logid\":\"3\""));
	}

	[Fact]
	public void SdkPagesAndCallsPassTheirArguments ()
	{
		// Each row holds the message, its argument and the call expected in the log; a null
		// argument sends the message with no value, so Engine.Find prefers the method without a
		// parameter.
		string[,] calls = {
			{ "showBearRecharge", "d", "showBearRecharge(d)" },
			{ "showMyDaiJinJuan", "d", "showMyDaiJinJuan(d)" },
			{ "showBearActivityPage", null, "showBearActivityPage()" },
			{ "openActivityDetailPage", null, "showBearAction(0, 0)" },
			{ "getRankReward", "138", "putMyReward(138)" },
			{ "openKefu", null, "showKefu()" },
			{ "closeCurrentDialog", null, "closeCurrentDialog()" },
			{ "updateUserName", "bear", "updateNickNameT(bear, )" },
			{ "updateNickName", "bear", "updateNickName(bear)" },
			{ "getUid", null, "getUid()" },
			{ "getChannelID", null, "getChannelId()" },
		};
		for (int i = 0; i < calls.GetLength (0); i++) {
			Send ("AldeniaSDK", calls [i, 0], calls [i, 1]);
			// The expected call is also the failure message, so a failure names its row.
			Assert.True (Called (calls [i, 2]), calls [i, 2]);
		}
		Sdk.doGameShare (2, "s");
		Assert.True (Called ("doShare(2, s)"));
		Assert.Equal ("0", Sdk.getIs360Channel ());
		Send ("AldeniaSDK", "onGotUid", "u9");
		Assert.Equal ("u9", Sdk.uid);
	}

	[Fact]
	public void NoNetworkShowsTipAndSendsNothing ()
	{
		PaymentManagerDemo.instance.paymentSdk.isHaveInternet = false;
		Application.platform = RuntimePlatform.Android;
		// The log is cleared so that calls made during launch don't count.
		log.GetStringBuilder ().Clear ();
		GameObject tip = Find ("InternetTipUI");
		foreach (string call in new[] { "showBearRecharge", "showMyDaiJinJuan", "openOldRank", "showBearActivityPage", "getRankReward", "getPackageData", "getCDKeyData" }) {
			// The tip is hidden before each call, so each call must show it again by itself.
			UIManager.self.ShowPanel (tip, false);
			Send ("AldeniaSDK", call, "1");
			Assert.True (tip.activeSelf, call);
		}
		foreach (string call in new[] { "getGameRank", "addRankData", "getBeatRat" })
			Send ("AldeniaSDK", call, "1");
		Sdk.getRechangeInfo ("", 0, 0);
		Sdk.sendPlayLog (1, 2, 0);
		Sdk.sendCoinCostLog (1);
		Sdk.sendChargeLog (1);
		Sdk.sendTaskLog (1);
		// While offline on Android, no SdkAPI call may reach the log.
		Assert.DoesNotContain ("SdkAPI.", log.ToString ());
	}

	[Fact]
	public void RechargeInfoAndBeatRateShown ()
	{
		// A recharge reply opens the description panel with the text exactly as sent.
		Send ("AldeniaSDK", "onGotRechargeInfo", "50元");
		Assert.True (Find ("ActivityDesUI").activeSelf);
		Assert.Equal ("50元", Find ("info").GetComponent<UILabel> ().text);
		Send ("AldeniaSDK", "getBeatRat", 300);
		Assert.True (Called ("getRateT(300, onGotBeatRat)"));
		// The resurrection panel is opened before the beat-rate reply, which is expected to fill
		// beatLabel with 85%.
		UIManager.self.ShowPanel (Find ("RescurrectionUI"), true);
		Send ("AldeniaSDK", "onGotBeatRat", "{\"status\":1,\"data\":85}");
		Assert.Equal ("击败了85%的玩家", Find ("beatLabel").GetComponent<UILabel> ().text);
	}

	[Fact]
	public void EditorDataParsed ()
	{
		// Off the phone, the SDK answers from its editor data: recharge amounts, a puzzle piece
		// and a two-item CD key.
		Assert.Equal (new[] { 50, 200, 500, 1000 }, Sdk.getRecharge ().data);
		AldeniaPuzzlePiece piece = Sdk.getPuzzlePiece ();
		Assert.Equal (1, piece.status);
		Assert.Equal (7, piece.data);
		AldeniaCDKeyItem[] items = Sdk.getCDKey ("k").items;
		Assert.Equal (2, items.Length);
		Assert.Equal (new[] { 1, 1, 1 }, new[] { items [0].type, items [0].goodId, items [0].num });
		Assert.Equal (new[] { 2, 1, 200 }, new[] { items [1].type, items [1].goodId, items [1].num });
		// The phone's path.
		Sdk.getPuzzlePieceData ("1");
		Assert.True (Called ("getPuzzlePieces(1)"));
	}

	[Fact]
	public void NicknameKeptInPrefs ()
	{
		Assert.Equal ("", Sdk.getJoyNickName ());
		// The saved name survives a rebuilt launch, because the rebuild doesn't run the DeleteAll
		// in the SceneTest constructor.
		Send ("AldeniaSDK", "saveJoyName", "bear");
		Scene.Build ();
		Engine.Tick (0f);
		Assert.Equal ("bear", Sdk.getJoyNickName ());
	}
}
