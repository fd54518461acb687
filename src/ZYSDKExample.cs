/*
 * Drives ZYTools from a demo scene. Awake initialises it with the inspector key, the Android
 * channel and an app id, starts the ad SDK and subscribes four handlers that write status text to
 * outputText; OnDestroy removes the same four. Each public button handler forwards to a single
 * ZYTools call, so the handlers can be wired straight to UI buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZYSDKExample : MonoBehaviour
{
    public ZYTools zyTools;
    public string zyKey;
    public string appId;

    public Text outputText;

	private void Awake()
	{
		zyTools.Init(zyKey, "android", appId);
		zyTools.InitAdsdk();
		zyTools.kOnGetParamBack += OnGetParamSuccess;

		zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.kOnBigPicClose += OnBigPicAdClose;
        zyTools.kOnGetParamError += OnGetParamError;
	}

	private void OnDestroy()
	{
		zyTools.kOnGetParamBack -= OnGetParamSuccess;
		zyTools.kOnRateBlock -= OnRateSuccess;
        zyTools.kOnBigPicClose -= OnBigPicAdClose;
        zyTools.kOnGetParamError -= OnGetParamError;
    }

	void OnGetParamError(string errorMessage)
    {
        outputText.text = "在线参数错误";
        Debug.Log("在线参数错误：" + errorMessage);
    }
    
    private void OnGetParamSuccess(string msg)
    {
        outputText.text = "初始化成功";
        Debug.Log("在线参数：" + msg);
    }

    void OnRateSuccess()
    {
        outputText.text = "评论成功";
    }

    void OnBigPicAdClose()
    {
        outputText.text = "开屏广告已关闭";
    }

    #region 按钮事件

    public void OnZYSDKShowBigPicButtonClicked()
    {
        zyTools.ShowBigPic();
    }

    public void OnZYSDKShowTriangleAdButtonClicked()
    {
        zyTools.ShowAdTriangle();
    }

    public void OnZYSDKHideTriangleAdButtonClicked()
    {
        zyTools.HideAdTriangle();
    }

    public void OnZYSDKShowCircleAdButtonClicked()
    {
        zyTools.ShowAdCircle();
    }

    public void OnZYSDKHideCircleAdButtonClicked()
    {
        zyTools.HideAdCircle();
    }

    // 跳转应用商城评论页面
    public void OnZYSDKReviewPortButtonClicked()
	{
        zyTools.ReviewPort();
    }
    
    // 跳转应用市场评分
    public void OnZYSDKRateButtonClicked()
    {
        // Passes fixed Chinese texts rather than the online rate parameters that AndroidSDK uses.
        zyTools.RateWithTip("玩的开心吗？", "良心游戏不容易，给个好评暖暖心？", "好嘞！", "不去！", "评论成功！");
    }

    /// <summary>
    /// 检查苹果的审核状态
    /// </summary>
    public void OnZYSDKCheckSecondReviewButtonClicked()
    {
        // ZYTools answers at once with false, both in the editor and on a device, so this shows
        // the not-in-review text.
        zyTools.CheckSecondReviewStatus((bool isReviewStatus) =>
        {
            if (isReviewStatus)
            {
                outputText.text = "当前处于复查状态";
            }
            else
            {
                outputText.text = "当前不处于复查状态";
            }
        });
    }
    #endregion
}
