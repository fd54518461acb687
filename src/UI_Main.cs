/*
 * Main menu: Init takes five callbacks in a fixed order, and the face and colour buttons call
 * theirs only when they are set. Awake wires all buttons, requests a banner ad and fills the name
 * field from the save. OnEnable refreshes the rank display. Two tweened panels slide in opposite
 * directions to swap between the rank view and the customisation view.
 */
using UnityEngine;
using UnityEngine.UI;

class UI_Main : AUIBase
{
    [SerializeField]
    public Button start;  //开始按钮

    [SerializeField]
    private Button switchBtn;  //换色按钮
    [SerializeField]
    private Button exitSwitchBtn;
    [SerializeField]
    private Button previousFaceBtn;   //上个头像按钮
    [SerializeField]
    private Button nextFaceBtn;          //下一个头像按钮
    [SerializeField]
    private Button previousColorBtn;         //上个颜色
    [SerializeField]
    private Button nextColorBtn;          //下一个颜色
    [SerializeField]
    private BasicTween RankUI;    //排行榜界面
    [SerializeField]
    private BasicTween SwitchUI;   //变换界面

    [SerializeField]
    private Image rankImage;
    [SerializeField]
    private Text rankTitle;
    [SerializeField]
    private Text ranking;
    [SerializeField]
    private InputField input;
    [SerializeField]
    private Button rankBtn;
    System.Action previousFaceEvent;

    System.Action nextFaceEvent;

    System.Action previousColorEvent;

    System.Action nextColorEvent;

    public UI_Main()
    {

    }

    internal override void Init(System.Action[] events)
    {
        // Index 0 backs the start button's GoNext. Fewer than five entries throw
        // IndexOutOfRangeException.
        onGoNext = events[0];

        previousFaceEvent = events[1];
        nextFaceEvent = events[2];
        previousColorEvent = events[3];
        nextColorEvent = events[4];

    }

    internal override void Exit()
    {
    }

    private void Awake()
    {
        // The customisation panel starts one screen width to the right, off screen, until
        // OnSwitchBtnClick slides it in.
        SwitchUI.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(Screen.width, 0);
        start.onClick.AddListener(GoNext);
        AndroidSDK.Instance.CAll_ShowBannerAd();
        previousFaceBtn.onClick.AddListener(OnPreviousFaceBtnClick);
        nextFaceBtn.onClick.AddListener(OnNextFaceBtnClick);
        previousColorBtn.onClick.AddListener(OnPreviousColorBtnClick);
        nextColorBtn.onClick.AddListener(OnNextColorBtnClick);
        switchBtn.onClick.AddListener(OnSwitchBtnClick);
        exitSwitchBtn.onClick.AddListener(OnExitSwitchBtbClick); 
        // Every finished edit is saved, including an empty name; UI_Over shows "Player" when the
        // name is empty.
        input.onEndEdit.AddListener(OnFinshedInputName);
        input.text = GameSave.Instance.LocalPlayerName;
        rankBtn.onClick.AddListener(OnOpenRank);
    }

    private void OnPreviousFaceBtnClick()
    {
        if (previousFaceEvent != null)
        {
            previousFaceEvent();
        }
    }

    private void OnNextFaceBtnClick()
    {
        if (nextFaceEvent != null)
        {
            nextFaceEvent();
        }
    }
    private void OnPreviousColorBtnClick()
    {
        if (previousColorEvent != null)
        {
            previousColorEvent();
        }
    }


    private void OnNextColorBtnClick()
    {
        if (nextColorEvent != null)
        {
            nextColorEvent();
        }
    }


    /// <summary>
    /// Opening customisation: the switch button slides right by its own width, for example to (200,
    /// 0, 0) for a 200-wide button. When that finishes, the panel slides in from the right edge.
    /// Meanwhile the rank panel slides one screen width to the left.
    /// </summary>
    void OnSwitchBtnClick()
    {
        BasicTween btt = switchBtn.GetComponent<BasicTween>();
        float width = switchBtn.GetComponent<RectTransform>().rect.width;
        btt.from = Vector3.zero;
        btt.to = new Vector3(width, 0, 0);
        btt.OnFinshed = () =>
        {
            SwitchUI.from = Vector3.right * Screen.width;
            SwitchUI.to = Vector3.zero;
            SwitchUI.Play();
        };
        btt.Play();
        RankUI.from = Vector3.zero;
        RankUI.to = new Vector3(-Screen.width, 0, 0);
        RankUI.Play();


    }

