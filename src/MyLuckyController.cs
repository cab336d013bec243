/*
 * Runs the gem lucky draw across four LuckyDraw reels, one per decimal digit of the prize.
 * StartRollingEvent charges the price for the saved playTime, picks a prize near that tier's
 * output and spins the reels. The reel given outNum / 1000 carries the callback that counts the
 * spin, reports analytics and starts OpenReward. OpenReward restores the button, or after six
 * spins shows endGame, then plays the drop effect and opens the reward popup, whose close flies
 * the prize gems in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyLuckyController : MonoBehaviour
{
    public LuckyDraw _q千位;
    public LuckyDraw _b百位;
    public LuckyDraw _s十位;
    public LuckyDraw _g个位;
    [Header("..")]
    public GameObject freeText;
    [Header("..")]
    public GameObject genIcon;
    [Header("..")]
    public GameObject genNum;

    public XTweenScale _xTweenScale;
    float myCountTime;

    public GameObject endGame;
    public GameObject openPanelBtn;

    [System.Serializable]
    private class LuckyData
    { 
        public int input;
        public int output;

        public LuckyData(int a, int b)
        {
            input = a;
            output = b;
        }
    }

  /// <summary>
  /// Persisted spin count, also read by CheckRedPoint and LuckyBtn.
  /// </summary>
  private  int playTime
    {
        get
        {
            return PlayerPrefs.GetInt("playTime", 0);
        }
        set
        {
            PlayerPrefs.SetInt("playTime",value);
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        _xTweenScale.enabled = true;
        // Only the last reel passes false, which clears hasPlay. The earlier three must run first,
        // or they would return before relabeling.
        _q千位.SetShowNormalNum();
        _b百位.SetShowNormalNum();
        _s十位.SetShowNormalNum();
        _g个位.SetShowNormalNum(0, false);

        RefrushBtn();
    }

    Transform btn;

    public ShowRewardLucky _showRewardLucky;
    public GameObject _dropEffectCtr;
    public void StartRollingEvent()
    {
        // Clicks within 0.3s of the last accepted one are ignored, as is any click after six
        // spins.
        if(Time.realtimeSinceStartup - myCountTime < 0.3f || playTime >= 6)
        {
            return;
        }
        else
        {
            myCountTime = Time.realtimeSinceStartup;
        }

        LuckyData needCoins = GetNeedCoins();
        if (CoinManager.Gens >= needCoins.input)
        {
            CoinManager.Gens -= needCoins.input;
            // Integer Random.Range excludes the top, so tier 2 (output 750) gives 740 to 764. For
            // example, 752 spins the reels to 0, 7, 5, 2.
            int outNum = Random.Range(needCoins.output - 10, needCoins.output + 15);
            Debug.Log("随机产生的钻石数为： "+ outNum);
            Debug.Log("确认： " + outNum / 1000 + " " + (outNum % 1000) / 100 + " " + (outNum % 100) / 10 + " " + (outNum % 10));

            _q千位.Lottery(outNum / 1000, delegate ()
             {
                 Singleton<UnityCallSDK>.Instance.hasPlay = true;

                 // First-spend events go out only for a paid spin (playTime 0 is free) and only
                 // while Shop_3_5_Gen2Lucky is still unset. Label 4 marks this path.
                 if(playTime>=1)
                 {

                     if (PlayerPrefs.GetInt("Shop_3_5_Gen2Lucky", 0) == 0)
                     {
                         PlayerPrefs.SetInt("Shop_3_5_Gen2Lucky", 1);
                         print("统计：  钻石红包中 消耗钻石");
                         Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_3_5_Gen2Lucky, "4");
                         if (PlayerPrefs.GetInt("Shop_3_6_Gen2Total", 0) == 0)
                         {
                             PlayerPrefs.SetInt("Shop_3_6_Gen2Total", 1);
                             print("统计：  合计消耗钻石人数");
                             Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_3_6_Gen2Total);
                         }

                         if (PlayerPrefs.GetInt("Shop_4_1_Gen2WhellOne", 0) == 0)
                         {

                             PlayerPrefs.SetInt("Shop_4_1_Gen2WhellOne", 1);
                             print("统计：   首次消耗钻石的位置");
                             Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_4_1_Gen2WhellOne, "4");

                         }

                     }
                 }

                 // Incremented before the tier event, so the first free spin reports tier 1.
                 playTime++;

                 if (PlayerPrefs.GetInt("Lucky_2_1_Type" + playTime, 0) == 0)
                 {
                     PlayerPrefs.SetInt("Lucky_2_1_Type" + playTime, 1);
                     print("统计：   钻石红包每档参与人数");
                     Singleton<UnityCallSDK>.Instance.SendProgress(Message.Lucky_2_1_Type, (string.Format("{0}", playTime, string.Empty)));
                 }

                 Debug.Log("弹出奖励窗口");
                 StartCoroutine(OpenReward(outNum));

             });

            _b百位.Lottery((outNum % 1000) / 100);
            _s十位.Lottery((outNum % 100) / 10);
            _g个位.Lottery((outNum % 10));

            // The button hides during the spin, and OpenReward shows it again if spins remain.
            btn = freeText.transform.parent;
            btn.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("钻石不足");
            // Nothing is deducted here, and the popup comes from StartManager whatever the active
            // scene.
            StartManager.Instance._newShopController.gensNotEnoughCtr.Open();//弹出钻石不足框
        }





    }

    IEnumerator OpenReward(int outNum=0)
    {
        // playTime has already been incremented by the reel callback when this check runs.
        yield return new WaitForSeconds(0.5f);
        if (playTime < 6)
        {
            btn.gameObject.SetActive(true);
            RefrushBtn();
        }
        else
        {
            endGame.SetActive(true);
            btn.gameObject.SetActive(false);
            openPanelBtn.SetActive(false);
        }
        _dropEffectCtr.SetActive(true);
        // The prize is passed to the fly-coin effect only when the popup is closed.
        _showRewardLucky.Open(() => {
            System.Collections.Generic.List<coinData> allCoinData = new System.Collections.Generic.List<coinData>();
            coinData myCoinData = new coinData();
            myCoinData._coinType = coinType.gen;
            myCoinData._coinNum = outNum;
            allCoinData.Add(myCoinData);
            StartManager.Instance._flyCoinEffect.ShowFlyCoinEffect(allCoinData);
        }
        , outNum);
    }

    /// <summary>
    /// Starts the reels 0.3s apart from the units digit up, each with five passes, and gives
    /// finishFunc to the last one started.
    /// </summary>
    IEnumerator ScrollingType(System.Action finishFunc = null,int outNum = 0)
    {
        _g个位.rollCount = 5;
        _g个位.Lottery(outNum % 10);
        yield return new WaitForSeconds(0.3f);
        _s十位.rollCount = 5;
        _s十位.Lottery((outNum % 100) / 10);
        yield return new WaitForSeconds(0.3f);
        _b百位.rollCount = 5;
        _b百位.Lottery((outNum % 1000) / 100);
        yield return new WaitForSeconds(0.3f);
        _q千位.rollCount = 5;
        _q千位.Lottery(outNum / 1000,finishFunc);
    }

    private LuckyData GetNeedCoins()
    {
        // Tiers must match CheckRedPoint's prices, and playTime 6 or more returns -1 for both
        // values.
        switch (playTime)
        {
            case 0:
                return new LuckyData(0, 100);
            case 1:
                return new LuckyData(150, 300);
            case 2:
                return new LuckyData(550, 750);
            case 3:
                return new LuckyData(1000, 1250);
            case 4:
                return new LuckyData(1550, 1850);
            case 5:
                return new LuckyData(2300, 2630);
            default:
                return new LuckyData(-1,-1);
        }
    }

    private void RefrushBtn()
    {
       // The free first spin shows freeText, and later spins show the gem icon and the tier's
       // price.
       if(playTime == 0)
        {
            freeText.SetActive(true);
            genIcon.SetActive(false);
            genNum.SetActive(false);
        }
        else
        {
            freeText.SetActive(false);
            genIcon.SetActive(true);
            genNum.SetActive(true);
            genNum.GetComponent<Text>().text = GetNeedCoins().input.ToString();
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Key D starts a spin as if the button were pressed.
        if (Input.GetKeyDown(KeyCode.D))
        {
            StartRollingEvent();
            Debug.Log("表示 转动成功");
        }
    }
}
