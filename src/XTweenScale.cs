/*
 * Sample sets localScale to the clamped lerp, by default growing from zero to full size.
 */
using UnityEngine;

/// <summary>
/// 缩放补间：localScale
/// </summary>
public class XTweenScale : XTween
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one;

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}
