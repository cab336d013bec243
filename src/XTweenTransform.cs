/*
 * Both targets' world positions and local scales are read on every sample, so a moving target is
 * followed; both must be assigned.
 */
using UnityEngine;

/// <summary>
/// 变换补间：位置和缩放从 from 物体过渡到 to 物体
/// </summary>
public class XTweenTransform : XTween
{
    public GameObject from;
    public GameObject to;

    protected override void Sample(float t)
    {
        transform.position = Vector3.Lerp(from.transform.position, to.transform.position, t);
        transform.localScale = Vector3.Lerp(from.transform.localScale, to.transform.localScale, t);
    }
}
