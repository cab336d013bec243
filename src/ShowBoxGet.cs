/*
 * Single-reward popup: OpenBoxGet fills the title, icon and amount and records one coinData, and
 * CloseDelegate passes that record to the current scene's fly-coin effect and starts
 * StartManager's CallFunc coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowBoxGet : MonoBehaviour {

    public GiftController _myController;
    public XTweenScale _tweenScale;
    public Text _title;
    public Image _image;
    public Text _num;
    [Header("放入钻石，金币图片")]
    public Sprite[] sprites;
    coinData _myCoinData;


    /// <summary>
    /// 打开界面的同时自己设置内容
    /// </summary>
    public void OpenBoxGet(string title, RewardType type, int num)
    {
        gameObject.SetActive(true);
        _tweenScale.enabled = true;

        _title.text = title;
        // sprites is indexed by the RewardType's integer value, so its order must follow that
        // enum.
        _image.overrideSprite = sprites[(int)type];
        _num.text = string.Empty + num;
        _myCoinData = new coinData();
        // Only RewardType.zuanShi maps to coinType.gen; every other reward type is recorded as
        // coinType.glod.
        _myCoinData._coinType = (type == RewardType.zuanShi ? coinType.gen : coinType.glod);
        _myCoinData._coinNum = num;
    }

    /// <summary>
    /// 关闭界面的同时触发飞金币程序
    /// </summary>
    public void CloseDelegate()
    {

        List<coinData> _listCoinData = new List<coinData>();
        _listCoinData.Add(_myCoinData);

        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_listCoinData);//金币飞行效果
        }
        else
        {
            PlayerControlManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_listCoinData);//金币飞行效果
        }
        // The coroutine runs on UnityCallSDK.Instance rather than this object, so it keeps going
        // even if this popup is deactivated.
        UnityCallSDK.Instance.StartCoroutine(StartManager.Instance.CallFunc());//关闭宝箱时弹出提前领取宝箱
    }

    void Start()
    {

    }
    void Update()
    {
        
    }
}
