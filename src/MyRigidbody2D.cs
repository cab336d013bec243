/*
 * Moves a UI rect under simple gravity each frame while myKinematic is set, using scaled or
 * unscaled time as useTimeScale chooses.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyRigidbody2D : MonoBehaviour
{
    private RectTransform image;
    [HideInInspector]
    public Vector2 _imageV  = Vector2.down * 16;
    [HideInInspector]
    public float _g { get { return -10 * gravityScale; } }
    [Header("设置重力加速度缩放")]
    public float gravityScale = 1;
    private float _deltaS;
    [Tooltip("是否使用自由落体")]
    public bool myKinematic = true;
    public bool useTimeScale = true;

    void Start()
    {
        image = GetComponent<RectTransform>();
    }
    private float _t { get { return useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime; } }
    // Update is called once per frame
    void Update()
    {
        if (myKinematic)
        {
            _imageV += Vector2.down * _g * _t;
            // Positive _imageV.y moves the rect down. With gravityScale 40 and t = 0.02, _imageV.y
            // grows by 8 and the step is _imageV.y*0.02 − 0.08.
            _deltaS = _imageV.y * _t + 0.5f * _g * _t * _t;

            image.anchoredPosition += Vector2.down * _deltaS;

        }
    }
}
