/*
 * Wraps a native Java SDK class: each API method returns early in the Unity editor and otherwise
 * calls a static method of that class by name. Init, RateWithTip and RateWithUrl pass this
 * GameObject's name along with their arguments. The private methods in the callback region each
 * forward their argument to the matching public delegate when one is attached, so subscribers such
 * as AndroidSDK and ZYSDKExample attach handlers after calling Init and InitAdsdk. Editor runs
 * therefore get defaults: empty parameters, IsCanRate false, and no ads or dialogs.
 */
using UnityEngine;

public class ZYTools : MonoBehaviour
{
	public delegate void GetParamBackEvent(string msg);
	/// <summary>
	/// These are public delegate fields, not events, so besides subscribing with += any holder can
	/// also replace or invoke them.
	/// </summary>
	public GetParamBackEvent kOnGetParamBack;//在线参数获取成功的事件


	public delegate void GetParamErrorEvent(string errorMsg);
	public GetParamErrorEvent kOnGetParamError;//在线参数获取失败的事件

	public delegate void GetAdGiftEvent(string msg);
	public GetAdGiftEvent kOnGetAdGift;//请求推荐列表回调事件

	public delegate void RateBlockEvent();
	public RateBlockEvent kOnRateBlock;//评论成功回调事件
	public RateBlockEvent kOnRateTipOkBlock;//提示弹窗确定回调事件
	public RateBlockEvent kOnRateTipCancelBlock;//提示弹窗取消回调事件

	public delegate void BigPicCloseEvent();
	public BigPicCloseEvent kOnBigPicClose;//开屏广告的关闭事件

	public delegate void BigPicOpenEvent();
	public BigPicOpenEvent kOnBigPicOpen; // 开屏广告的展示事件

	#region 回调方法
	/// <summary>
	/// Each handler tests for null first, so a result with no subscriber is dropped.
	/// </summary>
	private void GetParamBack(string msg)
	{
		if (kOnGetParamBack != null)
		{
			kOnGetParamBack(msg);
		}
	}

	private void GetParamError(string errorMsg)
	{
		if (kOnGetParamError != null)
		{
			kOnGetParamError(errorMsg);
		}
	}

	private void GetAdGift(string msg)
	{
		if (kOnGetAdGift != null)
		{
			kOnGetAdGift(msg);
		}
	}

    private void RateBlock()
	{
		if (kOnRateBlock != null)
		{
			kOnRateBlock();
		}
	}

	private void RateTipOkBlock()
	{
		if (kOnRateTipOkBlock != null)
		{
			kOnRateTipOkBlock();
		}
	}

	private void RateTipCancelBlock()
	{
		if (kOnRateTipCancelBlock != null)
		{
			kOnRateTipCancelBlock();
		}
	}

	private void BigPicOpen()
	{
		if (kOnBigPicOpen != null)
		{
			kOnBigPicOpen();
		}
	}

	private void BigPicClose()
	{
		if (kOnBigPicClose != null)
		{
			kOnBigPicClose();
		}

	}
	#endregion

	#region IOS 审核相关
	public delegate void CheckSecondReviewStatusCallback(bool isReviewStatus);

    private event CheckSecondReviewStatusCallback kCheckSecondReviewStatusCallback;
    private void OnSecondReviewCallback(string isReviewStatusStr)
    {
        // bool.Parse accepts only "true" or "false" in any letter case, optionally surrounded by
        // whitespace; any other text throws before a handler runs.
        bool isSucc = bool.Parse(isReviewStatusStr);
        if(kCheckSecondReviewStatusCallback != null)
        {
            kCheckSecondReviewStatusCallback(isSucc);
        }
    }

    /// <summary>
    /// Reports false to the callback in the editor and on a device alike; with a null callback it
    /// does nothing.
    /// </summary>
    public void CheckSecondReviewStatus(CheckSecondReviewStatusCallback callback)
    {
        if (Application.isEditor)
        {
            if (callback != null)
            {
                callback(false);
            }
            return;
        }

        if (callback != null)
        {
            callback(false);
        }
    }
    #endregion

    #region  API
    #region 跳转AppStore评论页面

    public void ReviewPort()
    {
        if (Application.isEditor)
            return;
    }
    #endregion

    #region 开始SDK服务
    /// <summary>
    /// Sends this GameObject's name together with the key and channel to the Java Init.
    /// </summary>
    public void Init(string zykey, string zyChannel, string appId)
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("Init", this.name, zykey, zyChannel);
    }

    public void InitAdsdk()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("InitAdSdk");
    }
    #endregion

    #region 请求在线参数

    /// <summary>
    /// 获取在线参数
    /// </summary>
    /// <param name="key">Key.</param>
    public string GetParamOf(string key)
    {
        // The editor gets an empty string, which AndroidSDK.GetParam treats as no value, so the
        // defaults stay in place.
        if (Application.isEditor)
            return string.Empty;

        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        return androidSDKClass.CallStatic<string>("GetParamOf", key);
    }
    #endregion

    #region 在应用内部请求应用评分

	/// <summary>
	/// False in the editor; on a device the Java answer is returned unchanged.
	/// </summary>
	public bool IsCanRate()
	{
        if (Application.isEditor)
            return false;

		AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
		return androidSDKClass.CallStatic<bool>("IsCanRate");
	}

	// 带有提示评论的方法
	public void RateWithTip(string title, string message, string yesButton, string noButton, string rateSuccessMessage)
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        // Passes this GameObject's name, the four dialog texts and a fixed store package string
        // ahead of the success message.
        androidSDKClass.CallStatic("RateWithTip", this.name, title, message, yesButton, noButton, "com.bbk.appstore", rateSuccessMessage);
    }

    // 自动跳转评论的方法
    public void RateWithUrl(string rateSuccessMessage)
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("RateWithUrl", this.name, rateSuccessMessage);
    }
    #endregion

    #region 原生视频广告
    //显示视频广告
    public void ShowAdCircle()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        // The three float arguments are fixed here and passed straight to Java.
        androidSDKClass.CallStatic("ShowAdCircle", 0.8f, 0.85f, 1f);
    }
    //隐藏视频广告
    public void HideAdCircle()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("HideAdCircle");
    }

    // 展示右下角三角广告
    public void ShowAdTriangle()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("ShowAdTriangle", 1f);
    }
    // 隐藏右下角三角广告
    public void HideAdTriangle()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("HideAdTriangle");
    }
    #endregion

    #region 开屏广告
    //显示开屏广告
    public void ShowBigPic()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        androidSDKClass.CallStatic("ShowBigPic");
    }
    #endregion

    #region 其他
    /// <summary>
    /// Tells Java OnResume when focus is regained; losing focus sends nothing.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (Application.isEditor)
            return;
        if (focus)
        {
            AndroidJavaClass androidSDKClass = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
            androidSDKClass.CallStatic("OnResume");
        }
    }
    #endregion
    #endregion
}
