/*
 * Loads the game's configuration tables into this manager's lookup dictionaries, and also runs a
 * few standalone web requests for platform session checks and store payment confirmation. GetData
 * starts LoadData, which either downloads a compressed combined table file or reads an encrypted
 * local copy. It splits the file into sections and, by reflection, calls one private
 * Load<TableName> method per name in the bundled tableName resource, in that order. Each loader
 * parses tab-separated rows into Pro objects and links them to tables loaded earlier, so that
 * list's order is a dependency order. Once every table loads, CheckData runs, DownLoadCallBack
 * fires and the game-entry packet is sent.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;
using LitJson;
using System.Reflection;
public partial class DownLoadDataManger : MonoBehaviour
{
    /// <summary>
    /// Rebuilds mMagicChipProList from newline-separated rows, each parsed by the MagicChipPro
    /// constructor. An empty row is logged and skipped rather than aborting the load.
    /// </summary>
    private void LoadMagicChipPro(string text)
    {
        mMagicChipProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        for (int i = 0; i < strSplit.Length; ++i)
        {
            if (string.IsNullOrEmpty(strSplit[i] ))
            {
                Debuger.LogError(" LoadMagicChipPro Error data was Empty! ");
            }
            else
            {
                MagicChipPro magicChipPro = new MagicChipPro(strSplit[i]);
                // When an id repeats, the first row read is kept and later rows with that id are
                // only logged.
                if( !mMagicChipProList.ContainsKey(magicChipPro.tId))
                {
                    mMagicChipProList.Add(magicChipPro.tId, magicChipPro);
                 }
                else
                {
                    Debuger.LogError(" Load MagicChipPro Error id alread exists ,tid : " + magicChipPro.tId);
                }
            }
        }
        Debuger.Log("Load MagicChipPro over");
    }

    /// <summary>
    /// Unlike the dictionary-backed loaders, this one fills a list, so rows with the same id are
    /// all kept, in file order.
    /// </summary>
    private void LoadRuleRelicForgePro(string text)
    {
        mRuleRelicForgeProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        for (int i = 0; i < strSplit.Length; ++i)
        {
            if (string.IsNullOrEmpty(strSplit[i]))
            {
                Debuger.LogError(" LoadRuleRelicForgePro Error data was Empty! ");
            }
            else
            {
                RuleRelicForgePro ruleRelicForgePro = new RuleRelicForgePro(strSplit[i]);
                mRuleRelicForgeProList.Add(ruleRelicForgePro);
            }
        }
        Debuger.Log("Load RuleRelicForgePro over");
    }



    /// <summary>
    /// Requires a table URL. The check compares against string.Empty only, so a null URL gets past
    /// it; LoadData then rejects an empty path itself. On an empty URL, the server's stop
    /// description is shown and nothing loads.
    /// </summary>
    public void GetData()
    {
        if (string.Empty == Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl)
        {
            Debuger.LogError("tableUrl is Null");

            GlobalModule.Instance.ShowTextTips(Singleton<UserDataManager>.Instance.recommendServerManager.tStopDesc);
            return;
        }
        // Stops every coroutine on this behaviour so that a retry from ShowLoadDataError never
        // runs alongside an earlier LoadData. This also ends any session-check or payment
        // coroutine still pending.
        StopAllCoroutines();

        try
        {
            StartCoroutine(LoadData());
        }
        catch (System.Exception exp)
        {
            Debuger.Log(exp.Message);
        }
    }

    /// <summary>
    /// Sets the shared path field that LoadData also writes, then fetches only the error-code table
    /// from it.
    /// </summary>
    public void LoadErrCodeData()
    {
        path = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        StartCoroutine(StartLoadErrCodeData());
    }

    private IEnumerator StartLoadErrCodeData()
    {
        // The using block disposes the request once LoadErrCodePro has parsed the response text.
        using (WWW www = new WWW(path + "ErrCodePro.txt"))
        {
            yield return www;
            LoadErrCodePro(www.text);
        }
    }

    public void SessionCheck()
    {
        StartCoroutine(SessionCheckEnuma());
    }

    /// <summary>
    /// Starts the coroutine that reports a finished store payment to the store bridge's pay URL.
    /// </summary>
    public void TSotrePayFinish(string txid, string sign, string appid, bool isTest)
    {
        StartCoroutine(TStorePayfinishIEnum(txid ,sign ,appid ,isTest));
    }

    private IEnumerator TStorePayfinishIEnum(string txid, string sign, string appid, bool isTest)
    {
        // The format arguments fill {0} to {3} in order, and isTest becomes the digit 1 or 0. For
        // example, a test purchase ends with "1" in the fourth slot.
        string msg = string.Format(TStoreBridge.mPayUrl,txid ,sign ,appid , isTest ? 1 : 0 );
        Debuger.Log("TStorePayfinishIEnum msg = " + msg);

        WWW assert = new WWW(msg);

        yield return assert;

        if (!string.IsNullOrEmpty(assert.error))
        {
            Debug.LogError("TStorePayfinishIEnum string.IsNullOrEmpty(assert.error) err = " + assert.error+ "  url: "+ msg);
            yield break;
        }
        string backMsg = assert.text;

        Debuger.Log("TStorePayfinishIEnum = " + backMsg);
    }

    /// <summary>
    /// Reads the session id from the SDK of the current platform, sends it to the platform data
    /// manager's sessionUrl, and on an accepted reply logs in with LOGIN_PLAT_BY_TYPE. Only two
    /// platforms are handled; any other logs an error and stops before any request is made.
    /// </summary>
    private IEnumerator SessionCheckEnuma()
    {
        string sid = string.Empty;
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        switch (platEnum)
        {
            case PlatEnum.PlatEnumUC:
                sid = UCGameSdk.GetSid();
                break;
            case PlatEnum.PlatEnumPP:
                sid = PPSdkConnect.mPPSession;
                break;
            default:
                Debug.LogError("SessionCheckEnuma not support, platEnum = " + platEnum);
                yield break;
        }

        string msg = string.Format(GlobalModule.Instance.mPlatDataManager.sessionUrl, sid);
        Debuger.Log(sid);
        Debuger.Log("SessionCheck msg = " + msg);

        WWW assert = new WWW(msg);

        yield return assert;

        // A transport error ends the coroutine after logging, so no login packet is sent.
        if (!string.IsNullOrEmpty(assert.error))
        {
            Debug.LogError("SessionCheckEnuma string.IsNullOrEmpty(assert.error) err = " + assert.error + "  url: " + msg);
            yield break;
        }

        string backMsg = assert.text;
        Debuger.Log("SessionCheckEnuma = " + backMsg);

        switch (platEnum)
        {
            case PlatEnum.PlatEnumUC:
                // This platform replies with pipe-separated text. For "0|12345", res is "0" and
                // uid is "12345"; any other first field ends the check without logging in.
                string[] strTemp = backMsg.Split(new char[] { '|' });

                string res = strTemp[0];

                if ("0" != res)
                {
                    yield break;
                }
                string uid = strTemp[1];
                // The current platform enum is cast directly to the sub-type enum the login packet
                // expects.
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE((PlatTorreTorSubEnum)GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum, uid);
                break;
            case PlatEnum.PlatEnumPP:
                Debug.Log(backMsg);

                // This platform replies with JSON. state.code must print as "1", and the platform
                // id comes from data.accountId; for example
                // {"state":{"code":1},"data":{"accountId":"42"}} logs in with "42".
                JsonData jd = JsonMapper.ToObject(backMsg);

                Debug.Log("jd = " + jd);

                JsonData jdstate = jd["state"];

                Debug.LogError("jdstate = " + jdstate);

                string code = jdstate["code"].ToString();

                Debug.LogError("code = " + code);

                if ("1" != code)
                {
                    Debug.LogError("Login pp code err, code = " + code);
                    yield break;
                }
                string platId = jd["data"]["accountId"].ToString();

                Debug.Log("Login pp platId = " + platId) ;
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE((PlatTorreTorSubEnum)GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum, platId);
                break;
        }
    }

    /// <summary>
    /// Loads every table for the session. It runs as a coroutine so the loading bar can advance
    /// between frames. A parse failure or a section-count mismatch restarts it through ReDownLoad;
    /// a download error stops and offers retry or quit.
    /// </summary>
    private IEnumerator LoadData()
    {
        isTest = Singleton<ServerConfig>.Instance.mIsTest;
        bool NeedReDownload = true;
        localPath = Application.persistentDataPath + "/";
        versionCode = Singleton<UserDataManager>.Instance.recommendServerManager.tTableVersionId;
        int localVersionCode = MyPlayerPrefs.GetTableVersionCode();
        int totalCount = 81;
        int count = 0;
		LoadingManger.Instance.UpdateBar(Mathf.Clamp01(count / (float)totalCount - 0.5f));
        yield return new WaitForEndOfFrame();

        Debug.LogError(" localVersionCode = "
            + localVersionCode
            + " versionCode = "
            + versionCode);
        // The cached copy is reused only outside test mode, and only when the stored version
        // equals both tTableVersionId and tServerLogTableVersionId. For example, local 12, table
        // 12 and log 12 reuse it; a log version of 13 forces a download.
        if (!isTest && localVersionCode == versionCode)
        {
            NeedReDownload = false;

            if (localVersionCode !=
                Singleton<UserDataManager>.Instance.recommendServerManager.tServerLogTableVersionId)
            {
                NeedReDownload = true;
            }
        }

        path =Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;

        // Uses tTableUrl when this client's server version is older than the recommended server's
        // version, and tNewTableUrl otherwise.
        if (Singleton<ServerConfig>.Instance.localServerVersionId < Singleton<UserDataManager>.Instance.recommendServerManager.tServerVersionId)
        {
            path = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        }
        else
        {
            path = Singleton<UserDataManager>.Instance.recommendServerManager.tNewTableUrl;
        }
        Debuger.Log("table download path = " + path);

        PlayerPrefs.SetInt("VersionCode", 0);
        // With no usable URL, the loading scene is closed and the coroutine ends before
        // isFinishDownload is touched.
        if (string.IsNullOrEmpty(path))
        {
            Debuger.LogError("表格地址错误 path = " + path);
            GlobalModule.Instance.CloseSceneLoading();
            yield break;
        }

        // Stays false until every table has parsed and the post-load steps below have run.
        isFinishDownload = false;
        
        Debuger.Log("LoadData start ");
        double now = TimeManager.GetEpochMill();
        Debuger.Log("NeedReDownload" + NeedReDownload);
        if (NeedReDownload)
        {
            // When downloading again, Unity's asset cache is cleared as well.
            Caching.CleanCache();
        }
        // The bundled list holds one table name per line. Line i is paired with section i of the
        // combined file, so both must keep the same order and count. totalCount is replaced here
        // by the real number of names.
        TextAsset txt = Resources.Load("Table/tableName") as TextAsset;

        string Alltxt = txt.text;
        string[] textName = Alltxt.Split(new char[] { '\n' });
        totalCount = textName.Length;
        int textSize = 0;
        string text = string.Empty;
        string tabelName = "TableCombineBook";
		// English players get a separate combined file with the _eng suffix, for both the download
		// and the local cached copy.
		if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo) {
			tabelName += "_eng";
		}
        byte[] BY = new byte[1024 * 1024];
        if (NeedReDownload)
        {
            // The epoch value in the query string makes each request URL distinct, so an
            // intermediate HTTP cache cannot hand back an older copy.
            string downPathName = path + tabelName + ".txt" + "?p=" + TimeManager.GetEpochSyn();
            Debuger.Log("downPathName = " + downPathName);
            WWW assert = new WWW(downPathName);
            while (!assert.isDone)
            {
				// The download fills the first 20 percent of the loading bar.
				LoadingManger.Instance.UpdateBar(assert.progress*0.2f);
                yield return null;
            }
            if (string.IsNullOrEmpty(assert.error))
            {
                textSize += assert.bytesDownloaded;
                BY = assert.bytes;
                // The downloaded bytes are compressed: they are decompressed first, then decoded
                // as UTF-8 into the combined table text.
                text = Encoding.UTF8.GetString(ZipHelper.DeCompress(BY));
            }
            else
            {
                Debuger.LogError("Load " + tabelName + "error" + assert.error);
                ShowLoadDataError();
                yield break;
            }
            // Outside test mode, the decompressed text is stored encrypted under
            // persistentDataPath. This is the copy the branch below decrypts when the versions
            // match next time.
            if (NeedReDownload && !isTest)
            {
                File.Delete(localPath+ tabelName + ".txt");
                File.WriteAllText(localPath + tabelName + ".txt",
                    Encry.Encrypt(text));
            }
        }
        else
        {
                // If the cached file is missing, text stays empty, only the first section can be
                // read, and the count check below triggers ReDownLoad.
                if (File.Exists(localPath + tabelName + ".txt"))
                {
                    text = (Encry.Decrypt(File.ReadAllText(localPath + tabelName + ".txt")));
                }
                else
                {
                    Debuger.LogError("file not found");
                }
        }
        // textSize counts only downloaded bytes, so it is 0 when the cached copy was used.
        Debug.LogError(textSize / 1000f + "k");
        count = 0;
        string[] stringSeparators = new string[] { "----------------" };
        // Sections are separated by a run of sixteen dashes. StringSplitOptions.None keeps empty
        // sections, so section indexes stay aligned with the table-name lines.
        string[] strSplit = text.Split(stringSeparators, StringSplitOptions.None);
        for (int i = 0; i < textName.Length; i++)
        {
            // Trimming removes stray whitespace or a carriage return, so "Load" plus the name
            // matches a method name exactly.
            tabelName = textName[i].Trim();
            // Names beyond the last section are skipped without counting, which makes the count
            // check below fail.
            if (i >= strSplit.Length)
            {
                continue;
            }
            try
            {
                // Calls the private instance method named "Load" plus the table name on the
                // singleton's downLoadDataManager, passing the trimmed section text. A missing
                // method, a bad number or an out-of-range column all throw here; the exception is
                // logged and the whole load restarts.
                typeof(DownLoadDataManger).InvokeMember("Load" + tabelName, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, Singleton<UserDataManager>.Instance.downLoadDataManager, new string[] { strSplit[i].Trim() });
            }
            catch (System.Exception exp)
            {
                Debuger.LogError(exp.ToString());
                ReDownLoad();
                yield break;
            }
            count++;

            // Yields a frame every ten tables and maps progress onto the 20 to 50 percent part of
            // the bar. For example, 40 of 80 tables gives 40/80 × 0.3 + 0.2 = 0.35.
            if (count % 10 == 0)
            {
                yield return null;
                LoadingManger.Instance.UpdateBar(Mathf.Clamp01(count / (float)totalCount * 0.3f + 0.2f));
            }
        }

        // Every listed table must have had a section and loaded without throwing; otherwise the
        // load restarts.
        if (count != totalCount)
        {
            Debuger.LogError("load tableCount not equal count = " + count + " totalCount = " + totalCount);
            ReDownLoad();

            yield break;
        }
        Debuger.Log("Total Size :" + textSize / (1024) + "kb");
        double checkTime = TimeManager.GetEpochMill();
        // CheckData and the callback run only after all tables are in memory, and the game-entry
        // request follows. ENTER_GAME uses the account, password and server id stored in
        // MyPlayerPrefs.
        CheckData();
        if (null != DownLoadCallBack)
        {
            DownLoadCallBack();
        }
        double timeNow = TimeManager.GetEpochMill();
        Debuger.Log(" LoadData Finish cost time = " + (timeNow - now) + " checkDataTime = " + (timeNow - checkTime));

        isFinishDownload = true ;
        string account = MyPlayerPrefs.GetAccount();
        string pwd = MyPlayerPrefs.GetPwd();
        int serverId = MyPlayerPrefs.GetServerId();
        Singleton<SendPacket>.Instance.ENTER_GAME(account, pwd, serverId);

        // Registers the share SDK only when the config enables sharing.
        if (Config.Instance.isUseWxShare)
        {
            WXAPI.Instance.RegisterApp();
        }


        // Forces a collection after the load, once the large combined text and section strings are
        // no longer referenced.
        GC.Collect();
    }
    /// <summary>
    /// Cancels every coroutine and pending Invoke on this behaviour, resets the VersionCode
    /// preference and restarts LoadData from the beginning. The download-or-cache decision is
    /// worked out again from the version codes.
    /// </summary>
    private void ReDownLoad()
    {
        StopAllCoroutines();
        CancelInvoke();
        Debuger.LogError("ReDownload");
        PlayerPrefs.SetInt("VersionCode",0);
        StartCoroutine(LoadData());
    }
    /// <summary>
    /// Offers a retry, which calls GetData and so stops coroutines first, or quitting the
    /// application.
    /// </summary>
    private void ShowLoadDataError()
    {
        GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("DownLoadDataManger_ShowLoadDataError"),
            GetData
            , Application.Quit);
    }

    /// <summary>
    /// Has no empty-row or column check, and uses Dictionary.Add. A repeated id therefore throws,
    /// and that exception travels through the reflective call so that LoadData restarts the load.
    /// Rows are keyed by their id cast to FightingTimeTypeEnum.
    /// </summary>
    private void LoadFightingTimePro(string text)
    {
        mFightingTimePro.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        for (int i = 0; i < strSplit.Length; i++)
        {
            FightingTimePro fightingTimePro = new FightingTimePro(strSplit[i]);
            mFightingTimePro.Add((FightingTimeTypeEnum)fightingTimePro.tId, fightingTimePro);
        }
        Debuger.Log("LoadFightingTimePro Success ");
    }



	/// <summary>
	/// Column layout: id, name, one shard-cost column per hero colour from 1 up to
	/// HeroColorTypeOver minus one, chip pro id, two ignored columns, the two star-eat experience
	/// values, illustration flag, level image, one ignored column, fair-arena flag, fair-arena
	/// skill count and a pipe-separated exclusion list. Only rows with fewer than 2 columns are
	/// skipped; a row that is short further on throws and restarts the load.
	/// </summary>
	private void LoadHeroNamePro(string text)
	{
		mHeroNameProList.Clear ();
		string[] strSplit = text.Split(new char[] { '\n' });

		int minLen = 2;

		foreach (string line in strSplit)
		{
			string[] oneData = line.Split('\t');
			if (oneData.Length < minLen)
			{
				Debuger.LogError("LoadHeroNamePro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
				continue;
			}
			int index = 0;
			HeroNamePro heroNamePro = new HeroNamePro();
			heroNamePro.tId = int.Parse(oneData[index++].Trim());
			heroNamePro.tName = oneData[index++].Trim();
			// Every colour column is read so that index stays aligned, but a HeroChipPro is
			// created only for colours up to HeroColorTypeWhite whose cost is above 0. A cost of 0
			// leaves that colour out of mChipCostList.
			for (int i = 1; i < (int) HeroColorTypeEnum.HeroColorTypeOver; ++i)
			{
				int needChip = int.Parse(oneData[index++].Trim());
				if (i > (int) HeroColorTypeEnum.HeroColorTypeWhite)
				{
					continue;
				}
				if (needChip <= 0)
				{
					continue;
				}
				HeroChipPro heroChipPro = new HeroChipPro();
				heroChipPro.mHeroColorTypeEnum = (HeroColorTypeEnum) i;
				if (needChip > 0)
				{
					heroChipPro.mNeedChipNum = needChip;
				}

				heroNamePro.mChipCostList [heroChipPro.mHeroColorTypeEnum] = heroChipPro;

			}
			heroNamePro.tChipProId = int.Parse (oneData [index++].Trim ());
			index+=2;
			heroNamePro.tStarEatSelfExp = int.Parse(oneData[index++].Trim());
			heroNamePro.tStarEatOtherExp = int.Parse(oneData[index++].Trim());
			heroNamePro.tIsIllustrationsShow = int.Parse(oneData[index++].Trim());
			heroNamePro.heroLvShowImg = oneData [index++].Trim ();
			index++;
			heroNamePro.tIsUseInFairArena = int.Parse (oneData [index++].Trim ());
			heroNamePro.tFairArenaSkillNum = int.Parse (oneData [index++].Trim ());
			string excludeSkillNumStr = oneData [index++].Trim ();
			// An exclusion field of "3|7" sets keys 3 and 7 in mFairArenaExcludeDic to 1. An empty
			// field adds nothing.
			if (string.Empty != excludeSkillNumStr) 
			{
				string[] excludeArr = excludeSkillNumStr.Split ('|');
				foreach (string idStr in excludeArr) 
				{
					int id = int.Parse (idStr.Trim ());
					heroNamePro.mFairArenaExcludeDic [id] = 1;
				}
			}

                // Assigning through the indexer means a repeated id replaces the earlier row; the
                // last one wins.
                mHeroNameProList [heroNamePro.tId] =heroNamePro;
	
		}
		Debuger.Log("LoadHeroNamePro Success ");
	}

    /// <summary>
    /// Depends on tables that must be loaded earlier in the name list: countries, skills, rankers,
    /// hero colours, hero speech and hero names. A hero with an unknown colour is left out
    /// entirely. Other missing references are logged or left null, and the hero is still stored.
    /// </summary>
    private void LoadHeroPro(string text)
    {
        heroProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 16;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');

            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadHeroPro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            HeroPro heroPro = new HeroPro();
            int index = 0;
            heroPro.tId = int.Parse(oneData[index++].Trim());
            heroPro.tName = oneData[index++].Trim();
            heroPro.tImgName = oneData[index++].Trim();
            // int.Parse accepts leading and trailing whitespace, so the untrimmed numeric columns
            // here parse the same as trimmed ones.
            heroPro.tCountryID = (CountryTypeEnum)(int.Parse(oneData[index++]));
            // TryGetValue leaves mCountryPro null when the country is unknown.
            mCountryProList.TryGetValue(heroPro.tCountryID, out heroPro.mCountryPro);
            heroPro.tCountryName = oneData[index++].Trim();
            heroPro.tSkillId = int.Parse(oneData[index++]);
            // A skill id of 0 or less means the hero has no skill. An unknown positive id falls
            // back to the skill stored under 2031, and if that entry is also absent the lookup
            // throws and the load restarts.
            if (heroPro.tSkillId > 0)
            {

                if (skillProList.ContainsKey(heroPro.tSkillId))
                {
                    heroPro.mSkillPro = skillProList[heroPro.tSkillId];
                }
                else
                {
                    heroPro.mSkillPro = skillProList[2031];
                    Debuger.LogError("LoadHeroPro skillPro not found, skillProId = " + heroPro.tSkillId + "  heroProId = " + heroPro.tId);
                }
            }
            heroPro.tRankerId = int.Parse(oneData[index++].Trim());
            rankerProList.TryGetValue(heroPro.tRankerId, out heroPro.mRankerPro);

            heroPro.tLeader = int.Parse(oneData[index++].Trim());
            heroPro.tAtk = int.Parse(oneData[index++].Trim());
            heroPro.tHp = int.Parse(oneData[index++].Trim());
            heroPro.tDefend = int.Parse(oneData[index++].Trim());
            heroPro.tAtkSort = int.Parse(oneData[index++].Trim());

            heroPro.tColorType = (HeroColorTypeEnum)(int.Parse(oneData[index++].Trim()));

            // Skipping here drops the hero before its remaining columns are read, so later tables
            // that look it up by id will not find it.
            if (!mHeroColorProList.ContainsKey(heroPro.tColorType))
            {
                Debuger.LogError("LoadHeroPro HeroColorPro not found, heroProId = " +heroPro.tId +" colorType = "+ heroPro.tColorType);
                continue;
            }
            heroPro.mHeroColorPro = mHeroColorProList[heroPro.tColorType];

            heroPro.tColorTypeImg = oneData[index++].Trim();
            heroPro.tCostOffer = int.Parse(oneData[index++].Trim());
            heroPro.tIsCanBuy = int.Parse(oneData[index++].Trim());
            heroPro.tLvIncRankerNum = int.Parse(oneData[index++].Trim());
            heroPro.tHitRate = int.Parse(oneData[index++].Trim());
            heroPro.tCritRate = int.Parse(oneData[index++].Trim());
            heroPro.tAvoidRate = int.Parse(oneData[index++].Trim());
            heroPro.tSkillCritRate = int.Parse(oneData[index++].Trim());
            heroPro.tMinHurt = int.Parse(oneData[index++].Trim());
            heroPro.tBlockRateRate = int.Parse(oneData[index++].Trim());
            heroPro.tTurnAtkRate = int.Parse(oneData[index++].Trim());
            heroPro.tNextProId = int.Parse(oneData[index++].Trim());
            heroPro.tBeforeProId = int.Parse(oneData[index++].Trim());
            heroPro.tMaxLv = int.Parse(oneData[index++].Trim());
            heroPro.tMinLv = int.Parse(oneData[index++].Trim());
            heroPro.tIsCanTurn = int.Parse(oneData[index++].Trim());
            heroPro.tHeadPixelX = int.Parse(oneData[index++].Trim());
			heroPro.tHeadPixelY = int.Parse(oneData[index++].Trim());
            heroPro.tHeroSpeakProId = int.Parse(oneData[index++].Trim());

            if (heroPro.tHeroSpeakProId > 0)
            {
                if (mHeroSpeakProList.ContainsKey(heroPro.tHeroSpeakProId))
                {
                    heroPro.mHeroSpeakPro = mHeroSpeakProList[heroPro.tHeroSpeakProId];
                }
                else
                {
                    Debuger.LogError("LoadHeroPro heroSpeakPro not fond,heroSpeakProId ="+heroPro.tHeroSpeakProId + " "+ heroPro.tId);
                }
            }
            heroPro.tSex = (SexType)(int.Parse(oneData[index++].Trim()));
			heroPro.tHeroNameProId = int.Parse (oneData [index++].Trim ());

			// Links in both directions: the hero is appended to its name entry's hero list, and it
			// is attached to the shard-cost entry for its colour when that entry exists.
			if (mHeroNameProList.ContainsKey (heroPro.tHeroNameProId)) 
			{
				heroPro.mHeroNamePro = mHeroNameProList [heroPro.tHeroNameProId];
				heroPro.mHeroNamePro.mHeroProList.Add(heroPro);
				// The shard cost of this name for this colour summons this hero (ItemComposeHero).
				HeroChipPro chipCost;
				if (heroPro.mHeroNamePro.mChipCostList.TryGetValue(heroPro.tColorType, out chipCost)) chipCost.mHeroPro = heroPro;
			} 
			else 
			{
				Debuger.LogError ("load HeroData heroNamePro not found, heroProId = " + heroPro.tId + " heroNameProId = " + heroPro.tHeroNameProId);
			}
            heroPro.skillInfoList.Clear();

            heroPro.tSaleNum = int.Parse(oneData[index++].Trim());
            heroPro.tHeroDesc = oneData[index++].Trim();
            // A repeated hero id replaces the earlier entry.
            heroProList[heroPro.tId] = heroPro;
        }
        Debuger.Log("LoadHeroPro Success ");
    }

    /// <summary>
    /// Needs the country and hero tables loaded first. A row pointing at an unknown country or hero
    /// is logged and skipped, so it never appears in mRoleSelectHeroProList.
    /// </summary>
    private void LoadRoleSelectHeroPro(string text)
    {
        mRoleSelectHeroProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 2;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');
            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadRoleSelectHeroPro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            RoleSelectHeroPro roleSelectHeroPro = new RoleSelectHeroPro();
            int index = 0;
            roleSelectHeroPro.tId = int.Parse(oneData[index++].Trim());
            CountryTypeEnum countryTypeEnum = (CountryTypeEnum)(int.Parse(oneData[index++].Trim()));
            if (!mCountryProList.ContainsKey(countryTypeEnum))
            {
                Debuger.LogError("LoadRoleSelectHeroPro country not found, countryId = " + countryTypeEnum
                    + " id = " + roleSelectHeroPro.tId);
                continue;
            }
            roleSelectHeroPro.mCountryPro = mCountryProList[countryTypeEnum];
            int heroId = int.Parse(oneData[index++].Trim());
            if (!heroProList.ContainsKey(heroId))
            {
                Debuger.LogError("LoadRoleSelectHeroPro heroPro not found, heroProId = " + heroId
                    + " id = " + roleSelectHeroPro.tId);
                continue;
            }
            roleSelectHeroPro.mHeroPro = heroProList[heroId];
            mRoleSelectHeroProList[roleSelectHeroPro.tId] = roleSelectHeroPro;
        }
        Debuger.Log("LoadRoleSelectHeroPro Success ");
    }

    /// <summary>
    /// Rows are keyed by the id cast to ColorEnum, and a repeated id replaces the earlier row.
    /// </summary>
    private void LoadColorPro(string text)
    {
        mColorProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 2;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');
            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadColorPro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            ColorPro colorPro = new ColorPro();
            int index = 0;
            colorPro.tId = (ColorEnum)(int.Parse(oneData[index++].Trim()));
            colorPro.tName = oneData[index++].Trim();
            colorPro.tRGB = oneData[index++].Trim();
            mColorProList[colorPro.tId] = colorPro;
        }
        Debuger.Log("LoadColorPro Success ");
    }

    /// <summary>
    /// Each row reads five columns into a CommonColorTypePro keyed by its enum value; the last row
    /// with a given key wins.
    /// </summary>
    private void LoadCommonColorTypePro(string text)
    {
        mCommonColorTypeList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 2;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');
            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadColorPro LoadCommonColorTypePro expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            CommonColorTypePro commonColorTypePro = new CommonColorTypePro();
            int index = 0;
            commonColorTypePro.tCommonColorTypeEnum = (CommonColorTypeEnum)(int.Parse(oneData[index++].Trim()));
            commonColorTypePro.tName = oneData[index++].Trim();
            commonColorTypePro.tRGBColor = oneData[index++].Trim();
            commonColorTypePro.tBgSpriteName = oneData[index++].Trim();
            commonColorTypePro.tBgSpriteName2 = oneData[index++].Trim();
            mCommonColorTypeList[commonColorTypePro.tCommonColorTypeEnum] = commonColorTypePro;
        }
        Debuger.Log("LoadCommonColorTypePro Success ");
    }

    /// <summary>
    /// Each row reads eleven columns. The name is stored untrimmed, while the image and icon are
    /// trimmed. The open-hero-colour column is cast to HeroColorTypeEnum without a range check.
    /// </summary>
    private void LoadRankerPro(string text)
    {
        rankerProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 7;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');
            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadRankerPro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            RankerPro rankerPro = new RankerPro();
            int index = 0;
            rankerPro.tId = int.Parse(oneData[index++].Trim());
            rankerPro.tName = oneData[index++];
            rankerPro.tHp = int.Parse(oneData[index++]);
            rankerPro.tAtk = int.Parse(oneData[index++]);
            rankerPro.tDefend = int.Parse(oneData[index++]);
            rankerPro.tCostForage = int.Parse(oneData[index++]);
            rankerPro.tCd = int.Parse(oneData[index++]);
            rankerPro.tRankerType = (RankerTypeEnum)(int.Parse(oneData[index++]));
            rankerPro.tImg = oneData[index++].Trim();
            rankerPro.tOpenHeroColor = (HeroColorTypeEnum)(int.Parse(oneData[index++]));
            rankerPro.tIcon = oneData[index++].Trim();
            rankerProList[rankerPro.tId] = rankerPro;
        }
        Debuger.Log("LoadRankerPro Success");
    }

    /// <summary>
    /// All four effect ids are stored, zeros included, and InitSkillEffectPro resolves them against
    /// mSkillEffectProList, so the effect table must load before this one. The two skill-time
    /// columns use 0 for none; an unknown non-zero id is only logged.
    /// </summary>
    private void LoadSkillPro(string text)
    {
        skillProList.Clear();
        string[] strSplit = text.Split(new char[] { '\n' });
        int minLen = 10;
        foreach (string line in strSplit)
        {
            string[] oneData = line.Split('\t');
            if (oneData.Length < minLen)
            {
                Debuger.LogError("LoadSkillPro columnNumErr expect columnNum = " + minLen + " reality columnNum = " + oneData.Length);
                continue;
            }
            SkillPro skillPro = new SkillPro();
            int index = 0;
            skillPro.tId = int.Parse(oneData[index++].Trim());
            skillPro.tCostEnergy = int.Parse(oneData[index++]);
            skillPro.tSkillName = oneData[index++];
            skillPro.tUseCd = int.Parse(oneData[index++]);
            skillPro.effectProIdList.Add(int.Parse(oneData[index++]));
            skillPro.effectProIdList.Add(int.Parse(oneData[index++]));
            skillPro.effectProIdList.Add(int.Parse(oneData[index++]));
            skillPro.effectProIdList.Add(int.Parse(oneData[index++]));
            skillPro.tImg = oneData[index++].Trim();
            skillPro.tAudioStr = oneData[index++].Trim();
            skillPro.tDesc = oneData[index++].Trim();
            for (int i = 0; i < 2; ++i)
            {
                int skillTimeId = int.Parse(oneData[index++]);
                if (skillTimeId != 0)
                {
                    if (mSkillTimePro.ContainsKey(skillTimeId))
                    {
                        skillPro.skillTimeProList.Add(mSkillTimePro[skillTimeId]);
                    }
                    else
                    {
                        Debuger.LogError(string.Format("skillTimePro id not found ! id :+ {0} in tempSKillPro id : {1}", skillTimeId, skillPro.tId));
                    }
                }
            }

            skillPro.InitSkillEffectPro(mSkillEffectProList);
            skillProList[skillPro.tId] = skillPro;
        }
        Debuger.Log("LoadSkillPro Success");
    }

    /// <summary>
    /// Loads four small tables from resources bundled with the app, with no network use, so error
    /// codes and loading-screen content exist before any download.
    /// </summary>
    public void LoadErrcodeLocal()
    {
        TextAsset txt = Resources.Load("Table/ErrCodePro") as TextAsset;

        string text = txt.text;

        LoadErrCodePro(text);

        txt = Resources.Load("Table/LoadingShowHeroPro") as TextAsset;
        LoadLoadingShowHeroPro(txt.text);

        txt = Resources.Load("Table/LoadingShowTipsPro") as TextAsset;
        LoadLoadingShowTipsPro(txt.text);

        txt = Resources.Load("Table/SceneStrPro") as TextAsset;
        LoadSceneStrPro(txt.text);
    }

    /// <summary>
    /// Reads three consecutive columns (table type, item id, count) starting at index and advances
    /// index by three, even when the result is null. For example, index 4 reads columns 4, 5 and 6
    /// and leaves index at 7.
    /// </summary>
    public RewardGoodPro CreateRewardPro(string[] strSplit, ref int index ,bool isNeedShowErr = true)
    {
        TableType tableType = (TableType)(int.Parse(strSplit[index++].Trim()));
        int itemId = int.Parse(strSplit[index++].Trim());
        int itemNum = int.Parse(strSplit[index++].Trim());
        return CreateRewardPro(tableType , itemId ,itemNum ,isNeedShowErr);
    }

    /// <summary>
    /// Resolves a reward by looking its id up in the dictionary for its table type, and stores that
    /// Pro in mCard together with the count. It returns null for TABLE_TYPE_NONE, for an unknown
    /// type or for an id that is missing. isNeedShowErr silences the log only for the runes,
    /// magic-chip and magic-equip cases.
    /// </summary>
    public RewardGoodPro CreateRewardPro(TableType tableType , int rewardGoodsId ,int rewardNum, bool isNeedShowErr = true)
    {
        RewardGoodPro reward = new RewardGoodPro();
        reward.mRewardNum = rewardNum;

        switch (tableType)
        {
            case TableType.TABLE_TYPE_NONE:
                return null;
            case TableType.TABLE_TYPE_NORMA_ITEM:
                if (mItemProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mItemProList[rewardGoodsId];
                }
                else
                {
                    Debuger.LogError("load rewardPro, itemPro not found, rewardGoodId = " + rewardGoodsId);
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_EQUIP:
                if (mEquipProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mEquipProList[rewardGoodsId];
                }
                else
                {
                    Debuger.LogError("load rewardPro, equipPro not found equiprProId = " + rewardGoodsId);
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_GEM:
                if (mGemProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mGemProList[rewardGoodsId];
                }
                else
                {
                    Debuger.LogError("load rewardPro, gemPro not found gemProId = " + rewardGoodsId);
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_HERO:
                if (heroProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = heroProList[rewardGoodsId];
                }
                else
                {
                    Debuger.LogError("load rewardPro, heroPro not found heroProId = " + rewardGoodsId);
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_ATTR:
                // For attribute rewards, the goods id is cast to AttrType and used as the
                // dictionary key.
                if (mUserAttrProList.ContainsKey((AttrType)rewardGoodsId))
                {
                    reward.mCard = mUserAttrProList[(AttrType)rewardGoodsId];
                }
                else
                {
                    Debuger.LogError("load rewardPro userAttrPro not found, attrType = " + rewardGoodsId);
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_RUNES:
                if (mRunesProDic.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mRunesProDic[rewardGoodsId];
                }
                else
                {
                    if (isNeedShowErr)
                    {
                        UnityEngine.Debug.LogError("create reward runesPro not found, runesProId " + rewardGoodsId);
                    }
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_MAGIC_CHIP:
                if (mMagicChipProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mMagicChipProList[rewardGoodsId];
                }
                else
                {
                    if (isNeedShowErr)
                    {
                        UnityEngine.Debug.LogError("create reward MagicChipPro not found, rewardGoodsId " + rewardGoodsId);
                    }
                    return null;
                }
                break;
            case TableType.TABLE_TYPE_MAGIC:
                if (mMagicEquipProList.ContainsKey(rewardGoodsId))
                {
                    reward.mCard = mMagicEquipProList[rewardGoodsId];
                }
                else
                {
                    if (isNeedShowErr)
                    {
                        UnityEngine.Debug.LogError("create reward MagicEquipPro not found, rewardGoodsId " + rewardGoodsId);
                    }
                    return null;
                }
                break;
            default:
                Debuger.LogError("CreateRewardPro tableType err, tableType = " + tableType);
                return null;
        }
        return reward;
    }

    /// <summary>
    /// Appends only rewards that resolved; unresolved ones are dropped after CreateRewardPro has
    /// logged them.
    /// </summary>
    private void AddRewardGoodPro(List<RewardGoodPro> rewardGoodList , TableType tableType, int rewardGoodsId, int rewardNum)
    {
        RewardGoodPro reward = CreateRewardPro(tableType, rewardGoodsId, rewardNum);
        if(null != reward)
        {
            rewardGoodList.Add(reward);
        }
    }
}
