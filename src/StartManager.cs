/*
 * Keeps a static Instance, set by the last one to wake, and passes the active scene's name to
 * UnityCallSDK's sceneName. Start opens tutorial step one while the FirstTutourialFinish
 * preference is 0 or unset. OpenWhell shows the wheel and OpenGiftBoxs shows the gift panel.
 * CallFunc only does its work when run as a coroutine: it waits 0.5 s of scaled time, then calls
 * finishFirstReward if one is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 主界面（Home）管理
/// </summary>
public class StartManager : MonoBehaviour
{
    public static StartManager Instance;

    public GiftController _giftController;
    public FlyCoinEffect _flyCoinEffect;
    public NewShopController _newShopController;
    public GameObject panelMap;
    [Header("转盘界面")]
    public GameObject _whell;
    public TutourialCtr _tutourialCtr;

    void Awake()
    {
        Instance = this;
        Singleton<UnityCallSDK>.Instance.sceneName = SceneManager.GetActiveScene().name;
    }

    void Start()
    {
        //首次进入显示新手引导
        if (PlayerPrefs.GetInt("FirstTutourialFinish", 0) == 0)
        {
            _tutourialCtr.OpenStep1();
        }
    }

    public void OpenWhell()
    {
        _whell.SetActive(true);
    }

    public void OpenGiftBoxs()
    {
        _giftController.OpenGiftPanel();
    }

    /// <summary>
    /// 领取第一个宝箱奖励后，稍等再显示另外两个宝箱
    /// </summary>
    public IEnumerator CallFunc()
    {
        yield return new WaitForSeconds(0.5f);
        GiftController giftController;
        // Outside Home, the gift controller is PlayerControlManager's.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            giftController = _giftController;
        }
        else
        {
            giftController = PlayerControlManager.Instance._giftController;
        }
        if (giftController.finishFirstReward != null)
        {
            giftController.finishFirstReward();
        }
    }
}
