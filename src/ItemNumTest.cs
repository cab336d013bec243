/*
 * Shows the CoinManager count chosen by showType in a Text, refreshing it on enable and, after a
 * 0.2 s delay, on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemNumTest : MonoBehaviour
{

    [Header("设置代币类型")]
    public coinType showType;

    public Text _numText;

    float storeTime = 0;
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        _numText.text = GetShowNum();
    }
    // Update is called once per frame
    void Update()
    {
        // storeTime grows only until it passes 0.2 s; after that the text is rewritten on every
        // frame rather than every 0.2 s.
        if (storeTime > 0.2f)
        {
            _numText.text = GetShowNum();
        }
        else
        {
            storeTime += Time.deltaTime;
        }
    }

    string GetShowNum()
    {
        switch (showType)
        {
            case coinType.glod:
                return CoinManager.Coins + string.Empty;
            case coinType.map:
                return CoinManager.Maps + string.Empty;
            case coinType.gen:
                return CoinManager.Gens + string.Empty;
            // A type that is not handled shows empty text.
            default:
                return string.Empty;
        }
    }
}
