/*
 * Reports analytics progress events to the SDK, most of them once per device. Each guarded handler
 * checks a PlayerPrefs flag, sets it, logs, and sends a Message with an optional entry index. Box
 * handlers also trigger a one-time shop-entry total. Every wheel entry bumps a persistent open
 * counter, which the first single or ten-pull attempt reports, capped at 11. Try-count handlers
 * send on every call. Flags are set before SendProgress runs, so these methods never resend an
 * event.
 */
using UnityEngine;

public class MainSendProgress : MonoBehaviour
{
    public void Box_1_1()
    {
        // The flag key is the once-only guard. The default 0 means not yet reported, and setting
        // it to 1 before sending makes repeated clicks skip this block.
        if (PlayerPrefs.GetInt("Box_1_1_mainInput", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_1_mainInput", 1);
            Debug.Log("统计： 宝箱主界面入口图标");

            // The second argument is the entry index as text, from "0" for the main icon up to "5"
            // for the diamond-shortage jump. The third argument is left empty.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_1_mainInput, "0", string.Empty);
            // This call sits inside the guard, so the total is only attempted on an entry's first
            // use. Box_1_total has its own flag and sends once, whichever entry comes first.
            Box_1_total();
        }
    }

    public void Box_1_2()
    {
        if (PlayerPrefs.GetInt("Box_1_2_Shop", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_2_Shop", 1);
            Debug.Log("统计： 从商店进入");
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_2_Shop, "1", string.Empty);
            Box_1_total();
        }
    }

    public void Box_1_3()
    {
        if (PlayerPrefs.GetInt("Box_1_3_Gen", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_3_Gen", 1);
            Debug.Log("统计： 从钻石框进入");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_3_Gen, "2", string.Empty);
            Box_1_total();
        }
    }

    public void Box_1_4()
    {
        if ( PlayerPrefs.GetInt("Box_1_4_Glod", 0) == 0 )
        {
            PlayerPrefs.SetInt("Box_1_4_Glod", 1);
            Debug.Log("统计： 从金币框进入");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_4_Glod, "3", string.Empty);
            Box_1_total();
        }
    }

    public void Box_1_5()
    {
        if (PlayerPrefs.GetInt("Box_1_5_JumpGold", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_5_JumpGold", 1);
            Debug.Log("统计： 从缺金币跳转进来");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_5_JumpGold, "4", string.Empty);
            Box_1_total();
        }
    }

    public void Box_1_6()
    {
        // The guard key is Box_1_5_JumpGen, which is distinct from Box_1_5_JumpGold, so the two
        // shortage jumps are flagged separately.
        if (PlayerPrefs.GetInt("Box_1_5_JumpGen", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_5_JumpGen", 1);
            Debug.Log("统计： 从缺 钻石 跳转进来");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_5_JumpGen, "5", string.Empty);
            Box_1_total();
        }
    }

    public void Box_1_total()
    {
        if (PlayerPrefs.GetInt("Box_1_6_Total", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_1_6_Total", 1);
            Debug.Log("统计： 商店入口统计");

            // No index is sent, because this event only records that some box entry was used.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_1_6_Total, string.Empty, string.Empty);
        }
    }



    public void Box_2_0_OpenExit()
    {   // 弹出确认退出界面
    }



    public void Box_2_1()
    {
        if (PlayerPrefs.GetInt("Box_2_1_ClickYes", 0) == 0)
        {
            PlayerPrefs.SetInt("Box_2_1_ClickYes", 1);
            Debug.Log("统计： 宝箱关闭二次确认框 选择是的人数");

            // Sends no index, since this records only that a person chose yes at least once.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Box_2_1_ClickYes, string.Empty, string.Empty);
        }
    }






    // ------------------------ 主转盘界面------------------



    public void Whell_1_1()
    {   // 转盘界面进入

        if (PlayerPrefs.GetInt("Whell_1_1_mainInput", 0) == 0)
        {
            PlayerPrefs.SetInt("Whell_1_1_mainInput", 1);
            Debug.Log("统计： 转盘主界面入口");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_1_1_mainInput, "0", string.Empty);
        }

        // Unlike the box entries, this call is outside the guard, so every wheel opening reaches
        // Whell_1_3_Total and increments the open counter.
        Whell_1_3_Total();
    }

