/*
 * Awake publishes this component as the static Instance and records the active scene's name on the
 * UnityCallSDK singleton. OpenGiftBoxs forwards to the gift controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏场景（Main）管理
/// </summary>
public class PlayerControlManager : MonoBehaviour
{
    public static PlayerControlManager Instance;

    public GiftController _giftController;
    public FlyCoinEffect _flyCoinEffect;
    public GameObject _whell;

    void Awake()
    {
        Instance = this;
        Singleton<UnityCallSDK>.Instance.sceneName = SceneManager.GetActiveScene().name;
    }

    public void OpenGiftBoxs()
    {
        _giftController.OpenGiftPanel();
    }
}
