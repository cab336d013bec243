/*
 * Bridges the Unity game and a native Android SDK class. ADsID and NewADsID hold the codes for
 * ads, banners, loading screens and purchases, and Message holds string event keys. UnityCallSDK
 * usually first asks the SDK for a feature's state with U3dCallSDKReturnString, where a first
 * field of "1" or "3" normally means the feature may run. It then fires the action with U3dCallSDK
 * and stores a callback. The SDK later answers through SDKCallU3D with a "code|value" string, and
 * the code picks which stored callback runs and how many coins CoinManager gets. Update drives
 * banner refresh through TimeManager while the singleton's index is 0, using intervals taken from
 * the SDK's banner reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;

/// <summary>
/// Codes sent to the SDK as funcName. SDKCallU3D switches on its own string literals, not on these
/// fields, so changing a value here does not change how the matching reply is handled.
/// </summary>
class ADsID
{
    //获取客服QQ号
    public static readonly string kefu = "100";

    //暂不开放
    public static readonly string DontOpen = "暂不开放";

    //退出游戏
    public static readonly string QuitGame = "111";

    //顶部banner显示
    public static readonly string OpenBannerTop = "104";

    //底部banner显示
    public static readonly string OpenBannerBottom = "126";

    //顶部x，y坐标为0,0的banner显示
    public static readonly string OpenOriginateBannerTop = "128";

    //底部x，y坐标为0,0的banner显示
    public static readonly string OpenOriginateBannerBottom = "129";

    //banner关闭
    public static readonly string CloseBanner = "112";

    //游戏广告获取
    public static readonly string GetSth = "101";

    //换地图打开广告
    public static readonly string OpenMap = "108";

    //插屏广告调用
    public static readonly string InsertAD_01 = "106";

    //结束游戏广告
    public static readonly string Loading = "113";

    //返回开始界面广告
    public static readonly string GameOver = "114";

    //看广告得金币
    public static readonly string LookAtAdvertisingGetGolds = "50";

    //双倍金币
    public static readonly string DoubleGolds = "51";

    //6000金币
    public static readonly string _6000Golds = "1";

    //10000金币
    public static readonly string _10000Golds = "2";

    //20000金币
    public static readonly string _20000Golds = "3";

    //九块九大礼包
    public static readonly string GiftBags = "4";

    //结算界面双倍金币ID
    public static readonly string TableScreenDoubleGolds = "6";

    //游戏暂停   包含插屏
    public static readonly string Push = "105";

    //结算界面看广告得金币
    public static readonly string TableScreenLookAtAdvertisingGetGolds = "5";

    //手动视屏广告
    public static readonly string shiPinGuangGao = "57";

    //初始化
    public static readonly string initAndroid = "800";
}

/// <summary>
/// Sent to the SDK as decimal text ("58", "59"). The second switch in SDKCallU3D parses the reply
/// code back into this enum.
/// </summary>
enum NewADsID
{
    //看广告领免费礼包
    freeGiftAD = 58,

    //看广告领取全部礼包
    allFreeGiftAD = 59
}

/// <summary>
/// Event keys. Several fields share one key, so different UI entry points report under the same
/// name. Fields set to string.Empty carry no key.
/// </summary>
class Message
{
    //宝箱界面
    //1.主界面输入到显示宝箱显示ID
    static public readonly string Box_1_1_mainInput = "enter_treasurebox_number";
    //2.商城输入到显示宝箱显示ID
    static public readonly string Box_1_2_Shop = "enter_treasurebox_number";
    //3.领取钻石跳转显示ID
    static public readonly string Box_1_3_Gen = "enter_treasurebox_number";
    //4.获取金币跳转显示ID
    static public readonly string Box_1_4_Glod = "enter_treasurebox_number";
    //5.跳转钻石if:key=Box_1_3_Gen else if:key = Box_1_4_Glod
    static public readonly string Box_1_5_JumpGen = "enter_treasurebox_number";
    /// <summary>
    /// Shares its key with Box_1_5_JumpGen, so the two jump paths cannot be told apart by key.
    /// </summary>
    static public readonly string Box_1_5_JumpGold = "enter_treasurebox_number";
    //6.宝箱总ID
    static public readonly string Box_1_6_Total = "enter_treasurebox_number_total";

    //2.宝箱弹窗
    //2.宝箱弹窗打开
    static public readonly string Box_2_0_Open = "closebox_show_number";
    //4.宝箱弹窗看视频领取金币
    static public readonly string Box_2_1_ClickYes = "closebox_select_yes_number";

    //幸运转盘
    //1.幸运转盘ID
    //1.1主界面幸运转盘按钮
    static public readonly string Whell_1_1_mainInput = "enter_turntable_number";
    //1.2宝箱界面幸运转盘跳转按钮
    static public readonly string Whell_1_2_Jump = "enter_turntable_number";
    //1.3总体幸运转盘数ID
    static public readonly string Whell_1_3_Total = "enter_turntable_number_total";

    //2.转盘功能触发ID 
    //2.1尝试获取道具ID（10倍）
    static public readonly string Whell_2_1_TryGet = "try_luckdraw_number";
    //2.2成功获取道具ID（10倍）
    static public readonly string Whell_2_2_SuccessGet = "success_luckdraw_number";
    //2.3获取次数尝试ID（10倍）
    static public readonly string Whell_2_3_TryGetNum = "try_luckdraw_time";
    //2.4获取次数ID（10倍）
    static public readonly string Whell_2_4_SuccessGetNum = "success_luckdraw_time";
    //2.5尝试获取道具ID（1倍）
    static public readonly string Whell_2_5_TryGetOne = "try_once_luckdraw_number";
    //2.6成功获取道具ID（1倍）
    static public readonly string Whell_2_6_SuccessGetOne = "success_once_luckdraw_number";
    //2.7获取次数尝试ID（1倍）
    static public readonly string Whell_2_7_TryGetOneNum = "try_once_luckdraw_time";
    //2.8获取次数ID（1倍）
    static public readonly string Whell_2_8_SuccessGetOneNum = "success_once_luckdraw_time";
    //2.9尝试获取道具ID（10倍钻石）
    static public readonly string Whell_2_9_TryGetTen = "try_ten_luckdraw_number";
    //2.10成功获取道具ID（10倍钻石）
    static public readonly string Whell_2_10_SuccessGetTen = "success_ten_luckdraw_number";
    //2.11获取次数尝试ID（10倍钻石）
    static public readonly string Whell_2_11_TryGetTenNum = "try_ten_luckdraw_time";
    //2.12获取次数ID（10倍钻石）
    static public readonly string Whell_2_12_SuccessGetTenNum = "success_ten_luckdraw_time";

    //（10倍界面触发幸运转盘ID）
    //3.主界面点击幸运转盘界面进入时间
    static public readonly string Whell_3_1 = "enter_turntabletime_number";
    //3.主界面点击幸运转盘界面进入时间尝试ID
    static public readonly string Whell_3_1_1 = "enter_turntabletime_number_try";
    //3.主界面点击幸运转盘界面进入时间尝试获取金币
    static public readonly string Whell_3_2 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间获取金币
    static public readonly string Whell_3_3 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间尝试获取钻石
    static public readonly string Whell_3_4 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间获取钻石
    static public readonly string Whell_3_5 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间尝试获取宝石地图
    static public readonly string Whell_3_6 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间获取宝石地图
    static public readonly string Whell_3_7 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间尝试获取魔法效果
    static public readonly string Whell_3_8 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间获取魔法效果
    static public readonly string Whell_3_9 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间尝试获取幸运值ID
    static public readonly string Whell_3_10 = string.Empty;
    //3.主界面点击幸运转盘界面进入时间获取幸运值ID
    static public readonly string Whell_3_11 = string.Empty;
    //3.商店幸运转盘界面幸运界面进入时间
    static public readonly string Whell_4_1 = "frist_once_luckdraw_number";
    //3.商店幸运转盘界面幸运界面进入时间尝试ID
    static public readonly string Whell_4_1_1 = "frist_once_luckdraw_number_try";
    //4.商店幸运转盘界面幸运界面进入时间尝试获取金币
    static public readonly string Whell_4_2 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间获取金币
    static public readonly string Whell_4_3 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间尝试获取钻石
    static public readonly string Whell_4_4 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间获取钻石
    static public readonly string Whell_4_5 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间尝试获取宝石地图
    static public readonly string Whell_4_6 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间获取宝石地图
    static public readonly string Whell_4_7 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间尝试获取魔法效果
    static public readonly string Whell_4_8 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间获取魔法效果
    static public readonly string Whell_4_9 = string.Empty;
    //4.商店幸运转盘界面幸运界面进入时间尝试获取幸运值ID
    static public readonly string Whell_4_10 = string.Empty;
    //4.商店幸运界面进入时间获取幸运值ID
    static public readonly string Whell_4_11 = string.Empty;

    //商店界面
    //1.商店界面点击商店功能ID
    static public readonly string Shop_1_1_inputState = "frist_into_store_number";
    //2.商店界面购买物品次数ID
    static public readonly string Shop_2_1_BuyItem = "buy_goods_number";
    //3.商店界面升级次数ID
    static public readonly string Shop_2_2_BuyItemTotal = "buy_goods_number_total";
    //4.商店界面购买道具次数ID
    static public readonly string Shop_2_3_BuyLevel = "buy_level_number";
    //5.商店界面升级购买道具次数ID
    static public readonly string Shop_2_4_BuyLevelTotal = "buy_level_number_total";

    //商店界面跳转
    //1.商店界面钻石购买转盘次数（10倍抽奖）ID
    static public readonly string Shop_3_1_GenWhellOne = "consume_diamond_number";
    //2.商店界面钻石购买转盘次数（1倍抽奖）ID
    static public readonly string Shop_3_2_GenWhellTen = "consume_diamond_number";
    //3.商店界面钻石购买金币转盘次数ID
    static public readonly string Shop_3_3_Gen2Glod = "consume_diamond_number";
    //4.商店界面钻石购买地图次数ID
    static public readonly string Shop_3_4_Gen2Map = "consume_diamond_number";
    //5.商店界面钻石购买幸运值转盘次数ID
    static public readonly string Shop_3_5_Gen2Lucky = "consume_diamond_number";
    //6.商店界面钻石购买总次数ID
    static public readonly string Shop_3_6_Gen2Total = "consume_diamond_number_total";

    //商店界面游戏内首次钻石购买
    //1.商店界面钻石购买转盘次数（10倍抽奖）ID
    static public readonly string Shop_4_1_Gen2WhellOne = "frist_consume_diamond_number";
    //2.商店界面钻石购买转盘次数（1倍抽奖）ID
    static public readonly string Shop_4_2_Gen2WhellTen = string.Empty;
    //3.商店界面钻石购买金币转盘次数ID
    static public readonly string Shop_4_3_Gen2Glod = string.Empty;
    //4.商店界面钻石购买地图次数ID
    static public readonly string Shop_4_4_Gen2Map = string.Empty;
    //5.商店界面钻石购买幸运值转盘次数ID
    static public readonly string Shop_4_5_Gen2Lucky = string.Empty;

    //商店界面首次道具购买
    //1.商店界面宝箱购买国旗次数ID
    static public readonly string Shop_5_1_FirstBox = "frist_video_number";
    //2.商店界面宝箱购买国旗次数尝试ID
    static public readonly string Shop_5_1_1_FirstBox = "frist_video_number_try";
    //3.商店界面宝箱获取更多钻石ID

    static public readonly string Shop_5_1_FirstGetMore = string.Empty;


    //幸运红包界面
    //1.主界面红包按钮点击宝箱按钮点击ID
    static public readonly string Lucky_1_1_Input = "into_diamond_redpacket_number";
    //2.红包界面点击红包按钮点击ID
    //2.1 1.5元 
    static public readonly string Lucky_2_1_Type = "participate_number";
    //2.2 2.5
    static public readonly string Lucky_2_2_Type = string.Empty;
    //2.3 5元
    static public readonly string Lucky_2_3_Type = string.Empty;
    //2.4 10元
    static public readonly string Lucky_2_4_Type = string.Empty;
    //2.5 20元
    static public readonly string Lucky_2_5_Type = string.Empty;
    //2.6 50元
    static public readonly string Lucky_2_6_Type = string.Empty;
}

/// <summary>
/// Reached through Singleton&lt;UnityCallSDK&gt;.Instance, including from its own static methods.
/// Callbacks stored here by the request methods are consumed when SDKCallU3D receives the matching
/// reply code.
/// </summary>
public class UnityCallSDK : Singleton<UnityCallSDK>
{

    public static int tenDrawRollCount = 11;
    public static int tenDrawShowCount = 12;
    public static bool timeStart;
    public static float timer;
    public static bool timeDone;
    public bool isInitSucced;
    public bool startProtection;
    public Action InitAndroidAction;
    public Action KaiPingAction;
    //是否开户广告
    public bool isStart;
    [HideInInspector]
    public bool loadingDoing;

    [HideInInspector]
    public readonly bool isADsOpen = true;

    /// <summary>
    /// Created lazily by whichever of U3dCallSDK, U3dCallSDKReturnString or SendProgress runs
    /// first. It is static, so all callers share one handle.
    /// </summary>
    static AndroidJavaClass U3dPlugin = null;
    /// <summary>
    /// sdk java 入口类名
    /// </summary>
	const string SDK_JAVA_CLASS = "com.xstargame.sdk.U3dPlugin";
    /// <summary>
    /// Update drives banner refresh only when the singleton's index is 0, so the default of -1
    /// leaves refresh off until something sets it.
    /// </summary>
    public int index = -1;
    [HideInInspector]
    public bool isLoading = false;
    /// <summary>
    /// OpenBanner queries and shows the banner only while this is false, and CloseBanner sets it
    /// back to false.
    /// </summary>
    private bool opened;
    /// <summary>
    /// Seconds between TimeManager's OpenBanner calls. The SDK's fixed refresh time replaces it, a
    /// "150" reply switches it to closedUpdateTime, and a banner state of "0" resets it to 60.
    /// </summary>
    private float updateInterval = 60;
    private float updateTime = 0;
    /// <summary>
    /// Field 3 of the banner reply. Zero means a "150" reply keeps the current interval.
    /// </summary>
    private float closedUpdateTime = 0;
    /// <summary>
    /// realtimeSinceStartup at the last banner refresh. TimeManager compares the current time
    /// against this plus updateInterval.
    /// </summary>
    public float lastInterval = 0;

    [HideInInspector]
    public string useVehicleName = string.Empty;

    [HideInInspector]
    public bool isFirstOpenShop = true;
    public string sceneName = "";
    /// <summary>
    /// Run by Loading directly when no loading ad is allowed, by FunTest after the 7-second
    /// fallback, or by the "113" reply.
    /// </summary>
    private Action LoadingSuccess;

    public static bool isLoadingFinish;
    /// <summary>
    /// 游戏暂停优先
    /// </summary>
    public bool isPush=false;
    /// <summary>
    /// Records which code gave a usable state in LookAdvertising. When true, LookAdvertisinged
    /// sends "50"; when false, it sends "5".
    /// </summary>
    private bool isLookAdvertising = false;
    /// <summary>
    /// Set true when the SDK state was "3" and false when it was "1".
    /// </summary>
    public bool isWhiteOrBlack = false;
    private Action LookAdvertisingSuccess;
    /// <summary>
    /// When true, GetDoubleGoldsed sends "51"; when false, it sends the settlement-screen code "6".
    /// </summary>
    private bool isDoubleGolds = false;
    private Action GetDoubleGolds;
    public bool isBlack = false;
    private Action GiftBagsSuccess;
    private Action Get_6000GlodsSuccess;
    public bool isBlackOrWhite6000Glods;
    private Action Get_10000GlodesSuccess;
    public bool isBlackOrWhite10000Glods;
    private Action Get_20000GlodsSuccess;
    public bool isBlackOrWhite20000Glods = false;

    /// <summary>
    /// 公司名
    /// </summary>
    [HideInInspector]
    public string companyName = "样本游戏工作室";
    /// <summary>
    /// Countdown that ThreadTime decrements once a second until it reaches 0.
    /// </summary>
    public int num = 0;
    public bool isStartTime;
    [HideInInspector]
    public bool hasPlay;
    [HideInInspector]
    public Vector2 storePos = Vector2.zero;

    private static Dictionary<string, int> jr;

    #region 新增接口回调
    /// <summary>
    /// Run when a reply code parses to NewADsID.freeGiftAD (58) in the second switch of SDKCallU3D.
    /// </summary>
    Action getFreeGiftSuccess;
    Action getAllFreeGiftSuccess;

    /// <summary>
    /// Sends the init code "800". The 800/801/802 reply runs initSuccess, which InitMessage sets,
    /// not the action stored here.
    /// </summary>
    public void InitAndroid(Action _InitAndroid)
    {
        U3dCallSDK(ADsID.initAndroid);
        InitAndroidAction = _InitAndroid;
    }

    /// <summary>
    /// Shows the splash ad only when the "103" query's first field is "1" or "3". Otherwise
    /// KaiPingAction keeps whatever value it already had, and the "103" reply case in SDKCallU3D
    /// takes no action.
    /// </summary>
    public void KaiPing(Action _KaiPing)
    {
        string _kaiPingState = U3dCallSDKReturnString("103")[0];
        
        if (_kaiPingState == "1" || _kaiPingState == "3")
        {
            KaiPingAction = _KaiPing;
            U3dCallSDK("103");
        }
    }
    #endregion
    public void Init()
    {
        Debug.Log("初始化完成");
    }
    /// <summary>
    /// U3d传送到SDK
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="obj"></param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        // Marks the loading ad as in progress before the call, even if the call then fails.
        if (funcName == ADsID.Loading)
        {
            Singleton<UnityCallSDK>.Instance.loadingDoing = true;
        }
        Debug.Log(funcName + "         检查");
        try
        {
            string _ss = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    // Builds "a,b," only for the log line; the Java call uses _p1 and _p2 instead.
                    _ss += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + _ss);
            if (null == U3dPlugin)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (null == U3dPlugin)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }
            // The Java side receives this literal text in place of a missing argument.
            string _p1 = "strNull";
            string _p2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                _p1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                _p1 = obj[0].ToString();
                _p2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", new object[] { funcName, _p1, _p2 });
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    static void test()
    {
        Debug.Log(" 测试");
    }
    /// <summary>
    /// U3d传送到SDK 返回String
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            Debug.Log("abc + 查询 " + funcName);
            if (null == U3dPlugin)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            string _p1 = "strNull";
            string _p2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                _p1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                _p1 = obj[0].ToString();
                _p2 = obj[1].ToString();
            }
            // Arguments are filled in the same way as in U3dCallSDK, but the Java method returns
            // the comma-separated state string.
            return U3dPlugin.CallStatic<string>("U3dCallIOSBackString", new object[] { funcName, _p1, _p2 }).Split(',');
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return "0".Split(',');
        }
    }
    /// <summary>
    /// 退出游戏 
    /// </summary>
    public void QuitGame()
    {
        if (isADsOpen)
        {
            U3dCallSDK(ADsID.QuitGame);
        }
        else
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// 打开banner
    /// </summary>
    public void OpenBanner()
    {
        // Reads the reply as [0] state, [1] fixed refresh seconds and [3] refresh seconds after
        // the player closes the banner. Example: "1,30,x,20" shows the banner, sets updateInterval
        // to 30 and stores 20 for the "150" reply. Any state other than "1", "3" or "0", such as
        // "2", leaves the interval unchanged.
        if (!opened)
        {
            Debug.Log("打开了 Banner");
            string[] _args = null;
            //打开banner
            _args = U3dCallSDKReturnString(ADsID.OpenBannerBottom);

            if (_args[0] == "1" || _args[0] == "3")
            {
                U3dCallSDK(ADsID.OpenBannerBottom);
                updateTime = (int.Parse(_args[1]));
                closedUpdateTime = (int.Parse(_args[3]));
                updateInterval = updateTime;
            }
            else if (_args[0] == "0")
            {
                updateInterval = 60;
            }
        }
        Debug.Log("banner固定刷新时间" + updateTime);
        Debug.Log("banner关闭时刷新时间" + closedUpdateTime);
    }

    /// <summary>
    /// Example: with lastInterval 0 and updateInterval 60, the first refresh happens once realtime
    /// passes 60. If that is 60.02, the next one comes after 120.02. Real time is used, so the
    /// interval keeps running while timeScale is 0.
    /// </summary>
    void TimeManager()
    {
        var time = Time.realtimeSinceStartup;
        if (time > lastInterval + updateInterval)
        {
            lastInterval = time;
            OpenBanner();
        }
    }
    /// <summary>
    /// 关闭banner
    /// </summary>
    public void CloseBanner()
    {
        if (!isADsOpen)
        {
            return;
        }
        // Cleared before the SDK call so the next OpenBanner query goes ahead.
        opened = false;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);

    }

    /// <summary>
    /// 打开地图淡入淡出
    /// </summary>
    public void OpenMap()
    {
        if (!isADsOpen)
        {
            return;
        }
        // Same query-then-act pattern: the map ad is shown only for state "1" or "3".
        var _appOpenMap = U3dCallSDKReturnString(ADsID.OpenMap)[0];
        Debug.Log("OpenMap");
        if (_appOpenMap == "1" || _appOpenMap == "3")
        {
            U3dCallSDK(ADsID.OpenMap);
        }

    }

    /// <summary>
    /// 游戏结束  
    /// </summary>
    public void GameOver()
    {

        if (!isADsOpen)
        {
            return;
        }
        var _appGameOver = U3dCallSDKReturnString(ADsID.GameOver)[0];
        Debug.Log("GameOver");
        if (_appGameOver == "1" || _appGameOver == "3")
        {
            U3dCallSDK(ADsID.GameOver);
        }
    }

    /// <summary>
    /// timeScale is reset first because MonoBehaviour.Invoke runs on scaled time, and the 7-second
    /// fallback would never fire while the game is paused. The callback is stored before the query
    /// so that every path, including the immediate else branch, can run it.
    /// </summary>
    public void Loading(Action _LoadingSuccess)
    {
        Time.timeScale = 1;
        LoadingSuccess = _LoadingSuccess;
        var canLoad = U3dCallSDKReturnString(ADsID.Loading)[0];
        Debug.Log("Loading");
        if (canLoad == "1" || canLoad == "3")
        {
            U3dCallSDK(ADsID.Loading);
            // Fallback in case the SDK never sends "113". The "113" reply cancels this timer so
            // LoadingSuccess does not also run from here.
            Invoke("FunTest",7f);
        }
        else
        {
            LoadingSuccess();
        }
    }

    /// <summary>
    /// Invoked by name from Loading and cancelled by name in SDKCallU3D, so renaming it requires
    /// changing both strings.
    /// </summary>
    public void FunTest()
    {
        LoadingSuccess();
    }

    /// <summary>
    /// Schedules the next interstitial. Field [1] is the delay in seconds, and "0" is replaced by
    /// 50. Example: "1,30" runs StartInsertAD_01 after 30 s. State "0" retries this query after
    /// waiteTime, while any other state, such as "2", ends the cycle. The "106" reply calls this
    /// method again, so the show, reply, reschedule loop keeps going.
    /// </summary>
    public void InsertAD_01()
    {

        if (!isADsOpen)
        {
            return;
        }

        string[] _canInsert = U3dCallSDKReturnString(ADsID.InsertAD_01);
        if (_canInsert[0] == "1" || _canInsert[0] == "3")
        {
            if (_canInsert[1] == "0")
            {
                _canInsert[1] = "50";
            }
            Debug.Log(_canInsert[1] + "秒广告");
            waiteTime = float.Parse(_canInsert[1]);
            Invoke("StartInsertAD_01", waiteTime);
        }
        else if (_canInsert[0] == "0")
        {
            Invoke("InsertAD_01", waiteTime);
        }
    }
    /// <summary>
    /// Last delay used. It is also the retry interval for state "0", and starts at 50.
    /// </summary>
    float waiteTime = 50;
    /// <summary>
    /// Pauses the game only in the "Main" scene. The "106" reply must restore timeScale, because
    /// the next Invoke of InsertAD_01 runs on scaled time.
    /// </summary>
    void StartInsertAD_01()
    {
        if (sceneName == "Main")
        {
            BadLogic.pause = true;
            Time.timeScale = 0;
        }
        U3dCallSDK(ADsID.InsertAD_01);
    }

    /// <summary>
    /// 游戏暂停广告
    /// </summary>
    public void PushGame()
    {
        if (!isADsOpen)
        {
            return;
        }
        Debug.Log("游戏暂停");
        var _push = U3dCallSDKReturnString(ADsID.Push)[0];
        if (_push == "1" || _push == "3")
        {
            U3dCallSDK(ADsID.Push);
        }
    }

    /// <summary>
    /// 观看广告得金币
    /// </summary>
    public void LookAdvertising()
    {

        if (!isADsOpen)
        {
            return;
        }
        Debug.Log("看广告得金币");
        var _advOne = U3dCallSDKReturnString(ADsID.LookAtAdvertisingGetGolds)[0];
        if (_advOne == "3")
        {
            GameObject _go = GameObject.FindGameObjectWithTag("IAP");
            if (_go != null)
            {
                isWhiteOrBlack = true;
                isLookAdvertising = true;
                Purchaser purchaser = _go.GetComponent<Purchaser>();
                purchaser.freedGlods.SetActive(true);
                purchaser.freedGlods2.SetActive(true);
            }
            GameObject _go2 = GameObject.Find("GUIManger");
            if (_go2 != null)
            {
                isWhiteOrBlack = true;
                isLookAdvertising = true;
                _go2.GetComponent<GUIManager>().shiPinGuangGao.SetActive(true);
            }
        }
        else if (_advOne == "1")
        {
            GameObject _go = GameObject.FindGameObjectWithTag("IAP");
            if (_go != null)
            {
                isWhiteOrBlack = false;
                isLookAdvertising = true;
                _go.GetComponent<Purchaser>().freedGlods.SetActive(true);
                _go.GetComponent<Purchaser>().freedGlods2.SetActive(true);
            }
            GameObject _go2 = GameObject.Find("GUIManger");
            if (_go2 != null)
            {
                isWhiteOrBlack = false;
                isLookAdvertising = true;
                _go2.GetComponent<GUIManager>().shiPinGuangGao.SetActive(true);
            }
        }
        else if (_advOne == "0" || _advOne == "2")
        {
            _advOne = U3dCallSDKReturnString(ADsID.TableScreenLookAtAdvertisingGetGolds)[0];
            if (_advOne == "3")
            {
                GameObject _go = GameObject.FindGameObjectWithTag("IAP");
                if (_go != null)
                {
                    isWhiteOrBlack = true;
                    isLookAdvertising = false;
                    Purchaser purchaser = _go.GetComponent<Purchaser>();
                    purchaser.freedGlods.SetActive(true);
                    purchaser.freedGlods2.SetActive(true);
                }
                GameObject _go2 = GameObject.Find("GUIManger");
                if (_go2 != null)
                {
                    isWhiteOrBlack = true;
                    isLookAdvertising = false;
                    _go2.GetComponent<GUIManager>().shiPinGuangGao.SetActive(true);
                }
            }
            else if (_advOne == "1")
            {
                GameObject _go = GameObject.FindGameObjectWithTag("IAP");
                if (_go != null)
                {
                    isWhiteOrBlack = false;
                    isLookAdvertising = false;
                    _go.GetComponent<Purchaser>().freedGlods.SetActive(true);
                    _go.GetComponent<Purchaser>().freedGlods2.SetActive(true);
                }
                GameObject _go2 = GameObject.Find("GUIManger");
                if (_go2 != null)
                {
                    isWhiteOrBlack = false;
                    isLookAdvertising = false;
                    _go2.GetComponent<GUIManager>().shiPinGuangGao.SetActive(true);
                }
            }
        }

    }
    /// <summary>
    /// Replies "50" and "5" both run LookAdvertisingSuccess and then add 5000 coins, so the
    /// callback must be set before either reply arrives.
    /// </summary>
    public void LookAdvertisinged(Action _LookAdvertising)
    {
        LookAdvertisingSuccess = _LookAdvertising;
        if (isLookAdvertising)
        {
            U3dCallSDK(ADsID.LookAtAdvertisingGetGolds);
        }
        else
        {
            U3dCallSDK(ADsID.TableScreenLookAtAdvertisingGetGolds);

        }
    }

    /// <summary>
    /// 显示双倍金币
    /// </summary>
    public void DoubleGolds()
    {
        if (!isADsOpen)
        {
            return;
        }
        Debug.Log("双倍金币");
        var _doubleState = U3dCallSDKReturnString(ADsID.DoubleGolds)[0];
        if (_doubleState == "1" || _doubleState == "3")
        {
            isDoubleGolds = true;

            GameObject.Find("PanelEnd").GetComponent<ScoreEndGame>().go.SetActive(true);
        }
        else if (_doubleState == "0" || _doubleState == "2")
        {
            _doubleState = U3dCallSDKReturnString(ADsID.TableScreenDoubleGolds)[0];
            if (_doubleState == "1" || _doubleState == "3")
            {
                isDoubleGolds = false;
                GameObject.Find("PanelEnd").GetComponent<ScoreEndGame>().go.SetActive(true);
            }
        }

    }

    /// <summary>
    /// The reply case "51" checks the stored callback for null, but case "6" calls it directly.
    /// </summary>
    public void GetDoubleGoldsed(Action _GetDoubleGolds)
    {
        if (isDoubleGolds)
        {
            GetDoubleGolds = _GetDoubleGolds;
            U3dCallSDK(ADsID.DoubleGolds);
        }
        else
        {
            GetDoubleGolds = _GetDoubleGolds;
            U3dCallSDK(ADsID.TableScreenDoubleGolds);
        }
    }

    /// <summary>
    /// 显示大礼包
    /// </summary>
    public void GiftBags()
    {
        var _giftState = U3dCallSDKReturnString(ADsID.GiftBags)[0];
        if (_giftState == "2" || _giftState == "3")
        {
            isBlack = true;
            GameObject go = GameObject.FindGameObjectWithTag("IAP");
            if (go != null)
            {
                go.GetComponent<Purchaser>().giftBags.SetActive(true);
            }
            GameObject go2 = GameObject.Find("PanelEnd");
            if (go2 != null)
            {
                go2.GetComponent<ScoreEndGame>().GiftBags.SetActive(true);
            }

        }
        else
        {
            isBlack = false;
        }
    }

    /// <summary>
    /// 购买大礼包
    /// </summary>
    /// <param name="_GiftBags"></param>
    public void BuyGiftBags(Action _GiftBags)
    {
        U3dCallSDK(ADsID.GiftBags);
        GiftBagsSuccess = _GiftBags;
    }

    /// <summary>
    /// Tags IAP1, IAP2 and IAP3 pair with sprite index 0, 1 and 2 in the 6000, 10000 and 20000
    /// methods. States "2" and "3" pick blackSprites, and "0" and "1" pick whiteSprites. The flag
    /// changes only when the tagged object exists.
    /// </summary>
    public void Get_6000Glods()
    {
        string _sixThousandGold = U3dCallSDKReturnString(ADsID._6000Golds)[0];
        GameObject _go = GameObject.FindGameObjectWithTag("IAP1");
        if (_sixThousandGold == "2" || _sixThousandGold == "3")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.blackSprites[0];
                isBlackOrWhite6000Glods = true;
            }
        }
        else if (_sixThousandGold == "0" || _sixThousandGold == "1")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.whiteSprites[0];
                isBlackOrWhite6000Glods = false;
            }
        }
    }

    /// <summary>
    /// The reply case "1" runs this callback and then adds 6000 coins.
    /// </summary>
    public void Get_6000GlodsSuccessed(Action _Get_6000Glods)
    {
        U3dCallSDK(ADsID._6000Golds);
        Get_6000GlodsSuccess = _Get_6000Glods;
    }

    public void Get_10000Glods()
    {
        Debug.Log("10000金币");
        string _tenThousandGold = U3dCallSDKReturnString(ADsID._10000Golds)[0];
        GameObject _go = GameObject.FindGameObjectWithTag("IAP2");
        if (_tenThousandGold == "2" || _tenThousandGold == "3")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.blackSprites[1];
                isBlackOrWhite10000Glods = true;
            }
        }
        else if (_tenThousandGold == "0" || _tenThousandGold == "1")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.whiteSprites[1];
                isBlackOrWhite10000Glods = false;
            }
        }
    }

    /// <summary>
    /// The reply case "2" runs this callback and then adds 10000 coins.
    /// </summary>
    public void Get_10000GlodsSuccessed(Action _Get_10000Glods)
    {
        U3dCallSDK(ADsID._10000Golds);
        Get_10000GlodesSuccess = _Get_10000Glods;
    }

    public void Get_20000Glods()
    {
        Debug.Log("20000金币");
        string _twentyThousandGold = U3dCallSDKReturnString(ADsID._20000Golds)[0];
        GameObject _go = GameObject.FindGameObjectWithTag("IAP3");
        if (_twentyThousandGold == "2" || _twentyThousandGold == "3")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.blackSprites[2];
                isBlackOrWhite20000Glods = true;
            }
        }
        else if (_twentyThousandGold == "0" || _twentyThousandGold == "1")
        {
            if (_go != null)
            {
                _go.GetComponent<Image>().sprite = SritsManager._sritsManager.whiteSprites[2];
                isBlackOrWhite20000Glods = false;
            }
        }
    }

    /// <summary>
    /// The reply case "3" runs this callback and then adds 20000 coins.
    /// </summary>
    public void Get_20000GlodsSuccessed(Action _Get_20000Glods)
    {
        U3dCallSDK(ADsID._20000Golds);
        Get_20000GlodsSuccess = _Get_20000Glods;
    }

    /// <summary>
    /// Runs the num countdown on a separate thread, so it does not depend on frames or timeScale.
    /// </summary>
    public void StartTime()
    {
        Thread _acitvityTime = new Thread(ThreadTime);
        _acitvityTime.Start();
    }

    /// <summary>
    /// The thread sleeps before each check. Example: with num = 3 the value goes 2, 1, 0 over three
    /// seconds, and at the fourth second it sees 0 and stops. It expects num to be 0 or more when
    /// started.
    /// </summary>
    void ThreadTime()
    {
        while(true)
        {
            Thread.Sleep(1000);
            if(num==0)
            {
                Thread.CurrentThread.Abort();
                return;
            }
            num--;
        }
    }

    public void MoreGame()
    {

    }

    /// <summary>
    ///  sdk返回  调用方法
    /// </summary>
    /// <param name="s"></param>
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);
        if (!string.IsNullOrEmpty(s))
        {
            string[] strs = s.Split('|');
            string _diamond = string.Empty;
            if (strs.Length == 2)
            {
                // 钻石
                _diamond = strs[1];
            }
            else
            {
                _diamond = string.Empty;
            }
            Debug.Log("SDKCallU3D.strs[0]:" + strs[0]);
            switch (strs[0])
            {
                //6000金币
                case "1":
                    Get_6000GlodsSuccess();
                    CoinManager.Coins += 6000;
                    break;

                //10000金币
                case "2":
                    Get_10000GlodesSuccess();
                    CoinManager.Coins += 10000;
                    break;

                //20000金币
                case "3":
                    Get_20000GlodsSuccess();
                    CoinManager.Coins += 20000;
                    break;

                //九块九大礼包
                case "4":
                    GiftBagsSuccess();
                    CoinManager.Coins += 20000;
                    break;

                //看广告得五千金币
                case "50":
                    LookAdvertisingSuccess();
                    CoinManager.Coins += 5000;
                    break;

                //获取双倍金币
                case "51":
                    if (GetDoubleGolds != null)
                    {
                        GetDoubleGolds();
                    }
                    else
                    {
                        Debug.LogError("空引用");
                    }
                    break;


                //结算界面看广告得5000金币
                case "5":
                    LookAdvertisingSuccess();
                    CoinManager.Coins += 5000;
                    break;

                //结算界面获取双倍金币
                case "6":
                    GetDoubleGolds();

                    break;

                // Loading ad finished: unpauses, cancels the 7-second FunTest fallback, and runs
                // the stored loading callback.
                case "113":
                    Time.timeScale = 1;
                    CancelInvoke("FunTest");
                    LoadingSuccess();
                    break;

                // Interstitial closed: undoes the pause that StartInsertAD_01 applied in "Main",
                // then queries and schedules the next one.
                case "106":
                    Time.timeScale = 1;
                    BadLogic.pause = false;
                    InsertAD_01();
                    break;

                // Banner closed by the player: the next refresh uses the close interval from
                // OpenBanner's reply, unless that value was 0.
                case "150":
                    if (closedUpdateTime != 0)
                    {
                        updateInterval = closedUpdateTime;
                        Debug.Log("关闭60秒bannner");
                    }
                    break;

                case "103":
                    break;

                // Any of the three init replies runs the callback from InitMessage, then sends the
                // follow-up codes 101, 103 and 500.
                case "800":
                case "801":
                case "802":
                    initSuccess();
                    U3dCallSDK("101");
                    U3dCallSDK("103");
                    U3dCallSDK("500");
                    break;
                default:
                    break;
            }

            // Runs after the first switch for every message. Codes that are not 58 or 59 fall to
            // default; for example, "1" becomes (NewADsID)1 and does nothing.
            switch ((NewADsID)int.Parse(strs[0]))
            {
                case NewADsID.freeGiftAD:
                    getFreeGiftSuccess();
                    break;
                case NewADsID.allFreeGiftAD:
                    getAllFreeGiftSuccess();
                    break;

                default:
                    break;
            }
        }
    }

    void myTest()
    {
        Debug.Log("准备结束");
        isLoading = false;
    }

    /// <summary>
    /// Polls every 0.3 s while isLoading is true, and myTest clears it. Each poll nests another
    /// StartLoading. When loading ends, it opens the banner, forces a GC and stops every coroutine
    /// on this behaviour.
    /// </summary>
    private IEnumerator StartLoading()
    {
        yield return new WaitForSeconds(0.3f);
        if (isLoading)
        {
            yield return StartLoading();
        }
        else
        {
            Debug.Log("abcde  +loading 结束");
            Singleton<UnityCallSDK>.Instance.OpenBanner();
            GC.Collect();
            StopAllCoroutines();
            yield return 0;
        }
    }

    /// <summary>
    /// Cancels pending Invokes such as FunTest, InsertAD_01 and StartInsertAD_01, and stops
    /// coroutines, so none run during shutdown.
    /// </summary>
    void OnApplicationQuit()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Reads index from the singleton instance rather than this object.
    /// </summary>
    void Update()
    {
        if (Singleton<UnityCallSDK>.Instance.index == 0)
        {
            TimeManager();
        }
    }

    /// <summary>
    /// Replaces the default companyName with the value passed in.
    /// </summary>
    public void GetCompanyName(string _companyName)
    {
        companyName = _companyName;
    }

    /// <summary>
    /// Stores the callback and sends "58", the enum value as text. The reply "58" runs it through
    /// the NewADsID switch.
    /// </summary>
    public void GetFreeGiftFunc(Action _success)
    {
        getFreeGiftSuccess = _success;
        U3dCallSDK((int)NewADsID.freeGiftAD + string.Empty);
    }

    /// <summary>
    /// Same flow as GetFreeGiftFunc, using "59".
    /// </summary>
    public void GetAllFreeGiftFunc(Action _success)
    {
        getAllFreeGiftSuccess = _success;
        U3dCallSDK((int)NewADsID.allFreeGiftAD + string.Empty);
    }
    /// <summary>
    /// Run by the 800/801/802 reply case in SDKCallU3D.
    /// </summary>
    Action initSuccess;
    public void InitMessage(Action _success)
    {
        initSuccess = _success;
        U3dCallSDK(ADsID.initAndroid);
    }
    Action _closeUI;
    /// <summary>
    /// Sends funcName both as the code and as the first argument. Example: "57" calls
    /// U3dCallIOS("57", "57", "strNull").
    /// </summary>
    public void U3dCallSDKAction(Action closeUI, string funcName)
    {
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }

    /// <summary>
    /// Calls getGameProgress with three strings. Unlike U3dCallSDK, this call is not inside
    /// try/catch, so a failure reaches the caller.
    /// </summary>
    public void SendProgress(string type, string content = "", string _event = "")
    {
        Debug.Log("上报l ：" + type + " : " + content + " : " + _event);
        if (null == U3dPlugin)
        {
            U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
        }
        U3dPlugin.CallStatic("getGameProgress", new object[] { type, content, _event });
    }
}
