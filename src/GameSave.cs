/*
 * Singleton over PlayerPrefs in which each property maps to one key and saves straight away when
 * its value changes. Several fields are read once by their initialisers, which run on the first
 * Instance access. Other properties reread PlayerPrefs on every get. Setters compare against the
 * backing field, so that field's value decides whether anything is written. Setting LastSignTime
 * to a later day also resets the daily ad count.
 */
using UnityEngine;
using System;
using System.Globalization;

public class GameSave {

    static GameSave instance;
    private GameSave() {

    }
    public static GameSave Instance {
        get {
            if (instance == null) {
                instance = new GameSave();
            }
            return instance;
        }
    }

    /// <summary>
    /// Read once when the singleton is built. Later changes made to PlayerPrefs elsewhere are not
    /// seen.
    /// </summary>
    int currentSceneIndex = PlayerPrefs.GetInt("CurrentSceneIndex", 0);
    public int CurrentSceneIndex {
        get {
            return currentSceneIndex;
        }
        set {
            if (currentSceneIndex != value) {
                PlayerPrefs.SetInt("CurrentSceneIndex", value);
                PlayerPrefs.Save();
                currentSceneIndex = value;
            }
        }
    }
    /// <summary>
    /// 当前关卡数
    /// </summary>
    int passLevelCount = PlayerPrefs.GetInt("PassLevelCount", 1);
    public int PassLevelCount {
        get {
            return passLevelCount;
        }
        set {
            if (passLevelCount != value) {
                PlayerPrefs.SetInt("PassLevelCount", value);
                PlayerPrefs.Save();
                passLevelCount = value;
                Debug.Log("当前关卡：" + passLevelCount);
            }
        }
    }

    int currentPlayerFaceId;
    public int CurrentPlayerFaceId {
        get {
            // Read from PlayerPrefs on every get. The setter compares against currentPlayerFaceId,
            // which holds only the last value set through this property, 0 before any.
            return PlayerPrefs.GetInt("CurrentPlayerFaceId", 1);
        }
        set {
            if (currentPlayerFaceId != value) {
                PlayerPrefs.SetInt("CurrentPlayerFaceId", value);
                PlayerPrefs.Save();
                currentPlayerFaceId = value;
                Debug.Log("CurrentPlayerFaceId:" + CurrentPlayerFaceId);
            }
        }
    }

    int currentPlayerChangeColor;
    public int CurrentPlayerChangeColor {
        get {
            // Same pattern as CurrentPlayerFaceId, with a stored default of 0.
            return PlayerPrefs.GetInt("CurrentPlayerChangeColor", 0);
        }
        set {
            if (currentPlayerChangeColor != value) {
                PlayerPrefs.SetInt("CurrentPlayerChangeColor", value);
                PlayerPrefs.Save();
                currentPlayerChangeColor = value;
                Debug.Log("CurrentPlayerChangeColor:" + CurrentPlayerChangeColor);
            }
        }
    }

    int currentIntegral = PlayerPrefs.GetInt("CurrentIntegral", 0);

    public int CurrentIntegral {
        get {
            return currentIntegral;
        }
        set {
            if (currentIntegral != value) {
                // Negative values are stored as 0. For example, setting -5 keeps and saves 0.
                currentIntegral = Mathf.Max(0,value);
                PlayerPrefs.SetInt("CurrentIntegral", currentIntegral);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// 今天已经展示的广告的次数
    /// </summary>
    int todayDisplayAdsCount = PlayerPrefs.GetInt("TodayDisplayAdsCount", 0);
    /// <summary>
    /// Reset to 0 by the LastSignTime setter when a new day is recorded.
    /// </summary>
    public int TodayDisplayAdsCount {
        get {
            return todayDisplayAdsCount;
        }
        set {
            if (todayDisplayAdsCount != value) {
                todayDisplayAdsCount = value;
                PlayerPrefs.SetInt("TodayDisplayAdsCount", todayDisplayAdsCount);
                PlayerPrefs.Save();
            }
        }
    }

    DateTime lastSignTime;
    public DateTime LastSignTime {
        get {
            // When no value is stored, the default is about five days ago, so a fresh install
            // counts as signed long before today. The text is written and parsed in the invariant
            // culture's date format, whatever the device's locale.
            lastSignTime = DateTime.Parse(PlayerPrefs.GetString("LastSignTime", (DateTime.Now - new TimeSpan(5, 5, 5, 5)).ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            return lastSignTime;
        }
        set {
            // Compares calendar days only, so a second sign-in on the same day changes nothing.
            // lastSignTime is refreshed by the getter, so before any get it is DateTime.MinValue
            // and any value passes.
            if (value.Date > lastSignTime.Date) {//每天的签到记录
                TodayDisplayAdsCount = 0;
                lastSignTime = value;
                PlayerPrefs.SetString("LastSignTime", lastSignTime.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }
        }
    }

    DateTime lastDisplayAdsTime;
    public DateTime LastDisplayAdsTime {
        get {
            // Uses the same five-day-old default and invariant format as LastSignTime.
            lastDisplayAdsTime = DateTime.Parse(PlayerPrefs.GetString("LastDisplayAdsTime", (DateTime.Now - new TimeSpan(5, 5, 5, 5)).ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            return lastDisplayAdsTime;
        }
        set {
            // Unlike most setters here, this one always writes, even when the value is unchanged.
            lastDisplayAdsTime = value;
            PlayerPrefs.SetString("LastDisplayAdsTime", lastDisplayAdsTime.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }
    }

    string localPlayerName = PlayerPrefs.GetString("LocalPlayerName", string.Empty);
    public string LocalPlayerName {
        get {
            return localPlayerName;
        }
        set {
            if (localPlayerName != value) {
                localPlayerName = value;
                PlayerPrefs.SetString("LocalPlayerName", localPlayerName);
                PlayerPrefs.Save();
            }
        }
    }



    int killCount;
    public int KillCount {
        get {
            // Reloads on every get. The setter therefore compares against the last value read or
            // set.
            killCount = PlayerPrefs.GetInt("KillCount",0);
            return killCount;
        }
        set {
            if (killCount != value) {
                killCount = value;
                PlayerPrefs.SetInt("KillCount", killCount);
                PlayerPrefs.Save();
                // Reports the new total to GameCenterManager each time it changes.
                GameCenterManager.Instance.ReportScore(killCount, null);
            }
        }
    }
}
