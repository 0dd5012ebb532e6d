/*
 * Defines the shapes that LitJson fills from the config text, matching JSON keys to these public
 * field names; fields absent from the JSON keep the initializer values here.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonConfig
{
    public bool isUseObb;
    public bool isTest;
    public bool isUseTalkingData;
    public bool isUseAppsFlyer;
    public bool isUsePush;
    /// <summary>
    /// The JSON key must match this field's name; Config exposes it as isUseXWLogSdk.
    /// </summary>
    public bool isUseXWLogSDK;
    public bool isUseWxShare;
    public bool isUseTNK;
    public bool isUseWebNotice;

    public string splashPath = string.Empty;
    public LanguageEnum languageEnum = LanguageEnum.LanguageEnumChinese;

    public PlatEnum targetPlat;
    public ForceLoginServerEnum forceLoginServerEnum;
    public List<ConfigVersionInfo> configVersionCodeList = new List<ConfigVersionInfo>();
    public JsonConfig()
    {
    }
}
public class ConfigVersionInfo
{
    public PlatEnum targetPlat;
    public int iosVersion;
    public int androidVersion;

    public string prodectName = "乱舞英雄";
    public string androidPackageName;
    public string androidVersionName;
    public int androidVersionCode;
    public bool isGoogleAndroidProject = true;

    public string iosPackageName;
    public string iosVersionName;

    public MyRuntimePlatform myRuntimePlatform;

    /// <summary>
    /// The parameterless constructor lets the mapper create list elements, and its package and
    /// version name defaults stand until JSON values overwrite them.
    /// </summary>
    public ConfigVersionInfo()
    {
        androidPackageName = "com.example.lwyx";
        androidVersionName = "1.0.0";
        androidVersionCode = 0;

        iosPackageName = "com.example.lwyx";
        iosVersionName = "1.0.0";
    }

    /// <summary>
    /// Used by Config to add an entry for a platform with no listed versions.
    /// </summary>
    public ConfigVersionInfo(PlatEnum platEnum, int iosVersion, int androidVersion)
    {
        targetPlat = platEnum;
        this.iosVersion = iosVersion;
        this.androidVersion = androidVersion;
        androidPackageName = "com.example.lwyx";
        androidVersionName = "1.0.0";
        androidVersionCode = 0;

        iosPackageName = "com.example.lwyx";
        iosVersionName = "1.0.0";
    }
}
