/*
 * Sample fetches the Image on every call and rewrites only alpha, keeping the colour's RGB; Lerp
 * clamps t to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 透明度补间：同一物体上 Image 的 alpha
/// </summary>
public class XTweenAlpha : XTween
{
    public float from = 0;
    public float to = 1;

    protected override void Sample(float t)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = Mathf.Lerp(from, to, t);
        image.color = color;
    }
}
