/*
 * Builds each scene in code: Register ties the scene names Init, Home and Main to builder methods.
 * Each builder creates objects with Make's helpers, assigns the public fields the game scripts
 * read, and wires the button listeners. Many listeners call a MainSendProgress hook before the
 * game method. The fly effect, gift panel, Whell panel, top bar and gems-not-enough popup come
 * from helpers that Home and Main both call, so each scene gets its own copies. Most panels start
 * inactive and are shown by entry buttons or by the scripts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Whell;
using static Make;

/// <summary>
/// 场景文件没有写出来：这里用代码搭出场景里的物体、脚本、字段和按钮事件
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Init", Init);
        SceneManager.Register("Home", Home);
        SceneManager.Register("Main", MainScene);
    }

    static void Init()
    {
        Add<InitManager>("InitManager");
        Add<StartTime>("StartTime");
    }

    static void Home()
    {
        // The Home manager's fields point at panels built by the shared helpers below.
        StartManager sm = Add<StartManager>("StartManager");
        MainSendProgress hooks = Add<MainSendProgress>("MainSendProgress");
        sm.panelMap = Obj("PanelMap");
        sm._flyCoinEffect = FlyEffect();
        sm._giftController = Gift(hooks);
        sm._whell = Whell(hooks);
        TopBar(hooks);

        // Entry buttons first report the MainSendProgress hook and then open the panel.
        Btn("BoxEntry", null, () => { hooks.Box_1_1(); sm.OpenGiftBoxs(); });
        Btn("WhellEntry", null, () => { hooks.Whell_1_1(); sm.OpenWhell(); });

        WhellDemo demo = Add<WhellDemo>("WhellDemo");
        demo.node = Obj("DemoNode", demo.gameObject).transform;
        demo.btnStart = Add<Button>("DemoStartBtn", demo.gameObject);
        demo.btnRandom = Add<Button>("DemoStopBtn", demo.gameObject);

        // Built with home set to true, so the popup gets the Whell button and its box button calls
        // GoToBox.
        GensNotEnoughCtr gens = GensNotEnough(hooks, true);

        Button luckyEntry = Add<Button>("LuckyEntry");
        MyLuckyController lucky = Lucky(luckyEntry.gameObject);
        // The listener is added only after Lucky has built the panel, because it calls the lucky
        // controller.
        luckyEntry.onClick.AddListener(() => { hooks.Lucky_1_1_Input(); lucky.Open(); });
        luckyEntry.gameObject.AddComponent<LuckyBtn>();
        // The red dot object starts inactive under the entry button.
        luckyEntry.gameObject.AddComponent<CheckRedPoint>()._redPoint = Obj("LuckyRedPoint", luckyEntry.gameObject, false);

        NewShopController shop = Add<NewShopController>("ShopPanel", null, false);
        sm._newShopController = shop;
        shop.xTweenScale = Tween<XTweenScale>(shop.gameObject);
        shop.gensNotEnoughCtr = gens;
        shop.flyCoinEffect = sm._flyCoinEffect;
        shop._myScrollRect = Add<ScrollRect>("ShopScroll", shop.gameObject);
        // The content object sits at local y -300 under the scroll object.
        shop._myScrollRect.content = (RectTransform)Obj("ShopContent", shop._myScrollRect.gameObject, true, 0, -300).transform;
        // foreach gives each iteration its own n, so the Coins1000 button passes 1000 and the
        // Coins5000 button passes 5000.
        foreach (int n in new[] { 1000, 5000 })
        {
            Btn("Coins" + n, shop._myScrollRect.content.gameObject, () => shop.GetCoins(n));
        }
        foreach (int n in new[] { 1, 5 })
        {
            Btn("Maps" + n, shop._myScrollRect.content.gameObject, () => shop.GetMaps(n));
        }
        Btn("ShopOpenBox", shop.gameObject, () => { hooks.Box_1_2(); shop.OpenBox(); });
        Btn("ShopClose", shop.gameObject, () => shop.gameObject.SetActive(false));
        // Listeners run in the order they were added, so each click runs OnOpen before
        // ClosePointFunc.
        BtnShopRedPoint shopRed = Btn("ShopEntry", null, shop.OnOpen).gameObject.AddComponent<BtnShopRedPoint>();
        shopRed.GetComponent<Button>().onClick.AddListener(shopRed.ClosePointFunc);
        shopRed._redPoint = Obj("ShopRedPoint", shopRed.gameObject, false);
        // The Tel label lives in the shop panel but is handed to the red-point component.
        shopRed._tel = Label("Tel", shop.gameObject, "客服QQ").gameObject;

        TutourialCtr tut = Add<TutourialCtr>("Tutourial", null, false);
        sm._tutourialCtr = tut;
        // Each step starts hidden and owns its button, so Click can only press that button while
        // its step is active.
        tut.step1 = Obj("Step1", tut.gameObject, false);
        tut.step2 = Obj("Step2", tut.gameObject, false);
        tut.step3 = Obj("Step3", tut.gameObject, false);
        Btn("Step1Next", tut.step1, tut.Step1Next);
        Btn("Step2Next", tut.step2, tut.Step2Next);
        Btn("Step3Close", tut.step3, tut.CloseStep3);
        Btn("HelpEntry", null, tut.HelpBtnEvent);

        GuanYu about = Add<GuanYu>("AboutPanel", null, false);
        // guanYu points back at the panel's own object.
        about.guanYu = about.gameObject;
        about.companyNameText = Label("AboutCompany", about.gameObject);
        Btn("AboutClose", about.gameObject, () => about.gameObject.SetActive(false));
        Btn("AboutEntry", null, about.OnClick);
        Text company = Label("CompanyName", null);
        // CompanyName's _name is the Text on its own object.
        company.gameObject.AddComponent<CompanyName>()._name = company;

        MoreGameCtr more = Add<MoreGameCtr>("MoreGame");
        Btn("MoreGameBtn", more.gameObject, more.BtnFunc);
        QuitRateShareAds quit = Add<QuitRateShareAds>("QuitRateShareAds");
        Btn("QuitEntry", quit.gameObject, quit.QuitGame);
        Btn("RateEntry", quit.gameObject, quit.RateGame);

        // Purchase also creates the sound and SritsManager objects; the IAPPanel starts inactive,
        // and IAPEntry only activates it.
        Purchaser iap = Purchase();
        Btn("IAPEntry", null, () => iap.gameObject.SetActive(true));
    }

    /// <summary>
    /// 游戏场景：关卡代码不在这里，只有这些脚本服务的部分
    /// </summary>
    static void MainScene()
    {
        // Main builds the same shared panels as Home, but under PlayerControlManager.
        PlayerControlManager pcm = Add<PlayerControlManager>("PlayerControlManager");
        MainSendProgress hooks = Add<MainSendProgress>("MainSendProgress");
        pcm._flyCoinEffect = FlyEffect();
        pcm._giftController = Gift(hooks);
        pcm._whell = Whell(hooks);
        TopBar(hooks);

        // Built with home set to false: there is no Whell button, and the box button calls
        // MainGo2Box.
        GensNotEnough(hooks, false);

        ScoreEndGame end = Add<ScoreEndGame>("PanelEnd");
        end.go = Obj("DoubleGoldsBtn", end.gameObject, false);
        end.GiftBags = Obj("EndGiftBags", end.gameObject, false);
        GUIManager gui = Add<GUIManager>("GUIManger");
        gui.shiPinGuangGao = Obj("ShiPinBtn", gui.gameObject, false);

        // The vehicle templates hang under an inactive parent, so they are inactive in the
        // hierarchy while each stays activeSelf.
        GameObject prefabs = Obj("VehiclePrefabs", null, false);
        VehiclesCreatePlayer vehicles = Add<VehiclesCreatePlayer>("VehiclesCreatePlayer");
        vehicles._PlayerPref = new[] { Obj("Car", prefabs), Obj("Truck", prefabs) };
        // The second template, Truck, is rotated 90 degrees about z.
        vehicles._PlayerPref[1].transform.rotation = Quaternion.Euler(0, 0, 90);
        // The spawn points sit at local (-5, 1) and (5, 2) under the spawner.
        vehicles.posSpawn = new[] { Obj("Spawn0", vehicles.gameObject, true, -5, 1).transform, Obj("Spawn1", vehicles.gameObject, true, 5, 2).transform };

        DirectionAddForce force = Add<DirectionAddForce>("DirectionAddForce");
        // The start point is the component's own transform; the end is ForceEnd at local (3, 4).
        force.PosStart = force.transform;
        force.posEnd = Obj("ForceEnd", force.gameObject, true, 3, 4).transform;
        force.power = 10;
        RigidbodyContact contact = Add<RigidbodyContact>("RigidbodyContact");
        contact.fixedJoint2DARM = new[] { Add<FixedJoint2D>("ArmJoint1", contact.gameObject), Add<FixedJoint2D>("ArmJoint2", contact.gameObject) };
        contact.breakForceARM = 500;
        FixSystem fix = Add<FixSystem>("FixSystem");
        fix.renderer = new[] { Add<ParticleRenderer>("Particles1", fix.gameObject), Add<ParticleRenderer>("Particles2", fix.gameObject) };
        MyParticleSystem particles = Add<MyParticleSystem>("MyParticleSystem");
        particles._test = Add<ParticleSystem>("Particles", particles.gameObject);
    }

    /// <summary>
    /// 钻石不足弹窗：去宝箱（主界面或游戏场景的），主界面还可以去转盘
    /// </summary>
    static GensNotEnoughCtr GensNotEnough(MainSendProgress hooks, bool home)
    {
        GensNotEnoughCtr gens = Add<GensNotEnoughCtr>("GensNotEnough", null, false);
        gens.xTweenScale = Tween<XTweenScale>(gens.gameObject);
        // Each popup button hides the popup before calling the next screen's method.
        Btn("GensNotEnoughBox", gens.gameObject, () =>
        {
            hooks.Box_1_6();
            gens.gameObject.SetActive(false);
            // home picks where the box button goes: GoToBox in Home, MainGo2Box in Main.
            if (home) gens.GoToBox();
            else gens.MainGo2Box();
        });
        if (home)
        {
            Btn("GensNotEnoughWhell", gens.gameObject, () => { hooks.Whell_1_3_jump(); gens.gameObject.SetActive(false); gens.GoToWhell(); });
        }
        Btn("GensNotEnoughClose", gens.gameObject, () => gens.gameObject.SetActive(false));
        return gens;
    }

    /// <summary>
    /// 顶部代币栏
    /// </summary>
    static void TopBar(MainSendProgress hooks)
    {
        TopMoneyController top = Add<TopMoneyController>("TopBar");
        // Each counter is a Text with an ItemNumTest that shows one coinType.
        Counter("GoldNum", top.gameObject, coinType.glod);
        Counter("MapNum", top.gameObject, coinType.map);
        Counter("GenNum", top.gameObject, coinType.gen);
        // The gold and gem add buttons both call Go2Box but report different hooks, Box_1_4 and
        // Box_1_3.
        Btn("GoldAdd", top.gameObject, () => { hooks.Box_1_4(); top.Go2Box(); });
        Btn("GenAdd", top.gameObject, () => { hooks.Box_1_3(); top.Go2Box(); });
        Btn("MapAdd", top.gameObject, () => { hooks.Whell_1_2_jump(); top.Go2Whell(); });
    }

    static void Counter(string name, GameObject parent, coinType type)
    {
        Text text = Label(name, parent);
        // _numText is the Text on the same object.
        ItemNumTest num = text.gameObject.AddComponent<ItemNumTest>();
        num.showType = type;
        num._numText = text;
    }

    /// <summary>
    /// 金币飞行效果：每种代币一个图标，起点、终点、最后缩放点
    /// </summary>
    public static FlyCoinEffect FlyEffect()
    {
        // The effect root starts inactive, as do each currency's icon, light and end effect.
        FlyCoinEffect fly = Add<FlyCoinEffect>("FlyCoinEffect", null, false);
        GameObject go = fly.gameObject;
        // Returns six objects in a fixed order: icon, light, start, end, end effect, last. The
        // assignments below read them by these indices 0 to 5.
        GameObject[] Points(string type, float x)
        {
            Image image = Img("Fly" + type, go, type, false);
            // The icon gets transform and alpha tweens, both left disabled by Tween.
            Tween<XTweenTransform>(image.gameObject);
            Tween<XTweenAlpha>(image.gameObject);
            GameObject start = Obj("Start" + type, go);
            ((RectTransform)start.transform).sizeDelta = new Vector2(120, 120);
            // Last sits 40 above End (600 against 560) at the same x and is scaled to 0.3.
            GameObject last = Obj("Last" + type, go, true, x, 600);
            last.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            return new[] { image.gameObject, Obj("Light" + type, go, false), start, Obj("End" + type, go, true, x, 560), Obj("EndEffect" + type, go, false, x, 560), last };
        }
        // x separates the three columns: gold at -300, map at 0 and gems at 300.
        GameObject[] coin = Points("金币", -300), map = Points("地图", 0), gen = Points("钻石", 300);
        fly.coinImage = coin[0]; fly.coinLight = coin[1]; fly.startCoin = coin[2]; fly.endCoin = coin[3]; fly._endEffectCoin = coin[4]; fly._lastCoin = coin[5];
        fly.mapImage = map[0]; fly.mapLight = map[1]; fly.startMap = map[2]; fly.endMap = map[3]; fly._endEffectMap = map[4]; fly._lastMap = map[5];
        fly.genImage = gen[0]; fly.genLight = gen[1]; fly.startGen = gen[2]; fly.endGen = gen[3]; fly._endEffectGen = gen[4]; fly._lastGen = gen[5];
        return fly;
    }

    /// <summary>
    /// 宝箱界面和它的弹窗
    /// </summary>
    public static GiftController Gift(MainSendProgress hooks)
    {
        GiftController gift = Add<GiftController>("GiftPanel", null, false);
        GameObject panel = gift.gameObject;
        gift._tweenScale = Tween<XTweenScale>(panel);
        // The closed and opened sprite arrays share index order, bronze through rare.
        gift._sprites = Sprs("青铜宝箱", "白银宝箱", "黄金宝箱", "稀有宝箱");
        gift._spritesOpened = Sprs("青铜宝箱_开", "白银宝箱_开", "黄金宝箱_开", "稀有宝箱_开");
        gift._sprite问号 = Spr("问号宝箱");
        gift._threeImage = new Image[3];
        gift._threeImageButton = new Button[3];
        gift._threeMoveCtr = new XTweenPosition[3];
        gift._threeOpenBtn = new GameObject[3];
        // The three slots are laid out at x = (i-1)*300, that is -300, 0 and 300.
        for (int i = 0; i < 3; i++)
        {
            // This copy is needed because the for variable i is shared by all iterations; without
            // index every listener would see 3.
            int index = i;
            Image box = Img("Box" + i, panel, "宝箱底座", true, (i - 1) * 300, 0);
            Img("BoxImage", box.gameObject, "宝箱");
            Img("BoxClosed", box.gameObject, "宝箱锁");
            // The light starts hidden, with a 0.2 s alpha tween instead of the default 0.3.
            Tween<XTweenAlpha>(Img("BoxLight", box.gameObject, "宝箱光", false).gameObject, 0.2f);
            gift._threeImage[i] = box;
            gift._threeImageButton[i] = box.gameObject.AddComponent<Button>();
            gift._threeImageButton[i].onClick.AddListener(() => gift.WenHaoBoxButtonEvent(index));
            gift._threeMoveCtr[i] = Tween<XTweenPosition>(box.gameObject);
            // box is declared inside the loop, so each open button passes its own slot's image.
            gift._threeOpenBtn[i] = Btn("OpenBtn" + i, panel, () => gift.BoxOpenButtonEvent(box), false).gameObject;
        }
        // The ad and get-all buttons start hidden.
        gift._firstADsBtn = Btn("WatchAdBtn", panel, gift.WatchADsButtonEvent, false).gameObject;
        gift._secondADsBtn = Btn("GetAllBtn", panel, gift.WatchADsGetAllEvent, false).gameObject;
        gift.closeBtnObj = Btn("GiftCloseBtn", panel, gift.CloseBoxPanel).gameObject;

        BoxShowMessage message = Add<BoxShowMessage>("BoxMessage", panel, false);
        message.msgText = Label("BoxMessageText", message.gameObject);
        message._tweenScale = Tween<XTweenScale>(message.gameObject);
        Btn("BoxMessageClose", message.gameObject, () => message.gameObject.SetActive(false));
        gift.showMessage = message;

        ShowBoxGet get = Add<ShowBoxGet>("ShowBoxGet", panel, false);
        get._myController = gift;
        get._tweenScale = Tween<XTweenScale>(get.gameObject);
        get._title = Label("BoxGetTitle", get.gameObject);
        get._image = Img("BoxGetImage", get.gameObject, "奖励");
        get._num = Label("BoxGetNum", get.gameObject);
        // The sprite order, gems then gold, matches RewardType, where zuanShi is 0 and jinBi is 1.
        get.sprites = Sprs("钻石", "金币");
        // The claim button runs CloseDelegate before it hides the panel.
        Button getBtn = Btn("BoxGetBtn", get.gameObject, () => { get.CloseDelegate(); get.gameObject.SetActive(false); });
        getBtn.gameObject.AddComponent<GetBtnBG>()._getBG = Obj("BoxGetGlow", getBtn.gameObject, false);
        gift.showBoxGet = get;

        BoxShowMessage1 message1 = Add<BoxShowMessage1>("BoxMessage1", panel, false);
        message1.msgText = Label("BoxMessage1Text", message1.gameObject);
        message1._tweenScale = Tween<XTweenScale>(message1.gameObject);
        // message1 holds both the gift panel object and its controller.
        message1._boxPanel = panel;
        message1._controller = gift;
        Btn("BoxMessage1Close", message1.gameObject, message1.CloseFunc);

        ShowBoxGet1 getAll = Add<ShowBoxGet1>("ShowBoxGetAll", panel, false);
        getAll._tweenScale = Tween<XTweenScale>(getAll.gameObject);
        getAll._title = Label("BoxGetAllTitle", getAll.gameObject);
        getAll._image = Img("BoxGetAllImage", getAll.gameObject, "奖励");
        getAll._num = Label("BoxGetAllNum", getAll.gameObject);
        getAll._title1 = Label("BoxGetAllTitle1", getAll.gameObject);
        getAll._image1 = Img("BoxGetAllImage1", getAll.gameObject, "奖励");
        getAll._num1 = Label("BoxGetAllNum1", getAll.gameObject);
        getAll.sprites = Sprs("钻石", "金币");
        getAll._showMessage = message1;
        Btn("BoxGetAllBtn", getAll.gameObject, getAll.CloseEvent);
        gift.showBoxGetAll = getAll;

        QuitBoxSecondUI quit = Add<QuitBoxSecondUI>("QuitBoxUI", panel, false);
        quit.boxUI = panel;
        quit._tweenScale = Tween<XTweenScale>(quit.gameObject);
        quit.images = new[] { Img("QuitBox1", quit.gameObject, "宝箱"), Img("QuitBox2", quit.gameObject, "宝箱") };
        // This shares the gift's closed sprite array, so index i is the same box type in both.
        quit.allBoxSprites = gift._sprites;
        // QuitYes reports Box_2_1 before calling QuitBtnEvent; QuitNo calls the cancel method
        // directly.
        Btn("QuitYes", quit.gameObject, () => { hooks.Box_2_1(); quit.QuitBtnEvent(); });
        Btn("QuitNo", quit.gameObject, quit.CancleQuitBtnEvent);
        gift.quitUI = quit;
        return gift;
    }

    /// <summary>
    /// 转盘界面：十个奖品，概率合计100
    /// </summary>
    public static GameObject Whell(MainSendProgress hooks)
    {
        MyTestWhell whell = Add<MyTestWhell>("WhellPanel", null, false);
        GameObject panel = whell.gameObject;
        whell.node = Obj("WhellNode", panel).transform;
        // Item i gets ID i and chance chances[i], so item 2 has 15 and item 1 has 5.
        int[] chances = { 10, 5, 15, 10, 10, 5, 10, 15, 10, 10 };
        whell.allDatas = chances.Select((c, i) => new WhellItemData { 奖品ID = i, 产生概率 = c }).ToList();
        whell.offset2illegalPoint = 3;

        ShowWhellReward reward = Add<ShowWhellReward>("WhellReward", panel, false);
        reward.sprites = Sprs("钻石", "金币", "地图");
        reward._xTweenScale = Tween<XTweenScale>(reward.gameObject);
        reward.newBlod = Spr("新奖品框");
        reward.oldBlod = Spr("奖品框");
        ShowWhellReward.ShowItem Item(string name)
        {
            // Each item is a frame image with an icon image and a number label beneath it.
            Image frame = Img(name, reward.gameObject, "奖品框");
            return new ShowWhellReward.ShowItem { icon = Img(name + "Icon", frame.gameObject, "奖品"), num = Label(name + "Num", frame.gameObject) };
        }
        reward._onlyOne = Item("OneItem");
        // This creates twelve entries, named TenItem0 to TenItem11.
        reward._tenItems = Enumerable.Range(0, 12).Select(i => Item("TenItem" + i)).ToArray();
        reward.add_bg = Obj("TenBg", reward.gameObject);
        Btn("WhellRewardClose", reward.gameObject, reward.CloseSelf);
        whell._showWhellReward = reward;

        GenNotEnouth notEnough = Add<GenNotEnouth>("GenNotEnough", panel, false);
        notEnough.xTweenScale = Tween<XTweenScale>(notEnough.gameObject);
        Btn("GenNotEnoughBox", notEnough.gameObject, () => { hooks.Box_1_6(); notEnough.OpenBox(); });
        Btn("GenNotEnoughClose", notEnough.gameObject, () => notEnough.gameObject.SetActive(false));
        whell._notEnough = notEnough;

        // Both spin buttons report the general try hook, then the one-spin or ten-spin hook, and
        // then spin.
        whell._oneBtn = Btn("OneSpinBtn", panel, () => { hooks.Whell_2_1_tryPeople(); hooks.Whell_2_5_tryOnePeople(); whell.OpenOneTimeBtnEvent(); });
        whell._tenBtn = Btn("TenSpinBtn", panel, () => { hooks.Whell_2_1_tryPeople(); hooks.Whell_2_9_tryTenPeople(); whell.OpenTenTimeBtnEvent(); });
        whell._closeBtn = Btn("WhellCloseBtn", panel, () => panel.SetActive(false));
        // The mask starts inactive.
        whell._myMask = Add<MaskController>("WhellMask", panel, false).gameObject;
        return panel;
    }

    /// <summary>
    /// 幸运红包：四个数字滚轮，停在 _showTransform 下的数字就是抽中的数字
    /// </summary>
    static MyLuckyController Lucky(GameObject entry)
    {
        MyLuckyController lucky = Add<MyLuckyController>("LuckyPanel", null, false);
        GameObject panel = lucky.gameObject;
        lucky._xTweenScale = Tween<XTweenScale>(panel);
        LuckyDraw Reel(string name, float x)
        {
            // The reels sit at x -300, -100, 100 and 300 and are assigned in that order to _q千位,
            // _b百位, _s十位 and _g个位.
            LuckyDraw reel = Obj(name, panel, true, x, 0).AddComponent<LuckyDraw>();
            reel.sprites = Enumerable.Range(0, 10).Select(d => Spr("数字" + d)).ToArray();
            // 间距100：最快每帧移动约67，检测停止位置的容差为35
            reel.images = Enumerable.Range(0, 10).Select(i => Img("Digit" + i, reel.gameObject, "数字" + (i + 2) % 10, true, 0, (8 - i) * 100)).ToList();
            reel._showTransform = Obj("Show", reel.gameObject).transform;
            reel._showNextTransf = Obj("ShowNext", reel.gameObject, true, 0, -100).transform;
            return reel;
        }
        lucky._q千位 = Reel("Reel1000", -300);
        lucky._b百位 = Reel("Reel100", -100);
        lucky._s十位 = Reel("Reel10", 100);
        lucky._g个位 = Reel("Reel1", 300);

        Button roll = Btn("LuckyRollBtn", panel, lucky.StartRollingEvent);
        // The free label, gem icon and gem count are children of the roll button.
        lucky.freeText = Label("LuckyFree", roll.gameObject, "免费").gameObject;
        lucky.genIcon = Img("LuckyGenIcon", roll.gameObject, "钻石").gameObject;
        lucky.genNum = Label("LuckyGenNum", roll.gameObject).gameObject;
        // The ended-event label starts hidden.
        lucky.endGame = Label("LuckyEnd", panel, "活动已结束", false).gameObject;
        // openPanelBtn is the LuckyEntry button object.
        lucky.openPanelBtn = entry;
        Btn("LuckyCloseBtn", panel, () => panel.SetActive(false));

        ShowRewardLucky reward = Add<ShowRewardLucky>("LuckyReward", panel, false);
        reward._xTweenScale = Tween<XTweenScale>(reward.gameObject);
        reward._textNum = Label("LuckyRewardNum", reward.gameObject);
        Btn("LuckyRewardClose", reward.gameObject, reward.CloseBtnEvent);
        lucky._showRewardLucky = reward;

        DropEffectCtr drop = Add<DropEffectCtr>("DropEffect", panel, false);
        // The gem template sits under an inactive Prefabs object and carries MyRigidbody2D and
        // DropGen.
        GameObject gen = Img("DropGen", Obj("Prefabs", panel, false), "钻石").gameObject;
        gen.AddComponent<MyRigidbody2D>();
        gen.AddComponent<DropGen>();
        drop._gen = gen;
        drop._black = Spr("黑钻石");
        // Each of the twelve stars starts hidden and has its own alpha and scale tweens.
        drop.allStar = Enumerable.Range(0, 12).Select(i =>
        {
            DropStar star = Img("Star" + i, drop.gameObject, "星星", false).gameObject.AddComponent<DropStar>();
            star._xTweenAlpha = Tween<XTweenAlpha>(star.gameObject);
            star._xTweenScale = Tween<XTweenScale>(star.gameObject);
            return star.gameObject;
        }).ToList();
        lucky._dropEffectCtr = drop.gameObject;

        Image flash = Img("LuckyFlash", panel, "闪光");
        // The flash image's LightController holds that image's alpha tween.
        flash.gameObject.AddComponent<LightController>()._tweenAlpha = Tween<XTweenAlpha>(flash.gameObject);
        return lucky;
    }

    /// <summary>
    /// 内购界面（标签 IAP），金币包图片标签 IAP1 到 IAP3
    /// </summary>
    static Purchaser Purchase()
    {
        SoundMusicManager sound = Add<SoundMusicManager>("SoundMusicManager");
        sound._tapIAP = Add<AudioSource>("TapSound", sound.gameObject);
        SritsManager srits = Add<SritsManager>("SritsManager");
        // Index i of the black and white arrays is the same pack: 6000, 10000, then 20000.
        srits.blackSprites = Sprs("6000金币_付费", "10000金币_付费", "20000金币_付费");
        srits.whiteSprites = Sprs("6000金币_免费", "10000金币_免费", "20000金币_免费");

        Purchaser iap = Add<Purchaser>("IAPPanel", null, false);
        GameObject panel = iap.gameObject;
        panel.tag = "IAP";
        Button[] packs =
        {
            Btn("Pack6000", panel, iap.Buy6000Coins),
            Btn("Pack10000", panel, iap.Buy10000Coins),
            Btn("Pack20000", panel, iap.Buy20000Coins),
        };
        for (int i = 0; i < 3; i++)
        {
            // Tags IAP1 to IAP3 follow pack order; for example, Pack10000 gets IAP2.
            packs[i].tag = "IAP" + (i + 1);
            // Every pack starts with its white sprite.
            packs[i].gameObject.AddComponent<Image>().sprite = srits.whiteSprites[i];
        }
        iap.whiteGlods = packs.Select(p => p.gameObject).ToArray();
        iap.locks = packs.Select(p => Img("Lock", p.gameObject, "锁", false).gameObject).ToArray();
        // Three sale buttons come first, then the first-purchase tip label, in that order.
        iap.gos_Buy = new[]
        {
            Btn("SaleOff1", panel, iap.BuySaleOff1).gameObject,
            Btn("SaleOff2", panel, iap.BuySaleOff2).gameObject,
            Btn("SaleOff3", panel, iap.BuySaleOff3).gameObject,
            Label("FirstBuyTip", panel, "首充").gameObject,
        };
        iap.giftBags = Obj("GiftBags", panel, false);
        Btn("GiftBagsBuy", iap.giftBags, iap.Get_GiftBags);
        Btn("GiftBagsSaleOff", iap.giftBags, iap.BuySaleOff5);
        // FreeGolds, FreeGolds2 and PopupGet all call Get_1.
        iap.freedGlods = Btn("FreeGolds", panel, iap.Get_1).gameObject;
        iap.freedGlods2 = Btn("FreeGolds2", panel, iap.Get_1).gameObject;
        iap.reminder = Label("Reminder", panel, "冷却中", false).gameObject;
        iap.reminderBtn = Btn("ReminderBtn", panel, iap.ReminderClick, false).gameObject;
        iap.tiShi = Label("TiShi", panel, "", false);
        iap.textTime = Label("TextTime", panel);
        // Scale zero makes TextTime invisible while it stays active.
        iap.textTime.transform.localScale = Vector3.zero;
        iap.saleOffPopup = Obj("SaleOffPopup", panel, false);
        Btn("PopupGet", iap.saleOffPopup, iap.Get_1);
        Btn("PopupSaleOff", iap.saleOffPopup, iap.BuySaleOff4);
        Btn("OpenWindows", panel, iap.OpenWindows);
        Btn("Free1000", panel, iap.Free1000Coins);
        Btn("IAPClose", panel, () => panel.SetActive(false));
        return iap;
    }
}
