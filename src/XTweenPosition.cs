/*
 * Sample assigns the clamped lerp of from and to; anchoredPosition drops its z.
 */
using UnityEngine;

/// <summary>
/// 位置补间：RectTransform 的 anchoredPosition
/// </summary>
public class XTweenPosition : XTween
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(from, to, t);
    }
}
