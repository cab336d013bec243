/*
 * A popup that scales in from 0.3 to full size, with buttons that send the player to gift boxes or
 * the wheel through StartManager or PlayerControlManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GensNotEnoughCtr : MonoBehaviour {

    public XTweenScale xTweenScale;
    /// <summary>
    /// 界面弹出
    /// </summary>
    public void Open()
    {
        // Setting from and to before enabling makes each Open replay the same scale-up.
        xTweenScale.from = new Vector3(0.3f, 0.3f, 0.3f);
        xTweenScale.to = Vector3.one;
        xTweenScale.enabled = true;
        gameObject.SetActive(true);
    }

    public void GoToBox()
    {
        StartManager.Instance.OpenGiftBoxs();
    }

    public void GoToWhell()
    {
        StartManager.Instance.panelMap.SetActive(false);
        StartManager.Instance.OpenWhell();
    }

    public void MainGo2Box()
    {
        PlayerControlManager.Instance.OpenGiftBoxs();
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
