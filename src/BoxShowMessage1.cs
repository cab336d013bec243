/*
 * Message panel that grows in from 0.3 scale and, on close, shrinks back, then after 0.3 s hides
 * itself and the box panel and asks the gift controller to open its gift panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BoxShowMessage1 : MonoBehaviour
{
    public Text msgText;
    public XTweenScale _tweenScale;
    public GameObject _boxPanel;
    public GiftController _controller;

    Vector3 small = new Vector3(0.3f, 0.3f, 0.3f);
    Vector3 big = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// 关闭这个界面后再次打开初始位置
    /// </summary>
    public void ShowMessage(string _messageg)
    {
        this.gameObject.SetActive(true);
        // From and to are set on every open because CloseFunc reverses them, so a reopened panel
        // would otherwise shrink.
        _tweenScale.from = small;
        _tweenScale.to = big;
        _tweenScale.enabled = true;
        msgText.text = _messageg;
    }

    public void CloseFunc()
    {
        _tweenScale.from = big;
        _tweenScale.to = small;
        _tweenScale.enabled = true;
        StartCoroutine(close());
    }

    IEnumerator close()
    {
        yield return new WaitForSeconds(0.3f);
        this.gameObject.SetActive(false);
        _boxPanel.SetActive(false);
        _controller.OpenGiftPanel();
    }
}
