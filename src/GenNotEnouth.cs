/*
 * Not-enough-gems popup: ShowNotEnough pops it in with a scale tween, and OpenBox hides it and its
 * parent, then opens the gift panel through StartManager in the Home scene or through
 * PlayerControlManager elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GenNotEnouth : MonoBehaviour
{
    public XTweenScale xTweenScale;
    public void ShowNotEnough()
    {
        xTweenScale.enabled = true;
        gameObject.SetActive(true);
    }

    public void OpenBox()
    {
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        Debug.Log("打开宝箱");

        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._giftController.OpenGiftPanel();
        }
        else
        {
            PlayerControlManager.Instance._giftController.OpenGiftPanel();
        }

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
