// The scenes, built in code as the engine would load them from scene files: Loading (first),
// Playing (the game) and Test (the test scripts). Every script gets the fields it reads.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // The keys are the scene names that Program passes to Engine.LoadScene, including the
        // default "Loading".
        Engine.Scenes["Loading"] = Loading;
        Engine.Scenes["Playing"] = Playing;
        Engine.Scenes["Test"] = Test;
    }

    /// <summary>
    /// The tag is set before parenting. SetParent with worldPositionStays false followed by
    /// localPosition makes x, y and z relative to the parent. SetActive comes last, so hidden
    /// objects are still fully created and parented.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The collider's center is offset only along z. With cz = 30, a 60-long box covers local z
    /// from 0 to 60 instead of -30 to 30.
    /// </summary>
    static Collider Box(GameObject go, float x, float y, float z, float cz = 0)
    {
        var c = go.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.center = new Vector3(0, 0, cz);
        return c;
    }

    static UILabel Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active: active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button gets both a UIButton and a UIButtonMessage, the two components that Program's
    /// click command checks before it sends OnClick to the object.
    /// </summary>
    static GameObject Button(string name, Transform parent, GameObject target, string function)
    {
        var go = Obj(name, parent);
        go.AddComponent<UIButton>();
        var message = go.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return go;
    }

    static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

    static void Loading()
    {
        var root = Obj("Loading");
        root.AddComponent<UISlider>();
        var loading = root.AddComponent<Loading>();
        // The loading label is the only child of the root; the slider and the Loading script sit
        // on the root itself.
        loading.LandingObject = Label("LandingObject", root.transform, "加载中...").gameObject;
    }

    static void Test()
    {
        var test = Obj("TestObject");
        test.AddComponent<test1>();
        test.AddComponent<test2>();
        Obj("Sort").AddComponent<mpao>();
    }

    /// <summary>
    /// The items form a grid of lanes: x runs from -5 to 5 in steps of 2.5, and y takes the three
    /// heights 1.5, 4 and 6.5, also 2.5 apart. These match the spacing that ChoseCoinWay uses for
    /// coins. Every item is placed at local z 30 in its segment.
    /// </summary>
    static readonly (string tag, float x, float y)[] Items =
    {
        ("Stone", -5, 1.5f), ("BigCoins", -2.5f, 1.5f), ("Box", 2.5f, 1.5f), ("TerrainsStone", 5, 1.5f),
        ("Magnet", -5, 4), ("LH", -2.5f, 4), ("QZ", 0, 4), ("FishWei", 2.5f, 4), ("Shield", 5, 4),
        ("Land", -5, 6.5f), ("FlyItem", -2.5f, 6.5f), ("Boat", 2.5f, 6.5f),
    };
    /// <summary>
    /// Only these tags get an ItemRotate spinning at 90 degrees a second around y. Stone,
    /// TerrainsStone, Land and Boat stay still.
    /// </summary>
    static readonly string[] Pickups = { "BigCoins", "Box", "LH", "QZ", "Magnet", "Shield", "FlyItem", "FishWei" };

    static void Playing()
    {
        // Managers.
        var global = Obj("Global");
        var gc = global.AddComponent<Global_Controller>();
        // Fifteen toon materials, named Toon0 to Toon14.
        gc.ToonMaterials = Enumerable.Range(0, 15).Select(i => new Material { name = "Toon" + i }).ToArray();
        gc.NoLineToonMaterials = new[] { new Material { name = "NoLineToon" } };
        gc.watermaterials = new[] { new Material { name = "Sea" } };
        gc.Blackwatermaterials = new Material { name = "BlackWater" };
        // The later renderer has no parent and starts inactive.
        gc.LaterRendererList = new[] { Obj("LaterRenderer", active: false) };
        global.AddComponent<MapGenManager>();
        global.AddComponent<GameValues>();
        global.AddComponent<Database>();
        global.AddComponent<MagnetTime>();
        global.AddComponent<GameTesterTools>();
        var ads = Obj("AdManager");
        ads.AddComponent<MyAdManager>();

        // The player and its item effects.
        var player = Obj("Player", null, 0, 1.5f, 50, "Player");
        var pt = player.transform;
        Box(player, 1, 1, 1);
        player.AddComponent<Rolecontrol>();
        var items = player.AddComponent<ItemsCollider>();
        // All five item-effect objects are children of the player and start inactive; the shield
        // alone gets a collider, 1.5 on a side against the player's 1.
        items.MagnetCollider = Obj("MagnetCollider", pt, active: false);
        items.FlyItemsP = Obj("FlyItemsP", pt, active: false);
        items.FishWeiP = Obj("FishWeiP", pt, active: false);
        items.Rocket = Obj("Rocket", pt, active: false);
        items.ShieldP = Obj("ShieldP", pt, active: false);
        items.ShieldP.AddComponent<Shield>();
        Box(items.ShieldP, 1.5f, 1.5f, 1.5f);
        Obj("Model", pt).AddComponent<RoleRotate>();

        // The black water starts at z 33, 17 units behind the player.
        var water = Obj("BlackWater", null, 0, 4, 33, "BlackWater");
        Box(water, 30, 12, 2);
        water.AddComponent<BlackWater>().Player = pt;

        // The track: four segments of 50, each with five rows of three coins and one item a lane.
        for (int k = 0; k < 4; k++)
        {
            // The segments start at z 50, 100, 150 and 200. Each box is 60 long from its origin,
            // so it overlaps the next segment by 10.
            var seg = Obj("Segment" + k, null, 0, 0, 50 + 50 * k);
            Box(seg, 20, 30, 60, 30);
            seg.AddComponent<Terrains>().Player = pt;
            for (int r = 0; r < 5; r++)
            {
                // The five rows sit at local z 5, 15, 25, 35 and 45. Each holds three coins spaced
                // 1.5 apart along z, all named Coin and tagged Coins.
                var row = Obj("Row" + r, seg.transform, 0, 0, 5 + 10 * r);
                var way = row.AddComponent<ChoseCoinWay>();
                way.Coins = Enumerable.Range(0, 3).Select(i => Obj("Coin", row.transform, 0, 1.5f, 1.5f * i, "Coins")).ToArray();
                foreach (var coin in way.Coins) Box(coin, 1, 1, 1);
            }
            foreach (var (tag, x, y) in Items)
            {
                // Every item object is named after its tag.
                var item = Obj(tag, seg.transform, x, y, 30, tag);
                Box(item, 1, 1, 1);
                if (Pickups.Contains(tag))
                {
                    var spin = item.AddComponent<ItemRotate>();
                    spin.y = true;
                    spin.Speed = new Vector3(0, 90, 0);
                }
            }
            // The top right lane is a wall of terrain; on even segments a StopBack stands on the
            // terrain stone and stops its knock-back.
            Box(Obj("Terrains", seg.transform, 5, 6.5f, 0, "Terrains"), 1, 1, 50, 25);
            // The condition holds for k = 0 and 2, so only Segment0 and Segment2 get a StopBack,
            // at the same spot as the TerrainsStone item.
            if (k % 2 == 0) Box(Obj("StopBack", seg.transform, 5, 1.5f, 30, "StopBack"), 1, 1, 1);
        }
        // SkyCoin is a single unparented coin, given to the skycoins script as its Coins.
        // GameObject.Find("Segment2") works only because the segment loop above has already run.
        var skyCoin = Obj("SkyCoin", null, 0, 14, 0, "Coins");
        Box(skyCoin, 1, 1, 1);
        var sky = Obj("SkyCoins", GameObject.Find("Segment2").transform, 0, 14, 20).AddComponent<skycoins>();
        sky.Coins = skyCoin;

        // Camera.
        var rig = Obj("CameraRig", null, 0, 1.5f, 40);
        var follow = rig.AddComponent<CameraFollow>();
        follow.GPlayer = pt;
        follow.FllowDistance = 10;
        follow.UaDDistance = 3;
        var camera = Obj("Camera", rig.transform, 0, 1, 0);
        camera.AddComponent<PlayerCameraPosCtrl>();
        // This one Animator is handed both to SceneUI as CameraOfBlack and to BeforeGameStar as
        // CamerStar. The mountain Animator is likewise shared as StoneBoon.
        var cameraAnimator = camera.AddComponent<Animator>();
        var mountain = Obj("Mountain", null, 0, 0, 120).AddComponent<Animator>();

        // Effects.
        var sea = Obj("Sea", null, 0, -2, 100).AddComponent<Seawave>();
        // The chained assignment turns on both x and y.
        sea.x = sea.y = true;
        sea.Wave = new Vector3(1, 0.5f, 0);
        sea.Power = 0.04f;
        var sun = Obj("Sun", null, 0, 80, 300);
        // The starting intensity of 0.5 equals the sun pulse's minimum; its maximum is 1.
        sun.AddComponent<Light>().intensity = 0.5f;
        var pulse = sun.AddComponent<SunTexture>();
        pulse.MaxLinghtIntensity = 1f;
        pulse.MinimalLinghtIntensity = 0.5f;
        Obj("Signpost", null, 6, 0, 60).AddComponent<RotationToAnglle>().Anglle = new Vector3(30, 45, 10);

        // The user interface.
        var ui = Obj("UI");
        var ut = ui.transform;
        ui.AddComponent<AudioSource>();
        var s = ui.AddComponent<SceneUI>();
        s.SoundForMagnet = Clip("Magnet");
        s.SoundForCoin = Clip("Coin");
        s.SoundForStar = Clip("Star");
        s.SoundForStone = Clip("Stone");
        s.SoundBigCoins = Clip("BigCoins");
        s.SmallVictory = Clip("SmallVictory");
        s.SoundForNewBate = Clip("NewRecord");
        s.OKBuy = Clip("OKBuy");
        s.BuyNo = Clip("BuyNo");
        s.GameDed = Clip("GameOver");
        s.CameraOfBlack = cameraAnimator;
        s.StoneBoon = mountain;
        s.Player = pt;
        s.BlackWaterT = water.transform;
        // The four arrays each have ten slots, matching the ten Name and Score label pairs on the
        // honor panel.
        s.GetBastFraction = new int[10];
        s.FractionName = new string[10];
        s.lsFra = new int[10];
        s.lsName = new string[10];

        // Only the start panel begins active; the playing, dead, revive, name, honor, shop and
        // pause panels are created hidden.
        s.BeForStar = Obj("StartPanel", ut);
        var st = s.BeForStar.transform;
        s.pacetext = Label("StartPrompt", st, "按空格或开始按钮开始").gameObject.AddComponent<UIPanel>();
        // The start button is tweened in scale from 1 to 1.2.
        var start = Button("StartButton", st, ui, "TouchBegainStartGame").AddComponent<ScaleTweenAni>();
        start.fromScale = Vector3.one;
        start.toScale = new Vector3(1.2f, 1.2f, 1.2f);
        Button("SpeedUpButton", st, ui, "TouchBegainStartGame_SpeedUp");
        Button("ShopButton", st, ui, "ShopKG");
        Button("HonorButton", st, ui, "Honors");

        s.Playing = Obj("PlayingPanel", ut, active: false);
        var pp = s.Playing.transform;
        s.Fractionlabel = Label("Score", pp, "0");
        s.BaterFractionlabel = Label("Best", pp, "0");
        s.SceneCoinlabel = Label("Coins", pp, "0");
        s.Speed = Label("Speed", pp, "x0");
        s.NewBastFraction = Label("NewRecord", pp, "新纪录", false).gameObject;
        var side = Obj("SideItems", pp);
        side.AddComponent<SideItemPanelUI>();
        // An 间隔 of -60 matches the -60 * i offsets given to the buttons below.
        side.AddComponent<NodeLayoutHelper>().间隔 = -60;
        var sideItems = new[] { "尾巴", "磁铁", "螺旋桨", "盾牌" };
        for (int i = 0; i < sideItems.Length; i++)
        {
            string item = sideItems[i];
            // Each side button messages the player, not the UI, for example calling
            // Player_UseGameIngItem_磁铁.
            var b = Button(item, side.transform, player, "Player_UseGameIngItem_" + item);
            b.transform.localPosition = new Vector3(0, -60 * i, 0);
            b.AddComponent<GamePlayerItemShowUI>().道具名字 = item;
            // Every side button has a child with the same name, which is why Show prefixes these
            // labels with their parent's name.
            Label("数量文本", b.transform, "x0");
        }
        s.暂停按钮对象 = Button("PauseButton", pp, ui, "DoPause");

        // The warning label starts hidden and carries its own AudioSource, with an alert clip 1.5
        // long.
        var warning = Label("BlackWaterWarning", ut, "黑水来了", false).gameObject;
        warning.AddComponent<AudioSource>();
        warning.AddComponent<AlertSound>().SoundForAlert = Clip("Alert", 1.5f);
        s.SeeBlackWater = warning;

        s.ShowDed = Obj("DeadPanel", ut, active: false);
        var dt = s.ShowDed.transform;
        s.死亡面板积分文本 = Label("DeadScore", dt, "0");
        s.Deadtext = Label("DeadPrompt", dt, "按空格返回").gameObject.AddComponent<UIPanel>();
        // The double-coin button sends its message to the AdManager object, not to the UI.
        var doubleCoins = Button("DoubleCoinButton", dt, ads, "播放双倍金币广告");
        s.双倍金币按钮 = doubleCoins.GetComponent<UIButton>();
        Label("DoubleCoinLabel", doubleCoins.transform).gameObject.AddComponent<SceneDoubleCoinLabel>();
        Button("BackButton", dt, ui, "TouchBegainStartGame");

        s.RelifePanel = Obj("RevivePanel", ut, active: false);
        Label("RevivePrompt", s.RelifePanel.transform, "看广告复活?");
        s.复活按钮 = Button("ReviveButton", s.RelifePanel.transform, ui, "TryContinueGame").GetComponent<UIButton>();
        Button("GiveUpButton", s.RelifePanel.transform, ui, "TryGameOver");

        s.NewFraction = Obj("NamePanel", ut, active: false);
        // Program's type command writes into this label.
        s.Nametext = Label("NameText", s.NewFraction.transform);
        Button("OkButton", s.NewFraction.transform, ui, "MouseDown");

        s.NewFractionB = Obj("HonorPanel", ut, active: false);
        s.BNames = Enumerable.Range(0, 10).Select(i => Label("Name" + i, s.NewFractionB.transform)).ToArray();
        s.Bfranctions = Enumerable.Range(0, 10).Select(i => Label("Score" + i, s.NewFractionB.transform)).ToArray();
        Button("HonorBackButton", s.NewFractionB.transform, ui, "HonorsBack");

        s.Shop = Obj("ShopPanel", ut, active: false);
        var sp = s.Shop.transform;
        s.ShopCoin = Label("ShopCoins", sp, "0");
        // Price1 to Price4 pair with buttons Buy1 to Buy4, and each button calls the function of
        // the same name.
        sp.gameObject.AddComponent<ShopUI>().价格文本列表 = Enumerable.Range(1, 4).Select(i => Label("Price" + i, sp)).ToArray();
        for (int i = 1; i <= 4; i++) Button("Buy" + i, sp, ui, "Buy" + i);
        s.加金币广告按钮 = Button("AddCoinsButton", sp, ui, "加金币广告按钮_click").GetComponent<UIButton>();
        // The shop's back button calls the same HonorsBack function as the honor panel's.
        Button("ShopBackButton", sp, ui, "HonorsBack");

        s.stop = Obj("PausePanel", ut, active: false);
        Label("PausePrompt", s.stop.transform, "暂停");
        Button("ResumeButton", s.stop.transform, ui, "SBack");
        Button("QuitButton", s.stop.transform, ui, "OverGame");
        Button("RestartButton", s.stop.transform, ui, "重新游戏");

        // The intro receives the same camera and mountain Animators as SceneUI, and its Shop is
        // the start panel.
        var intro = Obj("Intro", ut).AddComponent<BeforeGameStar>();
        intro.CamerStar = cameraAnimator;
        intro.StoneBoon = mountain;
        intro.Shop = s.BeForStar;
        intro.Playing = s.Playing;
        intro.pacetext = Label("SpacePrompt", intro.transform, "空格键").gameObject.AddComponent<UIPanel>();

        var boon = Obj("SoundBoon", ut);
        boon.AddComponent<AudioSource>();
        boon.AddComponent<SoundBoon>().boon = Clip("Boon");

        var toast = Obj("FixedToast", ut).AddComponent<FixedToast>();
        // The toast label starts hidden and is shown only by FixedToast.ShowText.
        toast.label = Label("ToastText", toast.transform, "", false);
    }
}
