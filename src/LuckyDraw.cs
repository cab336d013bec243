/*
 * Drives one vertical slot reel. Each physics step moves every image up, and when the last image
 * reaches the show position, the first is moved to the next-slot position, given a new sprite and
 * sent to the list's end. After rollCount passes plus the requested digit, the reel stops, snaps
 * into place and runs the finish callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDraw : MonoBehaviour
{
    [Header("设置奖品池")]
    public Sprite[] sprites;
    int rollingCount;
    bool IsRolling;
    [Header("设置旋转的圈数")]
    public int rollCount = 5;
    /// <summary>
    /// Holds the requested stop value minus one. The spin ends once rollingCount equals this plus
    /// LotteryItemTypeCount * rollCount.
    /// </summary>
    int rollingCountTarget = -1;
    int LotteryItemTypeCount = 10;
    const float maxRollSpeed = 2000;
    const float minRollSpeed = 300;
    float rollSpeed = 2;
    public List<Image> images = new List<Image>();

    [Header("记录需要展示的图片位置")]
    public Transform _showTransform;
    Vector3 showPos;
    
    [Header("记录需要展示的下一个图片位置")]
    public Transform _showNextTransf;
    Vector3 showNextPos;
    float total;
    Image _storeImage;
    float tiaozheng = 2;
    int hisLastNum;
    Action scrollingFinish;
    bool hasResetNum;


    void Start()
    {
        // Positions and the sprite count are read 0.32s after Start, and until then
        // LotteryItemTypeCount stays 10.
        Invoke("DelayInit",0.32f);
     
    }

    void DelayInit()
    {
        IsRolling = false;
        LotteryItemTypeCount = sprites.Length;
        showPos = _showTransform.position;
        showNextPos = _showNextTransf.position;
        Debug.Log("执行了一次打开");
    }

    void MyTest()
    {
        for (int i = 0; i < images.Count; i++)
        {
            total += images[i].transform.position.y;
        }
    }

    void OnEnable()
    {
    }


    void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            Lottery();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            SetShowNormalNum();
        }

        if (IsRolling)
        {


            for (int i = 0; i < images.Count; i++)
            {
                images[i].transform.Translate(tiaozheng*Vector3.up * Time.deltaTime * rollSpeed);
            }
            if (images[images.Count - 1].transform.position.y >= showPos.y)
            {
                images[0].transform.position = showNextPos;
                rollingCount++;

                // The recycled image takes the sprite two ahead of the count, so rollingCount 5
                // with 10 sprites gives sprites[7].
                images[0].overrideSprite = sprites[(rollingCount + 2) % LotteryItemTypeCount];
                    // This uses integer division. A stop value of 3 with 10 sprites and 5 passes
                    // gives 52 steps, so each step removes 1700/52 = 32 and the speed falls from
                    // 2000 to 336.
                    rollSpeed = rollSpeed-1700/(rollingCountTarget + LotteryItemTypeCount * rollCount)  ;
                _storeImage = images[0];
                images.Remove(_storeImage);
                images.Add(_storeImage);
            }

            if (rollingCount == rollingCountTarget + LotteryItemTypeCount * rollCount)
            {
                CheckPos();
                IsRolling = false;
                if (scrollingFinish != null)
                {
                    scrollingFinish();
                }
            }
        }
    }

    void GenerateRollingCount(int a = 0)
    {
        hisLastNum = a;
        rollingCountTarget = a-1;
    }

    void StartRolling()
    {
        rollingCount = 0;
        rollSpeed = maxRollSpeed;
        IsRolling = true;
        SetOrderNum();
    }

    public void Lottery()
    {
        GenerateRollingCount(0);
        StartRolling();
    }

    public void Lottery(int setStopNum,Action _onScrollingFinish = null)
    {
        GenerateRollingCount(setStopNum);
        StartRolling();
        scrollingFinish = _onScrollingFinish;
    }

    public void SetShowNormalNum(int num = 0,bool isUse = true)
    {
        if (!Singleton<UnityCallSDK>.Instance.hasPlay)
        {
            return;

        }
        hasResetNum = true;
        // rollingCountTarget+1 is the last requested value, so this finds the image showing that
        // sprite, or sprites[0] before any spin.
        int showNum1 = images.FindIndex(p => p.overrideSprite == sprites[rollingCountTarget+1]);
        Debug.Log(gameObject.name +"  "+showNum1+" -- "+showPos);
        if (showNum1 == -1)
        {

            return;
        }
        // Relabels from that image on. For example, index 2 with 5 images and 10 sprites gives
        // images[2..4] sprites 0..2, and gives images[0] and images[1] sprites 8 and 9.
        for (int i = 0; i < images.Count; i++)
        {
            if (i>=showNum1)
            {
                images[i].overrideSprite = sprites[i-showNum1];
            }
            else if (i < showNum1)
            {
                images[i].overrideSprite = sprites[i + sprites.Length - showNum1];
            }
        }

        if (!isUse)
        {
            // Clearing hasPlay makes later calls return early, so a group of reels must pass isUse
            // false only on the last one.
            Singleton<UnityCallSDK>.Instance.hasPlay = false;
        }
    }


    public void SetOrderNum()
    {
        if (!hasResetNum)
        {
            return;
        }

        for (int i = 0; i < images.Count; i++)
        {
            // Runs only once SetShowNormalNum has set hasResetNum, and image i gets sprite (i+3)
            // mod count.
            images[i].overrideSprite = sprites[(i + 3) % LotteryItemTypeCount];
        }
    }

    float deltaTotal;
    void CheckPos()
    {
        // Needs an image within 35 units of showPos; otherwise the reel is left where it stopped.
        int _index = images.FindIndex(p => Vector3.Distance(p.transform.position,showPos) < 35f);
        if (_index == -1)
        {
            Debug.LogError("出错");
            return;
        }
        deltaTotal = images[_index].transform.position.y - showPos.y;
        for (int i = 0; i < images.Count; i++)
        {
            images[i].transform.position -= Vector3.up * deltaTotal;
        }
    }

    float total2;
}
