/*
 * Confirmation panel for leaving the box screen: it shows two box sprites, then either closes
 * itself and the box UI and reopens the gift panel, or just hides itself to return to the box
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuitBoxSecondUI : MonoBehaviour
{

    public GameObject boxUI;
    public Image[] images;
    public Sprite[] allBoxSprites;
    public XTweenScale _tweenScale;

    public void ShowQuitSecondUI(int type1, int type2)
    {
        gameObject.SetActive(true);
        _tweenScale.enabled = true;
        // type1 and type2 index allBoxSprites directly, so each must be within its bounds.
        images[0].overrideSprite = allBoxSprites[type1];
        images[1].overrideSprite = allBoxSprites[type2];
    }

    /// <summary>
    /// 退出宝箱到主界面
    /// </summary>
    public void QuitBtnEvent()
    {
        gameObject.SetActive(false);
        boxUI.gameObject.SetActive(false);
        // The gift controller comes from StartManager in the Home scene and from
        // PlayerControlManager in any other scene.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._giftController.OpenGiftPanel();
        }
        else
        {
            PlayerControlManager.Instance._giftController.OpenGiftPanel();
        }
    }

    /// <summary>
    /// 取消退出继续宝箱界面，返回宝箱界面，如关闭，防止乱点后直接关掉宝箱界面
    /// </summary>
    public void CancleQuitBtnEvent()
    {
        //返回宝箱界面
        gameObject.SetActive(false);
    }
}
