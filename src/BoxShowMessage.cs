/*
 * Activates this panel, enables its scale tween and writes the given text into msgText on each
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxShowMessage : MonoBehaviour {

    public Text msgText;
    public XTweenScale _tweenScale;
    /// <summary>
    /// 弹界面提示文字
    /// </summary>
    public void ShowMessage(string _messageg)
    {
            this.gameObject.SetActive(true);
            _tweenScale.enabled = true;
            msgText.text = _messageg;
    }

}
