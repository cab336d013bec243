/*
 * Reward popup: Open stores a callback, scales in from 0.3 over 0.3s and shows the amount.
 * CloseBtnEvent runs that callback, then hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ShowRewardLucky : MonoBehaviour
{

    public XTweenScale _xTweenScale;
    public Text _textNum;
    Action addFunc;
    public void Open(Action _addGenFunc,int num = 0)
    {
        // A second Open before closing replaces the earlier callback, which then never runs.
        addFunc = _addGenFunc;
        _xTweenScale.from = new Vector3(0.3f, 0.3f, 0.3f);
        _xTweenScale.to = Vector3.one;
        _xTweenScale.duration = 0.3f;
        _xTweenScale.enabled = true;
        gameObject.SetActive(true);

        _textNum.text = num.ToString();
    }

    public void CloseBtnEvent()
    {
        if (addFunc != null)
        {
            addFunc();
        }
        gameObject.SetActive(false);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
