/*
 * Runs a three-page tutorial. Each Next hides the current step and shows the next one; closing
 * step 3 stores FirstTutourialFinish as 1 and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutourialCtr : MonoBehaviour {
    public GameObject step1;
    public GameObject step2;
    public GameObject step3;

    ///介绍按钮
    public void HelpBtnEvent()
    {
        gameObject.SetActive(true);
        step1.SetActive(true);
        step2.SetActive(false);
        step3.SetActive(false);
    }

    /// <summary>
    /// Unlike HelpBtnEvent, this leaves steps 2 and 3 as they were.
    /// </summary>
    public void OpenStep1()
    {
        gameObject.SetActive(true);
        step1.SetActive(true);
    }

    public void Step1Next()
    {
        step1.SetActive(false);
        step2.SetActive(true);
    }

    public void Step2Next()
    {
        step2.SetActive(false);
        step3.SetActive(true);
    }

    public void CloseStep3()
    {
        step3.SetActive(false);
        PlayerPrefs.SetInt("FirstTutourialFinish", 1);
        gameObject.SetActive(false);
    }
}
