/*
 * Fades _tweenAlpha in on enable, reverses it to fade out once StayBlackTime of unscaled time has
 * passed, then deactivates itself shortly after.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightController : MonoBehaviour {

    public XTweenAlpha _tweenAlpha;
    bool startTime;
    float _countTime;
    float closeTime;
    public float StayBlackTime = 0.2f;

    void OnEnable()
    {
        startTime = true;
        _tweenAlpha.enabled = true;
        _countTime = 0;
        closeTime = 0;
    }

    void OnDisable()
    {

        // Resets the tween to 0→1 so the next OnEnable fades in again after Update has reversed
        // it.
        _tweenAlpha.from = 0f;
        _tweenAlpha.to = 1f;
    }

    void Update()
    {
        if (startTime)
        {
            if (_countTime > StayBlackTime)
            {
                startTime = false;
                _tweenAlpha.from = 1f;
                _tweenAlpha.to = 0f;
                _tweenAlpha.enabled = true;


            }
            else
            {
                _countTime += Time.unscaledDeltaTime;
            }
        }


        // closeTime counts from enable whatever startTime is; with the default 0.2 the fade-out
        // starts after 0.2 s and the object hides after 0.6 s.
        if (closeTime > StayBlackTime + 0.4f)
        {
            closeTime = 0;
            gameObject.SetActive(false);
        }
        else
        {
            closeTime += Time.unscaledDeltaTime;
        }
    }


}
