/*
 * Tracks two kinds of tutorial guide: the main guide, stored in mGuideData and advanced step by
 * step, and a triggered guide held in mTriggerGuideEnum, which is set by level-up, first gate
 * clear or main task hooks. While a trigger is set, GuideProFinish and GuideClear act only on it
 * and leave the main guide alone. Progress goes to the server through SendPacket, and start,
 * finish and fail events go to MyTdgaWrap. InitGuideData must run first, because GuideProFinish
 * and GuideClear read mGuideData.
 */
using System.Collections.Generic;
using System.IO;
using System;


public class GuideData
{
    public int tIsFinish;
    public int[] mValue;
    public GuildeProIdEnum mGuildeProIdEnum;
    public GuidePro mGuidePro;

    public GuideData()
    {

    }
}

public class GuideDataManager
{
    public GuideData mGuideData;
    //触发引导
    public GuildeProIdEnum mTriggerGuideEnum;

    public GuideDataManager()
    {
    }

    public void InitGuideData(BinaryReader br)
    {
        mGuideData = null;
        
        GuildeProIdEnum guideProId = (GuildeProIdEnum)br.ReadInt32();
        mGuideData = new GuideData();
        mGuideData.mGuildeProIdEnum = guideProId;

        //容错，客户端找不到数据的情况下，补全现有引导
        GuidePro guidePro = GetGuidePro(guideProId);
        if (guidePro == null)
        {
            mGuideData.mGuildeProIdEnum = 0; 
        }

        mGuideData.tIsFinish = br.ReadInt32();

        //加入二次引导功能后，客户端这边对判定所有引导都完成的判定修改为服务器发过来的最大引导步骤ID已完成
        if (mGuideData.tIsFinish == 1 && mGuideData.mGuildeProIdEnum == Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxGuideProId)
        {
            guidePro = null;
            mGuideData.mGuildeProIdEnum = 0;
        }

        MyTdgaWrap.GuideStart(mGuideData.mGuildeProIdEnum);
        Debuger.Log(mGuideData.mGuildeProIdEnum);
        mGuideData.mGuidePro = guidePro;
        // Three progress counters, set to zero here and again each time the guide advances.
        mGuideData.mValue = new int[3];
        for(int i = 0; i < 3; i++)
        {
            mGuideData.mValue[i] = 0;
        }
    }

    public GuidePro GetGuidePro(GuildeProIdEnum guideProId)
    {
        // Find returns the first matching entry or null, so the result is the step-1 row of that
        // guide.
        return
                Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.Find(o => o.tId == guideProId && o.tStepId == 1);
    }

    public void GuideProFinish(GuideSendTypeEnum sendType)
    {
        //触发引导完成直接return
        //策划也要求最好触发式引导不要有后续引导
        if (mTriggerGuideEnum != 0)
        {
            Debuger.Log("finish trigger Guide, guideTriggerId = " + mTriggerGuideEnum);
            MyTdgaWrap.GuideFinish(mTriggerGuideEnum);
            GuidePro guidePro =  Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.Find(o => o.tId == mTriggerGuideEnum);
            Debuger.Log("guidetrigger finish guideId = " + mTriggerGuideEnum);
            if (guidePro != null)
            {
                MyTdgaWrap.GuideFinish(mTriggerGuideEnum);
                GuidePro nextGuidePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.Find(o => o.tId == guidePro.tNextGuideId);
                
                Debuger.Log("guide trigger finish guidePro.tNextGuideId = " + guidePro.tNextGuideId + " nextGuidePro = " + nextGuidePro);
                if(nextGuidePro != null)
                {
                    Debuger.Log("GuideProFinish to nextGuide, guideId = " + nextGuidePro.tId);
                    mTriggerGuideEnum = nextGuidePro.tId;
                }
                else
                {
                    mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
                }
            }
            else
            {
                mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
            }

            return;
        }

        Debuger.Log("call guidePro finish sendType = " + sendType);
        if (mGuideData.mGuidePro == null)
        {
            Debuger.LogError("GuideProFinish GuidePro is null " );
            if (mTriggerGuideEnum != 0)
            {
                MyTdgaWrap.GuideFinish(mTriggerGuideEnum);
                mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
            }

            return;
        }

        // A finish event of another send type is ignored, so the guide only advances on its own
        // type.
        if(mGuideData.mGuidePro.mGuideSendTypeEnum != sendType)
        {
            return;
        }

        GuildeProIdEnum srcProId = mGuideData.mGuidePro.tId;

        List<GuidePro> guideProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList;
        //为了防止进根本没引导的界面告诉服务器引导跳到下一条的bug
        int nowIndex = guideProList.IndexOf(mGuideData.mGuidePro);

        // Scans forward from the current row to the first row with a different guide id, skipping
        // any further steps of the same guide: for rows with ids 5, 5, 6, starting at the first 5
        // moves the guide to 6. If no such row exists, the guide stays where it is.
        for (int i = nowIndex; i < guideProList.Count; i++)
        {
            GuidePro nextGuidePro = guideProList[i];
            if (nextGuidePro.tId != mGuideData.mGuidePro.tId)
            {
                mGuideData.mGuidePro = nextGuidePro;

                MyTdgaWrap.GuideFinish(mGuideData.mGuildeProIdEnum);
                mGuideData.mGuildeProIdEnum = nextGuidePro.tId;
                if (srcProId != GuildeProIdEnum.GUIDE_PRO_ID_MAX)
                {
                    MyTdgaWrap.GuideStart(mGuideData.mGuildeProIdEnum);
                }

                for (int j = 0; j < mGuideData.mValue.Length; j++)
                {
                    mGuideData.mValue[j] = 0; 
                }

                break;
            }   
        }

        // Finishing the max guide ends the main guide, whatever the scan found.
        if (srcProId == Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxGuideProId)
        {
            mGuideData.mGuidePro = null;
            mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
        }

        Debuger.Log("src proId = " + srcProId + " now.mGuildeProIdEnum = " + mGuideData.mGuildeProIdEnum);

        // The server is told the id that was finished, not the new one.
        Singleton<SendPacket>.Instance.GUIDE_FINISH(srcProId);
    }

