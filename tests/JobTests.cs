/*
 * Runs the built game as a separate process through Host.Start and checks what it prints. Each
 * test feeds a text script of waits, keys, swipes, clicks, taps, typed text, field sets and shows,
 * usually after Host.Playing (wait for the playing screen) or Host.Run (that wait plus Space and
 * the lead-in to a running player). The printed output is then parsed with Host.Vectors,
 * Host.Labels, Host.Of and Host.Count. Every process gets a PlayerPrefs path with no file yet and
 * the fixed seed 7, so coins, prices, records and the track start the same in each test. The lane
 * scripts LeftTop and BankFishTail are shared with RunRuleTests.
 */
using System.Linq;
using Xunit;

/// <summary>One test a job of the plan, each through the host as a user drives it.</summary>
public class JobTests
{
    // Lane moves made right after the start, before the first items 30 units into a segment (z 80).
    internal const string LeftTop = "key A\nwait 0.2\nkey A\nwait 0.2\nkey W\nwait 0.2\nkey W\nwait 0.2\n";
    // Into the fish-tail lane (x 2.5, height 4): one tail at z 80 runs, the next at z 130 is banked.
    const string BankFishTail = "key D\nwait 0.2\nkey W\nwait 5\n";

    /// <summary>
    /// Repeats one frame of about 1/60 s followed by a command n times. For example, Frames(2)
    /// gives "wait 0.0167\nshow\nwait 0.0167\nshow\n", which samples state on consecutive frames.
    /// </summary>
    static string Frames(int n, string command = "show") { return string.Concat(Enumerable.Repeat("wait 0.0167\n" + command + "\n", n)); }

    [Fact]
    public void Loading_shows_its_landing_object_fills_the_slider_and_opens_playing()
    {
        // The first show at 0.1 s comes before the landing object. The wait then reaches about
        // 1.95 s, and eight single-frame shows try to catch the loading block with its slider at
        // 0.10. One last show after 0.2 s more sees the playing screen.
        var output = Host.Start("wait 0.1\nshow\nwait 1.85\n" + Frames(8) + "wait 0.2\nshow\n");
        // Each show prints a block that begins with "-- " and the scene name. Splitting on that
        // marker puts any text before the first show in blocks[0], so blocks[1] is the show at 0.1
        // s.
        var blocks = output.Split("-- ");
        Assert.DoesNotContain("LandingObject", blocks[1]);
        Assert.Contains(blocks, b => b.StartsWith("Loading") && b.Contains("label LandingObject: 加载中...") && b.Contains("slider Loading: 0.10"));
        Assert.StartsWith("Playing", blocks.Last());
    }

    [Fact]
    public void Start_screen_blinks_its_prompt_and_plays_the_start_ad_once()
    {
        // Two prompt samples 0.1 s apart must print different alpha lines. The 31 s wait gives the
        // start ad a long span in which to repeat, yet it must be counted once.
        var output = Host.Start(Host.Playing + "show StartPrompt\nwait 0.1\nshow StartPrompt\nwait 31\n");
        var alphas = output.Split('\n').Where(l => l.StartsWith("StartPrompt alpha")).ToArray();
        Assert.Equal(2, alphas.Length);
        Assert.NotEqual(alphas[0], alphas[1]);
        Assert.Equal(1, Host.Count(output, "@@@@播放开局广告@@@@"));
        Assert.Contains("<Unity Log>...expressRewardAd close", output);
    }

    [Fact]
    public void Space_starts_a_run_a_second_later_with_sound_and_animations()
    {
        // After Space, the show at 0.5 s is still inside the one-second lead-in, with the player
        // standing at z 50. The show at 1.5 s sees the run moving.
        var output = Host.Start(Host.Playing + "key Space\nwait 0.5\nshow\nwait 1\nshow\n");
        Assert.Contains("sound: Star", output);
        Assert.Contains("animator Camera: BackToStar=True Star=True camera=False", output);
        Assert.Contains("animator Mountain: boon=True", output);
        var player = Host.Vectors(output, "player: ");
        Assert.Equal(50f, player[0][2]);
        Assert.True(player[1][2] > 50f);
        Assert.Contains("label Score:", output);
    }

