/*
 * Runs a three-box reward panel whose state lives in PlayerPrefs, so it survives restarts.
 * allBoxType holds three BoxType ints separated by commas, openBoxIndex counts opened boxes from 0
 * to 2, and flags record whether the ad was watched and whether a box was opened. OpenGiftPanel
 * calls InitGiftPanel, which deals new types or restores the stored ones. After the first ad the
 * faces are hidden and a shuffle tween plays; a clicked box then opens through RefreshBoxImage and
 * OpenLightEffect and rolls a reward. A second ad opens the other two boxes through
 * OpenTwoBoxFunc, and CloseBoxPanel asks for confirmation while exactly one box is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftController : MonoBehaviour
{
    /// <summary>
    /// Both sprite arrays are indexed by the BoxType value, so each needs at least four entries.
    /// </summary>
    [Header("四种宝箱的图片,依次青铜，白银，黄金，稀有")]
    public Sprite[] _sprites;
    [Header("四种已经打开的宝箱图片，顺序同上")]
    public Sprite[] _spritesOpened;
    /// <summary>
    /// Replaces every box face while the types are hidden (see ChangeBoxsBlack).
    /// </summary>
    public Sprite _sprite问号;
    /// <summary>
    /// Each image needs child 0 (the face Image), child 1 (hidden when opening starts) and child 2
    /// (an XTweenAlpha flash).
    /// </summary>
    public Image[] _threeImage;
    /// <summary>
    /// ControllThreeButton toggles only the first three entries.
    /// </summary>
    public Button[] _threeImageButton;
    public GameObject _firstADsBtn;
    public GameObject _secondADsBtn;
    /// <summary>
    /// These are shown after the shuffle and hidden while a box opens.
    /// </summary>
    public GameObject[] _threeOpenBtn;
    [Header("弹窗消息")]
    public BoxShowMessage showMessage;
    [Header("展示获得的奖励")]
    public ShowBoxGet showBoxGet;
    public ShowBoxGet1 showBoxGetAll;
    [Header("退出时确认窗")]
    public QuitBoxSecondUI quitUI;
    [Header("放入主界面弹出效果")]
    public XTweenScale _tweenScale;

    /// <summary>
    /// These numeric values are what allBoxType stores, what indexes the sprite arrays, and the "0"
    /// to "3" keys in GetBoxDescription.
    /// </summary>
    enum BoxType
    {
        QinTong = 0,
        BaiYin = 1,
        HuangJin = 2,
        Xiyou = 3,

    }

    /// <summary>
    /// Number of draws each debug test makes.
    /// </summary>
    int total = 1000;

    /// <summary>
    /// Image name of the first box opened; OpenTwoBoxFunc skips the image with this name, so the
    /// three images need distinct names.
    /// </summary>
    string hisOpenImageName;

    /// <summary>
    /// Stored inverted: a missing value or 0 reads as true and setting false writes 1, so the
    /// first-deal branch of InitGiftPanel runs only until this preference is written.
    /// </summary>
    private bool isFirstOpenGift
    {
        get { return PlayerPrefs.GetInt("isFirstOpenGift", 0) == 0; }
        set { PlayerPrefs.SetInt("isFirstOpenGift", value ? 0 : 1); }
    }

    /// <summary>
    /// Set when the first ad succeeds; cleared, together with hasOpenOneBox, when InitGiftPanel
    /// deals a new set.
    /// </summary>
    private bool hasWatchBoxADs
    {
        get { return PlayerPrefs.GetInt("hasWatchBoxADs", 0) == 1; }
        set { PlayerPrefs.SetInt("hasWatchBoxADs", value ? 1 : 0); }
    }

    /// <summary>
    /// Set as soon as a box is clicked. If the panel is reopened after an ad while this is set, a
    /// fresh set is dealt.
    /// </summary>
    private bool hasOpenOneBox
    {
        get { return PlayerPrefs.GetInt("hasOpenOneBox", 0) == 1; }
        set { PlayerPrefs.SetInt("hasOpenOneBox", value ? 1 : 0); }
    }

    private bool isFirstOpenBox
    {
        get { return PlayerPrefs.GetInt("isFirstOpenBox", 0) == 0; }
        set { PlayerPrefs.SetInt("isFirstOpenBox", value ? 0 : 1); }
    }

    /// <summary>
    /// Three BoxType ints joined by commas, e.g. "2,1,3". Position 0 is the type of the first box
    /// opened; positions 1 and 2 go to the other two.
    /// </summary>
    private string allBoxType
    {
        get { return PlayerPrefs.GetString("allBoxType"); }
        set { PlayerPrefs.SetString("allBoxType", value); }
    }

    /// <summary>
    /// Writes are clamped to 2. After the clicked box it is 1, then OpenTwoBoxFunc's two openings
    /// write 2 and 3→2.
    /// </summary>
    private int openBoxIndex
    {
        get { return PlayerPrefs.GetInt("openBoxIndex", 0); }
        set
        {
            if (value > 2)
            {
                value = 2;
            }
            PlayerPrefs.SetInt("openBoxIndex", value);
        }
    }

    /// <summary>
    /// Resets the panel to the pre-ad state before InitGiftPanel runs, because InitGiftPanel's
    /// ad-watched branch overrides these buttons and the currentWenhao flag.
    /// </summary>
    public void OpenGiftPanel()
    {
        _tweenScale.enabled = true;
        gameObject.SetActive(true);
        CloseAllButton();
        _firstADsBtn.SetActive(true);
        ControllThreeButton(true);
        currentWenhao = false;

        // Called at the end of RandomChangePos to reveal the close button and the open buttons.
        finishChangePos = () => {
            closeBtnObj.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                _threeOpenBtn[i].SetActive(true);
            }
        };

        InitGiftPanel();
    }

    /// <summary>
    /// If the panel has never been opened, it deals a fixed first set. After an ad with a box
    /// already opened, it deals a new random set. After an ad with no box opened, it restores the
    /// hidden, ready-to-open state. With no ad watched, it shows the stored set again.
    /// </summary>
    void InitGiftPanel()
    {
        if (isFirstOpenGift)
        {
            isFirstOpenGift = false;
            // Gives "2,1,3" or "2,2,3", depending on RandomBoxType(2).
            allBoxType = string.Format("{0},{1},{2}", (int)BoxType.HuangJin, (int)RandomBoxType(2), (int)BoxType.Xiyou);
            ShowBoxType(allBoxType);
            // Resetting the count makes the next opened box take position 0 again.
            openBoxIndex = 0;
        }
        else
        {
            if (hasWatchBoxADs)
            {
                //如果打开了一个后初始化面板
                if (hasOpenOneBox)
                {
                    hasOpenOneBox = false;
                    hasWatchBoxADs = false;

                    // Each position rolls its own table: position 0 uses slot 1, position 1 uses
                    // slot 2 and position 2 uses slot 3.
                    allBoxType = string.Format("{0},{1},{2}", (int)RandomBoxType(1), (int)RandomBoxType(2), (int)RandomBoxType(3));
                    ShowBoxType(allBoxType);
                    openBoxIndex = 0;
                }
                else
                {
                    Debug.Log("展示宝箱准备打开 ====== ");
                    // An ad was watched but no box opened, so the hidden state comes back and the
                    // watched ad still lets a box be opened after reopening.
                    _firstADsBtn.SetActive(false);
                    for (int i = 0; i < _threeOpenBtn.Length; i++)
                    {
                        _threeOpenBtn[i].SetActive(true);
                    }
                    ChangeBoxsBlack();

                }

            }
            else
            {
                ShowBoxType(allBoxType);
            }

        }
    }
    /// <summary>
    /// _boxIndex:传入的box是第几个
    /// </summary>
    BoxType RandomBoxType(int _boxIndex)
    {
        // The int overload of Random.Range excludes the top, so index runs 0 to 99 and each value
        // is 1%. Slot 1: 81-99 HuangJin (19%), 46-80 BaiYin (35%), 0-45 QinTong (46%). Slot 2:
        // 21-99 HuangJin (79%), otherwise BaiYin. Slot 3: 31-99 Xiyou (69%), otherwise HuangJin.
        // Any other slot logs an error and returns BaiYin.
        int index = Random.Range(0, 100);
        switch (_boxIndex)
        {
            case 1:
                if (index > 80)
                {
                    return BoxType.HuangJin;
                }
                else if (index > 45)
                {
                    return BoxType.BaiYin;
                }
                else
                {
                    return BoxType.QinTong;
                }
            case 2:
                if (index > 20)
                {
                    return BoxType.HuangJin;
                }
                else
                {
                    return BoxType.BaiYin;
                }
            case 3:
                if (index > 30)
                {
                    return BoxType.Xiyou;
                }
                else
                {
                    return BoxType.HuangJin;
                }
            default:
                Debug.LogError("随机创建宝箱时出错");
                return BoxType.BaiYin;

        }
    }

    /// <summary>
    /// Q runs Test1; W runs Test2 and then Test3. Each test logs every draw and then the totals.
    /// </summary>
    void Update()
    {
        //调试代码，随机查看结果
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Test1();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            Test2();
            Test3();
        }
    }

    /// <summary>
    /// Counts draws above 50, which is 51 of the 100 values, over total draws.
    /// </summary>
    void Test3()
    {
        int baiyin = 0;
        for (int i = 0; i < total; i++)
        {
            int _in = UnityEngine.Random.Range(0, 100);
            Debug.Log("产生的随机数为：" + _in + "    是：" + (_in > 50 ? "稀有宝箱" : "黄金宝箱"));

            if (_in > 50)
            {
                baiyin++;
            }
        }
        Debug.Log("总共：" + baiyin + " 次稀有宝箱，" + (total - baiyin) + "次黄金");
    }


    /// <summary>
    /// Same count as Test3: draws above 50 out of total.
    /// </summary>
    void Test2()
    {
        int baiyin = 0;
        for (int i = 0; i < total; i++)
        {
            int _in = UnityEngine.Random.Range(0, 100);
            Debug.Log("产生的随机数为：" + _in + "    是：" + (_in > 50 ? "白银宝箱" : "黄金宝箱"));

            if (_in > 50)
            {
                baiyin++;
            }
        }
        Debug.Log("总共：" + baiyin + " 次白银宝箱，" + (total - baiyin) + "次黄金");
    }
    /// <summary>
    /// Uses the slot-1 thresholds of RandomBoxType, so its totals approach 19%, 35% and 46% of
    /// total.
    /// </summary>
    void Test1()
    {
        int huangjin = 0;
        int baiyin = 0;
        for (int i = 0; i < total; i++)
        {
            int _in = UnityEngine.Random.Range(0, 100);
            if (_in > 80)
            {
                Debug.Log("随机数：" + _in + " ，宝箱为：黄金");
                huangjin++;
            }
            else if (_in > 45)
            {
                Debug.Log("随机数：" + _in + " ，宝箱为：白银");
                baiyin++;
            }
            else
            {
                Debug.Log("随机数：" + _in + " ，宝箱为：青铜");
            }
        }

        Debug.Log("总共：" + huangjin + " 次黄金宝箱，" + baiyin + "次白银" + (total - huangjin - baiyin) + "次青铜");
    }
    /// <summary>
    /// 展示宝箱的图片
    /// </summary>
    void ShowBoxType(string _allBoxType)
    {
        // Needs at least three comma-separated ints, each a valid _sprites index, because
        // int.Parse throws on anything else.
        Debug.Log("展示所有的宝箱类型");
        string[] allDatas = _allBoxType.Split(',');
        for (int i = 0; i < 3; i++)
        {
            _threeImage[i].transform.GetChild(0).GetComponent<Image>().overrideSprite = _sprites[int.Parse(allDatas[i])];
        }
    }
    /// <summary>
    /// 所有宝箱变暗
    /// </summary>
    void ChangeBoxsBlack()
    {
        // Setting currentWenhao makes WenHaoBoxButtonEvent show its fixed message instead of a
        // description.
        for (int i = 0; i < 3; i++)
        {
            _threeImage[i].transform.GetChild(0).GetComponent<Image>().overrideSprite = _sprite问号;
        }
        currentWenhao = true;
    }
    void CloseAllButton()
    {
        _firstADsBtn.SetActive(false);
        _secondADsBtn.SetActive(false);
        for (int i = 0; i < _threeOpenBtn.Length; i++)
        {
            _threeOpenBtn[i].SetActive(false);
        }
    }
    /// <summary>
    /// Type of the box being animated. OpenLightEffect and the completion callback read it after
    /// RefreshBoxImage returns.
    /// </summary>
    int currentIndex;
    /// <summary>
    /// 刷新宝箱的图片
    /// </summary>
    /// <param name="_clickBox">需要刷新的那个宝箱</param>
    /// <param name="_currentType">宝箱类型</param>
    void RefreshBoxImage(Image _clickBox, BoxType _currentType, System.Action animFinishFunc = null)
    {
        // When openBoxIndex is 0 this is the first box, so its image name is saved for
        // OpenTwoBoxFunc.
        if (openBoxIndex == 0)
        {
            hisOpenImageName = _clickBox.name;
        }
        currentIndex = (int)_currentType;
        _clickBox.transform.GetChild(0).GetComponent<Image>().overrideSprite = _sprites[currentIndex];
        _clickBox.transform.GetChild(1).gameObject.SetActive(false);
        StartCoroutine(OpenLightEffect(_clickBox, () =>
        {
            _clickBox.transform.GetChild(0).GetComponent<Image>().overrideSprite = _spritesOpened[currentIndex];
            // Only the first opening builds finishFirstReward. It removes the opened type once
            // from the stored list and deals the rest to the other images in array order. E.g.
            // with "2,1,3" and image 1 opened as type 2, arrs becomes ["1","3"], so image 0 shows
            // type 1 and image 2 shows type 3.
            if (openBoxIndex == 0)
            {
                finishFirstReward = () =>
                {
                    List<string> arrs = new List<string>(allBoxType.Split(','));
                    arrs.Remove(((int)_currentType) + string.Empty);

                    int parentIndex = 0;
                    Debug.Log("父物体图片");
                    for (int i = 0; i < 3; i++)
                    {
                        if (_threeImage[i] != _clickBox)
                        {
                            _threeImage[i].transform.GetChild(0).GetComponent<Image>().overrideSprite = _sprites[int.Parse(arrs[parentIndex])];
                            parentIndex++;
                        }
                    }
                };
            }
            else
            {
                finishFirstReward = null;
            }
            for (int i = 0; i < _threeOpenBtn.Length; i++)
            {
                _threeOpenBtn[i].SetActive(false);
            }
            // The count rises only when the effect ends, so CloseBoxPanel during the animation
            // still sees the earlier count.
            openBoxIndex++;
            if (animFinishFunc != null)
            {
                animFinishFunc();
            }
        }));
    }
    /// <summary>
    /// After 0.4 s it shows the opened sprite and fades child 2 in; after 0.2 s it fades out; after
    /// 0.2 s it hides; after 0.3 s it calls lightFinish, 1.1 s in total.
    /// </summary>
    IEnumerator OpenLightEffect(Image go, System.Action lightFinish)
    {
        yield return new WaitForSeconds(0.4f);
        go.transform.GetChild(0).GetComponent<Image>().overrideSprite = _spritesOpened[currentIndex];
        XTweenAlpha _fx = go.transform.GetChild(2).GetComponent<XTweenAlpha>();
        _fx.from = 0;
        _fx.to = 1;
        _fx.enabled = true;
        _fx.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _fx.from = 1;
        _fx.to = 0;
        _fx.enabled = true;
        yield return new WaitForSeconds(0.2f);
        _fx.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        lightFinish();
    }
    /// <summary>
    /// 三个按钮的控制
    /// </summary>
    /// <param name="state"></param>
    void ControllThreeButton(bool state = false)
    {
        // Toggles only the Button components; the default of false locks all three.
        for (int i = 0; i < 3; i++)
        {
            _threeImageButton[i].enabled = state;
        }
    }
    /// <summary>
    /// 看视频的方法
    /// </summary>
    /// 
    float countGetOneTime;
    /// <summary>
    /// Ignores presses less than 3 s apart in real time. Because countGetOneTime starts at 0,
    /// presses in the first 3 s after startup are ignored too.
    /// </summary>
    public void WatchADsButtonEvent()
    {
        if (Time.realtimeSinceStartup - countGetOneTime < 3)
        {
            return;
        }
        countGetOneTime = Time.realtimeSinceStartup;

        // A one-time report of the first attempt, kept separate from the success report keyed
        // Shop_5_1_FirstBox inside the callback.
        if(PlayerPrefs.GetInt("Shop_5_1_FirstBox1",0)==0){
            PlayerPrefs.SetInt("Shop_5_1_FirstBox1",1);
        Debug.Log("统计：   首次尝试 观看激励视频节点");
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_5_1_1_FirstBox, "0", string.Empty);
        }


        // Everything below runs only when GetFreeGiftFunc calls back. The flag set first lets
        // InitGiftPanel restore the hidden state if the panel is reopened.
        Singleton<UnityCallSDK>.Instance.GetFreeGiftFunc(() =>
        {
            hasWatchBoxADs = true;

            if (PlayerPrefs.GetInt("Shop_5_1_FirstBox", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_5_1_FirstBox", 1);
                Debug.Log("统计：   首次观看激励视频节点");
                Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_5_1_FirstBox, "0", string.Empty);
            }

            // Close stays hidden until RandomChangePos shows it again.
            closeBtnObj.SetActive(false);
            MakeBoxBlack();
            Debug.Log("开始随机变位置");
            StartCoroutine(RandomChangePos());
        });
    }

    /// <summary>
    /// Hides the first ad button, hides the faces and enables the three box buttons.
    /// </summary>
    void MakeBoxBlack()
    {
        _firstADsBtn.SetActive(false);
        ChangeBoxsBlack();
        ControllThreeButton(true);
    }
    public GameObject closeBtnObj;
    /// <summary>
    /// 改变箱子位置，时间0.5秒
    /// </summary>
    /// <returns></returns>
    /// 
    public XTweenPosition[] _threeMoveCtr;
    /// <summary>
    /// Set by OpenGiftPanel; invoked when the shuffle ends.
    /// </summary>
    public System.Action finishChangePos;
    /// <summary>
    /// Waits 0.5 s, tweens boxes 0 and 2 onto box 1's position for 0.6 s, then tweens them back and
    /// shows close after 0.35 s. The boxes end where they began, so the shuffle changes no image's
    /// slot.
    /// </summary>
    IEnumerator RandomChangePos()
    {
        yield return new WaitForSeconds(0.5f);

        // Positions are read at run time, so the return tweens go back to wherever the boxes
        // stood.
        Vector3 pos1 = _threeMoveCtr[0].GetComponent<RectTransform>().anchoredPosition;
        Vector3 pos2 = _threeMoveCtr[1].GetComponent<RectTransform>().anchoredPosition;

        Vector3 pos3 = _threeMoveCtr[2].GetComponent<RectTransform>().anchoredPosition;

        _threeMoveCtr[0].from = pos1;
        _threeMoveCtr[0].to = pos2;

        _threeMoveCtr[2].from = pos3;
        _threeMoveCtr[2].to = pos2;
        _threeMoveCtr[0].enabled = true;
        _threeMoveCtr[2].enabled = true;
        yield return new WaitForSeconds(0.6f);

        _threeMoveCtr[0].from = pos2;
        _threeMoveCtr[0].to = pos1;

        _threeMoveCtr[2].from = pos2;
        _threeMoveCtr[2].to = pos3;
        _threeMoveCtr[0].enabled = true;
        _threeMoveCtr[2].enabled = true;
        yield return new WaitForSeconds(0.35f);
        closeBtnObj.SetActive(true);
        if (finishChangePos != null)
        {
            finishChangePos();
        }

    }
    /// <summary>
    /// 看视频全部获取
    /// </summary>
    /// 
    float countGetAllTime;
    /// <summary>
    /// Uses the same 3 s real-time throttle as WatchADsButtonEvent, with its own timestamp.
    /// </summary>
    public void WatchADsGetAllEvent()
    {
        if (Time.realtimeSinceStartup - countGetAllTime < 3)
        {//产生调用过程中暂时禁用按钮
            return;
        }
        countGetAllTime = Time.realtimeSinceStartup;
        Debug.Log("点击视频获取全部奖励");
        Singleton<UnityCallSDK>.Instance.GetAllFreeGiftFunc(() =>
        {
            closeBtnObj.SetActive(false);
            Debug.Log("播放2个打开箱子动画");
            StartCoroutine(OpenTwoBoxFunc());
        });
    }

    int countParentIndex;
    /// <summary>
    /// Receives the two images not opened first, in _threeImage order.
    /// </summary>
    Image[] storeImagesParent = new Image[2];
    IEnumerator OpenTwoBoxFunc()
    {
        countParentIndex = 0;
        _secondADsBtn.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            if (_threeImage[i].name != hisOpenImageName)
            {
                Debug.Log(_threeImage[i].name);
                storeImagesParent[countParentIndex] = _threeImage[i];
                countParentIndex++;
            }
        }

        // all[0] belongs to the box already opened, so the remaining images get all[1] and all[2].
        string[] all = allBoxType.Split(',');
        RefreshBoxImage(storeImagesParent[0], (BoxType)int.Parse(all[1]));
        // 1.2 s is longer than the 1.1 s of OpenLightEffect, so the first box finishes with its
        // own currentIndex before the second call changes it.
        yield return new WaitForSeconds(1.2f);
        RefreshBoxImage(storeImagesParent[1], (BoxType)int.Parse(all[2]), () =>
         {
             Debug.Log("开2个箱子完成: + "+((BoxType)int.Parse(all[1]))+" -- "+ ((BoxType)int.Parse(all[2])));

             // One 0-99 roll per box. QinTong: 98-99 zuanShi 10, 51-97 jinBi 150, otherwise jinBi
             // 100. BaiYin: 81-99 zuanShi 30, 51-80 jinBi 300, otherwise 200. HuangJin: 51-99
             // zuanShi 99, 26-50 jinBi 500, otherwise 400. Xiyou always gives zuanShi 200.
             int index = UnityEngine.Random.Range(0, 100);
             string boxName;
             RewardType rewardType;
             int rewardNum;
             switch ((BoxType)int.Parse(all[1]))
             {
                 case BoxType.QinTong:
                     if (index > 97)
                     {
                         boxName = "青铜宝箱";
                         rewardType = RewardType.zuanShi;
                         rewardNum = 10;
                     }
                     else if (index > 50)
                     {
                         boxName = "青铜宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 150;
                     }
                     else
                     {
                         boxName = "青铜宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 100;
                     }
                     break;
                 case BoxType.BaiYin:
                     if (index > 80)
                     {
                         boxName = "白银宝箱";
                         rewardType = RewardType.zuanShi;
                         rewardNum = 30;
                     }
                     else if (index > 50)
                     {
                         boxName = "白银宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 300;
                     }
                     else
                     {
                         boxName = "白银宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 200;
                     }
                     break;
                 case BoxType.HuangJin:
                     if (index > 50)
                     {
                         boxName = "黄金宝箱";
                         rewardType = RewardType.zuanShi;
                         rewardNum = 99;
                     }
                     else if (index > 25)
                     {
                         boxName = "黄金宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 500;
                     }
                     else
                     {
                         boxName = "黄金宝箱";
                         rewardType = RewardType.jinBi;
                         rewardNum = 400;
                     }
                     break;
                 case BoxType.Xiyou:
                     boxName = "稀有彩色宝箱";
                     rewardType = RewardType.zuanShi;
                     rewardNum = 200;
                     break;
                 default:
                     boxName = string.Empty;
                     rewardType = RewardType.jinBi;
                     rewardNum = 0;
                     Debug.LogError("开宝箱出错");
                     break;
             }

             // An independent second roll uses the same table for all[2], and both rewards go to
             // showBoxGetAll in one call. An unknown type here shows nothing.
             int index1 = UnityEngine.Random.Range(0, 100);
             switch ((BoxType)int.Parse(all[2]))
             {
                 case BoxType.QinTong:
                     if (index1 > 97)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum,
                            "青铜宝箱",
                            RewardType.zuanShi, 10);
                     }
                     else if (index1 > 50)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum,
                            "青铜宝箱",
                            RewardType.jinBi, 150);
                     }
                     else
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum,
                            "青铜宝箱",
                            RewardType.jinBi, 100);
                     }
                     break;
                 case BoxType.BaiYin:
                     if (index1 > 80)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                             "白银宝箱", 
                             RewardType.zuanShi, 30);
                     }
                     else if (index1 > 50)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                             "白银宝箱",
                             RewardType.jinBi, 300);
                     }
                     else
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                             "白银宝箱",
                             RewardType.jinBi, 200);
                     }
                     break;
                 case BoxType.HuangJin:
                     if (index1 > 50)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                             "黄金宝箱", 
                             RewardType.zuanShi, 99);
                     }
                     else if (index1 > 25)
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                             "黄金宝箱",
                             RewardType.jinBi, 500);
                     }
                     else
                     {
                         showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, "黄金宝箱",
                             RewardType.jinBi, 400);
                     }
                     break;
                 case BoxType.Xiyou:
                     Debug.Log("当前开的宝箱是稀有宝箱");
                     showBoxGetAll.OpenBoxGet(boxName, rewardType, rewardNum, 
                         "稀有彩色宝箱",
                         RewardType.zuanShi, 200);
                     break;
                 default:
                     Debug.LogError("开宝箱出错");
                     break;
             }
         });
        // Close returns 1 s after the second box starts, before its 1.1 s effect ends.
        yield return new WaitForSeconds(1f);
        closeBtnObj.SetActive(true);
    }
    /// <summary>
    /// 开启宝箱按钮
    /// </summary>
    /// <param name="_parentImage"></param>
    public void BoxOpenButtonEvent(Image _parentImage)
    {
        // hasOpenOneBox is set before the animation, so reopening after an ad deals a new set even
        // if the player leaves mid-animation.
        closeBtnObj.SetActive(false);
        hasOpenOneBox = true;
        ControllThreeButton(false);
        string[] all = allBoxType.Split(',');
        // The clicked box takes all[openBoxIndex], which is all[0] on a fresh set, whichever image
        // was clicked.
        BoxType currentBox = (BoxType)int.Parse(all[openBoxIndex]);
        for (int i = 0; i < _threeOpenBtn.Length; i++)
        {
            _threeOpenBtn[i].SetActive(false);
        }

        RefreshBoxImage(_parentImage, currentBox, () =>
         {
             // Uses the same tables as OpenTwoBoxFunc; e.g. a HuangJin box with index 30 gives
             // jinBi 500.
             int index = UnityEngine.Random.Range(0, 100);
             switch (currentBox)
             {
                 case BoxType.QinTong:
                     Debug.Log("当前开的宝箱是青铜");
                     if (index > 97)
                     {
                         showBoxGet.OpenBoxGet("青铜宝箱",RewardType.zuanShi,10);
                     }
                     else if(index>50)
                     {
                         showBoxGet.OpenBoxGet("青铜宝箱",RewardType.jinBi,150);
                     }
                     else
                     {
                         showBoxGet.OpenBoxGet("青铜宝箱",RewardType.jinBi,100);
                     }
                     break;
                 case BoxType.BaiYin:
                     Debug.Log("当前开的宝箱是白银");
                     if(index>80)
                     {
                         showBoxGet.OpenBoxGet("白银宝箱", RewardType.zuanShi, 30);
                     }
                     else if(index>50)
                     {
                         showBoxGet.OpenBoxGet("白银宝箱", RewardType.jinBi, 300);
                     }
                     else
                     {
                         showBoxGet.OpenBoxGet("白银宝箱", RewardType.jinBi, 200);
                     }
                     break;
                 case BoxType.HuangJin:
                     Debug.Log("当前开的宝箱是黄金");
                     if(index > 50)
                     {
                         showBoxGet.OpenBoxGet("黄金宝箱", RewardType.zuanShi, 99);
                     }
                     else if(index>25)
                     {
                         showBoxGet.OpenBoxGet("黄金宝箱", RewardType.jinBi, 500);
                     }
                     else
                     {
                         showBoxGet.OpenBoxGet("黄金宝箱", RewardType.jinBi, 400);
                     }
                     break;
                 case BoxType.Xiyou:
                     Debug.Log("当前开的宝箱是稀有宝箱");
                     showBoxGet.OpenBoxGet("稀有彩色宝箱", RewardType.zuanShi, 200);
                     break;
                 default:

                     Debug.LogError("开宝箱出错");
                     break;
             }
             // The second ad button appears only after the reward display has been called.
             _secondADsBtn.SetActive(true);
         });
        // Runs alongside the 1.1 s effect, so close comes back after 1 s whatever the animation's
        // state.
        StartCoroutine(CloseBtn());
    }

    IEnumerator CloseBtn()
    {
        yield return new WaitForSeconds(1f);
        closeBtnObj.SetActive(true);
    }

    /// <summary>
    /// True while the box faces are hidden; ChangeBoxsBlack sets it and OpenGiftPanel clears it.
    /// </summary>
    bool currentWenhao;
    /// <summary>
    /// 问号宝箱按钮
    /// </summary>
    /// <param name="indexPos"></param>
    public void WenHaoBoxButtonEvent(int indexPos)
    {
        // indexPos, from 0 to 2, picks a position in allBoxType.
        if (currentWenhao)
        {
            showMessage.ShowMessage("光线太暗无法辨别这个宝箱的品质");
        }
        else
        {
            showMessage.ShowMessage(GetBoxDescription(allBoxType.Split(',')[indexPos]));
        }
    }

    /// <summary>
    /// Keys are BoxType values written as strings; anything else logs an error.
    /// </summary>
    string GetBoxDescription(string boxID)
    {
        switch (boxID)
        {
            case "0":
                return "青铜材质的宝箱，打开后有概率获\n得钻石或金币";
            case "1":
                return "用白银铸造的宝箱，容量比青铜宝箱\n大很多，打开后有概率获得钻石或金币";
            case "2":
                return "用黄金铸造的宝箱，隐约闪烁着金光宝\n气，打开后有概率获得钻石或金币";
            case "3":
                return "超稀有的宝箱，周围萦绕着彩虹色彩，打\n开后一定获得钻石";
            default:
                Debug.LogError("获取宝箱描述出错");
                return "Error !";
        }
    }

    /// <summary>
    /// With exactly one box open, the confirmation gets the two unopened types and a one-time
    /// Box_2_0_Open report is sent. With 0 or 2 boxes opened, the panel just hides.
    /// </summary>
    public void CloseBoxPanel()
    {
        if (openBoxIndex == 1)
        {
            string[] all = allBoxType.Split(',');
            quitUI.ShowQuitSecondUI(int.Parse(all[1]), int.Parse(all[2]));
            if (PlayerPrefs.GetInt("Box_2_0_Open", 0) == 0)
            {
                PlayerPrefs.SetInt("Box_2_0_Open", 1);
                Debug.Log("统计： 触发宝箱关闭二次确认框");
                Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_2_0_Open, string.Empty, string.Empty);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Holds the reveal step that RefreshBoxImage builds on the first opening; later openings set
    /// it to null.
    /// </summary>
    [HideInInspector]
    public System.Action finishFirstReward;
}
