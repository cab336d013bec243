/*
 * Two-reward popup: OpenBoxGet shows both rewards and builds the coin list, and CloseEvent shrinks
 * the popup, starts the fly-coin effect in the current scene's manager, then after 0.3 s hides
 * itself and opens _showMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowBoxGet1 : MonoBehaviour
{

    public XTweenScale _tweenScale;
    public Text _title;
    public Image _image;
    public Text _num;
    [Header("放入钻石，金币图片")]
    public Sprite[] sprites;
    List<coinData> _myCoinData;

    public Text _title1;
    public Image _image1;
    public Text _num1;

    public BoxShowMessage1 _showMessage;

    Vector3 small = new Vector3(0.3f, 0.3f, 0.3f);
    Vector3 big = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// 打开界面的同时自己设置内容
    /// </summary>
    public void OpenBoxGet(string title, RewardType type, int num,string title1,RewardType type1,int num1)
    {
        gameObject.SetActive(true);
        // From and to are reset on each open because CloseEvent reverses them.
        _tweenScale.from = small;
        _tweenScale.to = big;
        _tweenScale.enabled = true;

        _title.text = title;
        _image.overrideSprite = sprites[(int)type];
        _num.text = string.Empty + num;

        _title1.text = title1;
        _image1.overrideSprite = sprites[(int)type1];
        _num1.text = string.Empty + num1;

        _myCoinData = new List<coinData>();
        // Equality is on RewardType, so equal types merge into one entry, e.g. 100 and 50 give one
        // entry of 150; two different non-zuanShi types still give two coinType.glod entries.
        if (type == type1)
        {
            coinData _coinData = new coinData();
            _coinData._coinType = (type == RewardType.zuanShi ? coinType.gen : coinType.glod);
            _coinData._coinNum = num ;
            _coinData._coinNum += num1;
            _myCoinData.Add(_coinData);

        }
        else
        {
            coinData _coinData = new coinData();
            _coinData._coinType = (type == RewardType.zuanShi ? coinType.gen : coinType.glod);
            _coinData._coinNum = num;

            coinData _coinData1 = new coinData();
            _coinData1._coinType = (type1 == RewardType.zuanShi ? coinType.gen : coinType.glod);
            _coinData1._coinNum = num1;

            _myCoinData.Add(_coinData);
            _myCoinData.Add(_coinData1);
        }
       
       
    }

   
    public void CloseEvent()
    {
        _tweenScale.from = big;
        _tweenScale.to = small;
        _tweenScale.enabled = true;
        // The fly-coin effect starts right away, while the shrink tween plays, not after the popup
        // is hidden.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_myCoinData);//金币飞行效果
        }
        else
        {
            PlayerControlManager.Instance._flyCoinEffect.ShowFlyCoinEffect(_myCoinData);//金币飞行效果
        }
        
        StartCoroutine(CloseFunc());
    }

    IEnumerator CloseFunc()
    {

        // WaitForSeconds uses scaled time, so the popup stays active for 0.3 s while the shrink
        // tween runs.
        yield return new WaitForSeconds(0.3f);

        gameObject.SetActive(false);
        OpenMyMessage();
    }

    void OpenMyMessage()
    {
        // BoxShowMessage1 then handles the final close: its CloseFunc hides the box panel and
        // reopens the gift panel.
        _showMessage.ShowMessage("恭喜您获得所有宝箱奖励，宝箱将自动更新");
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
