/*
 * Each time a star is enabled, it restarts its fade and scale tweens, jumps to a random point in
 * an area about 1240 by 700, and turns itself off after 0.42s, just after the 0.4s scale tween
 * ends.
 */
using UnityEngine;

public class DropStar : MonoBehaviour
{

    public XTweenAlpha _xTweenAlpha;
    public XTweenScale _xTweenScale;
    private RectTransform _rect;
    float x, y;
    void OnEnable()
    {
        _xTweenAlpha.duration = 0.2f;
        _xTweenAlpha.enabled = true;
        _xTweenScale.duration = 0.4f;
        _xTweenScale.enabled = true;

        _rect = GetComponent<RectTransform>();

        x = Random.Range(-620, 620);
        y = Random.Range(-350, 350);
        _rect.anchoredPosition = new Vector2(x, y);
        Invoke("CloseSelf", 0.42f);
    }


    void CloseSelf()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
