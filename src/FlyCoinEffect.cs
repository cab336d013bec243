/*
 * Animates reward icons from start markers to their counters in three timed phases, then credits
 * CoinManager over several frames. ShowFlyCoinEffect stores the list and starts the EffectFunc
 * coroutine. EffectFunc shows, moves and fades one icon per reward type, then calls AddMoney,
 * which only raises the startAdd flag. Update watches that flag and pays amounts in small steps
 * through Add until AddMoneyTime has built up, then pays whatever is left through AddAll. Both
 * paths subtract from the shared _data entries, so an amount paid by one is not paid again by the
 * other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the reward fly animation and credits the counters. There is one on-screen icon per type,
/// so _data should hold at most one entry per type.
/// </summary>
public class FlyCoinEffect : MonoBehaviour
{
    /// <summary>
    /// An entry whose _coinType is neither glod nor gen takes the map icon, the map markers and the
    /// Maps counter in every branch below.
    /// </summary>
    public List<coinData> _data;
    //金币prefab
    public GameObject coinImage;
    public GameObject mapImage;
    public GameObject genImage;

    public GameObject coinLight;//开始收集动态效果
    public GameObject mapLight;//开始收集动态效果
    public GameObject genLight;//开始收集动态效果

    public GameObject startCoin;
    public GameObject startMap;
    public GameObject startGen;

    public GameObject endCoin;
    public GameObject endMap;
    public GameObject endGen;


    /// <summary>
    /// The _endEffect objects are the from endpoints and the _last objects the to endpoints of the
    /// third-phase transform tween. CloseAll deactivates the _endEffect objects.
    /// </summary>
    public GameObject _endEffectCoin;
    public GameObject _endEffectMap;
    public GameObject _endEffectGen;
    public GameObject _lastCoin;
    public GameObject _lastMap;
    public GameObject _lastGen;

    public float MoveTime = 1f;
    public float ScaleTime = 0.4f;
    /// <summary>
    /// Multiplies the phase waits and tween durations in EffectFunc. With 0.6, a MoveTime of 1
    /// becomes a 0.6 s flight. The last wait before CloseAll is not scaled by it.
    /// </summary>
    private float tiaoZhen = 0.6f;

    /// <summary>
    /// How much storeTime Update lets build up for step-by-step crediting. Whatever is still unpaid
    /// when it runs out is paid by AddAll in one go.
    /// </summary>
    public float AddMoneyTime = 0.8f;

    /// <summary>
    /// startAdd gates crediting in Update. storeTime and lastAddTime are zeroed when a crediting
    /// run ends, so the next run starts from zero.
    /// </summary>
    private bool startAdd;
    private float storeTime;
    private float lastAddTime;

    public void ShowFlyCoinEffect(List<coinData> data)
    {
        // The list is kept by reference, and its _coinNum values are drained while crediting. What a
        // previous run has not credited yet is credited at once before its list is replaced.
        if (_data != null) AddAll();
        _data = data;
        gameObject.SetActive(true);
        // Hides icons, lights and end effects left over from any earlier run, so phase one starts
        // with everything hidden.
        CloseAll();
        StartCoroutine(EffectFunc());
    }

    /// <summary>
    /// Timeline with the default values: icons appear and wait 0.6 s, fly over 0.6 s inside a 0.66
    /// s wait, then tween and fade over 0.24 s while crediting starts. After another 0.5 s
    /// everything is hidden, about 1.76 s in total.
    /// </summary>
    IEnumerator EffectFunc()
    {
        for (int i = 0; i < _data.Count; i++)
        {
            // Phase one puts each type's icon on its start marker and copies the marker's size. It
            // also resets the colour to opaque white, which undoes the alpha fade left by the
            // previous run.
            if (_data[i]._coinType == coinType.glod)
            {
                coinLight.SetActive(true);
                coinImage.SetActive(true);
                coinImage.transform.position = startCoin.transform.position;
                coinImage.GetComponent<RectTransform>().sizeDelta = startCoin.GetComponent<RectTransform>().sizeDelta;
                coinImage.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            else if (_data[i]._coinType == coinType.gen)
            {
                genLight.SetActive(true);
                genImage.SetActive(true);
                genImage.transform.position = startGen.transform.position;
                genImage.GetComponent<RectTransform>().sizeDelta = startGen.GetComponent<RectTransform>().sizeDelta;
                genImage.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                mapImage.SetActive(true);
                mapLight.SetActive(true);
                mapImage.transform.position = startMap.transform.position;
                mapImage.GetComponent<RectTransform>().sizeDelta = startMap.GetComponent<RectTransform>().sizeDelta;
                mapImage.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }

        yield return new WaitForSeconds(1f * tiaoZhen);
        // The lights are visible only during this first pause.
        CloseAllLight();

        // Phase two points each icon's XTweenTransform from its start marker to its end marker.
        // The wait that follows is 0.1 scaled seconds longer than the flight, so the flight is
        // over before phase three reuses the same component.
        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i]._coinType == coinType.glod)
            {
                var xtweenP = coinImage.GetComponent<XTweenTransform>();
                xtweenP.from = startCoin;
                xtweenP.to = endCoin;
                xtweenP.duration = MoveTime * tiaoZhen;
                xtweenP.enabled = true;
            }
            else if (_data[i]._coinType == coinType.gen)
            {
                var xtweenP = genImage.GetComponent<XTweenTransform>();
                xtweenP.from = startGen;
                xtweenP.to = endGen;
                xtweenP.duration = MoveTime * tiaoZhen;
                xtweenP.enabled = true;
            }
            else
            {
                var xtweenP = mapImage.GetComponent<XTweenTransform>();
                xtweenP.from = startMap;
                xtweenP.to = endMap;
                xtweenP.duration = MoveTime * tiaoZhen;
                xtweenP.enabled = true;
            }
        }

        yield return new WaitForSeconds((MoveTime + 0.1f) * tiaoZhen);

        for (int i = 0; i < _data.Count; i++)
        {

            // Phase three reuses the same XTweenTransform with new endpoints. It adds an alpha
            // tween from 1 to 0 of the same length, so the icon fades out while it tweens.
            if (_data[i]._coinType == coinType.glod)
            {
                var _xTween = coinImage.GetComponent<XTweenTransform>();
                _xTween.from = _endEffectCoin;
                _xTween.to = _lastCoin;
                _xTween.duration = ScaleTime * tiaoZhen;
                _xTween.enabled = true;

                var _xTween1 = coinImage.GetComponent<XTweenAlpha>();
                _xTween1.from = 1;
                _xTween1.to = 0;
                _xTween1.duration = ScaleTime * tiaoZhen;
                _xTween1.enabled = true;
            }
            else if (_data[i]._coinType == coinType.gen)
            {
                var _xTween = genImage.GetComponent<XTweenTransform>();
                _xTween.from = _endEffectGen;
                _xTween.to = _lastGen;
                _xTween.duration = ScaleTime * tiaoZhen;
                _xTween.enabled = true;

                var _xTween1 = genImage.GetComponent<XTweenAlpha>();
                _xTween1.from = 1;
                _xTween1.to = 0;
                _xTween1.duration = ScaleTime * tiaoZhen;
                _xTween1.enabled = true;
            }
            else
            {
                var _xTween = mapImage.GetComponent<XTweenTransform>();
                _xTween.from = _endEffectMap;
                _xTween.to = _lastMap;
                _xTween.duration = ScaleTime * tiaoZhen;
                _xTween.enabled = true;

                var _xTween1 = mapImage.GetComponent<XTweenAlpha>();
                _xTween1.from = 1;
                _xTween1.to = 0;
                _xTween1.duration = ScaleTime * tiaoZhen;
                _xTween1.enabled = true;
            }
        }

        // Crediting starts here, at the same time as the fade, not after it. AddMoney only sets
        // the flag that Update reads.
        AddMoney();

        // This wait is not scaled by tiaoZhen: 0.4 + 0.1 = 0.5 s, which is longer than the 0.24 s
        // fade.
        yield return new WaitForSeconds(ScaleTime + 0.1f);

        CloseAll();

    }

    private void CloseAll()
    {
        coinImage.SetActive(false);
        mapImage.SetActive(false);
        genImage.SetActive(false);

        CloseAllLight();

        _endEffectCoin.SetActive(false);
        _endEffectMap.SetActive(false);
        _endEffectGen.SetActive(false);
    }

    private void CloseAllLight()
    {
        coinLight.SetActive(false);
        mapLight.SetActive(false);
        genLight.SetActive(false);
    }

    private void AddMoney()
    {
        startAdd = true;
    }

    private void Update()
    {
        // A tick fires once storeTime is at least 0.05 past the last tick. A ticking frame does
        // not advance storeTime, so at 60 fps a tick lands roughly every fourth frame. With
        // AddMoneyTime 0.8, that gives about 16 ticks before the remainder is paid.
        if (startAdd)
        {
            if (storeTime <= AddMoneyTime)
            {
                if (storeTime - lastAddTime >= 0.05f)
                {
                    lastAddTime = storeTime;
                    Add();
                }
                else
                {
                    storeTime += Time.deltaTime;
                }

            }
            else
            {
                // The counters are reset before AddAll, so the next ShowFlyCoinEffect starts a new
                // crediting run from zero.
                startAdd = false;
                storeTime = 0;
                lastAddTime = 0;
                AddAll();
            }
        }
    }



    /// <summary>
    /// Pays each entry's remaining _coinNum in one step and zeroes it. Calling it again adds
    /// nothing until new amounts arrive.
    /// </summary>
    private void AddAll()
    {
        for (int i = 0; i < _data.Count; i++)
        {

            if (_data[i]._coinType == coinType.glod)
            {
                CoinManager.Coins += _data[i]._coinNum;
            }
            else if (_data[i]._coinType == coinType.gen)
            {
                CoinManager.Gens += _data[i]._coinNum;
            }
            else
            {
                CoinManager.Maps += _data[i]._coinNum;
            }
            _data[i]._coinNum = 0;
        }
    }

    /// <summary>
    /// One tick per entry. Amounts above 100 move 10 at a time, the rest 1 at a time, and zero
    /// entries are skipped. Example: 1888 gold drops by 10 per tick, so after about 16 ticks
    /// roughly 1728 is left for AddAll. Meanwhile 20 map moves 1 per tick and is drained before the
    /// end.
    /// </summary>
    private void Add()
    {
        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i]._coinType == coinType.glod)
            {
                if (_data[i]._coinNum > 0)
                {
                    // Because a 10-step only happens above 100, the smallest value it starts from
                    // is 101, which ends at 91, so amounts never go below zero.
                    if (_data[i]._coinNum > 100)
                    {
                        CoinManager.Coins += 10;
                        _data[i]._coinNum -= 10;
                    }
                    else
                    {
                        CoinManager.Coins += 1;
                        _data[i]._coinNum -= 1;
                    }
                }
            }
            else if (_data[i]._coinType == coinType.gen)
            {
                if (_data[i]._coinNum > 0)
                {
                    if (_data[i]._coinNum > 100)
                    {
                        CoinManager.Gens += 10;
                        _data[i]._coinNum -= 10;
                    }
                    else
                    {
                        CoinManager.Gens += 1;
                        _data[i]._coinNum -= 1;
                    }
                }
            }
            else
            {
                if (_data[i]._coinNum > 0)
                {
                    if (_data[i]._coinNum > 100)
                    {
                        CoinManager.Maps += 10;
                        _data[i]._coinNum -= 10;
                    }
                    else
                    {
                        CoinManager.Maps += 1;
                        _data[i]._coinNum -= 1;
                    }
                }
            }
        }
    }
}

/// <summary>
/// One reward line, made of a type and an amount. FlyCoinEffect drains _coinNum to zero as it
/// credits it.
/// </summary>
public class coinData
{
    public coinType _coinType;
    public int _coinNum;
}