    [Fact]
    public void Speed_up_start_goes_through_the_reward_ad_then_boosts()
    {
        // The speed-up button is clicked on the start screen, before any run. The reward video
        // line must come before the run-start line, and after 1.5 s the boost effect must be
        // active.
        var output = Host.Start(Host.Playing + "click SpeedUpButton\nwait 1.5\nshow\nshow FishWeiP\n");
        Assert.True(output.IndexOf("ad: reward video playing") < output.IndexOf("开始游戏"));
        Assert.Contains("加速开", output);
        // x25 is the base x20 seen in the speed test plus the 5 that one fish tail adds to
        // Rolecontrol.AddSpeed in RuleTests.
        Assert.Equal("x25", Host.Labels(output, "Speed").Last());
        Assert.Contains("FishWeiP: active=True", output);
    }

    [Fact]
    public void Run_speed_rises_by_one_every_thirty_seconds()
    {
        // Host.Run ends just after the lead-in, so the shows fall at about 0 s, 29 s and 31 s of
        // running. They straddle the thirty-second step, giving Speed labels of x20, x20, x21.
        var output = Host.Start(Host.Run + "show\nwait 29\nshow\nwait 2\nshow\n");
        Assert.Equal(new[] { "x20", "x20", "x21" }, Host.Labels(output, "Speed"));
        var z = Host.Vectors(output, "player: ").Select(v => v[2]).ToArray();
        Assert.True(z[0] < 52f, "the speed eases up from standing");
        // Between the last two shows the player runs 2 s at about 20 to 21 units a second, so z
        // must advance by more than 35.
        Assert.True(z[2] - z[1] > 35f);
    }

    [Fact]
    public void Lane_moves_step_two_and_a_half_within_the_grid_and_tilt_the_model()
    {
        // The expected x values trace the moves. A gives -2.5. Two right swipes give 2.5. Two D
        // presses stop at the right edge, 5. Then A and LeftArrow return to 0, and W, UpArrow, W
        // try three steps up in a grid of three rows, so only two are taken.
        var output = Host.Start(Host.Run + "key A\nshow Model\nwait 0.2\nshow\nswipe right\nwait 0.5\nswipe right\nwait 0.5\nshow\n"
            + "key D\nwait 0.2\nkey D\nwait 0.2\nshow\nkey A\nwait 0.2\nkey LeftArrow\nwait 0.2\nkey W\nwait 0.2\nkey UpArrow\nwait 0.2\nkey W\nwait 0.2\nshow\nwait 3\nshow Model\n");
        var player = Host.Vectors(output, "player: ");
        Assert.Equal(new[] { -2.5f, 2.5f, 5f, 0f }, player.Select(p => p[0]));
        // Two rows up gives y 6.5, which is 1.5 + 2 × 2.5, the same row formula the coin test in
        // RuleTests uses.
        Assert.Equal(6.5f, player[3][1]);
        // The first Model sample is taken on the same frame as the key A move and must show a yaw.
        // The sample 3 s later must be back to zero tilt.
        var model = Host.Vectors(output, "angles=");
        Assert.NotEqual(0f, model[0][1]);
        Assert.Equal(new[] { 0f, 0f, 0f }, model[1]);
    }

    [Fact]
    public void A_stone_knocks_the_player_back_with_its_sound()
    {
        // Two A presses put the player in the far-left lane. Forty samples 0.1 s apart follow its
        // z while the stone sound plays.
        var output = Host.Start(Host.Run + "key A\nwait 0.2\nkey A\n" + string.Concat(Enumerable.Repeat("wait 0.1\nshow Player\n", 40)));
        Assert.Contains("sound: Stone", output);
        var z = Host.Vectors(output, "position=").Select(v => v[2]).ToArray();
        // The player only moves forward while running, so any z that falls by more than one unit
        // between samples marks the knock back.
        Assert.Contains(Enumerable.Range(1, z.Length - 1), i => z[i] < z[i - 1] - 1f);
    }

