/*
 * Drives rewarded-video and banner ads through the ABU ad SDK, reached through a static instance.
 * Start loads a reward video, sets the splash user data and loads a banner, and the SDK then calls
 * back into the nested listener classes. Before a video is shown, callers store a reason string in
 * 上次视频奖励广告播放原因, and the close callback pays out according to that string and then loads the next
 * video. Update watches Rolecontrol to reset per-run state while a game runs and to offer a death
 * ad once per game over.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyAdManager : MonoBehaviour
{
    public static MyAdManager inst;
    public string 安卓竖屏激励广告ID = "YOUR_REWARD_AD_UNIT_ID";
    public string 安卓Banner广告ID = "YOUR_BANNER_AD_UNIT_ID";
    public string 安卓竖屏激励_加金币广告ID = "YOUR_COIN_REWARD_AD_UNIT_ID";

    public string 上次视频奖励广告播放原因 = "";

    /// <summary>
    /// Static so the nested listeners can set it; it is true from the cached callback until the
    /// next show call, show callback or close.
    /// </summary>
    private static bool rewardVideoAdLoadSuccess;
    /// <summary>
    /// Records that the current game over has been handled, so the death ad is offered only once
    /// per game over.
    /// </summary>
    private bool 第一次进入死亡;
    private ABUBannerAd bannerAd;

    private AndroidJavaObject _mAdManager;
    /// <summary>
    /// Fetched from the SDK on first read and reused after that.
    /// </summary>
    public AndroidJavaObject mAdManager
    {
        get
        {
            if (_mAdManager == null)
            {
                _mAdManager = ABUAdSDK.GetAdManager();
            }
            return _mAdManager;
        }
    }

    /// <summary>
    /// 开局广告_每秒检测_出现概率
    /// </summary>
    [Range(1, 100)]
    public int 开局广告_每秒检测_出现概率 = 10;
    /// <summary>
    /// 开局广告_等待多少秒后必出现广告
    /// </summary>
    public int 开局广告_等待多少秒后必出现广告 = 30;

    [Range(0, 100)]
    public int 死亡广告_概率 = 50;
    private void Update()
    {
        // A running game resets the once-per-run flags, so the next game over can again offer a
        // death ad and double coins.
        if (Rolecontrol.GameStar)
        {
            第一次进入死亡 = false;
            本局是否已经领过双倍了 = false;
        }
        else if (Rolecontrol.GameOver)
        {
            if (!第一次进入死亡)
            {
                显示死亡广告();
            }
            第一次进入死亡 = true;
        }
    }

    public void 显示死亡广告()
    {
        if (inst.CanShowRewardAd())
        {
            // Random.Range(1, 100) gives 1 to 99, so with 死亡广告_概率 at 50 the ad plays for 49 of the
            // 99 values.
            if (UnityEngine.Random.Range(1, 100) < 死亡广告_概率)
            {
                Debug.Log("@@@@播放死亡广告@@@@");
                inst.上次视频奖励广告播放原因 = "死亡广告";
                inst.ShowRewardAd(true);
            }
        }
    }

    void Awake()
    {
        inst = this;
        ToastManager.Instance.DontToast = true;
    }

    void Start()
    {
        LoadNormalRewardAdV();
        SetSplashUserData();
        LoadBannerAd();
    }

    public void SetSplashUserData()
    {
        ABUSplashAd.SetUserData(ABUAdnType.ABUAdnPangle, "YOUR_APP_ID", "");
    }
    /// <summary>
    /// 加载激励广告
    /// </summary>
    public void LoadRewardAd(string unitID, bool getExpress)
    {
        // The reward name and amount are only passed to the SDK; the payout actually given is
        // decided in OnAdClose from the stored reason.
        ABURewardVideoAd.LoadRewardVideoAd(new ABUAdUnit.Builder()
            .SetCodeId(unitID)
            .SetImageAcceptedSize(1080, 1920)
            .SetRewardName("金币")
            .SetRewardAmount(3)
            .SetUserID("user123")
            .SetMediaExtra("media_extra")
            .SetExpressIfCan(getExpress)
            .SetTTVideoOption(getRewardVideoTTVideoOption())
            .Build(), new RewardVideoAdListener(this));
    }

    private AndroidJavaObject getRewardVideoTTVideoOption()
    {
        return mAdManager.Call<AndroidJavaObject>("getRewardTTVideoOption");
    }

    public bool CanShowRewardAd()
    {
        // On Windows this always reports true, whatever the SDK state is.
        bool isPC = SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows;
        return isPC || (ABURewardVideoAd.isReady() && rewardVideoAdLoadSuccess);
    }

    /// <summary>
    /// 展示激励视频广告
    /// </summary>
    public void ShowRewardAd(bool force = true)
    {
        // With force set, the readiness check is skipped; both calls in this class pass true, so
        // only a caller passing false can get this toast.
        if (!force) {
            if (!rewardVideoAdLoadSuccess || !ABURewardVideoAd.isReady()) {
                string str = "请先加载广告或等广告加载完成";
                Debug.Log("<Unity Log>..." + str);
                ToastManager.Instance.ShowToast(str);
                return;
            }
        }

        Dictionary<string, object> extroInfo = new Dictionary<string, object>();
        //sceneType是预留字段，用于子广告是聚合sdk时，提高预期填充价格
        extroInfo.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneType, ABURitSceneType.ABURitSceneType_game_finish_rewards);

        //自定义自己的广告转化场景
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneType, ABURitSceneType.BURitSceneType_custom);
        dic.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneDescription, "custom info");

        // A new listener is made for each show, so its isComplete starts false for every video.
        ABURewardVideoAd.ShowRewardVideoAdWithRitScene(new RewardAdInteractionListener(this), extroInfo);
        // Cleared at once, so CanShowRewardAd reports false, except on Windows, until
        // OnRewardVideoAdCached fires again.
        rewardVideoAdLoadSuccess = false;
    }
    /// <summary>
    /// Limits double coins to once per run; Update resets it while the game runs.
    /// </summary>
    private bool 本局是否已经领过双倍了;

    public bool 是否可以播放双倍金币广告()
    {
        return !本局是否已经领过双倍了 && inst.CanShowRewardAd();
    }
    public void 播放双倍金币广告()
    {
        Debug.Log("游戏中获得的金币:" + SceneUI.SceneCoin);
        if (是否可以播放双倍金币广告())
        {
            本局是否已经领过双倍了 = true;
            Debug.Log("播放 双倍金币广告: coin +=" + SceneUI.SceneCoin);
            //这个值不能乱改
            inst.上次视频奖励广告播放原因 = "双倍金币";
            inst.ShowRewardAd(true);
        }
    }

    public void LoadNormalRewardAdV()
    {
        Debug.Log("<Unity Log>...Load NormalReward Vertical");
        LoadRewardAd(安卓竖屏激励广告ID, false);
    }

    public void LoadBannerAd()
    {
        ABUBannerAd.LoadBannerAd(new ABUAdUnit.Builder()
            .SetCodeId(安卓Banner广告ID)
            .SetAutoRefreshTime(10)//刷新频率
            .SetImageAcceptedSize(320, 150)
            .Build(), new BannerAdCallback(this), new BannerAdInteractionCallback(this));
    }


    /// <summary>
    /// Load callbacks; only the cached callback marks a video as ready to show.
    /// </summary>
    private sealed class RewardVideoAdListener : ABURewardVideoAdCallback
    {
        private MyAdManager example;

        public RewardVideoAdListener(MyAdManager example)
        {
            this.example = example;
        }

        public void OnError(int code, string message)
        {//广告返回错误信息
            string str = "OnRewardVideoAdLoadError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + str);
            ToastManager.Instance.ShowToast(str);
        }

        public void OnRewardVideoAdLoad(System.Object ad)
        {
            ToastManager.Instance.ShowToast("OnRewardVideoAdLoad");
            Debug.Log("<Unity Log>...OnRewardVideoAdLoad");
        }

        public void OnRewardVideoAdCached()
        {
            Debug.Log("<Unity Log>...OnRewardVideoCached");
            ToastManager.Instance.ShowToast("OnRewardVideoCached");
            rewardVideoAdLoadSuccess = true;
        }
    }

    //***************************************RewardAd_Begin***************************************
    private sealed class RewardAdInteractionListener : ABURewardAdInteractionCallback
    {
        MyAdManager example;
        /// <summary>
        /// Reset on show and set only by OnVideoComplete, so a skipped video leaves it false.
        /// </summary>
        public bool isComplete = false;
        public RewardAdInteractionListener(MyAdManager example)
        {
            this.example = example;
        }

        public void OnAdShow()
        {
            isComplete = false;
            Debug.Log("<Unity Log>...expressRewardAd show");
            ToastManager.Instance.ShowToast("expressRewardAd show");
            rewardVideoAdLoadSuccess = false;

            string preEcpm = ABURewardVideoAd.GetPreEcpm();
            string ritId = ABURewardVideoAd.GetAdNetworkRitId();
            ABUAdnType adnType = ABURewardVideoAd.GetAdNetworkPlaformId();
            Debug.Log("<Unity Log>...Best RewardVideoAd adnType:" + adnType + ", ecpm:" + preEcpm + ",  ritID:" + ritId);

        }

        public void OnViewRenderFail(int code, string message)
        {
            string str = "code : " + code + "--message = " + message;
            Log.D("<Unity Log>..." + str);
            ToastManager.Instance.ShowToast(str);
        }

        public void OnRewardVerifyFail()
        {
            ToastManager.Instance.ShowToast("OnRewardVerifyFail");
            Debug.Log("<Unity Log>...OnRewardVerifyFail");
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("<Unity Log>...expressRewardAd bar click");
            ToastManager.Instance.ShowToast("expressRewardAd bar click");
        }

        /// <summary>
        /// The reward is given on close only when the video finished (isComplete).
        /// </summary>
        public void OnAdClose()
        {
            Debug.Log("<Unity Log>...expressRewardAd close");
            ToastManager.Instance.ShowToast("expressRewardAd close");
            rewardVideoAdLoadSuccess = false;

            if (!isComplete)
            {
                // Closed or skipped before the end: no reward.
            }
            else if (example.上次视频奖励广告播放原因 == "复活")
            {
                // The reasons 复活 and 加速开始游戏 are handed off to SceneUI; reasons that match no
                // branch give nothing.
                SceneUI.inst.DoContinue();
            }
            else if (example.上次视频奖励广告播放原因 == "加速开始游戏")
            {
                SceneUI.inst.DoSpeedUpStart();
            }
            else if (example.上次视频奖励广告播放原因 == "加金币")
            {
                // Reads the saved coin total, adds 1000, writes it back, then refreshes the shop
                // label.
                int AddCoins = PlayerPrefs.GetInt("Coins");
                PlayerPrefs.SetInt("Coins", AddCoins + 1000);
                ToastManager.Instance.ShowToast("加金币");
                SceneUI.inst.ShopCoin.text = PlayerPrefs.GetInt("Coins").ToString();
            }
            else if (example.上次视频奖励广告播放原因 == "双倍金币")
            {
                // Adds the run's SceneCoin to the saved total; for example, 120 on a saved 500
                // gives 620.
                int AddCoins = PlayerPrefs.GetInt("Coins");
                FixedToast.inst.ShowText("金币+" + SceneUI.SceneCoin);
                PlayerPrefs.SetInt("Coins", AddCoins + SceneUI.SceneCoin);
                ToastManager.Instance.ShowToast("加金币" + SceneUI.SceneCoin);
            }
            // Reloads after every close, rewarded or not, so another video can be cached.
            example.LoadNormalRewardAdV();
        }

        public void OnVideoComplete()
        {
            Debug.Log("<Unity Log>...expressRewardAd complete");
            ToastManager.Instance.ShowToast("expressRewardAd complete");
            isComplete = true;
        }

        public void OnVideoError(int errCode, string errMsg)
        {
            String str = " < Unity Log > ...play error code:" + errCode + ",errMsg:" + errMsg;
            Debug.LogError(str);
            ToastManager.Instance.ShowToast(str);
        }

        /// <summary>
        /// Only logs the verify result; the payout does not depend on it.
        /// </summary>
        public void OnRewardVerify(bool rewardVerify)
        {
            string str = "verify:" + rewardVerify;
            Debug.Log("<Unity Log>..." + str);
            ToastManager.Instance.ShowToast(str);
        }

        public void OnSkippedVideo()
        {
            String str = "expressrewardAd OnSkippedVideo for Android";
            Debug.Log("<Unity Log>..." + str);
            ToastManager.Instance.ShowToast(str);
        }

        public void OnWaterfallRitFillFail(String fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            Debug.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
        }
    }
    //***************************************RewardAd_End***************************************

    private sealed class BannerAdCallback : ABUBannerAdCallback
    {
        private MyAdManager example;

        public BannerAdCallback(MyAdManager example)
        {
            this.example = example;
        }

        public void OnError(int code, string message)
        {
            string str = "OnError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + str);
            ToastManager.Instance.ShowToast(str);
        }

        public void OnBannerAdLoad(ABUBannerAd ad)
        {
            Debug.Log("<Unity Log>...OnBannerAdLoad");
            ToastManager.Instance.ShowToast("OnBannerAdLoad");
        }

        public void OnWaterfallRitFillFail(String fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }
    }

    private sealed class BannerAdInteractionCallback : ABUBannerAdInteractionCallback
    {
        private MyAdManager example;

        public BannerAdInteractionCallback(MyAdManager example)
        {
            this.example = example;
        }

        public void OnAdClicked()
        {
            Debug.Log("<Unity Log>...BannerAd OnAdClicked");
            ToastManager.Instance.ShowToast("BannerAd OnAdClicked");
        }

        public void OnAdShow()
        {
            Debug.Log("<Unity Log>...BannerAd OnAdShow");
            ToastManager.Instance.ShowToast("BannerAd OnAdShow");
            string preEcpm = ABUBannerAd.GetPreEcpm();
            string ritId = ABUBannerAd.GetAdNetworkRitId();
            ABUAdnType adnType = ABUBannerAd.GetAdNetworkPlaformId();
            Debug.Log("<Unity Log>...Best BannerAd adnType:" + adnType + ", ecpm:" + preEcpm + ",  ritID:" + ritId);
        }

        public void OnAdDismiss()
        {
            Debug.Log("<Unity Log>...BannerAd OnAdDismiss");
            ToastManager.Instance.ShowToast("BannerAd OnAdDismiss");
        }
    }
}
