/*
 * Tests the rules beneath the jobs by building the game's own components in the test process and
 * calling them directly. The helpers Call, Set and Get reach non-public methods and fields by name
 * through reflection. Game state lives in process-wide statics such as Rolecontrol counts and
 * flags, SceneUI counters, Global_Controller flags and PlayerPrefs, so tests reset the statics
 * they read, and the assembly turns off parallel runs. Player and TopTen build the smallest object
 * graphs that item pickups and top-ten updates need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics for the whole process, as in the engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules the jobs rest on, through the game's own classes in this process.</summary>
public class RuleTests
{
    /// <summary>
    /// Runs once before the first RuleTests test. It sets RUNNER_PREFS in this process to a path
    /// with no file yet, as Host.Start does for the child game.
    /// </summary>
    static RuleTests()
    {
        Environment.SetEnvironmentVariable("RUNNER_PREFS", Host.NewPrefs());
    }

    static object Call(object target, string method, params object[] args)
    {
        // Looks the method up by name on the runtime type, public or not. A missing name returns
        // null, so Invoke then throws NullReferenceException. An overloaded name makes GetMethod
        // throw AmbiguousMatchException.
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static T Get<T>(object target, string field)
    {
        // Reads an instance field by name, public or private, and casts it to T. A wrong T throws
        // InvalidCastException.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static GameObject Child(GameObject parent, string name, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // With worldPositionStays false, the child keeps its own local transform under the parent
        // rather than the parent's world pose.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void A_start_pulse_during_a_twist_leg_picks_a_new_target_and_twists_on()
    {
        // Difficulty 10 is applied through the SetGameDifficulty flag, and the run flags are
        // cleared. The seed fixes the random target choices.
        var global = new GameObject("Global").AddComponent<Global_Controller>();
        global.SetGameDifficulty = true;
        global.Gamedifficulty = 10;
        Rolecontrol.GameOver = Rolecontrol.GamePreOver = Global_Controller.Esc = false;
        UnityEngine.Random.InitState(1);
        // Each pass raises GameStart, reads QOffset.x after one Update, and expects it to change
        // within five more. The second pulse arrives in the middle of a twist leg.
        for (int pulse = 0; pulse < 2; pulse++)
        {
            Global_Controller.GameStart = true;
            global.Update();
            float x = global.QOffset.x;
            for (int i = 0; i < 5; i++) global.Update();
            Assert.NotEqual(x, global.QOffset.x);
        }
        // Terrains.difficulty is static, so it is put back to 0 for later tests.
        Terrains.difficulty = 0;
    }

    [Fact]
    public void A_reward_video_closed_before_its_end_gives_no_reward()
    {
        // The last reward reason is set and a shop coin label is wired, so a granted reward could
        // change the coin count.
        var ads = new GameObject("AdManager").AddComponent<MyAdManager>();
        ads.上次视频奖励广告播放原因 = "加金币";
        new GameObject("UI").AddComponent<SceneUI>().ShopCoin = new GameObject("ShopCoins").AddComponent<UILabel>();
        PlayerPrefs.SetInt("Coins", 500);
        // The listener is a private nested type, so it is created through reflection with the ad
        // manager as its constructor argument. It is then driven through show, skip and close.
        var listener = (ByteDance.Union.ABURewardAdInteractionCallback)Activator.CreateInstance(typeof(MyAdManager).GetNestedType("RewardAdInteractionListener", BindingFlags.NonPublic), new object[] { ads });
        listener.OnAdShow();
        listener.OnSkippedVideo();
        listener.OnAdClose();
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void A_turn_about_one_axis_settles_on_the_local_target_under_a_turned_parent()
    {
        var parent = new GameObject("Base");
        // The parent is turned 90° about y, and the signpost's target is 45°. The check is on
        // localEulerAngles, so the turn must settle at 45 locally, not 135 in world space.
        parent.transform.localEulerAngles = new Vector3(0, 90, 0);
        var sign = Child(parent, "Signpost").AddComponent<RotationToAnglle>();
        sign.Anglle = new Vector3(0, 45, 0);
        // Time.deltaTime is set through reflection to 1/60 for 600 updates, about 10 s. It is
        // reset to 0 so that later tests see no elapsed time.
        typeof(Time).GetProperty("deltaTime").SetValue(null, 1f / 60f);
        for (int i = 0; i < 600; i++) sign.Update();
        typeof(Time).GetProperty("deltaTime").SetValue(null, 0f);
        Assert.Equal(45f, sign.transform.localEulerAngles.y, 2);
    }

    static ItemsCollider Player()
    {
        var go = new GameObject("Player");
        var items = go.AddComponent<ItemsCollider>();
        items.MagnetCollider = Child(go, "MagnetCollider");
        items.FlyItemsP = Child(go, "FlyItemsP");
        items.FishWeiP = Child(go, "FishWeiP");
        items.Rocket = Child(go, "Rocket");
        items.ShieldP = Child(go, "ShieldP");
        // All five effect children start inactive, so activeSelf checks see only what a pickup or
        // item use switched on.
        foreach (var effect in new[] { items.MagnetCollider, items.FlyItemsP, items.FishWeiP, items.Rocket, items.ShieldP }) effect.SetActive(false);
        go.AddComponent<Rolecontrol>().itemsCollider = items;
        // The item counts, AddSpeed and the run flags are static, so each Player call clears them
        // first.
        foreach (var key in Rolecontrol.ItemNumDic.Keys.ToList()) Rolecontrol.ItemNumDic[key] = 0;
        Rolecontrol.AddSpeed = 0;
        Rolecontrol.GameOver = Rolecontrol.GamePreOver = false;
        return items;
    }

    static Collider Touch(ItemsCollider items, string tag)
    {
        // The touching object's tag equals its name. One Update follows the trigger so that the
        // pickup's effect is applied before the test reads it.
        var other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
        Call(items, "OnTriggerEnter", other);
        Call(items, "Update");
        return other;
    }

    [Fact]
    public void Prices_rise_with_each_purchase_except_the_rockets()
    {
        // Buy counts for the four items are reset to 0, which gives the base prices of indexes 0
        // to 3.
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt(SaveData.IndexToItemBuyCountKey(i), 0);
        Assert.Equal(new[] { 3000, 1500, 3000, 15000 }, Enumerable.Range(0, 4).Select(SaveData.GetItemPrice));
        SaveData.AddInt(SaveData.BUY_COUNT_FLY_ITEM);
        SaveData.AddInt(SaveData.BUY_COUNT_FLY_ITEM);
        SaveData.AddInt(SaveData.BUY_COUNT_Rocket);
        // The price grows with each purchase. Two fly-item buys from a base of 3000 give 3000 × 3
        // = 9000, while the rocket stays at 15000 after a buy.
        Assert.Equal(9000, SaveData.GetBuyItemPrice(SaveData.BUY_COUNT_FLY_ITEM));
        Assert.Equal(15000, SaveData.GetBuyItemPrice(SaveData.BUY_COUNT_Rocket));
    }

    [Fact]
    public void Buy_count_keys_and_indexes_map_both_ways_and_unknown_ones_throw()
    {
        for (int i = 0; i < 4; i++) Assert.Equal(i, SaveData.ItemBuyCountKeyToIndex(SaveData.IndexToItemBuyCountKey(i)));
        // Assert.Throws needs the exact type, so unknown keys and index 4 must throw a plain
        // Exception.
        Assert.Throws<Exception>(() => SaveData.ItemBuyCountKeyToIndex("BUY_COUNT_SHIELD"));
        Assert.Throws<Exception>(() => SaveData.IndexToItemBuyCountKey(4));
    }

    [Fact]
    public void A_failure_pre_ends_the_run_while_a_revive_remains_and_ends_it_after()
    {
        Rolecontrol.GameOver = Rolecontrol.GamePreOver = false;
        Rolecontrol.GameRelifeCount = 0;
        // With no revives used, a failure only sets GamePreOver and leaves the run open for a
        // revive.
        Rolecontrol.DoGamePreOver();
        Assert.True(Rolecontrol.GamePreOver);
        Assert.False(Rolecontrol.GameOver);

        Rolecontrol.GamePreOver = false;
        // Once GameRelifeCount reaches GameRelifeCount_Max, the same call ends the run directly.
        Rolecontrol.GameRelifeCount = Rolecontrol.GameRelifeCount_Max;
        Rolecontrol.DoGamePreOver();
        Assert.True(Rolecontrol.GameOver);
        Assert.False(Rolecontrol.GamePreOver);
    }

    [Fact]
    public void An_item_is_spent_only_when_held_and_not_already_running()
    {
        var items = Player();
        // A magnet cannot be used at count 0. After 2 are added, one use succeeds and activates
        // the magnet. A second use while it runs is refused, which leaves a count of 1.
        Assert.False(Rolecontrol.UseGameIngItem("磁铁"));
        Rolecontrol.AddGameIngItemNum("磁铁", 2);
        Assert.True(Rolecontrol.UseGameIngItem("磁铁"));
        Assert.True(items.MagnetCollider.activeSelf);
        Assert.False(Rolecontrol.UseGameIngItem("磁铁"));
        Assert.Equal(1, Rolecontrol.GetGameIngItemNum("磁铁"));
    }

    [Fact]
    public void Item_counts_refuse_unknown_names()
    {
        // "火箭" is not a key of ItemNumDic. Adding it throws, while reading it returns 0.
        Assert.Throws<KeyNotFoundException>(() => Rolecontrol.AddGameIngItemNum("火箭"));
        Assert.Equal(0, Rolecontrol.GetGameIngItemNum("火箭"));
    }

    [Fact]
    public void A_second_running_item_is_banked_instead_of_stacking_speed()
    {
        var items = Player();
        // The first fish tail adds 5 speed and activates its effect. The second, while the first
        // still runs, leaves speed at 5 and puts one into the "尾巴" count instead.
        Touch(items, "FishWei");
        Assert.Equal(5f, Rolecontrol.AddSpeed);
        Assert.True(items.FishWeiP.activeSelf);
        Touch(items, "FishWei");
        Assert.Equal(5f, Rolecontrol.AddSpeed);
        Assert.Equal(1, Rolecontrol.GetGameIngItemNum("尾巴"));
    }

    [Fact]
    public void A_coin_counts_once_sounds_and_is_hidden()
    {
        var items = Player();
        // These counters are static, so they are zeroed before one coin must raise both to 1, set
        // the sound flag and hide the coin.
        SceneUI.SceneCoin = 0;
        Rolecontrol.当局吃到的金币数量 = 0;
        SceneUI.CoinSound = false;
        var coin = Touch(items, "Coins");
        Assert.Equal(1, SceneUI.SceneCoin);
        Assert.Equal(1, Rolecontrol.当局吃到的金币数量);
        Assert.True(SceneUI.CoinSound);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void Coin_lanes_step_to_a_grid_neighbour_or_leave_a_row_blank()
    {
        var map = new GameObject("Map").AddComponent<MapGenManager>();
        map.Start();
        UnityEngine.Random.InitState(3);
        map.出现空白金币的几率 = 20;
        // The seed is fixed at 3 with a 20 percent blank chance. Across 3000 draws, every lane
        // must be -1 for blank or an index from 1 to 9.
        var ways = Enumerable.Range(0, 3000).Select(_ => map.NextCoinWay()).ToList();
        Assert.All(ways, w => Assert.True(w == -1 || (w >= 1 && w <= 9)));
        Assert.Contains(-1, ways);
        for (int i = 1; i < ways.Count; i++)
        {
            // Pairs are skipped when either lane is blank or when the lane repeats. Every other
            // change must move one grid step, with a Manhattan distance of 1.
            if (ways[i - 1] <= 0 || ways[i] <= 0 || ways[i] == ways[i - 1]) continue;
            Vector2Int a = WayPositionHelper.index_to_xy(ways[i - 1]), b = WayPositionHelper.index_to_xy(ways[i]);
            Assert.Equal(1, Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y));
        }

        map.出现空白金币的几率 = 100;
        var blank = Enumerable.Range(0, 20).Select(_ => map.NextCoinWay()).ToList();
        // At a 100 percent blank chance, a blank must come within the first four draws and then
        // stay blank for the rest.
        Assert.InRange(blank.IndexOf(-1), 0, 3);
        Assert.All(blank.Skip(blank.IndexOf(-1)), w => Assert.Equal(-1, w));
    }

    [Fact]
    public void A_row_puts_its_coins_on_the_picked_lane_when_asked()
    {
        var map = new GameObject("Map").AddComponent<MapGenManager>();
        map.Start();
        map.出现空白金币的几率 = 100;
        // Five draws at a 100 percent blank chance leave the next coin lane blank before the row
        // is generated.
        for (int i = 0; i < 5; i++) map.NextCoinWay();
        var row = new GameObject("Row");
        row.transform.localPosition = new Vector3(2.5f, 0, 100);
        var way = row.AddComponent<ChoseCoinWay>();
        way.Coins = Enumerable.Range(0, 3).Select(i => Child(row, "Coin", "Coins")).ToArray();
        // With ChoseWayUp false, the coins stay shown even though the picked lane is blank. With
        // it true, a blank lane hides them and the flag is cleared.
        way.DoGenerate();
        Assert.All(way.Coins, c => Assert.True(c.activeSelf));
        way.ChoseWayUp = true;
        way.DoGenerate();
        Assert.False(way.ChoseWayUp);
        Assert.All(way.Coins, c => Assert.False(c.activeSelf));

        map.出现空白金币的几率 = 1;
        // At a 1 percent blank chance, the lane is redrawn through DoGenerate until it is a real
        // lane, for up to 20 tries.
        for (int i = 0; i < 20 && map.下一个金币位置序号 <= 0; i++)
        {
            way.ChoseWayUp = true;
            way.DoGenerate();
        }
        var cell = WayPositionHelper.index_to_xy(map.下一个金币位置序号);
        foreach (var coin in way.Coins)
        {
            Assert.True(coin.activeSelf);
            // The coin's x is the row's 2.5 plus one lane per column from the middle, and its y is
            // 1.5 plus 2.5 per row. For example, cell (2, 1) gives x 5 and y 4.
            Assert.Equal(2.5f + (cell.x - 1) * 2.5f, coin.transform.position.x);
            Assert.Equal(1.5f + cell.y * 2.5f, coin.transform.position.y);
        }
    }

    [Fact]
    public void Terrain_shifts_stay_within_one_lane_and_a_new_constant_run_differs_from_the_last()
    {
        var map = new GameObject("Map").AddComponent<MapGenManager>();
        UnityEngine.Random.InitState(5);
        // With shifts always in runs of 1 to 2, the seeded sequence is expected to come in equal
        // pairs, with each new pair differing from the pair before.
        map.复杂地形_连续偏移概率 = 100;
        map.复杂地形_连续偏移_最小次数 = 1;
        map.复杂地形_连续偏移_最大次数 = 2;
        var shifts = Enumerable.Range(0, 40).Select(_ => map.生成复杂地形偏移()).ToList();
        Assert.All(shifts, s => Assert.InRange(s, -1, 1));
        for (int i = 0; i + 2 < shifts.Count; i += 2)
        {
            Assert.Equal(shifts[i], shifts[i + 1]);
            Assert.NotEqual(shifts[i + 1], shifts[i + 2]);
        }

        map.复杂地形_连续偏移概率 = 0;
        // At probability 0, every shift must still be -1, 0 or 1.
        Assert.All(Enumerable.Range(0, 40).Select(_ => map.生成复杂地形偏移()), s => Assert.InRange(s, -1, 1));
    }

    [Fact]
    public void Lane_indexes_and_grid_cells_round_trip()
    {
        for (int i = 1; i <= 9; i++)
        {
            var cell = WayPositionHelper.index_to_xy(i);
            Assert.InRange(cell.x, 0, 2);
            Assert.InRange(cell.y, 0, 2);
            Assert.Equal(i, WayPositionHelper.xy_to_index(cell.x, cell.y));
        }
        // Besides the round trip, one fixed point pins the layout: column 2, row 1 is index 6.
        Assert.Equal(6, WayPositionHelper.xy_to_index(2, 1));
    }

    static SceneUI TopTen()
    {
        var ui = new GameObject("UI").AddComponent<SceneUI>();
        ui.GetBastFraction = new int[10];
        ui.FractionName = new string[10];
        ui.lsFra = new int[10];
        ui.lsName = new string[10];
        for (int i = 0; i < 10; i++)
        {
            // The table is seeded with scores 100, 90, … 10 under the names n0 to n9. The private
            // UpDates flag is set, and "bob" is pending as the name.
            PlayerPrefs.SetInt("Fraction" + i, 100 - 10 * i);
            PlayerPrefs.SetString("Name" + i, "n" + i);
        }
        Set(ui, "UpDates", true);
        ui.IsName = "bob";
        return ui;
    }

    static int[] Fractions() { return Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("Fraction" + i)).ToArray(); }

    [Fact]
    public void A_score_enters_the_top_ten_at_its_rank_and_the_rest_move_down()
    {
        var ui = TopTen();
        // A score of 75 enters at rank 3. The entries below it shift down by one and the old 10
        // drops off, so n3 moves to Name4.
        Set(ui, "Fractionadd", 75);
        Call(ui, "UpDateP");
        Assert.Equal(new[] { 100, 90, 80, 75, 70, 60, 50, 40, 30, 20 }, Fractions());
        Assert.Equal("bob", PlayerPrefs.GetString("Name3"));
        Assert.Equal("n3", PlayerPrefs.GetString("Name4"));

        ui = TopTen();
        // A score of 15 only beats the last entry, 10, which it replaces. Every name above it
        // stays in place.
        Set(ui, "Fractionadd", 15);
        Call(ui, "UpDateP");
        Assert.Equal(new[] { 100, 90, 80, 70, 60, 50, 40, 30, 20, 15 }, Fractions());
        Assert.Equal("bob", PlayerPrefs.GetString("Name9"));
        Assert.Equal("n8", PlayerPrefs.GetString("Name8"));
    }

    [Fact]
    public void A_name_must_be_non_empty_and_without_spaces()
    {
        var ui = TopTen();
        // An empty name and a name with a space must each raise BuyNos and leave the private
        // MouseDowns false. "bob" must set MouseDowns.
        foreach (var name in new[] { "", "a b" })
        {
            SceneUI.BuyNos = false;
            ui.IsName = name;
            Call(ui, "MouseDown");
            Assert.True(SceneUI.BuyNos);
            Assert.False(Get<bool>(ui, "MouseDowns"));
        }
        ui.IsName = "bob";
        Call(ui, "MouseDown");
        Assert.True(Get<bool>(ui, "MouseDowns"));
    }
}