    public void GuideClear()
    {
        //有触发引导直接return
        if (mTriggerGuideEnum != 0)
        {
            MyTdgaWrap.GuideFail(mTriggerGuideEnum, "跳过触发引导");
            mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;

            return;
        }

        // A guide that is already finished is not cleared again, and nothing is sent.
        if (mGuideData.mGuildeProIdEnum == GuildeProIdEnum.GUIDE_PRO_ID_BASE)
        {
            Debuger.LogError("GuideClear guide is finish already");
            return;
        }
        mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
        mGuideData.mGuidePro = null;

        MyTdgaWrap.GuideFail(mTriggerGuideEnum, "跳过强制引导");
        Singleton<SendPacket>.Instance.GUIDE_CLEAR();
    }

    public void GuideTriggerLv(int srcLv, int nowLv)
    {
        // Only a real level increase can trigger a guide; equal or lower levels are logged and
        // ignored.
        if(nowLv <= srcLv)
        {
            Debuger.LogError("GuideTriggerLv lv err, srcLv = " + srcLv + " nowLv = " + nowLv);
            return;
        }

        Dictionary<int, GuideTriggerPro> guideTriggerProLvList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProLvList;
        
        // Levels are checked in ascending order and the loop stops at the first one with a
        // trigger, so at most one guide fires per call: going from level 4 to 7 with triggers at 6
        // and 7, only level 6 fires.
        for (int i = srcLv + 1; i <= nowLv; i++)
        {
            if(guideTriggerProLvList.ContainsKey(i))
            {
                GuideTriggerPro guideTriggerPro = guideTriggerProLvList[i];

                // In the lobby the guide is created at once, and in fighting only the trigger id
                // is stored. In any other scene nothing is stored, but GuideStart is still called
                // with the current trigger value.
                if (GlobalModule.Instance.currentScene == "Lobby")
                {
                    mTriggerGuideEnum = guideTriggerPro.tGuideProId;
                    LobbyManager.Instance.CreateGuide();
                    Debuger.Log("levelup TriggerGuide, in lobby " );
                }
                else if(GlobalModule.Instance.currentScene == "Fighting")//在副本界面不加引导
                {
                    mTriggerGuideEnum = guideTriggerPro.tGuideProId;
                    Debuger.Log("levelup TriggerGuide, in fighting ");
                }
                else
                {
                    Debuger.LogError("GuideTriggerLv scene err, sceneName = " + GlobalModule.Instance.currentScene);
                }

                Debuger.Log("levelUp triggerGuide, srcLv = " + srcLv + " nowLv = " + nowLv + " triggerLv = " + i + " GuideProId = " + guideTriggerPro.tGuideProId + " triggerId = " + guideTriggerPro.tId);
                MyTdgaWrap.GuideStart(mTriggerGuideEnum);

                break;
            }
        }
    }

    //副本触发引导
    public void GuideTriggerGate(int gateId, int isWin, int srcMaxGateId, int srcMaxGateIsWin)
    {
        //胜利了才触发副本引导
        if(isWin == 0)
        {
            return;
        }

        //之前通关过，不触发引导
        if(gateId != srcMaxGateId)
        {
            return;
        }

        //通关，并且是第一次通关
        if(srcMaxGateIsWin > 0)
        {
            return;
        }

        // Reaching this point means a first win on the previous frontier gate; only gates with a
        // configured trigger set one.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProGateList.ContainsKey(gateId))
        {
            GuideTriggerPro guideTriggerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProGateList[gateId];
            mTriggerGuideEnum = guideTriggerPro.tGuideProId;

            Debuger.Log("GuideTriggerGate gateId = " + gateId + " guideId = " + guideTriggerPro.tGuideProId + " triggerId = " + guideTriggerPro.tId);
            
            MyTdgaWrap.GuideStart(mTriggerGuideEnum);
        }
    }

    /// <summary>
    /// 新手剧情引导触发--触发入口任务
    /// </summary>
    /// <param name="taskMainProId"></param>
    public void GuideTriggerTaskMain(int taskMainProId)
    {  
        // Unlike the level trigger, this creates the lobby guide without checking the current
        // scene.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProTaskMainList.ContainsKey(taskMainProId))
        {     
            GuideTriggerPro guideTriggerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProTaskMainList[taskMainProId];
            mTriggerGuideEnum = guideTriggerPro.tGuideProId;

			LobbyManager.Instance.CreateGuide ();
			Debuger.Log("GuideTriggerTaskMain success taskMainProId = " + taskMainProId + " mTriggerGuideEnum = " + mTriggerGuideEnum + " triggerId = " + guideTriggerPro.tId);

            MyTdgaWrap.GuideStart(mTriggerGuideEnum);
        }
    }
}
