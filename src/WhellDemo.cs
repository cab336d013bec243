/*
 * Connects a start button and a random-stop button to the inherited wheel handlers and logs a
 * message when a spin finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhellDemo : WhellMgr
{
    [Header("---- ↓测试 ----")]
    public Button btnStart;
    public Button btnRandom;

    public void Awake()
    {
        btnStart.onClick.AddListener(OnStartClick);
        btnRandom.onClick.AddListener(OnStopRandom);
        SetOnFinishCallback(_Debug);
    }

    private void _Debug()
    {
        Debug.Log("转盘结束");
    }
}
