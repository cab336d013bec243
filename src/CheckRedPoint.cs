/*
 * Every 0.4 seconds or so, lights _redPoint when CoinManager.Gens covers the next spin's price for
 * the saved playTime. Past 5 spins, the object switches itself off.
 */
using UnityEngine;

public class CheckRedPoint : MonoBehaviour
{
    public GameObject _redPoint;
    private int myPlayTime;
    /// <summary>
    /// Prices must match the input values in MyLuckyController.GetNeedCoins. For example, playTime
    /// 2 costs 550, so 600 gems shows the point.
    /// </summary>
    private int GetNeedMoney()
    {
        myPlayTime = PlayerPrefs.GetInt("playTime", 0);
        switch (myPlayTime)
        {
            case 0:
                return 0;
            case 1:
                return 150;
            case 2:
                return 550;
            case 3:
                return 1000;
            case 4:
                return 1550;
            case 5:
                return 2300;
            default:
                gameObject.SetActive(false);
                return -1;
        }
    }
    float storeTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (storeTime > 0.4f)
        {
            storeTime = 0;
            _redPoint.SetActive(CoinManager.Gens >= GetNeedMoney());//红点检测
        }
        else
        {
            storeTime += Time.deltaTime;
        }
    }
}
