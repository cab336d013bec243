/*
 * Subclasses implement only Sample. OnEnable samples 0 at once, and each Update samples
 * elapsed/duration, which can pass 1 on the last frame. A duration of 0 or less samples 1.
 */
using UnityEngine;

/// <summary>
/// 补间动画基类：启用时从 from 播放到 to，用时 duration 秒（受 timeScale 影响），播完后自己关闭，再次启用即重播
/// </summary>
public abstract class XTween : MonoBehaviour
{
    public float duration = 0.3f;
    float countTime;

    void OnEnable()
    {
        countTime = 0;
        Sample(0);
    }

    void Update()
    {
        countTime += Time.deltaTime;
        Sample(duration > 0 ? countTime / duration : 1);
        if (countTime >= duration)
        {
            enabled = false;
        }
    }

    protected abstract void Sample(float t);
}
