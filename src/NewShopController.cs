/*
 * Gem shop panel: OnOpen pops it in and reports a one-time analytics event, while GetCoins and
 * GetMaps trade CoinManager.Gens for gold or maps shown through flyCoinEffect; too few gems opens
 * gensNotEnoughCtr instead. Each trade type reports its first spend once, guarded by PlayerPrefs
 * flags. The total and first-location flags are shared with the lucky draw, so whichever spend
 * comes first claims them.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewShopController : MonoBehaviour {
    public XTweenScale xTweenScale;
    public GensNotEnoughCtr gensNotEnoughCtr;
    public ScrollRect _myScrollRect;
    public FlyCoinEffect flyCoinEffect;
    public void OnOpen()
    {
        Debug.Log("点击了打开商城");

        xTweenScale.from = new Vector3(0.3f, 0.3f, 0.3f);
        xTweenScale.to = Vector3.one;
        xTweenScale.enabled = true;
        gameObject.SetActive(true);

        // Runs on the first open only, and reports 1 if StoreFirstPlayGame is 1 by then, otherwise
        // 0.
        if (PlayerPrefs.GetInt("Shop_1_1_inputState", 0) == 0)
        {

            print("统计：  首次进入商城时，是否已经进入过关卡");

            PlayerPrefs.SetInt("Shop_1_1_inputState", 1);

            int countState = PlayerPrefs.GetInt("StoreFirstPlayGame", 0);//如果是首次进入关卡 上传1  否则上传0
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_1_1_inputState, countState == 1 ? "1" : "0");
        }
    }
    public void OpenBox()
    {
        // Gift boxes open through StartManager directly, whatever the active scene.
        StartManager.Instance.OpenGiftBoxs();
    }

    public void GetCoins(int getNum)
    {


        // Integer division drops part hundreds, so getNum 250 costs 250/100*40 = 80 gems and
        // anything under 100 costs nothing.
        if (CoinManager.Gens >= getNum / 100 * 40)
        {
            CoinManager.Gens -= getNum / 100 * 40;

            System.Collections.Generic.List<coinData> addCoins = new System.Collections.Generic.List<coinData>();
            coinData myData = new coinData();
            myData._coinType = coinType.glod;
            myData._coinNum = getNum;
            addCoins.Add(myData);

            // The gold granted is getNum itself; only the gem price rounds down.
            flyCoinEffect.ShowFlyCoinEffect(addCoins);


            //数据统计  消耗
            if (PlayerPrefs.GetInt("Shop_3_3_Gen2Glod", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_3_3_Gen2Glod", 1);
                print("统计：  兑换金币 消耗钻石");
                Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_3_3_Gen2Glod, "2");


                // Reached only on the first gold trade. The shared total and first-location events
                // fire here only if no earlier gem spend has set their flags, with 2 as this
                // path's label.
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
                    Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_4_1_Gen2WhellOne, "2");

                }

            }


        }
        else
        {
            Debug.Log("钻石不足");
            // Nothing is deducted on this branch.
            gensNotEnoughCtr.Open();//弹出钻石不足框
        }
    }

    public void GetMaps(int getNum)
    {
        // Each map costs 15 gems, so 4 maps cost 60.
        if (CoinManager.Gens >= getNum * 15)
        {
            CoinManager.Gens -= getNum * 15;

            System.Collections.Generic.List<coinData> addCoins = new System.Collections.Generic.List<coinData>();
            coinData myData = new coinData();
            myData._coinType = coinType.map;
            myData._coinNum = getNum;
            addCoins.Add(myData);
            flyCoinEffect.ShowFlyCoinEffect(addCoins);

            //数据统计  消耗
            if (PlayerPrefs.GetInt("Shop_3_4_Gen2Map", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_3_4_Gen2Map", 1);
                print("统计：  兑换地图 消耗钻石");
                // Label 3 marks the map path in this event and in the shared first-location event.
                Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_3_4_Gen2Map, "3");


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
                    Singleton<UnityCallSDK>.Instance.SendProgress(Message.Shop_4_1_Gen2WhellOne, "3");

                }


            }
        }
        else
        {
            Debug.Log("钻石不足");
            gensNotEnoughCtr.Open();//弹出钻石不足框
        }
    }
    private void OnEnable()
    {
        // Each enable scrolls the list content back to local zero.
        _myScrollRect.content.localPosition = Vector2.zero;
    }
    void Start () {
		
	}
	
	void Update () {
		
	}
}
