/*
 * Bootstraps the app: caps the frame rate at 50, records the sign-in time in GameSave, keeps the
 * listed objects alive across scene loads and ticks AppStateMachine every frame. It registers
 * ZYSDKCALLBACK with AndroidSDK, which overrides GameDefine tuning values and the level table with
 * remote parameters.
 */
using System;
using System.Globalization;
using UnityEngine;

public class ApplicationMain : MonoBehaviour
{

	[SerializeField]
	private GameObject[] dontDestory;

	private AppStateMachine appStateMachine;

	void Start()
	{
		Application.targetFrameRate = 50;
		
		GameSave.Instance.LastSignTime = DateTime.Now;

		foreach (var one in dontDestory)
		{
			DontDestroyOnLoad(one);
		}
		appStateMachine = new AppStateMachine();
		//初始化ZYSDK的回调接口
		AndroidSDK.Instance.AddParam(ZYSDKCALLBACK);
	}

	void Update()
	{
		appStateMachine.Update(Time.deltaTime);
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			// Pressing Delete wipes every saved PlayerPrefs value.
			PlayerPrefs.DeleteAll();
		}
	}
	private void ZYSDKCALLBACK()
	{

		// Each parameter overrides its default only when non-empty; floats parse with the
		// invariant culture, so "1.5" reads the same under any device locale.
		if (AndroidSDK.Instance.zyTools.GetParamOf("Min_FightTime") != string.Empty)
		{
			// A value that fails to parse throws, and every override after it is skipped.
			GameDefine.Min_FightTime = float.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Min_FightTime"), CultureInfo.InvariantCulture);
		}
		if (AndroidSDK.Instance.zyTools.GetParamOf("Max_FightTime") != string.Empty)
		{
			GameDefine.Max_FightTime = float.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Max_FightTime"), CultureInfo.InvariantCulture);
		}
		if (AndroidSDK.Instance.zyTools.GetParamOf("AdsDisplayFrequency") != string.Empty)
		{
			GameDefine.AdsDisplayFrequency = int.Parse(AndroidSDK.Instance.zyTools.GetParamOf("AdsDisplayFrequency"));
		}
		if (AndroidSDK.Instance.zyTools.GetParamOf("AdsDisplayIntervalTime") != string.Empty)
		{
			GameDefine.AdsDisplayIntervalTime = int.Parse(AndroidSDK.Instance.zyTools.GetParamOf("AdsDisplayIntervalTime"));
		}

		if (AndroidSDK.Instance.zyTools.GetParamOf("Lose_Count_AtLevel") != string.Empty)
		{
			GameDefine.Lose_Count_AtLevel = int.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Lose_Count_AtLevel"));
		}

		//碰撞屁股的力
		if (AndroidSDK.Instance.zyTools.GetParamOf("Hit_Trail_Force") != string.Empty)
		{
			GameDefine.Hit_Trail_Force = float.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Hit_Trail_Force"), CultureInfo.InvariantCulture);
		}
		//碰撞正面的力
		if (AndroidSDK.Instance.zyTools.GetParamOf("Hit_Positive_Force") != string.Empty)
		{
			GameDefine.Hit_Positive_Force = float.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Hit_Positive_Force"), CultureInfo.InvariantCulture);
		}

		//请给我们5星好评标题
		if (AndroidSDK.Instance.zyTools.GetParamOf("RateTtile") != string.Empty)
		{
			GameDefine.RateTitle = AndroidSDK.Instance.zyTools.GetParamOf("RateTtile");
		}
		//      请给我们5星好评提示内容 
		if (AndroidSDK.Instance.zyTools.GetParamOf("RateMessage") != string.Empty)
		{
			GameDefine.RateMessage = AndroidSDK.Instance.zyTools.GetParamOf("RateMessage");
		}
		//好评按钮文本  
		if (AndroidSDK.Instance.zyTools.GetParamOf("Rateok") != string.Empty)
		{
			GameDefine.Rateok = AndroidSDK.Instance.zyTools.GetParamOf("Rateok");
		}
		//好评取消  
		if (AndroidSDK.Instance.zyTools.GetParamOf("RateCancel") != string.Empty)
		{
			GameDefine.RateCancel = AndroidSDK.Instance.zyTools.GetParamOf("RateCancel");
		}
		//好评跳转返回游戏提示浮动框内容  
		if (AndroidSDK.Instance.zyTools.GetParamOf("RateBackStr") != string.Empty)
		{
			GameDefine.RateBackStr = AndroidSDK.Instance.zyTools.GetParamOf("RateBackStr");
		}

		if (AndroidSDK.Instance.zyTools.GetParamOf("Level_Table_Count") != string.Empty)
		{
			GameDefine.Level_Table_Count = int.Parse(AndroidSDK.Instance.zyTools.GetParamOf("Level_Table_Count"));
			// A new count discards the whole table, so any level without a Level_Table_i entry
			// below is left missing.
			GameDefine.LEVELTABLE.Clear();
		}

		for (int i = 1; i <= GameDefine.Level_Table_Count; i++)
		{
			if (AndroidSDK.Instance.zyTools.GetParamOf("Level_Table_" + i) != string.Empty)
			{
				// Each entry holds three comma-separated values, an int then two floats, stored
				// under key i to match the 1-based levels AGameRole looks up.
				string[] levelParams = AndroidSDK.Instance.zyTools.GetParamOf("Level_Table_" + i).Split(',');
				GameDefine.ALevelSize levelSize = new GameDefine.ALevelSize(int.Parse(levelParams[0]), float.Parse(levelParams[1], CultureInfo.InvariantCulture), float.Parse(levelParams[2], CultureInfo.InvariantCulture));
				GameDefine.LEVELTABLE.Add(i, levelSize);
			}
		}
	}
}
