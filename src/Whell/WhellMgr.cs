/*
 * OnStartClick reads the node's resting angle and sets Start, and from then on each Update adds
 * speed times the unscaled frame time. OnStopValue is ignored unless the wheel is spinning; it
 * plans a stop that Update plays until t reaches 1. In Idle, Update returns at once.
 */
using System;
using UnityEngine;

/// <summary>
/// 转盘基类：node 顺时针转动；OnStopValue 让它匀减速，停在从0°顺时针 angle 度处（z = -angle），停稳时回调一次
/// </summary>
public class WhellMgr : MonoBehaviour
{
    public enum State
    {
        Idle,
        Start,
        Stop
    }

    public Transform node;
    [Header("转动速度（度/秒）")]
    public float speed = 720f;

    [HideInInspector]
    public State CurState = State.Idle;

    //顺时针已转过的角度
    private float angle;
    private float stopFrom;
    private float stopDistance;
    private float stopTime;
    private float countTime;
    private Action onFinish;

    public virtual void Update()
    {
        // 不受 timeScale 影响，和自动停止的计时一致
        if (CurState == State.Start)
        {
            angle += speed * Time.unscaledDeltaTime;
        }
        else if (CurState == State.Stop)
        {
            countTime += Time.unscaledDeltaTime;
            float t = Mathf.Clamp01(countTime / stopTime);
            angle = stopFrom + stopDistance * (1 - (1 - t) * (1 - t));
            if (t >= 1)
            {
                CurState = State.Idle;
            }
        }
        else
        {
            return;
        }
        node.rotation = Quaternion.Euler(0, 0, -angle);
        if (CurState == State.Idle && onFinish != null)
        {
            onFinish();
        }
    }

    public void OnStartClick()
    {
        // Wraps -z into [0,360), so a restart continues from where the node rests.
        angle = Mathf.Repeat(-node.eulerAngles.z, 360);
        CurState = State.Start;
    }

    /// <summary>
    /// 至少再转一圈，减速停在 _angle 度
    /// </summary>
    public void OnStopValue(float _angle)
    {
        if (CurState != State.Start)
        {
            return;
        }
        stopFrom = angle;
        // Gap to the target wrapped into [0,360), plus 360: from 100° to a target of 30°,
        // Repeat(-70,360) is 290, so 650°.
        stopDistance = Mathf.Repeat(_angle - angle, 360) + 360;
        // The curve in Update starts at 2·distance/time, so this makes the slowdown begin at
        // exactly speed; 650° at 720°/s takes about 1.81 s.
        stopTime = 2 * stopDistance / speed;
        countTime = 0;
        CurState = State.Stop;
    }

    public void OnStopRandom()
    {
        OnStopValue(UnityEngine.Random.Range(0f, 360f));
    }

    public void SetOnFinishCallback(Action callback)
    {
        onFinish = callback;
    }
}