    [Fact]
    public void Land_ends_the_run_with_a_revive_offer_but_a_rocket_flies_over_a_boat()
    {
        // LeftTop puts the player in the top-left cell before the first items at z 80. Landing
        // there offers a revive instead of ending the run outright.
        var land = Host.Start(Host.Run + LeftTop + "wait 3\nshow\n");
        Assert.Contains("label RevivePrompt: 看广告复活?", land);

        // Setting Rocket to 1 and pulsing the SetRocketBool toggle true then false gives a rocket
        // before Space is pressed. D, W, W then move the player right and up during the run.
        var rocket = Host.Start(Host.Playing + "set Global Global_Controller.Rocket 1\nset Global Global_Controller.SetRocketBool true\nwait 0.1\n"
            + "set Global Global_Controller.SetRocketBool false\nkey Space\nwait 1.1\nkey D\nwait 0.2\nkey W\nwait 0.2\nkey W\nwait 3\nshow\n");
        Assert.Contains("火箭开", rocket);
        Assert.DoesNotContain("RevivePrompt", rocket);
        // A height above 6.5, the top row, shows the player flying over the boat instead of
        // failing on it.
        Assert.True(Host.Vectors(rocket, "player: ")[0][1] > 6.5f);
    }

    [Fact]
    public void A_second_fish_tail_while_one_runs_is_banked()
    {
        // BankFishTail runs one fish tail and banks the next. Only one boost line may appear, the
        // speed stays x25, and the tail button's count reads x1.
        var output = Host.Start(Host.Run + BankFishTail + "show\n");
        Assert.Equal(1, Host.Count(output, "加速开"));
        Assert.Equal("x25", Host.Labels(output, "Speed").Last());
        Assert.Equal("x1", Host.Labels(output, "尾巴/数量文本").Last());
    }

    [Fact]
    public void A_banked_item_is_spent_by_its_button_once_its_effect_ends()
    {
        // The first click on the tail button comes while the first tail still runs, so it spends
        // nothing. After 11 s that effect has ended, and the second click starts a second boost,
        // giving two boost lines.
        var output = Host.Start(Host.Run + BankFishTail + "click 尾巴\nkey A\nwait 11\nshow\nclick 尾巴\nshow\n");
        Assert.Equal(2, Host.Count(output, "加速开"));
        Assert.Equal("x1", Host.Labels(output, "尾巴/数量文本").Single());
        Assert.Equal("x25", Host.Labels(output, "Speed").Last());
    }

    [Fact]
    public void The_track_recycles_places_coins_that_are_picked_up_and_clones_sky_coins()
    {
        // Moving up one lane and running 10 s lets the first segment be moved ahead to z 250 and
        // lets coins be picked up. The CloneCoins toggle is then set through a field set, and the
        // new clone is shown.
        var output = Host.Start(Host.Run + "key W\nwait 10\nshow\nset SkyCoins skycoins.CloneCoins true\nwait 0.1\nshow SkyCoin(Clone)\n");
        Assert.DoesNotContain("bad command", output);
        Assert.Contains("直线地形生成:Segment0 z=250", output);
        Assert.Contains("sound: Coin", output);
        Assert.True(int.Parse(Host.Labels(output, "Coins").Last()) > 0);
        var sky = Host.Vectors(output, "SkyCoin(Clone): active=True position=").Single();
        // The clone must stand on one of the five lane x positions, from -5 to 5 in steps of 2.5,
        // at height 14.
        Assert.Contains(sky[0], new[] { -5f, -2.5f, 0f, 2.5f, 5f });
        Assert.Equal(14f, sky[1]);
    }

    [Fact]
    public void The_score_is_distance_plus_five_a_coin_and_marks_a_new_record()
    {
        // Pausing before the show freezes the run, so score, coins and position are all printed
        // for the same moment.
        var output = Host.Start(Host.Run + "key W\nwait 12\nclick PauseButton\nwait 1\nshow\n");
        int score = int.Parse(Host.Labels(output, "Score").Last());
        int coins = int.Parse(Host.Labels(output, "Coins").Last());
        float z = Host.Vectors(output, "player: ").Last()[2];
        Assert.True(coins > 0);
        // The cast to int truncates. For example, z 260.7 with 12 coins gives 260 + 60 = 320.
        Assert.Equal((int)z + coins * 5, score);
        // The prefs file starts empty, so this first run's score is also the best. The new-record
        // label and its sound must each appear once.
        Assert.Equal(score.ToString(), Host.Labels(output, "Best").Last());
        Assert.Single(Host.Labels(output, "NewRecord"));
        Assert.Equal(1, Host.Count(output, "sound: NewRecord"));
    }

