/*
 * Drives a prize wheel built on WhellMgr. A button handler checks and deducts Gens, and
 * MyStartFunc starts the spin and picks the prize by comparing a 0–99 roll with the thresholds in
 * factor. Update then stops the spin after _autoStopTime at an angle inside that prize's sector.
 * When WhellMgr reports the stop, FinishMoveCallBack re-enables the buttons and hands the result
 * to ShowWhellReward, adding further rolls for a ten-draw. countCreateData carries the chosen
 * prize from the start step to the stop and finish steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Whell;

//由于项目改动，该脚本在原本基础上添加的逻辑判断
public class MyTestWhell : WhellMgr
{
    [Header("从0°开始顺时针配置奖品")]
    public List<WhellItemData> allDatas;
    //生成的概率临时参数
    private WhellItemData countCreateData;
    //转盘生成无伪随机数开始计时
    private float countTime;

    [Header("防止停止时，指针指在边界的偏移值")]
    [Range(0, 100)]
    public float offset2illegalPoint;

    public ShowWhellReward _showWhellReward;

    private float myCountTimeOne;
    private float myCountTimeTen;

    public GenNotEnouth _notEnough;
    public Button _oneBtn;
    public Button _tenBtn;
    public Button _closeBtn;
    public GameObject _myMask;

    [Header("转盘启动后是否需要自动停止")]
    public bool _autoStop = true;
    public float _autoStopTime = 3f;

    private bool myTest = true;
    private bool isOnlyOne = true;

    private void Awake()
    {
        InitMyWhell();

    }

    private void OnEnable()
    {
        node.rotation = Quaternion.Euler(0, 0, -36);//element_0上有系数36°//奖品角度为-36°；测试数据，演示demo可以去掉该约束
    }

    public override void Update()
    {
        base.Update();
        if (CurState == State.Start)
        {
            if (_autoStop)
            {
                AutoStopFunc();
            }
        }
    }

    private void AutoStopFunc()
    {
        // Uses unscaled time, so the stop still comes on schedule when Time.timeScale changes.
        if (countTime <= _autoStopTime)
        {
            countTime += Time.unscaledDeltaTime;//正常计时
        }
        else
        {
            // Each prize owns an equal sector. With 10 prizes each sector is 36°, so prize ID 3
            // stops between 108° + offset and 144° − offset, which keeps the pointer off the
            // border. This relies on 奖品ID matching the entry's sector order.
            float avgAngle = 360f / allDatas.Count;
            //播放结束
            float angle = Random.Range(avgAngle * (countCreateData.奖品ID) + offset2illegalPoint, avgAngle * (countCreateData.奖品ID + 1) - offset2illegalPoint);
            base.OnStopValue(angle);
            // Reset so the next spin waits the full _autoStopTime again.
            countTime = 0;
        }
    }


    /// <summary>
    /// 初始化转盘
    /// </summary>
    private void InitMyWhell()
    {
        if (allDatas.Count == 0)
        {
            Debug.LogError("没有配置奖品");
            return;
        }
        // factor becomes 100 minus the entry's chance and all earlier chances. With chances 10,
        // 20, 30 and 40, the factors are 90, 70 and 40. A roll r selects the first entry with r ≥
        // factor: 90–99 (10%), 70–89 (20%) and 40–69 (30%). This loop does not set the last
        // entry's factor.
        int value = 0;
        for (int i = 0; i < allDatas.Count - 1; i++)
        {
            allDatas[i].factor = 100 - allDatas[i].产生概率 - value;
            value += allDatas[i].产生概率;
        }
        base.SetOnFinishCallback(FinishMoveCallBack);
    }

    private void FinishMoveCallBack()
    {
        //显示奖品
        _oneBtn.enabled = true;
        _tenBtn.enabled = true;
        _closeBtn.enabled = true;
        Debug.Log("指针停止移动，停在第" + (countCreateData.奖品ID + 1) + "个产品处");
        if (isOnlyOne)
        {
            _showWhellReward.ShowReward(countCreateData);
        }
        else
        {
            Debug.Log("十连抽 结果");
            List<WhellItemData> data = new List<WhellItemData>();
            data.Add(countCreateData);
            // Extra rolls use the same thresholds but not the single-draw exclusion. A roll that
            // matches no factor adds nothing.
            for (int i = 0; i < UnityCallSDK.tenDrawRollCount; i++)
            {
                int ran = Random.Range(0, 100);
                for (int j = 0; j < allDatas.Count; j++)
                {
                    if (ran >= allDatas[j].factor)
                    {
                        data.Add(allDatas[j]);
                        break;
                    }
                }
            }
            _showWhellReward.ShowReward(data, () =>
             {
                 Debug.Log("关闭了屏障");
                 _myMask.SetActive(false);
             });
        }
    }

    private void MyStartFunc()
    {
        base.OnStartClick();
        // Random.Range with int arguments excludes the upper bound, so the roll is 0–99.
        int random = Random.Range(0, 100);
        Debug.Log("随机数为：" + random);
        for (int i = 0; i < allDatas.Count; i++)
        {
            if (random >= allDatas[i].factor)
            {
                if (isOnlyOne)
                {
                    // A single draw never awards prizes 1 or 5. Rolling one re-runs MyStartFunc,
                    // which also calls OnStartClick again, until another prize comes up.
                    if (allDatas[i].奖品ID != 1 && allDatas[i].奖品ID != 5)
                    {
                        countCreateData = allDatas[i];
                        break;
                    }
                    else
                    {
                        MyStartFunc();
                        break;
                    }

                }
                else
                {
                    countCreateData = allDatas[i];
                    break;
                }
            }
        }
    }

    public void OpenOneTimeBtnEvent()
    {
        //防止连点
        if (Time.realtimeSinceStartup - myCountTimeOne < 0.3f)
        {
            return;
        }
        myCountTimeOne = Time.realtimeSinceStartup;
        // A single draw costs 36 Gens, deducted before the spin. The three buttons stay disabled
        // until FinishMoveCallBack.
        if (CoinManager.Gens >= 36)
        {
            _oneBtn.enabled = false;
            _tenBtn.enabled = false;
            _closeBtn.enabled = false;
            CoinManager.Gens -= 36;
            isOnlyOne = true;
            MyStartFunc();
            _myMask.SetActive(true);
        }
        else
        {
            _notEnough.ShowNotEnough();
        }
    }

    public void OpenTenTimeBtnEvent()
    {
        //防止连点
        if (Time.realtimeSinceStartup - myCountTimeTen < 0.3f)
        {
            return;
        }
        myCountTimeTen = Time.realtimeSinceStartup;
        // A ten-draw costs 300 Gens and starts one spin. The other results are rolled in
        // FinishMoveCallBack.
        if (CoinManager.Gens >= 300)
        {
            CoinManager.Gens -= 300;
            isOnlyOne = false;
            MyStartFunc();
            _myMask.SetActive(true);
        }
        else
        {
            _notEnough.ShowNotEnough();
        }
    }
}

namespace Whell
{
    [System.Serializable]
    public class WhellItemData
    {
        public int 奖品ID;
        [Range(0, 100)]
        public int 产生概率;
        /// <summary>
        /// A derived threshold that InitMyWhell computes from 产生概率.
        /// </summary>
        [HideInInspector]
        public int factor;
    }

}
