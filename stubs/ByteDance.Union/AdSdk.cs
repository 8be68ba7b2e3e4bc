// Stand-in for the ad SDK (ByteDance.Union): no ad network is reached. A load reports loaded and
// cached on the next frame; a shown reward video reports show, complete and close over the next
// frames, as a viewer who watches it through; a banner load reports loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public enum ABUAdnType { ABUAdnNone, ABUAdnPangle }
    public enum ABURitSceneType { BURitSceneType_custom, ABURitSceneType_game_finish_rewards }

    public static class ABUConstantHelper
    {
        public const string ABUShowExtroInfoKeySceneType = "sceneType";
        public const string ABUShowExtroInfoKeySceneDescription = "sceneDescription";
    }

    public interface ABURewardVideoAdCallback
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(object ad);
        void OnRewardVideoAdCached();
    }

    public interface ABURewardAdInteractionCallback
    {
        void OnAdShow();
        void OnViewRenderFail(int code, string message);
        void OnRewardVerifyFail();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError(int errCode, string errMsg);
        void OnRewardVerify(bool rewardVerify);
        void OnSkippedVideo();
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
        void OnAdShowFailed(int errcode, string errorMsg);
    }

    public interface ABUBannerAdCallback
    {
        void OnError(int code, string message);
        void OnBannerAdLoad(ABUBannerAd ad);
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
    }

    public interface ABUBannerAdInteractionCallback
    {
        void OnAdClicked();
        void OnAdShow();
        void OnAdDismiss();
    }

    public class ABUAdUnit
    {
        public string CodeId;
        public int Width, Height, RewardAmount, AutoRefreshTime;
        public string RewardName, UserID, MediaExtra;
        public bool Express;
        public AndroidJavaObject VideoOption;

        public class Builder
        {
            readonly ABUAdUnit unit = new ABUAdUnit();
            public Builder SetCodeId(string id) { unit.CodeId = id; return this; }
            public Builder SetImageAcceptedSize(int w, int h) { unit.Width = w; unit.Height = h; return this; }
            public Builder SetRewardName(string n) { unit.RewardName = n; return this; }
            public Builder SetRewardAmount(int a) { unit.RewardAmount = a; return this; }
            public Builder SetUserID(string id) { unit.UserID = id; return this; }
            public Builder SetMediaExtra(string e) { unit.MediaExtra = e; return this; }
            public Builder SetExpressIfCan(bool e) { unit.Express = e; return this; }
            public Builder SetTTVideoOption(AndroidJavaObject o) { unit.VideoOption = o; return this; }
            public Builder SetAutoRefreshTime(int s) { unit.AutoRefreshTime = s; return this; }
            public ABUAdUnit Build() { return unit; }
        }
    }

    /// <summary>Runs SDK callbacks on later frames, as the SDK answers asynchronously.</summary>
    static class Callbacks
    {
        static readonly List<(int frame, Action action)> queue = new List<(int, Action)>();
        static bool hooked;

        public static void Later(int frames, Action action)
        {
            if (!hooked) { Engine.Tick += Run; hooked = true; }
            queue.Add((Engine.frameCount + frames, action));
        }

        static void Run()
        {
            var due = queue.FindAll(q => q.frame <= Engine.frameCount);
            queue.RemoveAll(q => q.frame <= Engine.frameCount);
            foreach (var q in due) q.action();
        }
    }

    public static class ABUAdSDK
    {
        public static AndroidJavaObject GetAdManager() { return new AndroidJavaObject("ABUAdManager"); }
    }

    public static class ABURewardVideoAd
    {
        static ABUAdUnit loaded, shown;

        public static void LoadRewardVideoAd(ABUAdUnit unit, ABURewardVideoAdCallback callback)
        {
            Callbacks.Later(1, () =>
            {
                loaded = unit;
                callback.OnRewardVideoAdLoad(unit);
                callback.OnRewardVideoAdCached();
            });
        }

        public static bool isReady() { return loaded != null; }

        /// <summary>
        /// extraInfo is ignored here. The callback never gets OnRewardVerify or OnSkippedVideo,
        /// which the SDK raises on reward verification or a skip.
        /// </summary>
        public static void ShowRewardVideoAdWithRitScene(ABURewardAdInteractionCallback callback, Dictionary<string, object> extraInfo)
        {
            shown = loaded;
            loaded = null;
            Console.WriteLine("ad: reward video playing");
            Callbacks.Later(1, callback.OnAdShow);
            Callbacks.Later(2, callback.OnVideoComplete);
            Callbacks.Later(3, callback.OnAdClose);
        }

        /// <summary>
        /// Always "0" in this stub, where the SDK reports the ad's eCPM.
        /// </summary>
        public static string GetPreEcpm() { return "0"; }
        public static string GetAdNetworkRitId() { return shown != null ? shown.CodeId : ""; }
        public static ABUAdnType GetAdNetworkPlaformId() { return shown != null ? ABUAdnType.ABUAdnPangle : ABUAdnType.ABUAdnNone; }
    }

    public class ABUBannerAd
    {
        static ABUAdUnit loaded;

        public static void LoadBannerAd(ABUAdUnit unit, ABUBannerAdCallback callback, ABUBannerAdInteractionCallback interaction)
        {
            Callbacks.Later(1, () =>
            {
                loaded = unit;
                callback.OnBannerAdLoad(new ABUBannerAd());
            });
        }

        public static string GetPreEcpm() { return "0"; }
        public static string GetAdNetworkRitId() { return loaded != null ? loaded.CodeId : ""; }
        public static ABUAdnType GetAdNetworkPlaformId() { return loaded != null ? ABUAdnType.ABUAdnPangle : ABUAdnType.ABUAdnNone; }
    }

    public static class ABUSplashAd
    {
        public static void SetUserData(ABUAdnType adnType, string appId, string adUnitId)
        {
            Console.WriteLine("ad: splash user data " + adnType + " app=" + appId + " unit=" + adUnitId);
        }
    }

    public class ToastManager
    {
        public static readonly ToastManager Instance = new ToastManager();
        public bool DontToast;
        public void ShowToast(string message)
        {
            if (!DontToast) Console.WriteLine("toast: " + message);
        }
    }

    public static class Log
    {
        public static void D(string message) { Debug.Log(message); }
    }
}