    /// <summary>
    /// Closing runs in the reverse order: the panel slides out first. Only its finish callback
    /// brings the rank panel back and returns the switch button to zero.
    /// </summary>
    void OnExitSwitchBtbClick()
    {
        SwitchUI.from = Vector3.zero;
        SwitchUI.to = Vector3.right * Screen.width;
        SwitchUI.OnFinshed = () =>
        {
            RankUI.to = Vector3.zero;
            RankUI.from = new Vector3(-Screen.width, 0, 0);
            RankUI.Play();
            BasicTween btt = switchBtn.GetComponent<BasicTween>();
            float width = switchBtn.GetComponent<RectTransform>().rect.width;
            btt.to = Vector3.zero;
            btt.from = new Vector3(width, 0, 0);
            btt.Play();
        };
        SwitchUI.Play();
    }

    /// <summary>
    /// Refreshing on each enable keeps the rank in step with a changed integral when the menu comes
    /// back. The rank button is hidden every time.
    /// </summary>
    private void OnEnable()
    {
        UpdateRankUI();
        rankBtn.gameObject.SetActive(false);
    }

    private void UpdateRankUI()
    {
        GameDefine.ABigRankRange bandRange = null;
        GameDefine.ARankRange tierRange = null;
        // Picks the band whose ScoreMin..ScoreMax range holds the integral; if bands overlap, the
        // last match wins.
        foreach (var item in GameDefine.RankList)
        {
            if (GameSave.Instance.CurrentIntegral >= item.ScoreMin && GameSave.Instance.CurrentIntegral <= item.ScoreMax)
            {
                bandRange = item;
            }
        }

        // No band covers 2001 points and more: they take the last band's image and the Challenger
        // fallback below.
        if (bandRange == null)
        {
            bandRange = GameDefine.RankList[GameDefine.RankList.Count - 1];
        }
        // Runs the same search for the tier inside that band, again keeping the last match.
        foreach (var item in bandRange.rangeList)
        {
            if (GameSave.Instance.CurrentIntegral >= item.rankRangeFrom && GameSave.Instance.CurrentIntegral <= item.rankRangeTo)
            {
                tierRange = item;
            }
        }
        if (tierRange == null)
        {
            tierRange = new GameDefine.ARankRange("Challenger",
                2001,
                int.MaxValue, 500);
        }


        rankTitle.text = tierRange.rankTitle;
        rankImage.sprite = Resources.Load<Sprite>(bandRange.GetImagePath);
        // The rank counts down as the score climbs through the tier. For a tier 100..200 of length
        // 50, a score of 150 gives factor 0.5 and rank 25, and a score of 100 gives rank 50. A
        // score of 200 gives factor 0, which rounds to 0 and is clamped up to 1.
        int currentScore = GameSave.Instance.CurrentIntegral - tierRange.rankRangeFrom;
        int range = tierRange.rankRangeTo - tierRange.rankRangeFrom;
        float factor = 1 - ((float)currentScore / range);
        int rank = Mathf.Clamp(Mathf.RoundToInt(tierRange.rangLength * factor), 1, tierRange.rangLength);
        ranking.text = "Rank:" + rank;

    }

    void OnFinshedInputName(string name)
    {
        GameSave.Instance.LocalPlayerName = name;
    }


    void OnOpenRank()
    {
        GameCenterManager.Instance.ShowLeaderboardUI();
    }

    private void Update()
    {
        // Polled every frame while the menu is active; when ClickBack returns true, the app quit
        // call is made.
        if (AndroidSDK.Instance.ClickBack())
        {
            AndroidSDK.Instance.CAll_AppQuit();
        }
    }


}
