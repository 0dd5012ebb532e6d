/*
 * Picks the language the app uses and exposes it as a LanguageObj, its enum and a zero-based table
 * index. InitLanagerControl registers the supported enum values and makes a first choice from the
 * system language and platform, using a native call on iOS and a fixed value on Android. It then
 * applies the configured language. Every choice goes through SetCurLanguage, which falls back to
 * Chinese for unregistered values.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class LanguageObj
{
	public LanguageEnum mLanguageEnum;
	public int mTableIndex;
	
	public LanguageObj(LanguageEnum languageEnum)
	{
		mLanguageEnum = languageEnum;
		// Enum values start at 1, so the table index is one less: value 1 maps to index 0.
		mTableIndex = (int)mLanguageEnum - 1;
	}
}

public class LanguageControlManager
{
	/// <summary>
	/// On iOS, "__Internal" binds to a native function linked into the app binary.
	/// </summary>
	[DllImport ("__Internal")] private static extern int GetChinesLanguage ();

	private const int APP_LANGUAGE_COUNT = 9;
	
	private Dictionary<LanguageEnum, LanguageObj> mLanguageObjDic = new Dictionary<LanguageEnum, LanguageObj>();
	private List<LanguageObj> mLanguageObjList = new List<LanguageObj>(); 
	public LanguageObj mLanguageObjCur;
	public LanguageEnum mLanguageEnumCur;
	public int mLanguageTableIndex;



	public void InitLanagerControl()
	{
		//添加支持语言
		for(int i = 1; i < APP_LANGUAGE_COUNT; ++i)
		{
			// Registers enum values 1 through 8; APP_LANGUAGE_COUNT is an exclusive upper bound.
			AddLanguage((LanguageEnum)i);
		}

		//打印应用支持语言
		foreach(LanguageObj languageObj in mLanguageObjDic.Values)
		{
			Debuger.Log("support language enum = " + languageObj.mLanguageEnum + " tableIndex = " + languageObj.mTableIndex);
		}

		//设置首次语言设置
		
		//获取平台
		Debuger.Log("systemLanguage = " + Application.systemLanguage);
		
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Chinese:

			Debuger.Log("Application.platform = " + Application.platform);
			LanguageEnum tempLanguage;
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				tempLanguage = (LanguageEnum)GetChinesLanguage();
				Debuger.Log("tempLanguage = " + tempLanguage);
				SetCurLanguage(tempLanguage);
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				SetCurLanguage((LanguageEnum)GetChineseLanguageAndroid());
			}
			else
			{
				SetCurLanguage(LanguageEnum.LanguageEnumChinese);
			}
			break;
		default:
			SetCurLanguage(LanguageEnum.LanguageEnumChinese);
			break;
		}

		//判断是否已经配置
		SetCurLanguage(Config.Instance.jsConfig.languageEnum);

		if(mLanguageObjCur == null)
		{
			Debuger.LogError("InitLanagerControl mLanguageObjCur is null plat = " + RuntimePlatform.IPhonePlayer + " language = " + Application.systemLanguage);
			SetCurLanguage(LanguageEnum.LanguageEnumChinese);
		}

		Debuger.Log("set language success, languageEnum = " + mLanguageEnumCur + " tableIndex = " + mLanguageTableIndex + " languageObj = " + mLanguageObjCur + " objEnum = " + mLanguageObjCur.mLanguageEnum);
	}
	
	private void AddLanguage(LanguageEnum languageEnum)
	{
		LanguageObj languageObj = new LanguageObj(languageEnum);
		mLanguageObjDic[languageObj.mLanguageEnum] = languageObj;
		mLanguageObjList.Add(languageObj);
	}

	private void SetCurLanguage(LanguageEnum languageEnum)
	{
		// The Chinese fallback must itself be registered, or the dictionary indexer below throws
		// KeyNotFoundException.
		if(mLanguageObjDic.ContainsKey(languageEnum) == false)
		{
			Debuger.LogError("SetCurLanguage languageEnum Err languageEnum = " + languageEnum);
			languageEnum = LanguageEnum.LanguageEnumChinese;
		}
		
		this.mLanguageObjCur = mLanguageObjDic[languageEnum];
		this.mLanguageEnumCur = languageEnum;
		this.mLanguageTableIndex = mLanguageObjCur.mTableIndex;
	}


	private int GetChineseLanguageAndroid()
	{
		//简体中文
		return 1;
	}

/// <summary>
/// 调用Android中的方法（有返回值的）
/// </summary>
/// <typeparam name="T">The 1st type parameter.</typeparam>
/// <param name="methodName">Android方法名.</param>
/// <param name="param">可变参数.</param>
	private static T AndroidCall<T>(string methodName,params object[] param)
	{
		// Gets the current activity from Unity's UnityPlayer class and calls the named Java method
		// on it, converting the result to T.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo.Call<T>(methodName, param);
	}

/// <summary>
/// 调用Android中的方法（无返回值的）
/// </summary>
/// <param name="methodName">Android方法名.</param>
/// <param name="param">可变参数.</param>
	private static void AndroidCall(string methodName,params object[] param)
	{
		// Same as the generic overload, but the Java method's result is ignored.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call(methodName, param);
	}


}