    [Fact]
    public void Black_water_speeds_up_and_warns_with_an_alert_while_near()
    {
        // A 34 s run crosses the thirty-second step, where the black water's printed speed goes
        // from 20 to 21.
        var output = Host.Start(Host.Run + "show\nwait 34\n");
        Assert.Contains("label BlackWaterWarning: 黑水来了", output);
        Assert.Contains("sound: Alert", output);
        Assert.True(output.IndexOf("污水的速度=20") < output.IndexOf("污水的速度=21"));
    }

    [Fact]
    public void The_world_bends_sideways_from_difficulty_five_and_vertically_from_fifty()
    {
        // Three shows are taken: at the start, after 7 s, and after difficulty is set to 60
        // through the SetGameDifficulty toggle. The bend must start flat at (0, -10, 0), then gain
        // x, then change y.
        var output = Host.Start(Host.Run + "show\nwait 7\nshow\nset Global Global_Controller.Gamedifficulty 60\nset Global Global_Controller.SetGameDifficulty true\nwait 3\nshow\n");
        var bend = Host.Vectors(output, "bend: ");
        Assert.Equal(new[] { 0f, -10f, 0f }, bend[0]);
        Assert.NotEqual(0f, bend[1][0]);
        Assert.Equal(-10f, bend[1][1]);
        Assert.NotEqual(-10f, bend[2][1]);

        // Back at the start screen after a long run, the next run's difficulty ramps again.
        var again = Host.Start(Host.Run + "wait 12\nclick PauseButton\nclick RestartButton\nwait 0.5\ntype ann\nclick OkButton\nwait 1\nkey Space\nwait 0.5\nkey Space\nwait 8\nshow\n");
        // The second process plays a full run, ends it, enters a name and starts again. The last
        // bend of that next run must again have a sideways part.
        Assert.NotEqual(0f, Host.Vectors(again, "bend: ").Last()[0]);
    }

    [Fact]
    public void The_camera_follows_ten_behind_and_locks_below_a_high_player()
    {
        // The first show is on the bottom row and the second after two W presses. The camera z
        // must trail the player by 10 to two decimals, with height 2.5 first and 3.5 once the
        // player is high.
        var output = Host.Start(Host.Run + "wait 1\nshow\nkey W\nwait 0.2\nkey W\nwait 1\nshow\n");
        var player = Host.Vectors(output, "player: ");
        var camera = Host.Vectors(output, "camera: ");
        Assert.Equal(player[0][2] - 10, camera[0][2], 2);
        Assert.Equal(2.5f, camera[0][1], 2);
        Assert.Equal(3.5f, camera[1][1], 2);
    }

    [Fact]
    public void Revive_through_the_ad_puts_the_player_back_and_giving_up_ends_the_run()
    {
        // After LeftTop fails, the revive button plays the reward ad. The player must return to x
        // 0 and y 1.5, more than 45 units ahead of the black water.
        var revive = Host.Start(Host.Run + LeftTop + "wait 3\nclick ReviveButton\nwait 0.2\nshow\n");
        Assert.Contains("继续游戏", revive);
        Assert.Contains("<Unity Log>...expressRewardAd close", revive);
        var player = Host.Vectors(revive, "player: ").Last();
        var water = Host.Vectors(revive, "blackwater: ").Last();
        Assert.Equal(0f, player[0]);
        Assert.Equal(1.5f, player[1]);
        Assert.True(player[2] - water[2] > 45f);
        // LastIndexOf picks the final show block, which must no longer hold the revive prompt.
        Assert.DoesNotContain("RevivePrompt", revive.Substring(revive.LastIndexOf("-- ")));

        // Giving up at the same failure must play the game over sound and bring up name entry.
        var giveUp = Host.Start(Host.Run + LeftTop + "wait 3\nclick GiveUpButton\nwait 0.2\nshow\n");
        Assert.Contains("放弃游戏", giveUp);
        Assert.Contains("sound: GameOver", giveUp);
        Assert.Contains("label NameText:", giveUp);
    }

