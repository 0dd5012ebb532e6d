/*
 * Holds build and feature settings as a lazily created singleton parsed from a JSON text asset,
 * and exposes them through read-only properties that forward to the parsed JsonConfig.
 * Per-platform version entries are looked up in the parsed list and created with zero versions on
 * first request, so later calls return the same object.
 */
using UnityEngine;
using System;


public class Config
{
    public JsonConfig jsConfig = new JsonConfig();
    private static Config config = null;

    public Config()
    {
    }

    public static Config Instance
    {
        get
        {
            if (config != null)
                return config;
            // With no text asset, or when parsing throws, the instance keeps the default
            // JsonConfig from its field initializer, so every flag reads false; the error is only
            // logged.
            TextAsset txt = GlobalModule.Instance.config;
            if (txt == null)
            {
                config = new Config();
            }
            else
            {
                config = new Config();
                try
                {
                    config.jsConfig = LitJson.JsonMapper.ToObject<JsonConfig>(txt.text);
                }
                catch (Exception ex)
                {
                    Debuger.LogError("Json Error:" + ex);
                }
            }
            return config;
        }
        set
        {
            // Assigning any value just clears the cache, so the next read rebuilds the instance
            // from the asset.
            config = null;
        }
    }

    public bool isTest
    {
        get
        {
            return jsConfig.isTest;
        }
    }

    public bool isUseTalkingData
    {
        get
        {
            return jsConfig.isUseTalkingData;
        }
    }

    public bool isUseAppsFlyer
    {
        get
        {
            return jsConfig.isUseAppsFlyer;
        }
    }

    public bool isUsePush
    {
        get
        {
            return jsConfig.isUsePush;
        }
    }

    public bool isUseXWLogSdk
    {
        get
        {
            return jsConfig.isUseXWLogSDK;
        }
    }

    public bool isUseWxShare
    {
        get
        {
            return jsConfig.isUseWxShare;
        }
    }

    public bool isUseTNK
    {
        get
        {
            return jsConfig.isUseTNK;
        }
    }

    public bool isUseWebNotice
    {
        get
        {
            return jsConfig.isUseWebNotice;
        }
    }


    public PlatEnum targetPlat
    {
        get
        {
            return jsConfig.targetPlat;
        }
    }

    public ConfigVersionInfo configVersionInfo
    {
        get
        {
            PlatEnum p = jsConfig.targetPlat;
            // Find returns the first entry for the platform; a new one with versions 0 and 0 is
            // appended to the in-memory list when none exists.
            ConfigVersionInfo o = jsConfig.configVersionCodeList.Find((info) => info.targetPlat == p);
            if (o == null)
            {
                o = new ConfigVersionInfo(p, 0, 0);
                jsConfig.configVersionCodeList.Add(o);
            }
            return o;
        }
    }

    public ConfigVersionInfo GetConfigVersionInfo(PlatEnum targetPlat)
    {
        // Same lookup as configVersionInfo, but for a given platform rather than the configured
        // target.
        ConfigVersionInfo o = jsConfig.configVersionCodeList.Find((info) => info.targetPlat == targetPlat);
        if (o == null)
        {
            o = new ConfigVersionInfo(targetPlat, 0, 0);
            jsConfig.configVersionCodeList.Add(o);
        }
        return o;
    }

    public ForceLoginServerEnum forceLoginServerEnum
    {
        get
        {
            return jsConfig.forceLoginServerEnum;
        }
    }

    public bool isUseObb
    {
        get
        {
            return jsConfig.isUseObb;
        }
    }
}
