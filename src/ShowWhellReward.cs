/*
 * Shows the result panel for a single or a ten-draw wheel spin, sends one-time and per-draw
 * analytics events, and collects the drawn amounts for the coin fly effect. Each ShowReward sends
 * its events, opens the panel through Open, picks the single or ten-slot layout with OpenBtn, and
 * fills slots with InitItem. InitItem sets the icon and text for a prize ID and passes the amount
 * to AddNum, which merges amounts into _showFlyData with one entry per type. CloseSelf hides the
 * panel and passes that list to the fly effect of the current scene.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Whell;
using UnityEngine.SceneManagement;
using System;

public class ShowWhellReward : MonoBehaviour
{
    /// <summary>
    /// Rebuilt for every ShowReward and handed by reference to FlyCoinEffect in CloseSelf, which
    /// drains it while crediting.
    /// </summary>
    private List<coinData> _showFlyData;
    /// <summary>
    /// Callback run one second after a ten-draw result is shown. It is assigned only when a
    /// non-null finish is passed.
    /// </summary>
    private Action storeEvent;


    [Header("放入钻，金，地图")]
    public Sprite[] sprites;

    public XTweenScale _xTweenScale;

    public ShowItem _onlyOne;
    public ShowItem[] _tenItems;

    /// <summary>
    /// add_bg is shown only in the ten-slot layout. newBlod and oldBlod are slot backgrounds that
    /// InitItem chooses by prize ID.
    /// </summary>
    public GameObject add_bg;
    public Sprite newBlod;
    public Sprite oldBlod;

    [System.Serializable]
    public class ShowItem
    {
        public Image icon;
        public Text num;
    }

    public void ShowReward(WhellItemData whellData)
    {
        // Runs on the first single draw on this device. Once set to 1, the PlayerPrefs flag keeps
        // these events from firing again. TotalWhellOpen is capped for reporting: 7 is sent as
        // "7", and any value above 10, such as 25, is sent as "11".
        if (PlayerPrefs.GetInt("Whell_2_6_SuccessGetOne", 0) == 0)
        {
            Debug.Log("统计：  成功单抽人数");
            PlayerPrefs.SetInt("Whell_2_6_SuccessGetOne", 1);
            UnityCallSDK.Instance.SendProgress(Message.Whell_2_6_SuccessGetOne, string.Empty, string.Empty);

            Debug.Log("统计：   首次发生 单抽，已经进入转盘的次数");
            int total = PlayerPrefs.GetInt("TotalWhellOpen", 0);
            total = total > 10 ? 11 : total;
            UnityCallSDK.Instance.SendProgress(Message.Whell_4_1, total + string.Empty, string.Empty);
        }

        Debug.Log("统计：   成功单抽的次数");
        // Sent on every single draw, unlike the flagged events around it.
        UnityCallSDK.Instance.SendProgress(Message.Whell_2_8_SuccessGetOneNum, string.Empty, string.Empty);
        // The total-spend and first-spend flags are shared with the ten-draw path, so whichever
        // draw type spends first sends them. The position value is "0" for a single draw and "1"
        // for a ten-draw.
        if (PlayerPrefs.GetInt("Shop_3_1_GenWhellOne", 0) == 0)
        {
            PlayerPrefs.SetInt("Shop_3_1_GenWhellOne", 1);
            Debug.Log("统计：  单抽 消耗钻石人数");
            UnityCallSDK.Instance.SendProgress(Message.Shop_3_1_GenWhellOne, "0", string.Empty);

            if (PlayerPrefs.GetInt("Shop_3_6_Gen2Total", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_3_6_Gen2Total", 1);
                Debug.Log("统计：  合计消耗钻石人数");
                UnityCallSDK.Instance.SendProgress(Message.Shop_3_6_Gen2Total, string.Empty, string.Empty);
            }
            if (PlayerPrefs.GetInt("Shop_4_1_Gen2WhellOne", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_4_1_Gen2WhellOne", 1);
                Debug.Log("统计：   首次消耗钻石的位置");
                UnityCallSDK.Instance.SendProgress(Message.Shop_4_1_Gen2WhellOne, "0", string.Empty);
            }
        }
        Open();
        OpenBtn(true);
        // A fresh list for each draw, so amounts from an earlier, already handed-over draw are not
        // mixed in.
        _showFlyData = new List<coinData>();
        InitItem(_onlyOne, whellData.奖品ID);
    }

    public void ShowReward(List<WhellItemData> dataList, Action finish = null)
    {
        // Same pattern as the single draw, with the ten-draw flags and event IDs.
        if (PlayerPrefs.GetInt("Whell_2_10_SuccessGetTen", 0) == 0)
        {
            Debug.Log("统计：   成功十连的人数");
            PlayerPrefs.SetInt("Whell_2_10_SuccessGetTen", 1);
            UnityCallSDK.Instance.SendProgress(Message.Whell_2_10_SuccessGetTen, string.Empty, string.Empty);

            Debug.Log("统计：   首次发生十连抽，已经进入转盘的次数");
            int total = PlayerPrefs.GetInt("TotalWhellOpen", 0);
            total = total > 10 ? 11 : total;
            UnityCallSDK.Instance.SendProgress(Message.Whell_3_1, total + string.Empty, string.Empty);
        }

        Debug.Log("统计：  成功10连抽的次数");
        UnityCallSDK.Instance.SendProgress(Message.Whell_2_12_SuccessGetTenNum, string.Empty, string.Empty);

        if (PlayerPrefs.GetInt("Shop_3_2_GenWhellTen", 0) == 0)
        {
            PlayerPrefs.SetInt("Shop_3_2_GenWhellTen", 1);
            Debug.Log("统计：  十抽 消耗钻石");
            UnityCallSDK.Instance.SendProgress(Message.Shop_3_2_GenWhellTen, "1", string.Empty);
            if (PlayerPrefs.GetInt("Shop_3_6_Gen2Total", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_3_6_Gen2Total", 1);
                Debug.Log("统计：  合计消耗钻石人数");
                UnityCallSDK.Instance.SendProgress(Message.Shop_3_6_Gen2Total, string.Empty, string.Empty);
            }
            if (PlayerPrefs.GetInt("Shop_4_1_Gen2WhellOne", 0) == 0)
            {
                PlayerPrefs.SetInt("Shop_4_1_Gen2WhellOne", 1);
                Debug.Log("统计：   首次消耗钻石的位置");
                UnityCallSDK.Instance.SendProgress(Message.Shop_4_1_Gen2WhellOne, "1", string.Empty);
            }
        }
        Open();
        OpenBtn(false);
        _showFlyData = new List<coinData>();
        // This reads tenDrawShowCount entries from both dataList and _tenItems, so both must hold
        // at least that many.
        for (int i = 0; i < UnityCallSDK.tenDrawShowCount; i++)
        {
            Debug.Log("出现的点：" + dataList[i].奖品ID);
            if (i == 0)
            {
                // The very first ten-draw on this device shows prize 5 (1888 gold in InitItem) in
                // slot 0 instead of the rolled prize.
                if (PlayerPrefs.GetInt("HasFirstTen", 0) == 0)
                {
                    PlayerPrefs.SetInt("HasFirstTen", 1);
                    InitItem(_tenItems[i], 5);
                }
                else
                    InitItem(_tenItems[i], dataList[i].奖品ID);
            }
            else
            {
                InitItem(_tenItems[i], dataList[i].奖品ID);
            }
        }
        if (finish != null)
        {
            storeEvent = finish;
        }
        // Invoke looks the method up by name, so renaming RunStoreEvent silently stops the callback.
        Invoke("RunStoreEvent", 1f);
    }

    /// <summary>
    /// Called through Invoke. It does nothing while no callback is stored.
    /// </summary>
    private void RunStoreEvent()
    {
        if (storeEvent != null)
        {
            storeEvent();
        }
    }

    /// <summary>
    /// Enables the XTweenScale component and activates the panel. Both events here fire for both
    /// draw types, and the flagged one fires only once per device.
    /// </summary>
    private void Open()
    {
        _xTweenScale.enabled = true;
        gameObject.SetActive(true);
        Debug.Log("抽奖结束 ");
        if (PlayerPrefs.GetInt("Whell_2_2_SuccessGet", 0) == 0)
        {
            Debug.Log("统计： 成功抽检人数");
            PlayerPrefs.SetInt("Whell_2_2_SuccessGet", 1);
            UnityCallSDK.Instance.SendProgress(Message.Whell_2_2_SuccessGet, string.Empty, string.Empty);
        }
        Debug.Log("统计： 成功抽奖次数");
        UnityCallSDK.Instance.SendProgress(Message.Whell_2_4_SuccessGetNum, string.Empty, string.Empty);
    }

    /// <summary>
    /// The rewards are credited only from here, not when the result is shown. In the "Home" scene
    /// the list goes to StartManager's fly effect, and in any other scene to
    /// PlayerControlManager's.
    /// </summary>
    public void CloseSelf()
    {
        gameObject.SetActive(false);
        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_showFlyData);
        }
        else
        {
            PlayerControlManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_showFlyData);
        }
    }

    /// <summary>
    /// true shows the single slot: its icon, its number and its parent background. false shows
    /// every ten-draw slot plus add_bg.
    /// </summary>
    private void OpenBtn(bool isOnlyOne)
    {
        _onlyOne.icon.gameObject.SetActive(isOnlyOne);
        _onlyOne.num.gameObject.SetActive(isOnlyOne);
        _onlyOne.icon.transform.parent.gameObject.SetActive(isOnlyOne);
        for (int i = 0; i < _tenItems.Length; i++)
        {
            _tenItems[i].icon.gameObject.SetActive(!isOnlyOne);
            _tenItems[i].num.gameObject.SetActive(!isOnlyOne);
            _tenItems[i].icon.transform.parent.gameObject.SetActive(!isOnlyOne);
        }
        add_bg.SetActive(!isOnlyOne);
    }

    /// <summary>
    /// Maps a prize ID to a sprite, a label and an amount. sprites index 0 is used for gen, 1 for
    /// glod and 2 for map. IDs 1, 5 and 8 get the newBlod background and all others oldBlod. An ID
    /// outside 0–9 sets only the background and adds no amount.
    /// </summary>
    private void InitItem(ShowItem item, int whellID)
    {
        if (whellID == 1 || whellID == 5 || whellID == 8)
        {
            item.icon.transform.parent.GetComponent<Image>().overrideSprite = newBlod;
        }
        else
        {
            item.icon.transform.parent.GetComponent<Image>().overrideSprite = oldBlod;
        }
        switch (whellID)
        {
            case 0:
                item.icon.overrideSprite = sprites[1];
                item.num.text = "200";
                AddNum(coinType.glod, 200);
                break;
            case 1:
                item.icon.overrideSprite = sprites[0];
                item.num.text = "777";
                AddNum(coinType.gen, 777);
                break;
            case 2:
                item.icon.overrideSprite = sprites[1];
                item.num.text = "60";
                AddNum(coinType.glod, 60);
                break;
            case 3:
                item.icon.overrideSprite = sprites[2];
                item.num.text = "10";
                AddNum(coinType.map, 10);
                break;
            case 4:
                item.icon.overrideSprite = sprites[0];
                item.num.text = "10";
                AddNum(coinType.gen, 10);
                break;
            case 5:
                item.icon.overrideSprite = sprites[1];
                item.num.text = 1888 + string.Empty;
                AddNum(coinType.glod, 1888);
                break;
            case 6:
                item.icon.overrideSprite = sprites[0];
                item.num.text = 100 + string.Empty;
                AddNum(coinType.gen, 100);
                break;
            case 7:
                item.icon.overrideSprite = sprites[1];
                item.num.text = 200 + string.Empty;
                AddNum(coinType.glod, 200);
                break;
            case 8:
                item.icon.overrideSprite = sprites[2];
                item.num.text = 20 + string.Empty;
                AddNum(coinType.map, 20);
                break;
            case 9:
                item.icon.overrideSprite = sprites[0];
                item.num.text = 30 + string.Empty;
                AddNum(coinType.gen, 30);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Merges by type. For a ten-draw that rolls 200, 60 and 200 gold, _showFlyData ends with one
    /// glod entry of 460. Keeping one entry per type matches FlyCoinEffect, which has a single icon
    /// per type.
    /// </summary>
    private void AddNum(coinType _type, int num)
    {
        if (_showFlyData.Count > 0)
        {
            if (null == _showFlyData.Find(p => { return p._coinType == _type; }))
            {
                coinData _data = new coinData();
                _data._coinType = _type;
                _data._coinNum = num;
                _showFlyData.Add(_data);
            }
            else
            {
                for (int i = 0; i < _showFlyData.Count; i++)
                {
                    if (_showFlyData[i]._coinType == _type)
                    {
                        _showFlyData[i]._coinNum += num;
                    }
                }
            }
        }
        else
        {
            coinData _data = new coinData();
            _data._coinType = _type;
            _data._coinNum = num;
            _showFlyData.Add(_data);
        }
    }

    void Start()
    {

    }


    void Update()
    {

    }
}