    [Fact]
    public void Game_over_banks_the_coins_once_and_goes_back_to_start()
    {
        // The run lasts 8 s, then pause, restart and the name "ann". Back on the start screen,
        // Space is pressed and the shop is opened, so the banked coins can be read.
        var output = Host.Start(Host.Run + "key W\nwait 8\nclick PauseButton\nclick RestartButton\nwait 0.5\ntype ann\nclick OkButton\nwait 1\nshow\nkey Space\nwait 0.5\nclick ShopButton\nshow\n");
        Assert.Equal(1, Host.Count(output, "sound: GameOver"));
        string score = Host.Labels(output, "DeadScore").Single();
        Assert.Equal(score, Host.Labels(output, "Score").First());
        int coins = int.Parse(Host.Labels(output, "Coins").First());
        // The prefs file began with no coins, so the shop must hold exactly the coins of that
        // single run.
        Assert.Equal(coins.ToString(), Host.Labels(output, "ShopCoins").Last());
        Assert.Contains("返回开始前", output);
        Assert.Contains("@@@@播放死亡广告@@@@", output);
    }

    [Fact]
    public void Top_ten_takes_a_name_and_shows_it_and_clears()
    {
        // Name entry gets an empty name, then "a b", each refused with one BuyNo sound, then
        // "bob". The honor screen is read twice: once with bob first, and once after the
        // clearFraction flag has wiped the table.
        var output = Host.Start(Host.Run + LeftTop + "wait 3\nclick GiveUpButton\nclick OkButton\ntype a b\nclick OkButton\ntype bob\nclick OkButton\n"
            + "key Space\nwait 0.2\nclick HonorButton\nshow\nclick HonorBackButton\nset UI SceneUI.clearFraction true\nwait 0.1\nclick HonorButton\nshow\n");
        Assert.Equal(2, Host.Count(output, "sound: BuyNo"));
        var names = Host.Labels(output, "Name0");
        Assert.Equal(new[] { "bob", "無紀錄" }, names);
        Assert.Equal("0", Host.Labels(output, "Score0").Last());
        Assert.NotEqual("0", Host.Labels(output, "Score0").First());
    }

    [Fact]
    public void Double_coin_ad_adds_the_run_coins_again_once()
    {
        // After game over, the first double-coin click runs the ad and shows a toast. The second
        // click must find no such button on screen.
        var output = Host.Start(Host.Run + "key W\nwait 8\nclick PauseButton\nclick RestartButton\ntype ann\nclick OkButton\nwait 0.5\nclick DoubleCoinButton\nwait 0.5\nshow\nclick DoubleCoinButton\n"
            + "key Space\nwait 0.2\nclick ShopButton\nshow\n");
        int coins = int.Parse(Host.Labels(output, "Coins").First());
        Assert.True(coins > 0);
        Assert.Equal("金币+" + coins, Host.Labels(output, "ToastText").First());
        Assert.Contains("no button on screen: DoubleCoinButton", output);
        // The run's coins are banked once at game over and once more by the ad, so the shop shows
        // twice the run's coins.
        Assert.Equal((2 * coins).ToString(), Host.Labels(output, "ShopCoins").Last());
    }

