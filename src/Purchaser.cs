/*
 * Drives a shop screen of coin buttons, gift bags, sale popups and an ad-reward cooldown. Each
 * coin purchase does one of two things: it credits CoinManager.Coins directly, locks the button
 * and stores the day in PlayerPrefs, or it hands off to the UnityCallSDK singleton with a callback
 * that hides gos_Buy[3]. The ad reward sets the PlayerPrefs key "IsGetGload" to 1 and starts a 60
 * count on the SDK singleton. Update shows that count and clears the key once it runs out, and
 * each frame it sets the free buttons and locks[1] from the key. The store fields are set only by
 * OnInitialized and are checked before BuyProductID starts a purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;

public class Purchaser : MonoBehaviour
{
    public GameObject[] gos_Buy;
    public GameObject giftBags;
    public GameObject freedGlods;
    public GameObject freedGlods2;
    public GameObject[] whiteGlods;

    #region 白嫖需要
    //记录时间
    string[] recordTime;
    public GameObject[] locks;
    public GameObject reminder;
    public GameObject reminderBtn;
    /// <summary>
    /// Static, so it survives scene reloads and limits the reset in Awake to the first Purchaser
    /// that wakes.
    /// </summary>
    static bool isOnce;
    #endregion
    /// <summary>
    /// Start assigns this only while it is still null, so later instances never replace the first
    /// one.
    /// </summary>
    public static Purchaser Instance=null;

    private static IStoreController m_StoreController;          // 控制整个Unity Purchasing系统.
    private static IExtensionProvider m_StoreExtensionProvider; // 控制特定支付平台.

    private void Awake()
    {
        if (!isOnce)
        {
            // Clearing the key drops any cooldown left from a previous run, so Update re-enables
            // the free buttons on the first frame.
            PlayerPrefs.SetInt("IsGetGload", 0);
            isOnce = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (Instance== null)
        {
            Instance = this;
        }

        freedGlods.SetActive(false);
        BuyGiftBags();
        Singleton<UnityCallSDK>.Instance.LookAdvertising();
        // If the SDK countdown is already running, the countdown text is shown again; this class
        // shows and hides it through localScale rather than SetActive.
        if (Singleton<UnityCallSDK>.Instance.isStartTime)
        {
            textTime.transform.localScale = Vector3.one;
        }
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    #region 商店
    public void Free1000Coins()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
    }
    public void Buy6000Coins()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();

        // When the flag is false, the reward is granted locally. Year, month and day are joined
        // with "|" and are not zero padded.
        if (!Singleton<UnityCallSDK>.Instance.isBlackOrWhite6000Glods)
        {
            PlayerPrefs.SetInt("Buy6000Coins", 1);
            whiteGlods[0].GetComponent<Button>().interactable = false;
            locks[0].SetActive(true);
            CoinManager.Coins += 6000;
            //获取当前时间
            string buyDate = System.DateTime.Now.Year + "|" + System.DateTime.Now.Month + "|" + System.DateTime.Now.Day;
            //记录时间
            PlayerPrefs.SetString("6000RecordTime", buyDate);
            Debug.Log("6000RecordTime:" + PlayerPrefs.GetString("6000RecordTime"));
        }
        else
        {
            // SDK path: no coins are added here, and the Get_6Success callback only hides
            // gos_Buy[3].
            Singleton<UnityCallSDK>.Instance.Get_6000GlodsSuccessed(Get_6Success);
        }
    }
    public void Buy10000Coins()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        if (!Singleton<UnityCallSDK>.Instance.isBlackOrWhite10000Glods)
        {
            PlayerPrefs.SetInt("Buy10000Coins", 1);
            whiteGlods[1].GetComponent<Button>().interactable = false;
            locks[1].SetActive(true);
            CoinManager.Coins += 10000;
            //获取当前时间
            string buyDate = System.DateTime.Now.Year + "|" + System.DateTime.Now.Month + "|" + System.DateTime.Now.Day;
            //记录时间
            PlayerPrefs.SetString("10000RecordTime", buyDate);
        }
        else
        {
            Singleton<UnityCallSDK>.Instance.Get_10000GlodsSuccessed(Get_10Success);
        }
    }
    public void Buy20000Coins()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        // Unlike the 6000 and 10000 handlers, nothing happens when the flag is false.
        if (Singleton<UnityCallSDK>.Instance.isBlackOrWhite20000Glods)
        {
            Singleton<UnityCallSDK>.Instance.Get_20000GlodsSuccessed(Get_20Success);
        }
    }
    #region 礼包
    public void BuyGiftBags()
    {
        Singleton<UnityCallSDK>.Instance.GiftBags();
    }
    #region 线上
    public void BuySaleOff1()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        gos_Buy[0].SetActive(false);
    }
    public void BuySaleOff2()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        gos_Buy[1].SetActive(false);
    }
    public void BuySaleOff3()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        gos_Buy[2].SetActive(false);
    }
    public void BuySaleOff4()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        saleOffPopup.SetActive(false);
    }
    public void BuySaleOff5()
    {
        FindObjectOfType<SoundMusicManager>().TapIAP();
        if (Singleton<UnityCallSDK>.Instance.isBlack)
        {
            // The SDK call is made only when isBlack is set, but giftBags is hidden either way.
            UnityCallSDK.U3dCallSDK("700", new object[]{ "4"});
        }

        giftBags.SetActive(false);
    }
    #endregion

    #region 白嫖区
    public void Get_1()
    {
        // The reward arrives only through the SaleOff_Show callback, while the popup is closed at
        // once regardless.
        Singleton<UnityCallSDK>.Instance.LookAdvertisinged(SaleOff_Show);
        saleOffPopup.SetActive(false);
    }

    public void ReminderClick()
    {
        reminder.SetActive(true);
        // Invoke finds the method by name, so renaming ResReminder stops the reminder from hiding
        // after one second.
        Invoke("ResReminder", 1);
    }
    void ResReminder()
    {
        reminder.SetActive(false);
    }
    public void SaleOff_Show()
    {
        PlayerPrefs.SetInt("IsGetGload", 1);

        // The key is written just before it is read, so this branch runs on every call.
        if (PlayerPrefs.GetInt("IsGetGload") == 1)
        {
            freedGlods.GetComponent<Button>().interactable = false;
            freedGlods2.GetComponent<Button>().interactable = false;

            reminderBtn.SetActive(true);
            // Update displays this value and ends the cooldown once it is zero or below.
            Singleton<UnityCallSDK>.Instance.num = 60;
            textTime.transform.localScale = Vector3.one;
            Singleton<UnityCallSDK>.Instance.isStartTime = true;
            Singleton<UnityCallSDK>.Instance.StartTime();
            tiShi.gameObject.SetActive(true);
            tiShi.text = "成功获得5000金币";
            // Hides the message after three seconds through the name-based HideTiShi.
            Invoke("HideTiShi", 3);

           
        }
    }
    void HideTiShi()
    {
        tiShi.gameObject.SetActive(false);
    }
    #endregion
    //运营
    public void OpenWindows()
    {
        saleOffPopup.SetActive(true);
    }
    #endregion
    #endregion

    public Text tiShi;
    public Text textTime;
    public GameObject saleOffPopup;
    // Update is called once per frame
    void Update()
    {
        if (Singleton<UnityCallSDK>.Instance.isStartTime)
        {
            textTime.text = Singleton<UnityCallSDK>.Instance.num.ToString();
            // Ending the cooldown clears the key, hides the count and stops this block from
            // running again until SaleOff_Show restarts it.
            if (Singleton<UnityCallSDK>.Instance.num <= 0)
            {
                PlayerPrefs.SetInt("IsGetGload", 0);
                textTime.transform.localScale = Vector3.zero;
                Singleton<UnityCallSDK>.Instance.isStartTime = false;

            }
            
        }
        // This runs every frame regardless of the timer, so the free buttons always follow the
        // key. The locks[1] value set in Buy10000Coins lasts only until the next Update.
        if (PlayerPrefs.GetInt("IsGetGload") == 0)
        {
            freedGlods.GetComponent<Button>().interactable = true;
            freedGlods2.GetComponent<Button>().interactable = true;
            locks[1].SetActive(false);
        }
        else
        {
            freedGlods.GetComponent<Button>().interactable = false;
            freedGlods2.GetComponent<Button>().interactable = false;
            locks[1].SetActive(true);
        }
    }
    #region iOS Callback
    /// <summary>
    /// The three SDK success callbacks all hide the same object, gos_Buy[3].
    /// </summary>
    public void Get_10Success()
    {
        gos_Buy[3].SetActive(false);
    }

    public void Get_6Success()
    {
        gos_Buy[3].SetActive(false);
    }
    public void Get_20Success()
    {
        gos_Buy[3].SetActive(false);
    }

    #region 礼包
    public void Get_GiftBags()
    {
        // The SDK receives Get_GiftBagsSuccess, which hides the gift bag panel on success.
        Singleton<UnityCallSDK>.Instance.BuyGiftBags(Get_GiftBagsSuccess);
    }

    void Get_GiftBagsSuccess()
    {
        giftBags.SetActive(false);
    }
    #endregion
    #endregion 支付回调

    #region Android Interface
    /// <summary>
    /// 购买指定ID商品
    /// </summary>
    /// <param name="productId">指定ID</param>
    private void BuyProductID(string productId)
    {
        // The controller exists only after OnInitialized has run, so before that the call just
        // logs and returns.
        if (IsInitialized())
        {
            // 查找对应商品.
            Product product = m_StoreController.products.WithID(productId);

            // 是否已经找到，且可支付
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase is asynchronous, and its outcome is reported through the store
                // callbacks rather than returned here.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    public void RestorePurchases()
    {
    }

    //  调用初始化OnInitialized时
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Storing both values is what makes IsInitialized return true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    // 调用初始化OnInitializeFailed时
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // 调用购买失败
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // failureReason 是内购失败的原因
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    #endregion
}
