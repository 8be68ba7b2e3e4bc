/*
 * Drives the HUD, menus and saved high-score table of a Unity runner scene by polling static state
 * flags on Rolecontrol (GameBack, GamePreOver, GameStar, GameOver) every frame in Update. GameNow
 * shows or hides panels for each state and keeps the score and coin labels updated while a run is
 * on. At game over it adds the run's coins to the saved "Coins" value and, if the score earns a
 * place, waits for a name before writing a ten-slot ranking to PlayerPrefs in UpDateP. Other
 * scripts ask for sounds by setting public static flags, which PlaySound plays once and clears.
 * Parameterless methods such as Buy1–Buy4, Honors, ShopKG and TryContinueGame have no caller in
 * this class and change the shared flags that GameNow reads on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SceneUI : MonoBehaviour
{//场景用户界面

    /// <summary>
    /// While true, GameNow keeps the ranking panel open and reloads the table every frame; Honors
    /// sets it and HonorsBack clears it.
    /// </summary>
    bool Honor;
    public UILabel Fractionlabel, 死亡面板积分文本, BaterFractionlabel, SceneCoinlabel, Speed, ShopCoin;
    public UILabel[] BNames, Bfranctions;
    public UIPanel pacetext, Deadtext;
    public UILabel Nametext;
    public UIButton 复活按钮, 加金币广告按钮, 双倍金币按钮;
    public GameObject SeeBlackWater, ShowDed, RelifePanel, BeForStar, Playing, NewBastFraction, NewFraction, NewFractionB, Shop, stop, 暂停按钮对象;
    public Transform Player, BlackWaterT;
    /// <summary>
    /// Z distance from BlackWaterT to Player, recomputed each frame of a run by DoSeeBlackWater.
    /// </summary>
    public static float Dist;
    /// <summary>
    /// Coins collected this run: reset to 0 when a run starts, added to the saved "Coins" once at
    /// game over, and worth 5 points each in Fractionadd.
    /// </summary>
    public static int SceneCoin;
    /// <summary>
    /// Fractionadd is the real score; Fraction is the shown score that counts up toward it, and
    /// CoinShow counts up toward SceneCoin.
    /// </summary>
    int Fraction, CoinShow, Fractionadd;
    /// <summary>
    /// Saved ranking as loaded by UpDateP, with index 0 the best; UpDateP writes slots 0 to 9, so
    /// this array, FractionName, lsFra and lsName each need at least 10 entries.
    /// </summary>
    public int[] GetBastFraction;
    public string[] FractionName;
    public int[] lsFra;
    public string[] lsName;
    public string IsName;
    /// <summary>
    /// Allows one ranking insert: the first slot that matches clears it, so later slot checks in
    /// the same UpDateP call skip; the name-confirm path sets it again.
    /// </summary>
    bool NewBate = true;
    /// <summary>
    /// NoSoundBase limits the new-record sound to once per run; CanStop is true when not paused and
    /// is flipped by DoPause.
    /// </summary>
    bool NoSoundBase = true, CanStop = true;
    /// <summary>
    /// One-shot sound requests: any script sets one, and PlaySound plays the matching clip on the
    /// next Update and clears it.
    /// </summary>
    public static bool CoinSound, BigCoinsSound, SmallVictorySound, GameDedSound, MagnetSound, StoneSound, StarSound, OKBuys, BuyNos;
    /// <summary>
    /// UpDates must be true for UpDateP to insert an entry; it is set only after the player
    /// confirms a name.
    /// </summary>
    bool NewBateSound, UpDates;
    public static bool Boon;
    /// <summary>
    /// Shan is the fade direction for DoShan; GetDataBool makes the coin deposit happen once per
    /// game over; NewBateBool triggers one ranking reload at the start of each run; MouseDowns
    /// records a confirmed name.
    /// </summary>
    bool Shan, GetDataBool, NewBateBool, MouseDowns;
    /// <summary>
    /// When set, Update calls UpDateP on each frame, which resets all ten ranking slots and then
    /// clears this flag.
    /// </summary>
    public bool clearFraction;
    /// <summary>
    /// changeF is true from the start of a run until the game-over name step ends; while it is
    /// true, the death panel and the return to the start screen are held back.
    /// </summary>
    bool changeF, ToShop, ForName, dedsoud;

    //=======================================

    public AudioClip SoundForMagnet, SoundForCoin, SoundForStar, SoundForStone, SoundBigCoins, SmallVictory, SoundForNewBate, OKBuy, BuyNo, GameDed;
    public Animator CameraOfBlack, StoneBoon;
    /// <summary>
    /// Purchased item counts, copied from PlayerPrefs each frame of a run and raised by the Buy
    /// methods.
    /// </summary>
    public static float FlyItemTimeAdd, MagnetTimeAdd, FishWeiTimeAdd;
    public static int Rocket;

    #region MonoBehaviour part
    /// <summary>
    /// Set in Awake so that other code can reach the last instance that woke.
    /// </summary>
    public static SceneUI inst;
    void Awake()
    {
        inst = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The first call nearly stops game time (scale 0.0001), sets Global_Controller.Esc and shows
    /// the stop panel; the next call restores scale 1. SBack and 重新游戏 also undo the pause and reset
    /// CanStop, so the next Escape press pauses again.
    /// </summary>
    void DoPause()
    {
        if (CanStop)
        {
            CanStop = false;
            Time.timeScale = 0.0001f;
            
            Global_Controller.Esc = true;
            stop.SetActive(true);
            print("stop");
        }
        else
        {
            CanStop = true;
            Time.timeScale = 1;
            
            Global_Controller.Esc = false;
            stop.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Copied each frame so MouseDown and UpDateP read the name as currently typed.
        IsName = Nametext.text;

        // Input runs first so a Space press changes the flags before GameNow reads them; PlaySound
        // runs last so sounds requested in GameNow play in the same frame.
        GetInput();
        GameNow();
        PlaySound();

        // The pause button is visible only while a run is on.
        暂停按钮对象.SetActive(Rolecontrol.GameStar);

        if (clearFraction)
        {
            UpDateP();
        }

        // Escape pauses only on Windows; on other platforms this path never reaches DoPause.
        if ( Input.GetKeyDown(KeyCode.Escape) )
        {
            if ( SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows )
            {
                DoPause();
            }
        }
    }
    #endregion

    #region Game_Logic
    /// <summary>
    /// Each state block is a separate if, so more than one can run in the same frame when several
    /// Rolecontrol flags are true together.
    /// </summary>
    void GameNow()
    {
        // Start screen: re-arms the per-run flags, shows the pre-start panel with its blinking
        // text and hides the play, death and revive panels.
        if (Rolecontrol.GameBack)
        {
            NewBateBool = true;
            NoSoundBase = true;
            BeForStar.SetActive(true);
            DoShan();

            Playing.SetActive(false);
            ShowDed.SetActive(false);
            RelifePanel.SetActive(false);
            RelifePanel.SetActive(false);

            CameraOfBlack.SetBool("BackToStar", true);
            CameraOfBlack.SetBool("camera", false);
        }

        // Waiting on the revive choice: the revive panel is shown and the button is enabled by the
        // same steps as DoButtonEnabled; since 可显示复活广告吗 returns true, the enable branch is taken.
        if (Rolecontrol.GamePreOver)
        {
            RelifePanel.SetActive(true);
            if (可显示复活广告吗())
            {
                复活按钮.enabled = true;
                复活按钮.isEnabled = true;
                if (复活按钮.GetComponent<UIButtonMessage>())
                {
                    复活按钮.GetComponent<UIButtonMessage>().enabled = true;
                }
            }
            else
            {
                复活按钮.enabled = false;
                复活按钮.isEnabled = false;
                if (复活按钮.GetComponent<UIButtonMessage>())
                {
                    复活按钮.GetComponent<UIButtonMessage>().enabled = false;
                }
            }
        }

        // Ranking view reloads the table from PlayerPrefs every frame; BNames and Bfranctions must
        // be at least as long as GetBastFraction.
        if (Honor)//排行榜
        {
            Rolecontrol.GameBack = false;
            BeForStar.SetActive(false);
            NewFractionB.SetActive(true);
            UpDateP();

            //倒入分数
            for (int i = 0; i < GetBastFraction.Length; i++)
            {
                BNames[i].text = FractionName[i];//更換分數名稱
                Bfranctions[i].text = GetBastFraction[i].ToString();
            }
        }

        if (ToShop)
        {
            Rolecontrol.GameBack = false;
            // Reads the saved coin total each frame, so the label shows the new amount after a
            // purchase.
            ShopCoin.text = PlayerPrefs.GetInt("Coins").ToString();
            BeForStar.SetActive(false);
            Shop.SetActive(true);
            if (可显示复活广告吗())
            {
                加金币广告按钮.enabled = true;
                加金币广告按钮.isEnabled = true;
                if (加金币广告按钮.GetComponent<UIButtonMessage>())
                {
                    加金币广告按钮.GetComponent<UIButtonMessage>().enabled = true;
                }
            }
            else
            {
                加金币广告按钮.enabled = false;
                加金币广告按钮.isEnabled = false;
                if (加金币广告按钮.GetComponent<UIButtonMessage>())
                {
                    加金币广告按钮.GetComponent<UIButtonMessage>().enabled  = false;
                }
            }
        }

        // During a run: score, coins, the black-water warning and the speed label are updated on
        // every frame.
        if (Rolecontrol.GameStar)
        {
            dedsoud = true;
            GetDataBool = true;
            Playing.SetActive(true);
            Fractions();
            SceneCoinUP();
            DoSeeBlackWater();

            //========================================
            Speed.text = "x" + Rolecontrol.ShowSpeed;

            CameraOfBlack.SetBool("BackToStar", false);
            //排行榜刷新

            if (NewBateBool)
            {
                changeF = true;
                UpDateP();
                NewBateBool = false;
            }

            //破纪录
            if (Fractionadd > GetBastFraction[0])
            {
                NewBastFraction.SetActive(true);

                if (NoSoundBase)
                {
                    NewBateSound = true;
                    NoSoundBase = false;
                }
            }
            else
            {
                NewBastFraction.SetActive(false);
            }

            //存储
            for (int i = 0; i < GetBastFraction.Length; i++)
            {
                if (Fractionadd > GetBastFraction[i])
                {
                    ForName = true;
                }
            }

            MagnetTimeAdd = PlayerPrefs.GetFloat("MagnetTime");
            FishWeiTimeAdd = PlayerPrefs.GetFloat("FishWeiTime");
            FlyItemTimeAdd = PlayerPrefs.GetFloat("FlyTiem");
            Rocket = PlayerPrefs.GetInt("Rocket");
        }

        if (Rolecontrol.GameOver)
        {
            死亡面板积分文本.text = Fractionadd.ToString();

            if ( dedsoud )
            {
                SeeBlackWater.SetActive(false);
                GameDedSound = true;
                dedsoud = false;
            }

            if (GetDataBool)
            {
                // GetDataBool was set during play, so the deposit happens once; e.g. saved 120
                // plus SceneCoin 15 stores 135.
                int CoinData = PlayerPrefs.GetInt("Coins") + SceneCoin;
                PlayerPrefs.SetInt("Coins", CoinData);
                GetDataBool = false;
            }

            // A ranking place was earned: show name entry and wait until MouseDown sets
            // MouseDowns, then insert with NewBate and UpDates on and clear changeF to release the
            // death panel.
            if (ForName)
            {
                NewFraction.SetActive(true);
                RelifePanel.SetActive(false);

                if (MouseDowns)
                {
                    MouseDowns = false;
                    ForName = false;
                    NewBate = true;
                    UpDates = true;
                    UpDateP();
                    changeF = false;
                }
            }
            else//刷新
            {
                UpDateP();
                changeF = false;
            }

            //死亡面板
            if (!changeF)
            {

                UpDates = false;
                NewFraction.SetActive(false);
                RelifePanel.SetActive(false);
                ShowDed.SetActive(true);
                DoShan();


                CameraOfBlack.SetBool("camera", true);
                CameraOfBlack.SetBool("Star", false);
                StoneBoon.SetBool("boon", false);
            }

        }

        // Visibility of the double-coin button follows the ad manager on every frame, in every
        // state.
        if ( MyAdManager.inst.是否可以播放双倍金币广告() )
        {
            双倍金币按钮.gameObject.SetActive( true );
        }
        else
        {
            双倍金币按钮.gameObject.SetActive( false );
        }


    }
    /// <summary>
    /// Returns true unconditionally, so the revive and add-coin buttons are enabled and the revive
    /// ad path is taken on non-Windows platforms.
    /// </summary>
    bool 可显示复活广告吗()
    {
        return true;
    }

    /// <summary>
    /// Enables or disables a button in three places: the UIButton component, its isEnabled state,
    /// and its UIButtonMessage when one is present.
    /// </summary>
    void DoButtonEnabled( UIButton btn, bool enable )
    {
        if ( enable )
        {
            btn.enabled = true;
            btn.isEnabled = true;
            if ( btn.GetComponent<UIButtonMessage>() )
            {
                btn.GetComponent<UIButtonMessage>().enabled = true;
            }
        }
        else
        {
            btn.enabled = false;
            btn.isEnabled = false;
            if ( btn.GetComponent<UIButtonMessage>() )
            {
                btn.GetComponent<UIButtonMessage>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Plays the start sound and starts the animations; the run itself begins one second later in
    /// WaitAndStartRun, so GameBack stays true during that second.
    /// </summary>
    void _StartGame()
    {
        if (Rolecontrol.Keydown)
        {
            Rolecontrol.Keydown = false;
        }

        print("开始游戏");
        StarSound = true;
        Boon = true;
        StartCoroutine(WaitAndStartRun());

        StoneBoon.SetBool("boon", true);
        CameraOfBlack.SetBool("Star", true);
    }

    #endregion

    #region GetInput
    /// <summary>
    /// Space both starts from the start screen and leaves the game-over screen; in other states it
    /// does nothing.
    /// </summary>
    void GetInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if(Rolecontrol.GameBack)
            {
                _StartGame();
            }

            _TryBackStart();
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// After one second, switches into play and resets the per-run counters; Rolecontrol and
    /// BlackWater take their start time from the same Time.time.
    /// </summary>
    IEnumerator WaitAndStartRun()
    {
        yield return new WaitForSeconds(1);
        Rolecontrol.GameStar = true;
        Rolecontrol.GameBack = false;
        Rolecontrol.TimeDist = Time.time;
        BeForStar.SetActive(false);
        BlackWater.BlackWaterMove = true;
        BlackWater.TimeDist = Time.time;
        CoinShow = 0;
        SceneCoin = 0;
        Fractionadd = 0;
        Fraction = 0;
    }
    #endregion
    #region DoSomeing
    /// <summary>
    /// Moves the alpha by 3×deltaTime per call toward 0 or 1 and reverses when it reads exactly 0
    /// or 1, so one fade takes about a third of a second. The start text and the death text share
    /// the same Shan flag.
    /// </summary>
    void DoShan()
    {
        float DeltaTimes = Time.deltaTime * 3.0f;

        if (Rolecontrol.GameBack)
        {
            if (Shan)
            {
                pacetext.alpha -= DeltaTimes;

                if (pacetext.alpha == 0)
                {
                    Shan = false;
                }
            }
            else
            {
                pacetext.alpha += DeltaTimes;

                if (pacetext.alpha == 1)
                {
                    Shan = true;
                }
            }

        }
        if (Rolecontrol.GameOver)
        {
            if (Shan)
            {
                Deadtext.alpha -= DeltaTimes;

                if (Deadtext.alpha == 0)
                {
                    Shan = false;
                }
            }
            else
            {
                Deadtext.alpha += DeltaTimes;

                if (Deadtext.alpha == 1)
                {
                    Shan = true;
                }
            }

        }



    }
    /// <summary>
    /// Scale is (90 − Dist)/90 + 0.3, shown only when it is at least 0.6, that is Dist ≤ 63. E.g.
    /// Dist 60 gives 0.633 and Dist 0 gives 1.3; at Dist 70 the scale is 0.522 and the warning is
    /// hidden.
    /// </summary>
    void DoSeeBlackWater()
    {
        Dist = Player.transform.position.z - BlackWaterT.transform.position.z;
        int dist = 90;
        float nextBS = (dist - Dist) / dist + 0.3f;

        if (Dist <= dist && nextBS >= 0.6f && !Rolecontrol.GameOverOrPreOver && Rolecontrol.GameStar)
        {
            SeeBlackWater.SetActive(true);
            SeeBlackWater.transform.localScale = new Vector3(nextBS, nextBS, nextBS);
        }
        else
        {
            SeeBlackWater.SetActive(false);
        }


    }

    void Fractions()
    {
        float Z = Player.transform.position.z;
        // Score is the player's z, truncated, plus 5 per coin; e.g. z 1234.7 with 10 coins gives
        // 1284.
        Fractionadd = (int)Z + SceneCoin * 5;

        //开始游戏
        if (Rolecontrol.GameStar)
        {
            // The steps are nested, so the 100 and 10 steps apply only while the gap exceeds 1000.
            // From 0 toward 1284 the first frame gives 0+1000+100+10+1 = 1111, and after that the
            // count rises by 1 per frame.
            if (Fraction < Fractionadd)
            {
                if (Fraction < Fractionadd - 1000)
                {
                    Fraction += 1000;


                    if (Fraction < Fractionadd - 100)
                    {
                        Fraction += 100;

                        if (Fraction < Fractionadd - 10)
                        {
                            Fraction += 10;

                        }

                    }

                }


                Fraction++;
                Fractionlabel.text = Fraction.ToString();

            }

            // The best-score label follows the shown score once the record is beaten, and shows
            // the saved best otherwise.
            if (Fractionadd > GetBastFraction[0])
            {
                BaterFractionlabel.text = Fractionlabel.text;

            }
            else
            {
                BaterFractionlabel.text = GetBastFraction[0].ToString();

            }


        }
        //游戏结束
        if (Rolecontrol.GameOver)
        {
            // At game over the label jumps straight to the exact score, with no counting up.
            Fractionlabel.text = Fractionadd.ToString();

            if (Fractionadd > GetBastFraction[0])
            {
                BaterFractionlabel.text = Fractionadd.ToString();
            }
            else
            {
                BaterFractionlabel.text = GetBastFraction[0].ToString();

            }


        }
    }
    void SceneCoinUP()
    {
        //Get Coin MAX
        if (CoinShow < SceneCoin)
        {
            // Counts up one per frame, so the coin label trails SceneCoin after several coins are
            // collected quickly.
            CoinShow++;

        }
        SceneCoinlabel.text = CoinShow.ToString();



    }


    /// <summary>
    /// Each flag plays its clip once at full volume through the AudioSource on this GameObject;
    /// several flags set in the same frame all play.
    /// </summary>
    void PlaySound()
    {

        if (CoinSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SoundForCoin, 1);
            CoinSound = false;
        }
        if (BigCoinsSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SoundBigCoins, 1);
            BigCoinsSound = false;
        }
        if (SmallVictorySound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SmallVictory, 1);
            SmallVictorySound = false;
        }
        if (MagnetSound)
        {

            this.GetComponent<AudioSource>().PlayOneShot(SoundForMagnet, 1);
            MagnetSound = false;
        }
        if (StoneSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SoundForStone, 1);
            StoneSound = false;

        }
        if (StarSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SoundForStar, 1);
            StarSound = false;

        }
        if (NewBateSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(SoundForNewBate, 1);
            NewBateSound = false;

        }

        if (OKBuys)
        {
            this.GetComponent<AudioSource>().PlayOneShot(OKBuy, 1);
            OKBuys = false;

        }
        if (BuyNos)
        {
            this.GetComponent<AudioSource>().PlayOneShot(BuyNo, 1);
            BuyNos = false;

        }
        if (GameDedSound)
        {
            this.GetComponent<AudioSource>().PlayOneShot(GameDed, 1);
            GameDedSound = false;
        }
    }
    #endregion

    #region UI

    void MouseDown()
    {
        // A name is accepted only if it is non-empty and has no spaces; otherwise the failed-buy
        // sound plays and the name step keeps waiting.
        if (IsName.Length > 0 && IsName.IndexOf(' ') < 0)
        {
            StarSound = true;
            MouseDowns = true;
        }
        else
        {
            BuyNos = true;
        }
    }

    void Honors()
    {
        StarSound = true;
        Honor = true;
    }
    /// <summary>
    /// Also closes the shop and clears ToShop, so it is the way back to the start screen from both
    /// the ranking and the shop.
    /// </summary>
    void HonorsBack()
    {
        StarSound = true;
        Honor = false;
        Rolecontrol.GameBack = true;
        BeForStar.SetActive(true);
        NewFractionB.SetActive(false);
        Shop.SetActive(false);
        ToShop = false;
    }

    void ShopKG()
    {
        StarSound = true;
        ToShop = true;

    }

    /// <summary>
    /// Touch start behaves the same as the Space key in GetInput.
    /// </summary>
    void TouchBegainStartGame()
    {
        if ( Rolecontrol.GameBack )
        {
            _StartGame();
        }

        _TryBackStart();
    }

    /// <summary>
    /// Runs the speed-up start directly on Windows; elsewhere it asks the ad manager for a reward
    /// ad, tagged with a reason string.
    /// </summary>
    void TouchBegainStartGame_SpeedUp()
    {
        if ( SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows )
        {
            DoSpeedUpStart();
        }
        else
        {
            MyAdManager.inst.上次视频奖励广告播放原因 = "加速开始游戏";
            MyAdManager.inst.ShowRewardAd( true );
        }
    }

    /// <summary>
    /// Public; it also turns on FishWeis for the player's ItemsCollider when starting from the
    /// start screen.
    /// </summary>
    public void DoSpeedUpStart()
    {
        if ( Rolecontrol.GameBack )
        {
            _StartGame();
            Player.GetComponent<ItemsCollider>().FishWeis = true;
        }

        _TryBackStart();
    }

    void _TryBackStart()
    {
        // Only after game over and once the name step has cleared changeF; setting GameBack makes
        // GameNow show the start screen on the next frame.
        if ( Rolecontrol.GameOver && !changeF )
        {
            print( "返回开始前" );

            Rolecontrol.GameBack = true;
            Rolecontrol.GameOver = false;
            StarSound = true;
            ShowDed.SetActive( false );
        }
    }

    void TryContinueGame()
    {
        print( "继续游戏" );
        // Returns when the count exceeds the maximum; e.g. with a maximum of 1, revives go through
        // at counts 0 and 1 and are blocked at 2.
        if ( Rolecontrol.GameRelifeCount > Rolecontrol.GameRelifeCount_Max )
        {
            return;
        }

        if ( Rolecontrol.GamePreOver )
        {
            if ( SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows )
            {
                DoContinue();
            }
            else
            {
                if ( 可显示复活广告吗() )
                {
                    MyAdManager.inst.上次视频奖励广告播放原因 = "复活";
                    MyAdManager.inst.ShowRewardAd( true );
                }
            }
        }
    }

    /// <summary>
    /// Public. Resumes the run, moves the object named "BlackWater" to 50 units behind the player
    /// on z, and puts the player back at x 0, y 1.5.
    /// </summary>
    public void DoContinue()
    {
        Rolecontrol.GameRelifeCount++;

        Rolecontrol.GameStar = true;
        Rolecontrol.GameOver = false;
        Rolecontrol.GamePreOver = false;
        StarSound = true;
        RelifePanel.SetActive( false );

        Vector3 BWVec = GameObject.Find( "BlackWater" ).transform.position;
        BWVec.z = Player.position.z - 50;
        GameObject.Find( "BlackWater" ).transform.position = BWVec;

        //继续游戏把x归零

        Vector3 P = Player.transform.position;
        P.x = 0;
        P.y = 1.5f;
        Player.transform.position = P;


    }

    /// <summary>
    /// Ends the run; GameNow then runs the game-over flow on the next frame.
    /// </summary>
    void TryGameOver()
    {
        print( "放弃游戏" );
        Rolecontrol.GameOver = true;
        Rolecontrol.GameStar = false;
        RelifePanel.SetActive( false );
    }

    /// <summary>
    /// Reloads the table from PlayerPrefs, then inserts the score at the first slot it beats. E.g.
    /// with 900, 700, 500, … and a score of 600, slot 2 matches: old slots 2–8 move to 3–9, the old
    /// slot 9 is dropped, and slot 2 gets 600 and IsName. The in-memory arrays show the new entry
    /// only after the next reload.
    /// </summary>
    void UpDateP()
    {

        for (int i = 0; i < GetBastFraction.Length; i++)
        {
            GetBastFraction[i] = PlayerPrefs.GetInt("Fraction" + i);
            FractionName[i] = PlayerPrefs.GetString("Name" + i);
        }

        if (clearFraction == false)
        {
            if (UpDates)
            {
                //first
                if (Fractionadd > GetBastFraction[0])
                {
                    if (NewBate==true)
                    {
                        NewBate = false;
                        // Copies entries into the temporary arrays one slot lower before writing,
                        // so the stored values are the pre-shift ones.
                        for (int i = 1; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }

                        for (int i = 1; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                            print(PlayerPrefs.GetString("Name" + i));
                        }

                        PlayerPrefs.SetInt("Fraction" + 0, Fractionadd);
                        PlayerPrefs.SetString("Name" + 0, IsName);
                        print(IsName);

                    }



                }

                //Second
                if (Fractionadd > GetBastFraction[1])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 2; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 2; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 1, Fractionadd);
                        PlayerPrefs.SetString("Name" + 1, IsName);
                        print(IsName);

                    }


                }

                //Three
                if (Fractionadd > GetBastFraction[2])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 3; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 3; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 2, Fractionadd);
                        PlayerPrefs.SetString("Name" + 2, IsName);
                        print(IsName);

                    }


                }
                //Four
                if (Fractionadd > GetBastFraction[3])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 4; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 4; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 3, Fractionadd);
                        PlayerPrefs.SetString("Name" + 3, IsName);
                        print(IsName);

                    }


                }

                //Five
                if (Fractionadd > GetBastFraction[4])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 5; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 5; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 4, Fractionadd);
                        PlayerPrefs.SetString("Name" + 4, IsName);
                        print(IsName);

                    }


                }

                //Six
                if (Fractionadd > GetBastFraction[5])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 6; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 6; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 5, Fractionadd);
                        PlayerPrefs.SetString("Name" + 5, IsName);
                        print(IsName);

                    }


                }

                //Seven
                if (Fractionadd > GetBastFraction[6])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 7; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 7; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 6, Fractionadd);
                        PlayerPrefs.SetString("Name" + 6, IsName);
                        print(IsName);

                    }


                }

                //Eight
                if (Fractionadd > GetBastFraction[7])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 8; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 8; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 7, Fractionadd);
                        PlayerPrefs.SetString("Name" + 7, IsName);
                        print(IsName);

                    }


                }

                //Nine
                if (Fractionadd > GetBastFraction[8])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        for (int i = 9; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 9; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 8, Fractionadd);
                        PlayerPrefs.SetString("Name" + 8, IsName);
                        print(IsName);

                    }


                }

                //Ten
                if (Fractionadd > GetBastFraction[9])
                {
                    if (NewBate == true)
                    {
                        NewBate = false;
                        // For the last slot no slot follows, so both loops run zero times and only
                        // slot 9 is overwritten.
                        for (int i = 10; i < 10; i++)
                        {
                            lsFra[i] = GetBastFraction[i - 1];
                            lsName[i] = FractionName[i - 1];
                        }


                        for (int i = 10; i < 10; i++)
                        {
                            PlayerPrefs.SetInt("Fraction" + i, lsFra[i]);
                            PlayerPrefs.SetString("Name" + i, lsName[i]);
                        }

                        PlayerPrefs.SetInt("Fraction" + 9, Fractionadd);
                        PlayerPrefs.SetString("Name" + 9, IsName);
                        print(IsName);

                    }

                }

            }
        }
        else
        {
            // Resets all ten slots to a score of 0 with a placeholder name.
            for (int i = 0; i < 10; i++)
            {

                PlayerPrefs.SetInt("Fraction" + i, 0);
                PlayerPrefs.SetString("Name" + i, "無紀錄");

            }
            clearFraction = false;
        }



    }
    #endregion



    #region Shop

    void Buy1()
    {
        // Each Buy method follows the same steps: compare the saved coins with the SaveData price,
        // deduct the price, add one to the saved item count and to the purchase counter, and
        // request the success or failure sound.
        int C = PlayerPrefs.GetInt("Coins");
        int cost = SaveData.GetBuyItemPrice( SaveData.BUY_COUNT_FLY_ITEM );
        if ( C >= cost )
        {
            PlayerPrefs.SetInt( "Coins", C - cost );

            FlyItemTimeAdd = PlayerPrefs.GetFloat( "FlyTiem" );
            FlyItemTimeAdd++;
            SaveData.AddInt( SaveData.BUY_COUNT_FLY_ITEM, 1 );
            PlayerPrefs.SetFloat( "FlyTiem", FlyItemTimeAdd );

            OKBuys = true;
        }
        else
        {
            BuyNos = true;
        }
    }

    void Buy2()
    {
        int C = PlayerPrefs.GetInt("Coins");
        int cost = SaveData.GetBuyItemPrice( SaveData.BUY_COUNT_FISH_WEI );
        if ( C >= cost )
        {
            PlayerPrefs.SetInt( "Coins", C - cost );

            FishWeiTimeAdd = PlayerPrefs.GetFloat( "FishWeiTime" );
            FishWeiTimeAdd++;
            SaveData.AddInt( SaveData.BUY_COUNT_FISH_WEI, 1 );
            PlayerPrefs.SetFloat( "FishWeiTime", FishWeiTimeAdd );

            OKBuys = true;
        }
        else
        {
            BuyNos = true;
        }
    }
    void Buy3()
    {
        int C = PlayerPrefs.GetInt("Coins");
        int cost = SaveData.GetBuyItemPrice( SaveData.BUY_COUNT_Magnet );
        if ( C >= cost )
        {
            PlayerPrefs.SetInt( "Coins", C - cost );

            MagnetTimeAdd = PlayerPrefs.GetFloat( "MagnetTime" );
            MagnetTimeAdd++;

            PlayerPrefs.SetFloat( "MagnetTime", MagnetTimeAdd );
            SaveData.AddInt( SaveData.BUY_COUNT_Magnet, 1 );
            OKBuys = true;
        }
        else
        {
            BuyNos = true;
        }
    }

    void Buy4()
    {
        int C = PlayerPrefs.GetInt("Coins");
        int cost = SaveData.GetBuyItemPrice( SaveData.BUY_COUNT_Rocket );
        if ( C >= cost )
        {
            PlayerPrefs.SetInt( "Coins", C - cost );

            Rocket = PlayerPrefs.GetInt( "Rocket" );
            Rocket++;
            PlayerPrefs.SetInt( "Rocket", Rocket );
            SaveData.AddInt( SaveData.BUY_COUNT_Rocket, 1 );
            OKBuys = true;
        }
        else
        {
            BuyNos = true;
        }
    }

    /// <summary>
    /// Resumes from pause the same way as the second branch of DoPause.
    /// </summary>
    void SBack()
    {
        Global_Controller.Esc = false;
        Time.timeScale = 1;
        CanStop = true;

        stop.SetActive( false );
        StarSound = true;
    }
    void OverGame()
    {
        Application.Quit();
        StarSound = true;
    }

    /// <summary>
    /// Unpauses and forces game over, so the usual coin deposit, ranking step and death panel run
    /// on the next frame.
    /// </summary>
    void 重新游戏()
    {
        Global_Controller.Esc = false;
        Time.timeScale = 1;
        CanStop = true;
        stop.SetActive( false );

        Rolecontrol.GameOver = true;
        Rolecontrol.GameStar = false;
    }

    void 加金币广告按钮_click()
    {
        // On Windows it adds 10000 coins directly and refreshes the shop label; elsewhere it asks
        // for a reward ad, tagged with a reason string.
        if ( SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows )
        {
            int C = PlayerPrefs.GetInt("Coins");
            PlayerPrefs.SetInt( "Coins", C + 10000 );
            ByteDance.Union.ToastManager.Instance.ShowToast( "加金币" );
            inst.ShopCoin.text = PlayerPrefs.GetInt("Coins").ToString();
        }
        else
        {
            MyAdManager.inst.上次视频奖励广告播放原因 = "加金币";
            MyAdManager.inst.ShowRewardAd( true );
        }
    }

    #endregion
}