    [Fact]
    public void Shop_buys_at_rising_prices_and_the_coin_ad_adds_a_thousand()
    {
        // Coins are set to 20000 through the SetCoinsBool pulse, then Buy1, Buy4, Buy2, Buy3 are
        // clicked. 20000 − 3000 − 15000 − 1500 leaves 500, so Buy3 at 3000 is refused. The coin ad
        // then raises 500 to 1500.
        var output = Host.Start(Host.Playing + "set Global Global_Controller.SetCoin 20000\nset Global Global_Controller.SetCoinsBool true\nwait 0.1\n"
            + "set Global Global_Controller.SetCoinsBool false\nclick ShopButton\nwait 0.1\nshow\nclick Buy1\nclick Buy4\nclick Buy2\nclick Buy3\nwait 0.1\nshow\nclick AddCoinsButton\nwait 0.2\nshow\n");
        // Each price label is printed at three shows. A bought item's price doubles after one
        // purchase, 3000 to 6000 and 1500 to 3000, while the rocket stays at 15000.
        Assert.Equal(new[] { "3000", "6000", "6000" }, Host.Labels(output, "Price1"));
        Assert.Equal(new[] { "15000", "15000", "15000" }, Host.Labels(output, "Price4"));
        Assert.Equal(new[] { "1500", "3000", "3000" }, Host.Labels(output, "Price2"));
        Assert.Equal(3, Host.Count(output, "sound: OKBuy"));
        Assert.Equal(1, Host.Count(output, "sound: BuyNo"));
        Assert.Equal(new[] { "20000", "500", "1500" }, Host.Labels(output, "ShopCoins"));
    }

    [Fact]
    public void Pause_freezes_the_run_resume_goes_on_restart_ends_it_and_quit_closes()
    {
        // Two shows 2 s apart while paused must leave z nearly unchanged. One second after resume,
        // z must gain more than 5. Restart from pause then leads to name entry.
        var output = Host.Start(Host.Run + "wait 2\nclick PauseButton\nshow\nwait 2\nshow\nclick ResumeButton\nwait 1\nshow\nclick PauseButton\nclick RestartButton\nwait 0.2\nshow\nclick PauseButton\n");
        var z = Host.Vectors(output, "player: ").Select(v => v[2]).ToArray();
        Assert.Single(Host.Labels(output, "PausePrompt").Distinct());
        Assert.True(z[1] - z[0] < 0.1f);
        Assert.True(z[2] - z[1] > 5f);
        Assert.Contains("label NameText:", output);

        // Quitting from pause must print the quit line and no later playing block.
        var quit = Host.Start(Host.Run + "click PauseButton\nclick QuitButton\nshow\n");
        Assert.Contains("退出游戏", quit);
        Assert.DoesNotContain("-- Playing", quit);
    }

    [Fact]
    public void Ads_load_the_reward_video_and_banner_and_set_splash_data()
    {
        // Only the wait to the playing screen is needed. The ad loading log lines are printed
        // during startup.
        var output = Host.Start(Host.Playing);
        Assert.Contains("<Unity Log>...Load NormalReward Vertical", output);
        Assert.Contains("<Unity Log>...OnRewardVideoCached", output);
        Assert.Contains("<Unity Log>...OnBannerAdLoad", output);
        Assert.Contains("ad: splash user data ABUAdnPangle app=YOUR_APP_ID", output);
    }

    [Fact]
    public void Effects_move_spin_pulse_rotate_and_lay_out()
    {
        // Sea, sun, start button and signpost are sampled before and after 0.3 s, and the signpost
        // again after 5 s. A run then moves right twice and up once before the 盾牌 object is shown.
        var output = Host.Start(Host.Playing + "show Sea\nshow Sun\nshow StartButton\nshow Signpost\nwait 0.3\nshow Sea\nshow Sun\nshow StartButton\nshow BigCoins\nwait 5\nshow Signpost\n"
            + "key Space\nwait 1.1\nkey D\nwait 0.2\nkey D\nwait 0.2\nkey W\nwait 5\nshow 盾牌\n");
        var sea = Host.Vectors(output, "Sea: active=True position=");
        Assert.NotEqual(sea[0][0], sea[1][0]);
        var light = output.Split('\n').Where(l => l.StartsWith("Sun light")).ToArray();
        Assert.NotEqual(light[0], light[1]);
        var pulse = Host.Vectors(Host.Of(output, "StartButton"), "scale=");
        // Host.Of keeps only the StartButton lines. Its second scale sample must be above 1 and at
        // most 1.2.
        Assert.True(pulse[1][0] > 1f && pulse[1][0] <= 1.2f, "the start button pulses");
        Assert.NotEqual(0f, Host.Vectors(Host.Of(output, "BigCoins"), "angles=")[0][1]);
        var signpost = Host.Vectors(Host.Of(output, "Signpost"), "angles=");
        // Angles are rounded to one decimal, since the signpost approaches its target over time
        // and prints floats.
        Assert.Equal(new[] { 30f, 45f, 10f }, signpost[1].Select(a => (float)System.Math.Round(a, 1)));
        Assert.Equal(0f, Host.Vectors(output, "盾牌: active=True position=").Single()[1], 1);

        // Waiting at a bound, the sea still moves one step a frame afterwards.
        var wave = Host.Vectors(Host.Start(Host.Playing + "set Sea Seawave.WaitTime 1\n" + string.Concat(Enumerable.Repeat("wait 0.05\nshow Sea\n", 120))), "Sea: active=True position=");
        // With WaitTime set to 1, 120 samples 0.05 s apart cover waits at the bounds. No step
        // between samples may exceed 0.14 in x.
        Assert.All(Enumerable.Range(1, wave.Length - 1), i => Assert.InRange(wave[i][0] - wave[i - 1][0], -0.14f, 0.14f));
    }