    public void Whell_1_2_jump()
    {   // 数字框跳转   转盘
        // The flag and the message share the Whell_1_2_Jump name, and index "1" marks entry from
        // the number box.
        if (PlayerPrefs.GetInt("Whell_1_2_Jump", 0) == 0)
        {
            PlayerPrefs.SetInt("Whell_1_2_Jump", 1);
            Debug.Log("统计： 通过数字框 进入转盘");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_1_2_Jump, "1", string.Empty);
        }

        Whell_1_3_Total();
    }

    public void Whell_1_3_jump()
    {   // 地图不足跳转  转盘
        if (PlayerPrefs.GetInt("Whell_1_2_Jump1", 0) == 0)
        {
            PlayerPrefs.SetInt("Whell_1_2_Jump1", 1);
            Debug.Log("统计： 通过地图不足进入转盘");

            // Reuses the Whell_1_2_Jump message, told apart by index "2" instead of "1", but keeps
            // its own flag key, Whell_1_2_Jump1.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_1_2_Jump, "2", string.Empty);
        }

        Whell_1_3_Total();
    }

    public void Whell_1_3_Total()
    {
        // Increments before the once-only check, so every call counts. For example, three openings
        // leave TotalWhellOpen at 3 while the total event went out only on the first.
        PlayerPrefs.SetInt("TotalWhellOpen", PlayerPrefs.GetInt("TotalWhellOpen", 0) + 1);

        if (PlayerPrefs.GetInt("Whell_1_3_Total", 0) == 0)
        {
            PlayerPrefs.SetInt("Whell_1_3_Total", 1);
            Debug.Log("统计： 转盘 入口 统计");

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_1_3_Total, string.Empty, string.Empty);
        }
    }


    // ---------------------- 转盘尝试抽奖 --------------------

    public void Whell_2_1_tryPeople()
    {   //尝试抽人数
        if (PlayerPrefs.GetInt("Whell_2_1_TryGet", 0) == 0)
        {
            Debug.Log("统计：尝试抽检人数");
            PlayerPrefs.SetInt("Whell_2_1_TryGet", 1);

            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_1_TryGet, string.Empty, string.Empty);

        }

        // This call is outside the guard, so every attempt is counted while the person event is
        // sent only once.
        Whell_2_3_tryNum();
    }
    public void Whell_2_2_getPeople()
    {   //成功抽检人数
    }
    public void Whell_2_3_tryNum()
    {   //尝试抽奖次数
        Debug.Log("统计： 尝试抽奖次数");
        // There is no flag here, so this event is sent on every call.
        Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_3_TryGetNum, string.Empty, string.Empty);
    }
    public void Whell_2_4_getNem()
    {   //成功抽奖次数

    }

    public void Whell_2_5_tryOnePeople()
    {   //尝试 单抽 人数
        if (PlayerPrefs.GetInt("Whell_2_5_TryGetOne", 0) == 0)
        {
            Debug.Log("统计： 尝试单抽的人数");
            PlayerPrefs.SetInt("Whell_2_5_TryGetOne", 1);
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_5_TryGetOne, string.Empty, string.Empty);


            // 在单抽以及十抽中加如打开转盘的次数
            Debug.Log("统计：   首次尝试单抽，已经进入转盘的次数");
            int num = PlayerPrefs.GetInt("TotalWhellOpen", 0);
            // Caps the count so that anything above 10 collapses into one bucket. For example, 4
            // openings report "4" and 25 openings report "11".
            num = num > 10 ? 11 : num;
            // Adding string.Empty turns the int into its decimal text. This report goes out only
            // on the first single-pull attempt.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_4_1_1, num + string.Empty, string.Empty);
        }

        Whell_2_7_tryOneNum();
    }
    public void Whell_2_6_getOnePeople()
    {   // 成功  单抽 人数
    }
    public void Whell_2_7_tryOneNum()
    {   // 尝试 单抽 次数
        Debug.Log("统计：   尝试单抽的次数");
        Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_7_TryGetOneNum, string.Empty, string.Empty);
    }
    public void Whell_2_8_getOneNum()
    {   // 成功 单抽 次数

    }

    public void Whell_2_9_tryTenPeople()
    {   // 10 连抽 人数
        if (PlayerPrefs.GetInt("Whell_2_9_TryGetTen", 0) == 0)
        {
            Debug.Log("统计：  尝试10连抽的人数");
            PlayerPrefs.SetInt("Whell_2_9_TryGetTen", 1);
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_9_TryGetTen, string.Empty, string.Empty);

            Debug.Log("统计：   首次尝试十连抽，已经进入转盘的次数");
            int num = PlayerPrefs.GetInt("TotalWhellOpen", 0);
            num = num > 10 ? 11 : num;
            // Sends the same capped open count as the single-pull case, but under Whell_3_1_1, so
            // the two first-try reports stay separate.
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_3_1_1, num + string.Empty, string.Empty);
        }

        Whell_2_11_tryTenNum();
    }
    public void Whell_2_10_getTenPeople()
    {   // 成功  10 连抽 人数
    }
    public void Whell_2_11_tryTenNum()
    {   //尝试 10 连抽 次数
        Debug.Log("统计：  尝试10连抽的次数");
        Singleton<UnityCallSDK>.Instance.SendProgress(Message.Whell_2_11_TryGetTenNum, string.Empty, string.Empty);
    }
    public void Whell_2_12_getTenNum()
    {   //成功  10 连抽 次数

    }


    public void Whell_3_1_FirstTenTime()
    {   // 第一次打开转盘 十连抽花费的时间
    }
    public void Whell_3_2_FirstOneTime()
    {   // 第一次打开转盘 单抽花费的时间
    }




    // ---------------------- 商城切换 购买 统计

    public void Shop_1_1_Input()
    {   // 商城界面的统计 入口选择界面
    }
    public void Shop_2_1_BuyItem()
    {   // 商城各分类 自动统计 人数
    }
    public void Shop_2_2_TotalItem()
    {   // 购买 总类人数
    }
    public void Shop_2_3_BuyLevel()
    {   // 各个 价值等级的金额 购买人数统计
    }
    public void Shop_2_4_BuyTotal()
    {   // 充值购买总人数
    }
    public void Shop_3_1_ConsumeGen()
    {   //  消耗 钻石 购买 （宝箱框）
    }
    public void Shop_3_2_ConsumeGen()
    {   // 钻石框
    }
    public void Shop_3_3_ConsumeGen()
    {   // 缺钻石跳转
    }
    public void Shop_3_4_ConsumeGen()
    {   // 头像框
    }
    public void Shop_3_5_ConsumeGen()
    {   // 头像
    }
    public void Shop_3_6_ConsumeGen()
    {   // 地图
    }
    public void Shop_4_1_FirstConsume()
    {   //  第一次 消费
    }
    public void Shop_5_1_FirstWatchADs()
    {   //  第一次 观看广告
    }




    // -------------------- 幸运红包------------
    public void Lucky_1_1_Input()
    {
        // Uses a once-per-device flag like the others, with no running count behind it.
        if (PlayerPrefs.GetInt("Lucky_1_1_Input", 0) == 0)
        {
            PlayerPrefs.SetInt("Lucky_1_1_Input", 1);
            Debug.Log("统计：   钻石红包入口转化人数");
            Singleton<UnityCallSDK>.Instance.SendProgress(Message.Lucky_1_1_Input, string.Empty, string.Empty);
        }
    }
    public void Lucky_2_1()
    {   // 确认领取能获得的钻石数
    }
}
