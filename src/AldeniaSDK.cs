/*
 * Bridges the game to an Android Java SDK class through static JNI calls, and parses the JSON
 * replies with LitJson. initSDK must run first, because it creates mJavaClass and nearly every
 * other method calls through it. Requests come in two styles. Synchronous getters return a JSON
 * string that is parsed at once. Asynchronous requests instead pass the name of one of this
 * component's public onGot… methods, each of which takes a JSON string. Off Android, isEditor
 * stays true and several getters parse the canned strings above instead of calling Java. Per-round
 * state flows from resetPlayInfo and useItem into sendPlayLog, while logsFlag from onGotInitLog
 * gates log types 1, 2 and 4.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 简单API的接口
/// </summary>
public class AldeniaSDK : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// 应用编号
    /// </summary>
    public int appId;
    /// <summary>
    /// 游戏编号
    /// </summary>
    public int gameId = 1;
    /// <summary>
    /// API中转类
    /// </summary>
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// 游戏类型
    /// </summary>
    private int type = 1;
    /// <summary>
    /// 是否在Unity编辑器环境下,测试数据时默认为true,tap4与mumu测试时改为false
    /// </summary>
    private bool isEditor = true;
    /// <summary>
    /// Editor下的初始化日志的返回值，测试时用
    /// </summary>
    private string initStr_editor = @"{'status':1,'data':[1,1,1,1,1]}";
    /// <summary>
    /// Editor下的活动数据，测试时用
    /// </summary>
    private string activityStr_editor = @"{'data':{'value':'','type':1,'image':'http://images.example:8100/images/bear/shop.png'},'status':1}";
    /// <summary>
    /// Editor下的充值数据，测试时用
    /// </summary>
    private string rechargeStr_editor = @"{'status':1,'data':[50,200,500,1000]}";
    /// <summary>
    /// Editor下的兑换码数据，测试时用
    /// </summary>
    private string getCDKeyStr_editor = @"{'status':1,'data':[{'type':1,'goodId':1,'num':1},{'type':2,'goodId':1,'num':200}]}";
    /// <summary>
    /// Editor下的碎片数据，测试时用
    /// </summary>
    private string getPuzzleStr_editor = @"{'status':1,'data':7}";
    /// <summary>
    /// Editor下的各种排行榜数据，测试时用
    /// </summary>
    private string getRankStr_editor = @"{'data':{'myrank':{'score':'7542','nickname':'Tester','rank':1,'time':'20140113'},'images':['http://images.example:8100/images/rocks_rank/52788764f08f3.png','http://images.example:8100/images/rocks_rank/5278879e82742.png','http://images.example:8100/images/rocks_rank/516e55b68baad.png'],'time':449619,'rank':[{'score':7542,'uid':3877268,'nickname':'Tester','rank':1},{'score':1200,'uid':2378764,'nickname':'玩家_test','rank':2}],'time_str':'124时53分39秒','reward':{'card':{'msg':'恭喜你获得幸运大奖','rank':1},'time':'2014-01-13 16:43:36','game':{'goods':'9_5','gold':300}}},'status':1}";
    /// <summary>
    /// Editor下的排行榜奖励数据，测试时用
    /// </summary>
    private string getRankRewardStr_editor = @"{'status':1,'data':{'game':{'gold':100,'money':1000,'goods':'1_2'}}}";
    #endregion

    #region 方法
    // Use this for initialization
    private void Awake()
    {
        // Awake runs before any SDK call, so only an Android player switches the getters from
        // canned test JSON to real SDK replies.
        if (Application.platform == RuntimePlatform.Android)
        {
            isEditor = false;
        }
    }

    public void updateUserName(string newName)
    {
        // Needs initSDK to have run first, because mJavaClass is only assigned in initAPI.
        mJavaClass.CallStatic("updateNickNameT", newName, "");
    }

    /// <summary>
    /// 初始化SDK，传id号，类型
    /// </summary>
    public void initSDK()
    {
        //Editor下不回调
        initAPI();
    }

    /// <summary>
    /// 打开客服界面
    /// </summary>
    public void openKefu()
    {
        //Editor下不回调
        mJavaClass.CallStatic("showKefu");
    }
    #endregion

    #region 获取数据

    public void getUid()
    {
        // Reads the uid synchronously and overwrites the "获取失败" default; onGotUid sets the same
        // field when the uid arrives as a callback string.
        uid = mJavaClass.CallStatic<string>("getUid");
    }

    public void onGotUid(string data)
    {
        Debug.Log("onGotUid:" + data);
        uid = data;
    }

	/// <summary>
	/// 初始化日志标示数组
	/// </summary>
    private int[] logsFlag;
    /// <summary>
    /// An empty reply returns early and keeps any earlier flags. In the editor the canned reply
    /// gives five flags, all 1, which enables every gated log. Log id N reads logsFlag[N - 1].
    /// </summary>
    public void onGotInitLog(string data)
    {
        if (data.Length == 0)
            return;
        string getInitStr = initStr_editor;
        if (!isEditor)
        {
            getInitStr = data;
        }
        Debug.Log("onGotInitLog:" + getInitStr);
        JsonData initJson = JsonMapper.ToObject(getInitStr);
            // Appending "" turns the JsonData into text, so a status sent as the number 1 or as
            // the string "1" both match.
            if ((initJson["status"] + "") == "1" && initJson["data"].IsArray)
            {
                JsonData arrayJson = initJson["data"];
                // The array is replaced before it is filled, so a non-integer element makes
                // int.Parse throw and leaves the later slots at 0.
                logsFlag = new int[arrayJson.Count];
                for (int i = 0; i < arrayJson.Count; i++)
                {
                    logsFlag[i] = int.Parse(arrayJson[i] + "");
                }
            }
    }

    public void initLogFlag()
    {
        // Passes the callback method name; the reply is handled by onGotInitLog.
        mJavaClass.CallStatic("getLogInitT", "onGotInitLog");
    }

    private GameObject activityImage;
    /// <summary>
    /// 初始化
    /// </summary>

    private void initAPI()
    {
        Debug.Log("mJavaClass1" + mJavaClass);
        // Every other SDK call depends on this handle, so this assignment must come before any of
        // them.
        mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
        Debug.Log("mJavaClass2" + mJavaClass);

        //获取当前activity
        using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The using blocks release only the UnityPlayer class and activity references;
            // mJavaClass is kept for later calls.
            using (AndroidJavaObject curActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("curActivity" + curActivity);

                //初始化
                Debug.Log("initAPIT");
                // Sends the current activity, the inspector-set appId and gameId, the fixed type 1
                // and an empty string.
                mJavaClass.CallStatic("initAPIT", curActivity, appId, gameId, type, "");
            }
        }
    }

    public Camera mCamera;

    public AldeniaUserInfo mUserInfo;
    public AldeniaUserInfo[] rankUsersInfo;

    public int overTime;

    public string[] rewardImages;

    public AldeniaReward reward;
    private AldeniaActivity activity;

    //活动详情页的招财童子的图片材质
    public Material imageMaterail;

    //在活动详情页，返回给子游戏的物体，物体名称，配置表reward
    public GameObject activityImg;

    //高级猜数字是否使用本地图片动态加载
    public bool isUseLocalImg = false;

    public int dropActId = 0;

    /// <summary>
    /// UI相机的深度值，向SDK控制面板移动的时候传给SDK，建议为SDK控制面板的Z坐标
    /// </summary>
    private float cameraDeepth;

    public string overTimeStr = string.Empty;
    /// <summary>
    /// 此局游戏开始时间
    /// </summary>
    public string startTime = string.Empty;
    /// <summary>
    /// 用户UID
    /// </summary>
    public string uid = "获取失败";
    public string curUserCount = string.Empty;
    public string packageId = string.Empty;
    public string packageImgPath = string.Empty;
    /// <summary>
    /// 渠道ID
    /// </summary>
    public string chanelId = string.Empty;
    #endregion


    #region SDK接口函数

    #region 充值相关

    /// <summary>
    /// Holds the items used during the current round; resetPlayInfo clears it and sendPlayLog reads
    /// it.
    /// </summary>
    private List<GameItem> costItems = new List<GameItem>();
    public void resetPlayInfo()
    {
        costItems.Clear();
        // This timestamp is sent as startTime by addRankData; before the first reset it is an
        // empty string.
        startTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 保存成本使用消耗道具ID
    /// </summary>
    /// <param name="itemId"></param>
    public void useItem(int itemId)
    {
        // Counts each use of an item id. Calling useItem(5) twice leaves one entry, (5, 2), rather
        // than two entries.
        bool isHaveItem = false;
        foreach (var item in costItems)
        {
            if (item.itemID == itemId)
            {
                item.itemCount++;
                isHaveItem = true;
            }
        }
        if (!isHaveItem)
            costItems.Add(new GameItem(itemId, 1));
    }


    /// <summary>
    /// 显示充值
    /// </summary>
    /// <param name="data">充值内容</param>
    public void showBearRecharge(string data)
    {
        // Offline, the internet tip panel is shown and the Java call is skipped; the other
        // show/open methods follow the same pattern.
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showBearRecharge", data);
    }

    /// <summary>
    /// 显示我的代金券
    /// </summary>
    /// <param name="data"></param>
    public void showMyDaiJinJuan(string data)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showMyDaiJinJuan", data);
    }

    /// <summary>
    /// 旧的完整排行榜
    /// </summary>
    /// <param name="data"></param>
    public void openOldRank(string data)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        // Every value is stored as a string by prefixing "", for example a highDistance of 120
        // becomes "120".
        JsonData json = new JsonData();
        json["distance"] = "" + RankManager.self.highDistance;
        json["score"] = "" + RankManager.self.getRankScore(0);
        json["dropCount"] = "" + ItemDropMgr.GetActivity(dropActId);
        json["totalPrice"] = ""+PaymentManagerDemo.instance.paymentSdk.TotalPrice;
        // Sends the caller's data unchanged, plus the local stats object serialized to JSON text.
        mJavaClass.CallStatic("oldRank", data, json.ToJson());
    }

    public void onGotRechargeInfo(string info)
    {
        Debug.Log("onGotRechargeInfo:" + info);
        UIManager.self.activityDesUI.refresh(info);
    }

    /// <summary>
    /// 获取动态充值信息
    /// </summary>
    /// <param name="phone">充值手机号</param>
    /// <param name="imgId">赠送图片id</param>
    /// <param name="imgCount">赠送图片数量</param>
    public void getRechangeInfo(string phone, int imgId, int imgCount)
    {
        // Offline, this returns without showing the tip panel. Online, it passes two empty strings
        // and the callback name, so the reply goes to onGotRechargeInfo.
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        mJavaClass.CallStatic("rechargeGoodsT", "", "", "onGotRechargeInfo");
    }

    /// <summary>
    /// 关闭Android当前对话框
    /// </summary>
    public void closeCurrentDialog()
    {
        //Editor下不回调
        mJavaClass.CallStatic("closeCurrentDialog");
    }
    #endregion

    #region 活动相关

    /// <summary>
    /// 显示活动详情
    /// </summary>
    public void showBearActivityPage()
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showBearActivityPage");
    }

    #endregion

    #region 排行榜相关

    /// <summary>
    /// 完结奖品
    /// </summary>
    /// <param name="phone">手机号码</param>
    public void getRankReward(string phone)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        // The reply is synchronous. Off Android it is replaced by the canned reward JSON, and in
        // both cases it is only logged.
        string rankRewardStr = mJavaClass.CallStatic<string>("putMyReward", phone);
        if (Application.platform != RuntimePlatform.Android)
        {
            rankRewardStr = getRankRewardStr_editor;
        }
        Debug.Log("getRankReward:" + rankRewardStr);
    }

    public void viewServer()
    {
    }
    /// <summary>
    /// 获取排行榜（传入排行榜类型）
    /// </summary>
	/// <param name="type">全服排行 = 1;好友排行 = 2;</param>
    public void getGameRank(int type)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // The request is only made on Android; elsewhere no rank data arrives and onGotRankInfo is
        // not invoked from here.
        if (Application.platform ==  RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getAddRankT", type + "", "onGotRankInfo");
        }
    }
    /// <summary>
    /// Parses a rank reply into reward, overTime, curUserCount, mUserInfo and rankUsersInfo, then
    /// asks the UI to redraw. An empty string or a status other than "1" leaves every field
    /// unchanged.
    /// </summary>
    public void onGotRankInfo(string data)
    {
        if (data.Length == 0)return;
        JsonData rankJson = JsonMapper.ToObject(data);
        Debug.Log("onGotRankInfo:" + data);
        if (rankJson["status"].ToString() == "1")
        {
            rankJson = rankJson["data"];
            //获取奖励信息
            JsonData rewardJson = rankJson["reward"];
            if (rewardJson != null && rewardJson.IsObject)
            {
                // The reward is kept as raw JSON text, tagged with type 2.
                reward = new AldeniaReward(rewardJson.ToJson(), 2);
            }
            // The "time" value must be an integer; for example 449619 becomes overTime 449619.
            overTime = int.Parse(rankJson["time"] + "");
            try
            {
                this.curUserCount = rankJson["count"] + "";
            }
            catch
            {
                // If reading "count" throws, a fixed display text is used instead of failing the
                // whole reply.
                this.curUserCount = "100000+";
                Debug.Log("count get error.");
            }
            JsonData myrankJson = rankJson["myrank"];
            JsonData rankJsonList = rankJson["rank"];
            Debug.Log(rankJson["myrank"].ToString() + "||||" + rankJson["myrank"].IsObject + "||||" + rankJson["myrank"].IsBoolean);
            // myrank can be something other than an object, which is why the log above prints
            // IsBoolean. In that case mUserInfo keeps its previous value.
            if (rankJson["myrank"].IsObject)
            {
                mUserInfo = new AldeniaUserInfo();
                mUserInfo.mySelf = true;

                mUserInfo.nickName = myrankJson["nickname"] + "";
                mUserInfo.score = myrankJson["score"] + "";
                mUserInfo.rank = int.Parse(myrankJson["rank"] + "");
            }
            //排行榜用户信息
            if (rankJsonList.IsArray)
            {
                Debug.Log("allRankJson:" + rankJsonList.ToString());
                // The array is sized before it is filled. If an entry fails to parse, the error is
                // only logged and the remaining slots stay null.
                rankUsersInfo = new AldeniaUserInfo[rankJsonList.Count];
                try
                {
                    AldeniaUserInfo tmpInfo;
                    for (int i = 0; i < rankJsonList.Count; ++i)
                    {
                        tmpInfo = new AldeniaUserInfo();
                        tmpInfo.userId = rankJsonList[i]["uid"] + "";
                        tmpInfo.nickName = rankJsonList[i]["nickname"] + "";
                        tmpInfo.score = rankJsonList[i]["score"] + "";
                        tmpInfo.rank = int.Parse(rankJsonList[i]["rank"] + "");
                        rankUsersInfo[i] = tmpInfo;
                    }
                }
                catch
                {
                    Debug.Log("allRankJson error.");
                }
            }
            // Runs for every status "1" reply, even when the rank list was only partly parsed.
            SDKLinkUIManager.instance.refreshRank();
        }
    }

    public void updateNickName(string nickName)
    {
        mJavaClass.CallStatic("updateNickName", nickName);
    }
    public void onGotBeatRat(string data)
    {
        Debug.Log("onGotBeatRat:" + data);

        // Forwards the raw reply text to the resurrection UI's onGotBeatOver handler through
        // SendMessage.
        UIManager.self.RescurrectionUI.SendMessage("onGotBeatOver", data);
        return;

    }
    public void getBeatRat(int score)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        Debug.Log("getBeatRat:" + score);
        // The score is sent as a string, and the reply is routed to onGotBeatRat.
        mJavaClass.CallStatic("getRateT", score+"", "onGotBeatRat");
        return;
    }

    /// <summary>
    /// 获取当前是否是360渠道
    /// </summary>
    /// <returns>"1":360渠道,"0":非360渠道</returns>
    public string getIs360Channel()
    {
        string channelId = mJavaClass.CallStatic<string>("getChannelId");
        Debug.Log("getIs360Channel:" + channelId);
        // Compares the channel string exactly and returns the text "1" or "0", not a bool.
        if(channelId=="0000354")
        {
            return "1";
        }
        return "0";
    }

    public void getChannelID()
    {
        // Stores the raw channel id for later use, unlike getIs360Channel, which only returns a
        // flag.
        chanelId = mJavaClass.CallStatic<string>("getChannelId");
    }
    /// <summary>
    /// 上报排行榜数据
    /// </summary>
    /// <param name="score">积分</param>
    public void addRankData(string score)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // Builds the JSON by hand. startTime is the value from the last resetPlayInfo, endTime is
        // now, and totalPrice is read from the payment SDK.
        string uploadScore = "{\"score\":\"" + score + "\",\"startTime\":\"" + this.startTime + "\",\"nickbname\":\"" + "" + "\",\"totalPrice\":\"" + PaymentManagerDemo.instance.paymentSdk.TotalPrice + "\",\"endTime\":\"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        Debug.Log("uploadScore:" + uploadScore);
        mJavaClass.CallStatic("addRankDataT", uploadScore,"");
    }

    #endregion

    #region 折扣相关

    /// <summary>
    /// Loads activity data from the canned string or from getActionData, and stores it in activity.
    /// When there is an image path, it creates a placeholder object near the camera and starts the
    /// image download.
    /// </summary>
    public void getActivity()
    {

        string getActionStr = string.Empty;
        if (isEditor)
        {
            getActionStr = activityStr_editor;
        }
        else
        {
            getActionStr = this.getActionData();
        }
        Debug.Log("getActivityData:" + getActionStr);

        JsonData actionJson = JsonMapper.ToObject(getActionStr);
        // Returns before activity is touched unless status is "1", so the check on activity.data
        // below always sees an object built in this call.
        if (actionJson["status"].ToString() != "1") return;
        if (actionJson != null && actionJson.IsObject)
        {
            activity = new AldeniaActivity();
            if ((actionJson["status"] + "") == "1")
            {
                activity.status = int.Parse(actionJson["status"] + "");
                JsonData jsonData = actionJson["data"];
                if (jsonData != null && jsonData.IsObject)
                {
                    // activity.data stays null when "data" is not an object, which skips the image
                    // step below.
                    activity.data = new AldeniatActivityData();
                    activity.data.type = int.Parse(jsonData["type"] + "");
                    activity.data.image = jsonData["image"] + "";
                    activity.data.value = jsonData["value"] + "";
                    Debug.Log("getActivityData_image:" + jsonData["image"]);
                }
            }
        }

        if (this.activity.data != null && this.activity.data.image.Length > 0)
        {
            // Destroys the previous placeholder so that repeated calls leave only one.
            if (activityImage != null) Destroy(activityImage);
            // The placeholder sits just in front of the camera, offset by (-0.5, -0.5, +1.5); a
            // camera at (0, 0, -10) gives (-0.5, -0.5, -8.5).
            activityImage = new GameObject();
            //设置位置
            activityImage.transform.position = new Vector3(
                mCamera.transform.position.x - 0.5f,
                mCamera.transform.position.y - 0.5f,
                mCamera.transform.position.z + 1.5f);

            activityImage.name = "AldeniaActivityImage";
            this.StartCoroutine(loadActivityImg(this.activity.data.image));
        }


    }

    /// <summary>
    /// The panel is shown only once the download has finished. The texture goes onto the
    /// activityImg renderer, not onto the placeholder created in getActivity.
    /// </summary>
    IEnumerator loadActivityImg(string imgPath)
    {
        WWW www = new WWW(imgPath);
        yield return www;
        SDKLinkUIManager.instance.activityPanel.show();
        activityImg.renderer.material.mainTexture = www.texture;
        Debug.Log("loadActivityImageSuccess:" + imgPath);
    }
    /// <summary>
    /// 点击图片，活动类型判断
    /// </summary>
    public void onActivityClick()
    {
        // activity stays null until getActivity has parsed a status "1" reply.
        if (activity == null) return;
        //销毁图片
        Destroy(activityImg);
        // activityImg is destroyed before the dispatch below. Types 1 and 2 go to
        // PlatformSDKManager, type 3 opens value as a URL, and any other type does nothing
        // further.
        if (activity.data.type == 1 || activity.data.type == 2)
        {
            PlatformSDKManager.instance.activityCallback(activity.data.type);
        }
        //打开链接
        else if (activity.data.type == 3)
        {
            Application.OpenURL(activity.data.value);
        }
    }

    /// <summary>
    /// 获取兑换列表
    /// </summary>
    /// <returns></returns>
    public AldeniaRecharge getRecharge()
    {
        // The canned reply yields status 1 and data {50, 200, 500, 1000}, which is four entries.
        string getRechargeStr = rechargeStr_editor;
        if (!isEditor)
        {
            getRechargeStr = this.getRechargeData();
        }
        Debug.Log("getRechargeData:" + getRechargeStr);

        AldeniaRecharge recharge = null;
        JsonData rechargeJson = JsonMapper.ToObject(getRechargeStr);
        if (rechargeJson != null && rechargeJson.IsObject)
        {
            Debug.Log("getRechargeData_status:" + rechargeJson["status"]);
            Debug.Log("getRechargeData_data:" + rechargeJson["data"]);

            recharge = new AldeniaRecharge();
            recharge.status = int.Parse(rechargeJson["status"] + "");
            JsonData jsonData = rechargeJson["data"];
            // data must be a JSON array; its Count sets the array length.
            recharge.data = new int[jsonData.Count];
            for (int i = 0; i < jsonData.Count; i++)
            {
                recharge.data[i] = int.Parse(jsonData[i] + "");
            }
        }
        return recharge;
    }

    /// <summary>
    /// 获取猜数碎片
    /// </summary>
    /// <returns></returns>
    public AldeniaPuzzlePiece getPuzzlePiece()
    {
        // Always asks for piece type "1"; the canned reply parses to status 1 and data 7.
        string getPuzzleStr = getPuzzleStr_editor;
        if (!isEditor)
        {
            getPuzzleStr = this.getPuzzlePieceData("1");
        }
        Debug.Log("getPuzzlePieces:" + getPuzzleStr);

        AldeniaPuzzlePiece puzzlePiece = null;
        JsonData puzzleJson = JsonMapper.ToObject(getPuzzleStr);
        if (puzzleJson != null && puzzleJson.IsObject)
        {
            Debug.Log("getPuzzlePieces_status:" + puzzleJson["status"]);
            Debug.Log("getPuzzlePieces_data:" + puzzleJson["data"]);

            puzzlePiece = new AldeniaPuzzlePiece();
            puzzlePiece.status = int.Parse(puzzleJson["status"] + "");
            puzzlePiece.data = int.Parse(puzzleJson["data"] + "");
        }
        return puzzlePiece;
    }

    /// <summary>
    /// 获取比赛场激活码
    /// </summary>
    /// <param name="cdKeyStr"></param>
    /// <returns></returns>
    public AldeniaCDKey getCDKey(string cdKeyStr)
    {
        // Returns null unless status is "1". The canned reply gives two items, (type 1, goodId 1,
        // num 1) and (type 2, goodId 1, num 200).
        string getCdKeyStr = getCDKeyStr_editor;
        if (!isEditor)
        {
            getCdKeyStr = this.chargeCDKey(cdKeyStr);
        }
        Debug.Log("chargeCDKey:" + getCdKeyStr);

        AldeniaCDKey cdKey = null;
        JsonData cdKeyJson = JsonMapper.ToObject(getCdKeyStr);
        if (cdKeyJson != null && cdKeyJson.IsObject)
        {
            Debug.Log("chargeCDKey_status:" + cdKeyJson["status"]);
            if (cdKeyJson["status"] + "" == "1")
            {
                cdKey = new AldeniaCDKey();
                cdKey.status = int.Parse(cdKeyJson["status"] + "");
                JsonData jsonData = cdKeyJson["data"];
                if (jsonData != null && jsonData.IsArray)
                {
                    cdKey.items = new AldeniaCDKeyItem[jsonData.Count];
                    AldeniaCDKeyItem item = null;
                    int i = 0;
                    Debug.Log("PrintItemList:========Start=======");
                    // Enumerating a JsonData array yields its elements in order, and i places each
                    // one at the same index.
                    foreach (JsonData value in jsonData)
                    {
                        Debug.Log("type:" + value["type"] + "|goodId:" + value["goodId"] + "|num:" + value["num"]);
                        item = new AldeniaCDKeyItem();
                        item.type = int.Parse(value["type"] + "");
                        item.goodId = int.Parse(value["goodId"] + "");
                        item.num = int.Parse(value["num"] + "");
                        cdKey.items[i] = item;
                        i++;
                    }
                    Debug.Log("PrintItemList:========End=========");
                }
            }
        }
        return cdKey;
    }
    #endregion

    #region 以下不建议使用
    #region 折扣
    /// <summary>
    /// 获取当前活动信息，只在游戏刚启动时获取一次
    /// </summary>
    /// <returns>JSON格式如下：type(1:点击进入游戏，2:不可点击，3：点击跳转链接),value(要传的参数),image(图片路径)
    /// {"status":"1","data":{"type":1,"value":"2","image":"http://images.example:8100/images/version/temp_05.jpg"}}
    /// </returns>
    private string getActionData()
    {
        // Returns the SDK's raw JSON text without parsing it; getActivity does the parsing.
        return mJavaClass.CallStatic<string>("getActionData");
    }
    #endregion

    #region 充值
    /// <summary>
    /// 获取充值列表数据
    /// </summary>
    public string getRechargeData()
    {
        return mJavaClass.CallStatic<string>("getRecharge");
    }
    #endregion

    #region 猜数碎片

    /// <summary>
    /// 获取当前碎片状态
    /// </summary>
    /// <param name="data">碎片类型</param>
    /// <returns>碎片数据</returns>
    public string getPuzzlePieceData(string data)
    {
        return mJavaClass.CallStatic<string>("getPuzzlePieces", data);
    }

    #endregion

    #region 比赛场激活码
    /// <summary>
    /// 提交兑换码，服务器端验证
    /// </summary>
    /// <param name="cdkey">CD-Key的码</param>
    /// <returns>
    ///{"state":"1|-1", 
    ///"item":[{"type":"1|2","itemId":"1|2","num":123}]}
    ///注释：type类型：1：道具|2：货币（目前只开金币类型）
    /// </returns>
    public string chargeCDKey(string cdkey)
    {
        return mJavaClass.CallStatic<string>("getCDKey", cdkey);
    }
    #endregion

    #region 3.0.1版增加接口
    #region 底层通讯接口

    /// <summary>
    /// 打开活动详情页面
    /// </summary>
    public void openActivityDetailPage()
    {
        // Editor下不回调
        mJavaClass.CallStatic("showBearAction", dropActId + "", ItemDropMgr.GetActivity(dropActId) + "");
    }

    /// <summary>
    /// 获得当前礼包数据
    /// </summary>
	public void onGotPackageListData(string data)
    {
        // An empty reply is ignored. Otherwise "dropid" is parsed before the status check, so
        // every reply must carry an integer dropid.
        if (data.Length == 0)
            return;
        JsonData packageJson = JsonMapper.ToObject(data);

        dropActId = int.Parse(packageJson["dropid"] + "");
        // InitActivity is called even when the id is 0; only the main UI icon refresh depends on a
        // nonzero id and an existing UIManager.
        ItemDropMgr.InitActivity(dropActId);
        Debug.Log("gotPackgeData,dropActId:" + dropActId);
        if (dropActId != 0)
        {
            if (UIManager.self != null)
            {
                UIManager.self.refreshMainUIActIcon();
            }
        }
        if ((packageJson["status"] + "") == "1" && packageJson["data"].IsObject)
        {
            JsonData arrayJson = packageJson["data"];
            packageId = arrayJson["id"] + "";
            packageImgPath = arrayJson["image"] + "";
            // A sys value from "1" to "4" selects a bundled local image and stores that value in
            // packageImgPath. For example, sys "3" gives isUseLocalImg true and packageImgPath
            // "3". Any other value keeps the remote image path.
            if ((arrayJson["sys"] + "") == "1" || (arrayJson["sys"] + "") == "2" || (arrayJson["sys"] + "") == "3" || (arrayJson["sys"] + "") == "4")
            {
                isUseLocalImg = true;
                packageImgPath = arrayJson["sys"] + "";
            }
            else
            {
                isUseLocalImg = false;
            }
        }
        Debug.Log("onGotPackageListData:" + data + " isUseLocalImg:" + isUseLocalImg);
    }

    /// <summary>
    /// 获取礼包列表
    /// </summary>    
    public void getPackageListData()
    {
        // Editor下不回调
        Debug.Log("getPackageListData.");
        // The reply goes to onGotPackageListData, which sets dropActId, packageId and
        // packageImgPath.
        mJavaClass.CallStatic("getPacksListT", "onGotPackageListData");
    }
    /// <summary>
    /// 获得当前礼包数据
    /// </summary>
    public void onGotPackgeData(string data)
    {
        if (data.Length == 0)
            return;
        Debug.Log("onGotPackgeData:" + data);
        // Package replies and CD-key replies both reach gameCenterUI through the same
        // onGotPackageData handler.
        UIManager.self.gameCenterUI.onGotPackageData(data);

    }

    /// <summary>
    /// 获取某礼包的当前状态
    /// </summary>
    /// <param name="packageId">礼包ID</param>
    public void getPackageData(string packageId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        // Editor下不回调
        Debug.Log("getPackageData.");
        mJavaClass.CallStatic("getPacksT", packageId, "onGotPackgeData");
    }

    /// <summary>
    /// 获得兑换码数据
    /// </summary>
    public void onGotCDKeyData(string data)
    {
        if (data.Length == 0)
            return;
        Debug.Log("onGotCDKeyData:" + data);
        UIManager.self.gameCenterUI.onGotPackageData(data);

    }

	/// <summary>
	/// Grants each reward string in the "data" array. Fields are split on '_' and the first field
	/// picks the category. For example, "1_2_3" adds 3 magnets, "2_500" adds 500 coins, "3_10" adds
	/// 10 diamonds, "4_2" calls onBuyRoleSuccess(2), and "5" unlocks the free version.
	/// </summary>
	public void giveUserReward(string data)
	{
		Debug.Log("giveUserReward:" + data);
		JsonData cdK = JsonMapper.ToObject(data);
		if(cdK["data"].IsArray)
		{
			for(int i = 0;i<cdK["data"].Count;i++)
			{
				string arrayData = cdK["data"][i] + "";
				string[] items = arrayData.Split('_');
				switch(items[0])
				{
				case "1":
					// Only prop subtypes "1" to "3" are mapped; other subtypes, and categories
					// with no case, grant nothing.
					if(items[1] == "1")
					{
						PropManager.self.AddPropNum(PropType.Helmet,int.Parse(items[2]));
					}else if(items[1] == "2")
					{
						PropManager.self.AddPropNum(PropType.Magnet,int.Parse(items[2]));
					}else if(items[1] == "3")
					{
						PropManager.self.AddPropNum(PropType.StartFlyer,int.Parse(items[2]));
					}
					break;
				case "2":
					PlayerData.self.AddCoin(int.Parse(items[1]));
					break;
                case "3":
                    PlayerData.self.AddDiamond(int.Parse(items[1]));
                    break;

                case "4":
                    PlayerData.self.onBuyRoleSuccess(int.Parse(items[1]));
                    break;
				case "5":
					PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
					break;
				}
			}
		}
	}

    /// <summary>
    /// 获取比赛场激活码
    /// </summary>
    /// <param name="cdKey"></param>
    public void getCDKeyData(string cdKey)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        Debug.Log("getCDKeyData.");
        // The reply goes to onGotCDKeyData.
        mJavaClass.CallStatic("getCDKeyT", cdKey, "onGotCDKeyData");

    }
    #endregion

    #region 灵感碎片相关

    /// <summary>
    /// 获取当前碎片状态，服务器端返回是否发成功状态或原因（资格可能不足等）
    /// </summary>
    public void getPuzzlePieceData()
    {
        Debug.Log("getPuzzlePieceData.");
        // The reply goes to onGotPuzzlePieceData, which reports the result to ItemDropMgr.
        mJavaClass.CallStatic("getPuzzlePiecesT", "onGotPuzzlePieceData");
    }

    /// <summary>
    /// {"state":"成功|失败", 
    ///    "data":"1：表示火焰碎片成功|2：表示火焰碎片已领取|3：表示火焰碎片已领取完|4：表示火焰碎片不满足领取条件" }
    /// </summary>
    /// <param name="data"></param>
    public void onGotPuzzlePieceData(string data)
    {
        Debug.Log("onGotPuzzlePieceData:" + data);
        JsonData packageJson = JsonMapper.ToObject(data);
        // Only state "1" together with data "1" counts as success; every other combination reports
        // false to ItemDropMgr.
        if (packageJson["state"] + "" == "1" && (packageJson["data"] + "" == "1"))
        {
            ItemDropMgr.ServerCallback(true);
        }
        else
        {
            ItemDropMgr.ServerCallback(false);
        }
    }
    #endregion

    #region 增加分享统计接口
    public void doGameShare(int type, string shareInfo)
    {
        // Passes the share type and the text unchanged to the SDK.
        mJavaClass.CallStatic("doShare", type, shareInfo);
    }
    #endregion
    #endregion


    #region 日志上报接口

    /// <summary>
    /// 游戏中物品消耗日志上报
    /// </summary>
    /// <param name="score">获得分数</param>
    /// <param name="distance">飞行距离</param>
    /// <param name="revieveCount">复活次数</param>
    public void sendPlayLog(int score, int distance, int revieveCount)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // Each used item becomes "id_count"; for example, (5, 2) becomes "5_2".
        string[] itemCosts = new string[costItems.Count];
        for (int i = 0; i < costItems.Count; i++)
        {
            itemCosts[i] = costItems[i].itemID + "_" + costItems[i].itemCount;
        }
        int logId = 1;
        // Log 1 checks logsFlag[0]. If no init reply has arrived, logsFlag is null and the log is
        // sent anyway.
        if (logsFlag != null && logsFlag[logId - 1] != 1)
            return;


        // The array is serialized and its quotes escaped, so it is embedded as a string value;
        // ["5_2"] becomes "[\"5_2\"]" inside itemCosts.
        string dataStr = "{\"logid\":\"" + logId + "\",\"score\":\"" + score + "\",\"distance\":\"" + distance + "\",\"revieveCount\":\"" + revieveCount + "\",\"itemCosts\":\"" + JsonMapper.ToJson(itemCosts).Replace("\"", "\\\"") + "\"}";
        Debug.Log("sendPlayLog:" + dataStr);
        mJavaClass.CallStatic("addRechargeLogT", dataStr, "");
    }

    /// <summary>
    /// 在购买界面消耗金币购买的道具上报
    /// </summary>
    /// <param name="itemId">道具ID</param>
    public void sendCoinCostLog(int itemId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // {"logid":"2","itemId":"57"}
        int logId = 2;
        // Log 2 checks logsFlag[1].
        if (logsFlag != null && logsFlag[logId - 1] != 1)
            return;

        string dataStr = "{\"logid\":\"" + logId + "\",\"itemId\":\"" + itemId + "\"}";
        Debug.Log("sendCoinCostLog:" + dataStr);
        mJavaClass.CallStatic("addRechargeLogT", dataStr, "");
    }

    /// <summary>
    /// 货币充值日志上报(只有远程支付，本地不建议上报,微支付可直接上报)
    /// </summary>
    /// <param name="chargeId">充值ID</param>
    public void sendChargeLog(int chargeId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // The charge log is not gated by logsFlag. The amount comes from the fixed table: chargeId
        // 5 gives 4, and an unknown id gives 0.
        int chargeMoney = getChargeMoney(chargeId);
        //{"logid":"3","money":"22","chargeId":"11"}
        string dataStr = "{\"logid\":\"" + 3 + "\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + chargeMoney + "\"}";
        Debug.Log("sendChargeLog:" + dataStr);
        mJavaClass.CallStatic("addRechargeLogT", dataStr, "");
    }

    /// <summary>
    /// 每日赠送成功日志上报
    /// </summary>
    /// <param name="taskId">任务的ID</param>
    public void sendTaskLog(int taskId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        int logId = 4;
        // Log 4 checks logsFlag[3].
        if (logsFlag != null && logsFlag[logId - 1] != 1)
            return;


        string dataStr = "{\"logid\":\"" + logId + "\",\"taskId\":\"" + taskId + "\"}";
        Debug.Log("sendTaskLog:" + dataStr);
        mJavaClass.CallStatic("addRechargeLogT", dataStr, "");
        Debug.Log("sendTaskLogOver.");

    }

    public void saveJoyName(string nickName)
    {
        // Stored only in local PlayerPrefs and not sent to the SDK; updateNickName is the call
        // that reaches the SDK.
        PlayerPrefs.SetString("joyNickName", nickName);
    }

    public string getJoyNickName()
    {
        // Returns an empty string when no name has been saved.
        return PlayerPrefs.GetString("joyNickName", string.Empty);
    }

    /// <summary>
    /// 根据充值ID获取充值金额
    /// </summary>
    /// <param name="chargeId">充值ID</param>
    /// <returns></returns>
    private int getChargeMoney(int chargeId)
    {
        // Any chargeId outside 1 to 8 leaves the amount at 0.
        int chargeMoney = 0;
        switch (chargeId)
        {
            case 1:  //大礼包
                chargeMoney = 6;
                break;
            case 2: //花环
                chargeMoney = 2;
                break;
            case 3: //喇叭
                chargeMoney = 2;
                break;
            case 4: //惊叹号
                chargeMoney = 2;
                break;
            case 5: //钻石礼包
                chargeMoney = 4;
                break;
            case 6: //疯狂熊
                chargeMoney = 2;
                break;
            case 7: //光辉熊
                chargeMoney = 2;
                break;
            case 8: //斯巴达熊
                chargeMoney = 2;
                break;
        }
        return chargeMoney;
    }
    #endregion
    #endregion
    #endregion
}

/// <summary>
/// A mutable counter for one item id; useItem increments itemCount in place inside costItems.
/// </summary>
public class GameItem
{
    public int itemID;
    public int itemCount;

    public GameItem(int id = -1, int count = 0)
    {
        this.itemID = id;
        this.itemCount = count;
    }


}
/// <summary>
/// 排行榜用户信息
/// </summary>
public class AldeniaUserInfo
{
    /// <summary>
    /// 排名
    /// </summary>
    public int rank;
    /// <summary>
    /// 是否是自己
    /// </summary>
    public bool mySelf = false;
    /// <summary>
    /// 昵称 长度限制----(测试之前为空)
    /// </summary>
    public string nickName = "--";
    /// <summary>
    /// 用户id--------
    /// </summary>
    public string userId = string.Empty;
    /// <summary>
    /// 分数
    /// </summary>
    public string score = "0";
}
/// <summary>
/// 排行榜奖励，json为奖励内容
/// </summary>
public class AldeniaReward
{
    /// <summary>
    /// Holds the reward object as raw JSON text; in this file type is always set to 2.
    /// </summary>
    public string json;
    public int type;

    public AldeniaReward(string json, int type)
    {
        this.json = json;
        this.type = type;
    }
}
/// <summary>
/// 活动信息
/// </summary>
public class AldeniaActivity
{
    public int status;
    public AldeniatActivityData data;
}
/// <summary>
/// 活动内容：type(1:点击进入游戏，2:不可点击，3：点击跳转链接),value(要传的参数),image(图片路径)
/// </summary>
public class AldeniatActivityData
{
    public int type;
    public string image;
    public string value;
}
/// <summary>
/// 充值列表
/// </summary>
public class AldeniaRecharge
{
    public int status;
    public int[] data;
}
/// <summary>
/// 猜数碎片
/// </summary>
public class AldeniaPuzzlePiece
{
    public int status;
    public int data;
}
/// <summary>
/// 比赛场激活码
/// </summary>
public class AldeniaCDKey
{
    public int status;
    public AldeniaCDKeyItem[] items;
}
/// <summary>
/// One granted entry of a CD key, filled from the "type", "goodId" and "num" fields of the reply.
/// </summary>
public class AldeniaCDKeyItem
{
    public int type;
    public int goodId;
    public int num;
}