    [Fact]
    public void Inspector_toggles_set_coins_and_force_complex_terrain()
    {
        // Coins of 777 are set through the toggle pulse together with the complex-terrain flag.
        // The shop must show 777 once, and a 2 s run must print no straight-terrain line.
        var output = Host.Start(Host.Playing + "set Global Global_Controller.SetCoin 777\nset Global Global_Controller.SetCoinsBool true\nset Global MapGenManager.全复杂地形测试 true\n"
            + "wait 0.1\nset Global Global_Controller.SetCoinsBool false\nclick ShopButton\nshow\nclick ShopBackButton\nkey Space\nwait 2\n");
        Assert.Equal("777", Host.Labels(output, "ShopCoins").Single());
        Assert.DoesNotContain("直线地形生成", output);
    }

    [Fact]
    public void Test_scene_buttons_and_sort_print()
    {
        // The Test scene is passed as the second argument. Two taps at screen points must print
        // one JS call line and the two fixed texts.
        var output = Host.Start("tap 50 40\ntap 50 80\n", "Test");
        Assert.Equal(1, Host.Count(output, "CS Call JS"));
        Assert.Contains("%4d4565", output);
        Assert.Contains("请输入十个整数:", output);
    }
}

/// <summary>Rules of a run that only show across frames, through the host.</summary>
public class RunRuleTests
{
    [Fact]
    public void A_stop_back_stops_a_knock_back_and_a_terrain_wall_bounces_a_lane_move_back()
    {
        // Two D presses put the player at the right edge, and 30 samples follow its position. Then
        // W, W try to climb two rows.
        var output = Host.Start(Host.Run + "key D\nwait 0.2\nkey D\n" + string.Concat(Enumerable.Repeat("wait 0.1\nshow Player\n", 30))
            + "key W\nwait 0.2\nkey W\nwait 0.5\nshow Player\n");
        Assert.Contains("sound: Stone", output);
        var player = Host.Vectors(output, "position=");
        // The stone sound must play, yet z may never decrease between samples. The stop-back
        // cancels the knock back.
        Assert.DoesNotContain(Enumerable.Range(1, player.Length - 1), i => player[i][2] < player[i - 1][2]);
        // y 4 is 1.5 + 2.5, one row up, so one of the two upward moves was bounced back by the
        // wall at x 5.
        Assert.Equal(new[] { 5f, 4f }, player.Last().Take(2));
    }

    [Fact]
    public void After_one_revive_the_next_failure_ends_the_run()
    {
        // The first LeftTop failure is revived. The same moves then fail again, and that second
        // failure must go straight to name entry with a single game over sound.
        var output = Host.Start(Host.Run + JobTests.LeftTop + "wait 3\nclick ReviveButton\nwait 0.2\n" + JobTests.LeftTop + "wait 4\nshow\n");
        Assert.Contains("继续游戏", output);
        var last = output.Substring(output.LastIndexOf("-- "));
        Assert.DoesNotContain("RevivePrompt", last);
        Assert.Contains("label NameText:", last);
        Assert.Equal(1, Host.Count(output, "sound: GameOver"));
    }
}
