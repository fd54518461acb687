/*
 * Connects the game to native Android code and to the ZYTools component. It calls methods by name
 * on the current Unity activity for payment, ads, toasts and analytics events, and takes results
 * back through public methods that receive a string. Awake registers the instance, records the
 * first launch, initialises ZYTools and subscribes to its events; a successful online-parameter
 * fetch then runs GetParam, which overwrites the static rate texts and ad switches. Each ad kind
 * keeps one pending callback, which the matching result method invokes once and then clears.
 * PlayerPrefs keeps run minutes, the rated flag and a countdown across sessions; they are written
 * on pause and quit and read back on resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Parameterless callback type, used here for the notice that online parameters were applied.
/// </summary>
public delegate void AndroidSDKGameEvent();
/// <summary>
/// Single-argument callback type, used with string for pay results and with bool for ad and rate
/// outcomes.
/// </summary>
public delegate void AndroidSDKGameEvent<T>(T obj);

/// <summary>
/// Unity adds a ZYTools to this GameObject when one is missing, so the GetComponent fallback in
/// Awake finds one.
/// </summary>
[RequireComponent(typeof(ZYTools))]// 当前脚本依赖用到的脚本
public class AndroidSDK : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last AndroidSDK to wake becomes Instance; the
    /// static PlayerPrefs properties below go through it and need Awake to have run first.
    /// </summary>
    private static AndroidSDK _instance;
    public ZYTools zyTools;
    /// <summary>
    /// Passed to ZYTools.Init in Awake, so it must be set in the inspector before the object wakes.
    /// </summary>
    public string zyKey;

    #region  游戏回调事件
    /// <summary>
    /// Call_Pay replaces this only when it is given a callback, and PayCallBack never clears it, so
    /// a later pay call without a callback reports to the earlier one.
    /// </summary>
    public AndroidSDKGameEvent<string> PayEvent;
    /// <summary>
    /// Pending interstitial result; OnInterstitialAdClick invokes it at most once and then sets it
    /// to null.
    /// </summary>
    public AndroidSDKGameEvent<bool> onAdByCallBack;
    /// <summary>
    /// Pending video result; OnVideoAdCallBack invokes it at most once and then sets it to null.
    /// </summary>
    public AndroidSDKGameEvent<bool> onVideoAdCallBack;
    /// <summary>
    /// Pending rate result; RateSuccess invokes it with true and then clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onRateSuccess;
    #endregion

    /// <summary>
    /// Start of the current foreground span; set on resume and subtracted on pause and quit to add
    /// the elapsed minutes to RunTime.
    /// </summary>
    private DateTime start; // 启动时间

    #region 初始化在线参数

    /// <summary>
    /// Invoked after GetParam has applied the fetched values; set through AddParam.
    /// </summary>
    public AndroidSDKGameEvent AddParamCallBack;

    /// <summary>
    /// Default rate-dialog texts; GetParam overwrites each one with a non-empty online value, and
    /// Rate picks the CN or EN set by system language.
    /// </summary>
    public static string RateTitleCN = "玩的开心吗？";
    public static string RateTextCN = "给我们一个评价吧，祝你好运！\n";
    public static string RateYesButCN = "现在就去";
    public static string RateNoButCN = "以后再说";
    public static string RateSuccButCN = "感谢您的评价";

    public static string RateTitleEN = "RATE US！";
    public static string RateTextEN = "Please give us a review.And good luck！\n";
    public static string RateYesButEN = "GO";
    public static string RateNoButEN = "No";
    public static string RateSuccButEN = "Thank you for your comment.";

    /// <summary>
    /// Held as strings because GetParam assigns the raw online values without parsing them.
    /// </summary>
    public static string TIME_INTERVAL = "30";
    public static string RateNumber = "3";

    /// <summary>
    /// Ad switches: an ad kind counts as on only when its value equals "1" exactly, so values such
    /// as "true" or " 1" count as off.
    /// </summary>
    public static string BANNER = "0";
    public static string INTERSTITIAL = "1";
    public static string VIDEO = "0";

    /// <summary>
    /// One or more hour ranges written as "start-end" and joined by '|'; JudgeTimeRange treats both
    /// ends as inclusive.
    /// </summary>
    public static string TIME_RANGE = "0-24";
    #endregion

    #region 字段
    /// <summary>
    /// Set by VideoInitSucc; CAll_ShowVideoAdByCallBack asks Java for a video only while this is
    /// true and otherwise reports false at once.
    /// </summary>
    [NonSerialized]
    public bool videoLoadAd = false;
    /// <summary>
    /// True while the countdown in Update runs; Awake turns it on only at first launch, and
    /// SetTiming saves it so the resume path can restore it.
    /// </summary>
    [NonSerialized]
    public bool if_timing = false;
    #endregion

    #region 属性
    public static AndroidSDK Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Write-once: the setter ignores every value once the key exists, and on that first write it
    /// also starts the countdown. The getter prefers the stored string over the field.
    /// </summary>
    static string FirstStartTime
    {
        get
        {
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = PlayerPrefs.GetString("FirstStartTime");
            }
            return Instance.firstStartTime;
        }
        set
        {
            if (!PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", Instance.firstStartTime);
                PlayerPrefs.Save();
                Instance.if_timing = true;
            }
        }
    }

    /// <summary>
    /// Total foreground minutes across sessions; the getter reloads from PlayerPrefs and the setter
    /// saves immediately.
    /// </summary>
    static int RunTime
    {
        get
        {
            if (PlayerPrefs.HasKey("RunTime"))
            {
                Instance.runTime = PlayerPrefs.GetInt("RunTime");
            }
            return Instance.runTime;
        }
        set
        {
            Instance.runTime = value;
            PlayerPrefs.SetInt("RunTime", Instance.runTime);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored as the string form of a bool and read back with bool.Parse, so the key has to be
    /// written through this setter.
    /// </summary>
    static bool IsRated
    {
        get
        {
            if (PlayerPrefs.HasKey("IsRated"))
            {
                Instance.isRated = bool.Parse(PlayerPrefs.GetString("IsRated"));
            }
            return Instance.isRated;
        }
        set
        {
            if (Instance.isRated != value)
            {
                Instance.isRated = value;
            }
            PlayerPrefs.SetString("IsRated", Instance.isRated.ToString());
            Debug.Log(Instance.isRated.ToString());
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region 字段

    /// <summary>
    /// Seconds built up toward the next one-second tick of timing.
    /// </summary>
    private float nexttime;

    /// <summary>
    /// Countdown in seconds; it resets to 180 when it reaches zero and is saved by SetTiming.
    /// </summary>
    private int timing;

    private String firstStartTime;

    private int runTime;

    private int rateCountOnDay;

    private bool isRated;
    #endregion


    /// <summary>
    /// Units that TimeDifference can return, in declaration order.
    /// </summary>
    public enum _time { days = 0, housrs, minutes, seconds };
    /// <summary>
    /// Removes the same three handlers that Awake added, so ZYTools stops calling into a destroyed
    /// component.
    /// </summary>
    private void OnDestroy()
    {
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
        zyTools.kOnGetParamError -= OnGetParamError;
    }

    void OnGetParamError(string errorMessage)
    {
        Debug.Log("在线参数错误：" + errorMessage);
    }

    /// <summary>
    /// Applies the new values before notifying AddParamCallBack, so the callback sees the updated
    /// switches and texts.
    /// </summary>
    private void OnGetParamSuccess(string msg)
    {
        Debug.Log("在线参数：" + msg);
        GetParam();

        if (AddParamCallBack != null)
        {
            AddParamCallBack();
        }

    }

    void OnRateSuccess()
    {
        RateSuccess();
    }

    /// <summary>
    /// _instance must be set before FirstStartTime, because that setter writes through Instance.
    /// </summary>
    void Awake()
    {
        _instance = this;

        // At first launch this stores the time and sets if_timing; later launches leave both
        // unchanged.
        FirstStartTime = DateTime.Now.ToString();
        if (zyTools == null)
        {
            zyTools = GetComponent<ZYTools>();
        }
        // Passes the fixed channel "android" and an empty app id.
        zyTools.Init(this.zyKey, "android", String.Empty);
        zyTools.InitAdsdk();
        zyTools.kOnGetParamBack += OnGetParamSuccess;

        zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.kOnGetParamError += OnGetParamError;


    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Takes one second off timing each time nexttime reaches 1; the ticking frame resets
        // nexttime to 0 without adding that frame's delta, so 0.98 + 0.04 = 1.02 still ends at 0,
        // not 0.02.
        if (if_timing)
        {
            if (timing > 0)
            {
                if (nexttime >= 1)
                {
                    timing--;
                    nexttime = 0;
                }
                else
                {
                    nexttime += Time.deltaTime;
                }
            }
            else
            {
                // At zero the countdown stops and rewinds to 180 seconds for the next run.
                if_timing = false;
                timing = 180;
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        //App退后台
        if (pause)
        {
            // Whole minutes only, so 1 h 5 min adds 65 and 59 s adds 0.
            RunTime += (int)(DateTime.Now - start).TotalMinutes;
            // Saves both timing and if_timing so the resume branch can restore them.
            SetTiming(timing);
        }
        //App退前台
        else
        {
            // Restores the timer state that SetTiming saved when the app was paused; a missing key
            // keeps the state that Awake set.
            if_timing = PlayerPrefs.HasKey("if_timing") ? PlayerPrefs.GetInt("if_timing") == 1 : if_timing;
            // GetTiming falls back to 180 when nothing was saved.
            timing = GetTiming();
            // Restarts the span so the next pause counts only this foreground period.
            start = DateTime.Now;
        }
    }

    /// <summary>
    /// Same bookkeeping as the pause branch, so minutes and countdown are also saved on quit.
    /// </summary>
    void OnApplicationQuit()
    {
        RunTime += (int)(DateTime.Now - start).TotalMinutes;
        SetTiming(timing);
    }

    #region 调用接口

    /// <summary>
    /// Each native call looks up UnityPlayer.currentActivity and invokes a Java method by name; the
    /// result for this one arrives through PayCallBack.
    /// </summary>
    public void Call_Pay(string money, string verification, AndroidSDKGameEvent<string> PayCallBack)
    {
        if (PayCallBack != null)
        {
            PayEvent = PayCallBack;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("Pay", money, verification);


    }

    void CAll_Login()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("Login");


    }
    public void CAll_AppQuit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("AppQuit");
    }

    /// <summary>
    /// 显示横幅广告
    /// </summary>
    public void CAll_ShowBannerAd()
    {
        // Does nothing unless the online Banner value is "1".
        if (BANNER.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("ShowBannerAd");
        }
    }

    public void CAll_DestroyBannerAd()
    {
        if (BANNER.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("DestroyBannerAd");
        }
    }

    /// <summary>
    /// With no callback the Java side is passed "0" and nothing is reported back; passing "1"
    /// expects a call to OnInterstitialAdClick. With interstitials off, a callback gets false.
    /// </summary>
    public void CAll_ShowInterstitialAd(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
    {
        // Runs when interstitials are on or a caller waits for a result; with interstitials off
        // and no callback, nothing happens.
        if (INTERSTITIAL.Equals("1") || interstitialAdByCallBack != null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (interstitialAdByCallBack == null)
            {
                if (INTERSTITIAL.Equals("1"))
                {
                    jo.Call("ShowInterstitialAd", "0");
                }

            }
            else
            {
                // Replaces any callback still pending from an earlier call, which then is never
                // invoked.
                onAdByCallBack = interstitialAdByCallBack;
                if (INTERSTITIAL.Equals("1"))
                {
                    jo.Call("ShowInterstitialAd", "1");
                }
                else
                {
                    // Example: with INTERSTITIAL "0" and a callback, Java is skipped and the
                    // callback receives false right away, with time scale set back to 1.
                    OnInterstitialAdClick("0");
                }
            }

        }
    }

    /// <summary>
    /// The result is reported through OnVideoAdCallBack, which calls the onVideoAdCallBack stored
    /// here. With videos off, a callback gets false.
    /// </summary>
    public void CAll_ShowVideoAdByCallBack(AndroidSDKGameEvent<bool> videoAdByCallBack)
    {
        if (VIDEO.Equals("1") || videoAdByCallBack != null)
        {
            if (videoAdByCallBack != null)
            {
                onVideoAdCallBack = videoAdByCallBack;
            }

            if (VIDEO.Equals("1"))
            {
                // videoLoadAd false means no video is ready, so the caller gets false immediately
                // instead of waiting.
                if (videoLoadAd)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    jo.Call("ShowVideoAd");

                }
                else
                {
                    OnVideoAdCallBack("0");
                }
            }
            else
            {
                OnVideoAdCallBack("0");
            }
        }
    }

    /// <summary>
    /// Asks Java to load a video only when videos are on and none is ready; VideoInitSucc reports
    /// the outcome.
    /// </summary>
    void Call_InitVideoAd()
    {
        if (VIDEO.Equals("1"))
        {
            if (!videoLoadAd)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                jo.Call("InitVideoAd");
            }

        }
    }

    public void ShowToast(string text)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("ShowToast", text);


    }
    #endregion
    #region 调用回调

    /// <summary>
    /// The string argument is ignored; any call quits the application.
    /// </summary>
    public void AppQuit(String str)
    {
        Application.Quit();

    }

    /// <summary>
    /// Forwards the raw result string; PayEvent stays set afterwards.
    /// </summary>
    public void PayCallBack(String succ)
    {
        if (PayEvent != null)
            PayEvent(succ);
    }

    /// <summary>
    /// Resets time scale to 1 whether or not a callback waits, then maps "1" to true and any other
    /// string, including null, to false.
    /// </summary>
    public void OnInterstitialAdClick(string click)
    {
        Time.timeScale = 1f;
        if (onAdByCallBack != null)
        {
            if ("1".Equals(click))
            {   
                onAdByCallBack(true);
            }
            else
            {
                onAdByCallBack(false);
            }
        }
        onAdByCallBack = null;
    }

    /// <summary>
    /// Same mapping as the interstitial handler: time scale back to 1, "1" gives true and anything
    /// else gives false, then the callback is cleared.
    /// </summary>
    public void OnVideoAdCallBack(string show)
    {
        Time.timeScale = 1f;
        if (onVideoAdCallBack != null)
        {
            if ("1".Equals(show))
            {
                onVideoAdCallBack(true);
            }
            else
            {
                onVideoAdCallBack(false);
            }
        }
        onVideoAdCallBack = null;
    }

    /// <summary>
    /// Ignored while videos are off; otherwise any value other than "1" marks the video as not
    /// ready.
    /// </summary>
    public void VideoInitSucc(string succ)
    {
        if (VIDEO.Equals("1"))
        {
            videoLoadAd = "1".Equals(succ);
        }
    }

    #endregion

    #region 评论
    /// <summary>
    /// With proactive false and the game already rated, an interstitial without a callback is shown
    /// instead of the dialog, and callback is neither stored nor invoked.
    /// </summary>
    public void Rate(AndroidSDKGameEvent<bool> callback, bool proactive)
    {
        if (!proactive && CommentWhether())
        {
            CAll_ShowInterstitialAd(null);
            return;
        }
        // Any of the three Chinese system languages selects the CN texts; every other language
        // gets the EN texts.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            zyTools.RateWithTip(RateTitleCN, RateTextCN, RateYesButCN, RateNoButCN, RateSuccButCN);
        }
        else
        {
            zyTools.RateWithTip(RateTitleEN, RateTextEN, RateYesButEN, RateNoButEN, RateSuccButEN);
        }


        // Stored after the dialog request; RateSuccess, reached through ZYTools.kOnRateBlock,
        // invokes it. A null callback leaves any earlier pending one in place.
        if (callback != null)
        {
            onRateSuccess = callback;
        }


    }


    /// <summary>
    /// IsRated is written whether or not a callback is waiting.
    /// </summary>
    public void RateSuccess()
    {
        IsRated = true;
        if (onRateSuccess != null)
        {
            onRateSuccess(true);
            onRateSuccess = null;
        }


    }


    /// <summary>
    /// Returns one component of the absolute difference, not a total: for 1 day 2 h 30 min, minutes
    /// gives 30 and hours gives 2. Duration makes the order of the two dates irrelevant, and -1
    /// comes back only for a value outside the four units.
    /// </summary>
    private int TimeDifference(DateTime starttime, DateTime endtime, _time time)
    {
        //开始到结束时间差
        var ts1 = new TimeSpan(starttime.Ticks);
        var ts2 = new TimeSpan(endtime.Ticks);
        var ts = ts1.Subtract(ts2).Duration();

        switch (time)
        {
            case _time.days:
                return ts.Days;
            case _time.housrs:
                return ts.Hours;
            case _time.minutes:
                return ts.Minutes;
            case _time.seconds:
                return ts.Seconds;
        }
        return -1;
    }

    /// <summary>
    /// Returns IsRated, which reloads the flag from PlayerPrefs.
    /// </summary>
    private bool CommentWhether()
    {
        if (IsRated)
        {

            return true;
        }
        else
        {
            return false;
        }

    }


    #endregion


    #region 获取在线参数
    /// <summary>
    /// Each key is fetched twice, once for the test and once for the value, and an empty result
    /// keeps the current value. Key and field names can differ, for example "TimeInterval" fills
    /// TIME_INTERVAL.
    /// </summary>
    private void GetParam()
    {
        if (zyTools.GetParamOf("RateTitleCN") != String.Empty)
            RateTitleCN = zyTools.GetParamOf("RateTitleCN");

        if (zyTools.GetParamOf("RateTextCN") != String.Empty)
            RateTextCN = zyTools.GetParamOf("RateTextCN");

        if (zyTools.GetParamOf("RateYesButCN") != String.Empty)
            RateYesButCN = zyTools.GetParamOf("RateYesButCN");

        if (zyTools.GetParamOf("RateNoButCN") != String.Empty)
            RateNoButCN = zyTools.GetParamOf("RateNoButCN");

        if (zyTools.GetParamOf("RateSuccButCN") != String.Empty)
            RateSuccButCN = zyTools.GetParamOf("RateSuccButCN");

        if (zyTools.GetParamOf("RateTitleEN") != String.Empty)
            RateTitleEN = zyTools.GetParamOf("RateTitleEN");

        if (zyTools.GetParamOf("RateTextEN") != String.Empty)
            RateTextEN = zyTools.GetParamOf("RateTextEN");

        if (zyTools.GetParamOf("RateYesButEN") != String.Empty)
            RateYesButEN = zyTools.GetParamOf("RateYesButEN");

        if (zyTools.GetParamOf("RateNoButEN") != String.Empty)
            RateNoButEN = zyTools.GetParamOf("RateNoButEN");

        if (zyTools.GetParamOf("RateSuccButEN") != String.Empty)
            RateSuccButEN = zyTools.GetParamOf("RateSuccButEN");

        if (zyTools.GetParamOf("TimeInterval") != String.Empty)
            TIME_INTERVAL = zyTools.GetParamOf("TimeInterval");

        if (zyTools.GetParamOf("RateNumber") != String.Empty)
            RateNumber = zyTools.GetParamOf("RateNumber");

        if (zyTools.GetParamOf("Banner") != String.Empty)
            BANNER = zyTools.GetParamOf("Banner");
        if (zyTools.GetParamOf("Interstitial") != String.Empty)
            INTERSTITIAL = zyTools.GetParamOf("Interstitial");
        if (zyTools.GetParamOf("Video") != String.Empty)
            VIDEO = zyTools.GetParamOf("Video");

        if (zyTools.GetParamOf("TimeRange") != String.Empty)
            TIME_RANGE = zyTools.GetParamOf("TimeRange");

    }

    /// <summary>
    /// A null argument keeps the existing callback; a non-null one replaces it.
    /// </summary>
    public void AddParam(AndroidSDKGameEvent addParam)
    {
        if (addParam != null)
        {
            AddParamCallBack = addParam;
        }
    }
    #endregion

    #region 计时
    /// <summary>
    /// Also writes the loaded value into timing, using 180 seconds when nothing was saved.
    /// </summary>
    private int GetTiming()
    {
        if (PlayerPrefs.HasKey("timing"))
        {
            timing = PlayerPrefs.GetInt("timing");
        }
        else
        {
            timing = 180;
        }
        return timing;

    }

    /// <summary>
    /// Saves both keys in one step so that if_timing on resume matches the saved timing.
    /// </summary>
    private void SetTiming(int time)
    {
        timing = time;
        PlayerPrefs.SetInt("timing", time);
        PlayerPrefs.SetInt("if_timing", if_timing ? 1 : 0);
        PlayerPrefs.Save();
    }
    #endregion

    #region GA事件

    /// <summary>
    /// The three overloads differ only in the arguments passed to the Java GA_Event.
    /// </summary>
    public void GA_Event(string name, Dictionary<string, string> dic, int du)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // DicToMap returns null for a null dictionary, and that null is passed on.
        AndroidJavaObject map = DicToMap(dic);

        jo.Call("GA_Event", name, map, du);
    }

    public void GA_Event(string name, Dictionary<string, string> dic)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject map = DicToMap(dic);

        jo.Call("GA_Event", name, map);
    }

    public void GA_Event(string name)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("GA_Event", name);
    }

    /// <summary>
    /// 转换Map
    /// </summary>
    /// <param name="dictionary"></param>
    /// <returns></returns>
    private AndroidJavaObject DicToMap(Dictionary<string, string> dictionary)
    {
        if(dictionary == null)
        {
            return null;
        }
        // Builds a java.util.HashMap with one put per entry; put's returned previous value is read
        // as a string.
        AndroidJavaObject dicmap = new AndroidJavaObject("java.util.HashMap");
        foreach (KeyValuePair<string, string> kv in dictionary)
        {
            dicmap.Call<string>("put", kv.Key, kv.Value);
        }
        return dicmap;
    }

    #endregion

    #region 扩展功能
    /// <summary>
    /// 点击返回按键
    /// </summary>
    /// <returns></returns>
    public bool ClickBack()
    {
        //android物理返回
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }

        // Returns true on any platform when Escape went down this frame; Unity maps the Android
        // back key to Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for any Chinese system language, the same test Rate uses to choose the CN texts.
    /// </summary>
    public bool IsTranslate()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Formats timing as zero-padded mm:ss, so 125 gives "02:05" and 600 gives "10:00"; minutes
    /// above 99 print every digit.
    /// </summary>
    public string ShowTime()
    {

        int fen = timing / 60;
        int miao = timing % 60;
        string a = fen >= 10 ? fen.ToString() : "0" + fen;
        string b = miao >= 10 ? miao.ToString() : "0" + miao;
        return a + ":" + b;
    }




    /// <summary>
    /// 判断是否是垃圾时间
    /// </summary>
    /// <returns></returns>
    bool JudgeTimeRange()
    {
        // Uses the local hour 0–23, so the default "0-24" matches every hour. With "9-12|20-22",
        // hour 21 fails the first range and passes the second. A malformed part reached before any
        // match, such as one without '-', throws and makes the result false.
        int key = System.DateTime.Now.Hour;
        String str = TIME_RANGE;
        try
        {
            string[] strs = str.Split('|');
            for (int i = 0; i < strs.Length; i++)
            {
                string[] strs2 = strs[i].Split('-');
                if (key - int.Parse(strs2[0]) >= 0 && key - int.Parse(strs2[1]) <= 0)
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }
    #endregion


}
