/*
 * Static game settings and small data records: rank tiers, level sizes, ad pacing, hit forces,
 * colours, localised rating-dialog texts and a lazily loaded face texture list. Each rating text
 * holds two variants joined by '|', English first and Chinese second. Every getter splits the text
 * on each read and returns the first part when AndroidSDK.Instance.IsTranslate() is true,
 * otherwise the second. The rank tables are read through ScoreMin and ScoreMax, which are worked
 * out once when each tier is built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameDefine
{

    /// <summary>
    /// Groups several ranks under one image path. The score bounds are derived from the ranks
    /// passed in.
    /// </summary>
    public class ABigRankRange
    {
        string path;
        public List<ARankRange> rangeList = new List<ARankRange>();
        /// <summary>
        /// Starts at int.MaxValue so the first rank's From always replaces it. With no ranks
        /// passed, ScoreMin stays int.MaxValue and ScoreMax stays 0.
        /// </summary>
        int scoreMin = int.MaxValue;
        int scoreMax;

        public ABigRankRange(string imagePath, params ARankRange[] rankRanges) {
            this.path = imagePath;
            foreach (var item in rankRanges) {
                rangeList.Add(item);
                // Keeps the smallest From and the largest To. For example, the Bronze tier gives 0
                // and 55.
                scoreMin = scoreMin > item.rankRangeFrom ? item.rankRangeFrom : scoreMin;
                scoreMax = scoreMax < item.rankRangeTo ? item.rankRangeTo : scoreMax;
            }
        }

        public string GetImagePath {
            get {
                return path;
            }
        }

        public int ScoreMin {
            get {
                return scoreMin;
            }
        }

        public int ScoreMax {
            get {
                return scoreMax;
            }
        }

    }

    /// <summary>
    /// Holds one rank's title, its score bounds and rangLength, exactly as passed.
    /// </summary>
    public class ARankRange
    {
        public int rankRangeFrom;
        public int rankRangeTo;
        public int rangLength;
        public string rankTitle;
        public ARankRange(string _title, int from, int to, int length) {
            this.rankTitle = _title;
            this.rankRangeFrom = from;
            this.rankRangeTo = to;
            this.rangLength = length;
        }
    }

    /// <summary>
    /// Holds one level's number with its scale and mass.
    /// </summary>
    public class ALevelSize
    {
        public int level;
        public float scaleSize;
        public float mass;

        public ALevelSize(int _level, float _scaleSize, float _mass) {
            this.level = _level;
            this.scaleSize = _scaleSize;
            this.mass = _mass;
        }
    }

    /// <summary>
    /// 自动适配像素的比例
    /// </summary>
    public static float AutoFitScale = Mathf.Min(Screen.width / 1080f, Screen.height / 1920f);

    static UnityEngine.Object[] faces;
    /// <summary>
    /// Loads every Texture2D under Resources "Faces/" on first access. The returned array is cached
    /// even when empty, so the load is not repeated.
    /// </summary>
    public static UnityEngine.Object[] Faces {
        get {
            if (faces == null) {
                faces = Resources.LoadAll("Faces/", typeof(Texture2D));
            }
            return faces;
        }
    }
    public static int This_Runing_RoundCount = 0;
    //最小出场时间
    public static float Min_FightTime = 2;
    //最大出场时间
    public static float Max_FightTime = 5;

    ///<summary>
    ///广告显示频次
    /// </summary>
    public static int AdsDisplayFrequency = 1;

    /// <summary>
    /// 广告显示间隔时间/分钟
    /// </summary>
    public static int AdsDisplayIntervalTime = 0;

    public static float Hit_Trail_Force = 8;

    public static float Hit_Positive_Force = 15;

    /// <summary>
    /// 当前关卡失败之后继续游戏，游戏得分基础减半的次数限制
    /// </summary>
    public static int Lose_Count_AtLevel = 3;


    /// <summary>
    /// Assigned values must keep the '|' form. Without a '|', strs[1] throws
    /// IndexOutOfRangeException whenever IsTranslate is false.
    /// </summary>
    static string rateTitle = "Did you have fun?|玩得开心么？";
    internal static string RateTitle {
        get {
            string[] strs = rateTitle.Split('|');
            if (AndroidSDK.Instance.IsTranslate()) {
                return strs[0];
            }
            return strs[1];
        }
        set {
            rateTitle = value;
        }
    }
    /// <summary>
    /// Same two-part format and same rule as rateTitle.
    /// </summary>
    static string rateMessage = "Please give us a review.|良心游戏不容易，给个评价暖暖心~    o( =•ω•= )m";
    internal static string RateMessage {
        get {
            string[] strs = rateMessage.Split('|');
            if (AndroidSDK.Instance.IsTranslate()) {
                return strs[0];
            }
            return strs[1];
        }
        set {
            rateMessage = value;
        }
    }
    /// <summary>
    /// The button text follows the same '|' rule: English first, then the second variant.
    /// </summary>
    static string rateok = "Ok|去评价！";
    internal static string Rateok {
        get {
            string[] strs = rateok.Split('|');
            if (AndroidSDK.Instance.IsTranslate()) {
                return strs[0];
            }
            return strs[1];
        }
        set {
            rateok = value;
        }
    }
    /// <summary>
    /// Unlike its neighbours this field is internal, so it can be changed directly as well as
    /// through RateCancel. It still needs the '|'.
    /// </summary>
    internal static string rateCancel = "No|稍后提醒";
    internal static string RateCancel {
        get {
            string[] strs = rateCancel.Split('|');
            if (AndroidSDK.Instance.IsTranslate()) {
                return strs[0];
            }
            return strs[1];
        }
        set {
            rateCancel = value;
        }
    }
    /// <summary>
    /// Same split-on-read pattern as the other rating texts.
    /// </summary>
    static string rateBackStr = "Thank you for support!|感谢您的支持~比心~";
    internal static string RateBackStr {
        get {
            string[] strs = rateBackStr.Split('|');
            if (AndroidSDK.Instance.IsTranslate()) {
                return strs[0];
            }
            return strs[1];
        }
        set {
            rateBackStr = value;
        }
    }

    /// <summary>
    /// Components are divided by 255f as floats. For example, 204/255f ≈ 0.8, whereas integer
    /// division would give 0.
    /// </summary>
    public static List<Color> colors = new List<Color>{ new Color(204/255f,7/255f,1),
        new Color(9/255f,109/255f,1),new Color(73/255f,1,89/255f),
        new Color(248/255f,105/255f,0)};

    /// <summary>
    /// Equals the number of LEVELTABLE entries, keyed 1 to 10, so key 0 is not present. Scale rises
    /// from 1 at level 1 to 2 at level 10. Mass in every entry is 10 times the scale, for example
    /// level 5 with 1.5 and 15.
    /// </summary>
    public static int Level_Table_Count = 10;
    /// <summary>
    /// 创建关卡变化表。表示关卡级数的数据，缩放的范围，质量的范围
    /// </summary>
    public static Dictionary<int, ALevelSize> LEVELTABLE = new Dictionary<int, ALevelSize> {
        {1,new ALevelSize(1,1,10) },
        {2,new ALevelSize(2,1.2f,12) },
        {3,new ALevelSize(3,1.3f,13) },
        {4,new ALevelSize(4,1.4f,14) },
        {5,new ALevelSize(5,1.5f,15) },
        {6,new ALevelSize(6,1.6f,16) },
        {7,new ALevelSize(7,1.7f,17) },
        {8,new ALevelSize(8,1.8f,18) },
        {9,new ALevelSize(9,1.9f,19) },
        {10,new ALevelSize(10,2f,20) },
    };


    public static List<ABigRankRange> RankList = new List<ABigRankRange>{
            new ABigRankRange("Rank/DuanWei_02", new ARankRange("Bronze V", 000, 008, 16516),
                                                 new ARankRange("Bronze IV", 009, 017, 14315),
                                                 new ARankRange("Bronze III",018, 027, 12456),
                                                 new ARankRange("Bronze II", 028, 039, 11546),
                                                 new ARankRange("Bronze I", 040, 055, 10686)),

            new ABigRankRange("Rank/DuanWei_01", new ARankRange("Siver V", 056, 078, 9561),
                                                 new ARankRange("Siver IV", 079, 102, 8615),
                                                 new ARankRange("Siver III",103, 127, 7656),
                                                 new ARankRange("Siver II", 128, 155, 6434),
                                                 new ARankRange("Siver I", 156, 190, 5767)),

            new ABigRankRange("Rank/DuanWei_04", new ARankRange("Gold V", 191, 234, 3564),
                                                 new ARankRange("Gold IV", 235, 286, 2145),
                                                 new ARankRange("Gold III",287, 363, 1867),
                                                 new ARankRange("Gold II", 364, 453, 1567),
                                                 new ARankRange("Gold I", 454, 553, 1345)),

            new ABigRankRange("Rank/DuanWei_03", new ARankRange("Platinum V", 554, 673, 1032),
                                                 new ARankRange("Platinum IV", 674, 803, 973),
                                                 new ARankRange("Platinum III",804, 943, 873),
                                                 new ARankRange("Platinum II", 944, 1088, 645),
                                                 new ARankRange("Platinum I", 1089, 1234, 532)),

            new ABigRankRange("Rank/DuanWei_05", new ARankRange("Dimond V", 1235, 1382, 456),
                                                 new ARankRange("Dimond IV", 1383, 1532, 323),
                                                 new ARankRange("Dimond III",1533, 1685, 311),
                                                 new ARankRange("Dimond II", 1686, 1840, 245),
                                                 new ARankRange("Dimond I", 1841, 2000, 135))
    };

    /// <summary>
    /// Eight names, in alphabetical order.
    /// </summary>
    public static string[] EUFlagNamePaths = new string[] {"australia","canada","france","india","italy","switzeland","united_kingdom","united_states" };
}
