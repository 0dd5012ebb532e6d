/*
 * Holds row types for several tab-separated tables. Each constructor splits one line on tabs and
 * reads the columns in a fixed order with a running index k, so the data's column order must
 * match. Many rows resolve ids against dictionaries on
 * Singleton<UserDataManager>.Instance.downLoadDataManager, so those tables must already be loaded.
 * StarSoulLayerPro in turn reads dictionaries whose values are StarSoulPro and StarSoulLinePro
 * rows. Missing ids are usually logged through Debuger.LogError and leave a null or skipped entry,
 * while FightDialoguePro rows are ordered through CompareTo.
 */
using UnityEngine;
using System;
/// <summary>
/// 战斗对话表，用于战斗动画
/// </summary>
public class FightDialoguePro : System.IComparable
{
    public int FightDialogueID;  //战斗对话ID
    public int AtkRound;         //第几轮攻击
    public int AtkTurn;          //第几次动作，以回合为单位
    public int SpeakSort;        //说话优先级（说话顺序）
    public HeroPro SpeakHero;    //说话者
    public string Conversation;  //说话内容
    public int TipsId;
    public bool NotEnemy;        // 0是，1否。如果需要第三方AI控制的不算敌人AI，那么设为1。否则默认0。（对我方双AI有用，对敌方没影响）

    /// <summary>
    /// Reads eight columns in order: dialogue id, round, turn, speak order, hero id, conversation
    /// text, tips id and the NotEnemy value.
    /// </summary>
    public FightDialoguePro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        FightDialogueID = int.Parse(infos[k++].Trim());                   //战斗对话ID
        AtkRound = int.Parse(infos[k++].Trim());                          //第几轮攻击
        AtkTurn = int.Parse(infos[k++].Trim());                           //第几次动作，以回合为单位
        SpeakSort = int.Parse(infos[k++].Trim());                         //说话优先级（说话顺序）
        int heroSystemID = int.Parse(infos[k++].Trim());                  //说话heroID
        // A hero id of 0 means no speaker, and SpeakHero is left null.
        if (0 != heroSystemID)
        {
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.ContainsKey(heroSystemID))
            {
                //魔王（固定形象）由于10001 id在数据库
                //表里没有，增加特殊处理
                if(10001 == heroSystemID)
                {
                    // Only tId is set on this HeroPro; all its other fields keep their default
                    // values.
                    HeroPro magicKing = new HeroPro();
                    magicKing.tId = 10001;
                    this.SpeakHero = magicKing;
                }
                else
                {
                    // Any other unknown hero id is logged, and SpeakHero stays null.
                    Debuger.LogError("没有这个英雄" + heroSystemID);
                }
            }
            else
            {
                SpeakHero = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[heroSystemID];   //说话者
            }
        }
        else
        {
            SpeakHero = null;
        }
        Conversation = infos[k++].Trim();                                 //说话内容
        TipsId = int.Parse(infos[k++].Trim());
        // A column value of 0 gives true, and any other value gives false; for example, 1 gives
        // false.
        NotEnemy = (0 == int.Parse(infos[k++].Trim())) ? true : false;
    }
    /// <summary>
    /// 比较
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // Sorts by dialogue id first, then round, turn and speak order. For example, two rows with
        // id 5 and round 2 fall through to AtkTurn, so turn 1 sorts before turn 3; only when the
        // turns also match does SpeakSort decide.
        FightDialoguePro temp = obj as FightDialoguePro;
        int result = FightDialogueID.CompareTo(temp.FightDialogueID);
        if (result != 0) return result;
        result = AtkRound.CompareTo(temp.AtkRound);
        if (result != 0) return result;
        result = AtkTurn.CompareTo(temp.AtkTurn);
        if (result != 0) return result;
        result = SpeakSort.CompareTo(temp.SpeakSort);
        return result;
    }
}


public struct AudioInf
{
    /// <summary>
    /// 游戏音效编号
    /// </summary>
    public int AudioId;       
    /// <summary>
    /// 是否随机
    /// </summary>
    public bool IsRandom;
    /// <summary>
    /// 随机数
    /// </summary>
    public int MaxNum;
    /// <summary>
    /// 目录
    /// </summary>
    public string Directory;

    /// <summary>
    /// Reads four columns: id, random flag, max number and directory.
    /// </summary>
    public AudioInf(string info)
    {
        string[] infos = info.Split('\t');
        // This length check only logs. Parsing continues either way and still reads four columns.
        if (infos.Length< 3)
            Debuger.LogError("LoadAudioInf columNumErr ,reality columNum= "+infos.Length);
        int k = 0;
        AudioId = int.Parse(infos[k++].Trim());                           
        // Only a value of exactly 1 makes IsRandom true; 0, 2 or any other number gives false.
        IsRandom = (1 == int.Parse(infos[k++].Trim())) ? true : false;     
        MaxNum = int.Parse(infos[k++].Trim());
        Directory = infos[k++].Trim();
    }

}

[Serializable]
public struct SkillTimePro
{
    public int tSkillId;
    /// <summary>
    /// 动作的时间
    /// </summary>
    public float tTime0;
    /// <summary>
    /// 动作的第几帧
    /// </summary>
    public int tFrame0;
    /// <summary>
    /// 动作是否可以循环
    /// </summary>
    public bool tLoop0;

    /// <summary>
    /// 动作的时间
    /// </summary>
    public float tTime1;
    /// <summary>
    /// 动作的第几帧
    /// </summary>
    public int tFrame1;
    /// <summary>
    /// 动作是否可以循环
    /// </summary>
    public bool tLoop1;


    /// <summary>
    /// 动作的时间
    /// </summary>
    public float tTime2;
    /// <summary>
    /// 动作的第几帧
    /// </summary>
    public int tFrame2;
    /// <summary>
    /// 动作是否可以循环
    /// </summary>
    public bool tLoop2;


    /// <summary>
    /// 动作的时间
    /// </summary>
    public float tTime3;
    /// <summary>
    /// 动作的第几帧
    /// </summary>
    public int tFrame3;
    /// <summary>
    /// 动作是否可以循环
    /// </summary>
    public bool tLoop3;

    /// <summary>
    /// 伤害结算的时间
    /// </summary>
    public float tDamageTime;

    public float tPreTime;

    public int tSkillClass;

   
   
    /// <summary>
    /// 动作0持续时间
    /// </summary>
    public float tTime0Wait;
   

    /// <summary>
    /// 替换特效
    /// </summary>
    public int tReplaceEffect;

    /// <summary>
    /// Reads eighteen columns. After the skill id come four action slots, each with time, frame and
    /// loop flag. Then follow damage time, pre time, skill class, slot-0 wait and replace effect.
    /// </summary>
    public SkillTimePro(string info)
    {
        string[] infos = info.Split('\t');
        // The check only logs when there are fewer than three columns; the reads below still
        // expect all eighteen.
        if (infos.Length < 3)
            Debuger.LogError("LoadSkillTimePro columNumErr ,reality columNum= " + infos.Length);
        int k = 0;
        tSkillId = int.Parse(infos[k++].Trim());
        // float.Parse uses the current culture, so the decimal separator in the data has to match
        // it.
        tTime0 = float.Parse(infos[k++].Trim());
        tFrame0 = int.Parse(infos[k++].Trim());
        // Each loop flag is true only for a column value of 1.
        tLoop0 = (1 == int.Parse(infos[k++].Trim())) ? true : false;

        tTime1 = float.Parse(infos[k++].Trim());
        tFrame1 = int.Parse(infos[k++].Trim());
        tLoop1 = (1 == int.Parse(infos[k++].Trim())) ? true : false;

        tTime2 = float.Parse(infos[k++].Trim());
        tFrame2 = int.Parse(infos[k++].Trim());
        tLoop2 = (1 == int.Parse(infos[k++].Trim())) ? true : false;

        tTime3 = float.Parse(infos[k++].Trim());
        tFrame3 = int.Parse(infos[k++].Trim());
        tLoop3 = (1 == int.Parse(infos[k++].Trim())) ? true : false;

        tDamageTime = float.Parse(infos[k++].Trim());

        tPreTime = float.Parse(infos[k++].Trim());

        tSkillClass = int.Parse(infos[k++].Trim());

        
        tTime0Wait = float.Parse(infos[k++].Trim());
     
        tReplaceEffect=int.Parse(infos[k++].Trim());

    }

}

public class TipsPro
{
    public int TipsID;
    public float x;
    public float y;
    public float length;
    public float width;
    public int kind;

    /// <summary>
    /// Reads six columns in order: id, x, y, length, width and kind.
    /// </summary>
    public TipsPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        TipsID = int.Parse(infos[k++].Trim());
        x = float.Parse(infos[k++].Trim());
        y = float.Parse(infos[k++].Trim());
        length = float.Parse(infos[k++].Trim());
        width = float.Parse(infos[k++].Trim());
        kind = int.Parse(infos[k++].Trim());
    }
}


public class PropsLootPro
{
    public int ProId;
    public string title;
    public string Detail;
    /// <summary>
    /// Reads three columns: id, title and detail, each trimmed.
    /// </summary>
    public PropsLootPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        ProId = int.Parse(infos[k++].Trim());
        title = infos[k++].Trim();
        Detail = infos[k++].Trim();
    }
}

public class StarSoulPro
{
    /// <summary>
    /// ID
    /// </summary>
    public int tId;
    /// <summary>
    /// 星魂名称
    /// </summary>
    public string tName;
    /// <summary>
    /// 图标
    /// </summary>
    public string tImg;
    /// <summary>
    /// 属性加成总和
    /// </summary>
    public AdditionData additionData;
    /// <summary>
    /// 四个效果的名字
    /// </summary>
    public int[] tEffectId = new int[4];
    /// <summary>
    /// 消耗
    /// </summary>
    public int[] tCostItemId = new int[3];
    /// <summary>
    /// 消耗数量
    /// </summary>
    public int[] tCostItemNum = new int[3];
    /// <summary>
    /// 效果List
    /// </summary>
    public System.Collections.Generic.List<GemEffectPro> tEffectList = new System.Collections.Generic.List<GemEffectPro>();
    /// <summary>
    /// 消耗List;
    /// </summary>
    public System.Collections.Generic.Dictionary<ItemPro,int> CostItemDic = new System.Collections.Generic.Dictionary<ItemPro,int>();

    /// <summary>
    /// Column layout: id, name, image, four effect ids, then three interleaved pairs of cost item
    /// id and count, for thirteen columns in all.
    /// </summary>
    public StarSoulPro(string info)
    {
        additionData = new AdditionData();
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());
        tName = infos[k++].Trim();
        tImg = infos[k++].Trim();
        for (int i = 0; i < tEffectId.Length; i++)
        {
            tEffectId[i] = int.Parse(infos[k++].Trim());
        }

        // Ids and counts alternate. For example, columns 7 and 8 are item 0's id and count, and
        // columns 9 and 10 are item 1's.
        for (int i = 0; i < tCostItemId.Length; i++)
        {
            tCostItemId[i] = int.Parse(infos[k++].Trim());
            tCostItemNum[i] = int.Parse(infos[k++].Trim());
        }

        // Each effect found is added to tEffectList, and its AdditionData is summed into
        // additionData. An id of 0 is skipped without a log, and any other missing id is logged.
        // This means tEffectList holds only the effects that were found, so its length can be less
        // than four.
        for (int i = 0; i < tEffectId.Length; i++)
        {
	        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tEffectId[i]))
                {
	                GemEffectPro gemEffectPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[tEffectId[i]];
		            additionData += new AdditionData(gemEffectPro);
                    tEffectList.Add(gemEffectPro);
	        }
	        else
	        {
                if (tEffectId[i] == 0)
                    continue;
		        Debuger.LogError("没有这种效果，效果id为" + tEffectId[i]);
	        }
        }
        // Each cost id is resolved to its ItemPro, which becomes the dictionary key with the count
        // as value. Dictionary.Add throws if the same ItemPro appears twice. A missing id,
        // including 0, is logged, and that cost is left out.
        for (int i = 0; i < tCostItemId.Length; i++)
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList.ContainsKey(tCostItemId[i]))
            {
                CostItemDic.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[tCostItemId[i]],tCostItemNum[i]);
            }
            else
            {
                Debuger.LogError("道具id错误，道具id为" + tCostItemId[i]);
            }
        }

    }

}


public class StarSoulLinePro
{
    /// <summary>
    /// ID
    /// </summary>
    public int tId;
    /// <summary>
    /// 星魂名称
    /// </summary>
    public int tName;
    /// <summary>
    /// 层级
    /// </summary>
    public int tLay;
    /// <summary>
    /// 属性加成总和
    /// </summary>
    public AdditionData additionData;
    /// <summary>
    /// 四个效果的名字
    /// </summary>
    public int[] tEffectId = new int[4];
    /// <summary>
    /// 消耗
    /// </summary>
    public int[] tCostSoulId = new int[4];
    /// <summary>
    /// 效果List
    /// </summary>
    public System.Collections.Generic.List<GemEffectPro> EffectProList = new System.Collections.Generic.List<GemEffectPro>();
    /// <summary>
    /// Column layout: id, tName as an integer, layer, four effect ids, then four cost soul ids, for
    /// eleven columns. The cost soul ids are stored but not resolved here.
    /// </summary>
    public StarSoulLinePro(string info)
    {
        additionData = new AdditionData();
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());
        tName = int.Parse(infos[k++].Trim());
        tLay= int.Parse(infos[k++].Trim());
        for (int i = 0; i < tEffectId.Length; i++)
        {
            tEffectId[i] = int.Parse(infos[k++].Trim());
        }

        for (int i = 0; i < tCostSoulId.Length; i++)
        {
            tCostSoulId[i] = int.Parse(infos[k++].Trim());
        }

        // This works the same way as the StarSoulPro effect loop: found effects are summed into
        // additionData and listed, id 0 is skipped without a log, and other missing ids are
        // logged.
        for (int i = 0; i < tEffectId.Length; i++)
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tEffectId[i]))
            {
                GemEffectPro gemEffectPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[tEffectId[i]];
                additionData += new AdditionData(gemEffectPro);
                this.EffectProList.Add(gemEffectPro);

            }
            else
            {
                if (tEffectId[i] == 0)
                    continue;
                Debuger.LogError("没有这种效果，效果id为" + tEffectId[i]);
            }
        }

    }

}
/// <summary>
/// 星魂层
/// </summary>
public class StarSoulLayerPro
{
    /// <summary>
    /// ID
    /// </summary>
    public int tId;
    /// <summary>
    /// 属性加成总和
    /// </summary>
    public AdditionData additionData;
    /// <summary>
    /// 12个星魂的id
    /// </summary>
    public int[] tSoul = new int[12];
    /// <summary>
    /// 6个星魂线路的id
    /// </summary>
    public int[] tLine = new int[6];
    /// <summary>
    /// 星魂对应表
    /// </summary>
    public System.Collections.Generic.List<StarSoulPro> starSoulProList;
    /// <summary>
    /// 星魂线路对应表
    /// </summary>
    public System.Collections.Generic.List<StarSoulLinePro> starSoulLineProList;
    /// <summary>
    /// Reads one id, twelve soul ids and six line ids, for nineteen columns in total. additionData
    /// ends up as the sum of all twelve souls' and all six lines' own additionData.
    /// </summary>
    public StarSoulLayerPro(string info)
    {
        additionData = new AdditionData();
        starSoulProList = new System.Collections.Generic.List<StarSoulPro>();
        starSoulLineProList = new System.Collections.Generic.List<StarSoulLinePro>();
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());

        for (int i = 0; i < tSoul.Length; i++)
        {
            tSoul[i] = int.Parse(infos[k++].Trim());
            // The dictionary is indexed directly, so every soul id must already be in
            // mStarSoulProDic; otherwise a KeyNotFoundException is thrown.
            StarSoulPro pro= Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulProDic[tSoul[i]];
            starSoulProList.Add(pro);
            additionData = additionData + pro.additionData;
        }
        
        for (int i = 0; i < tLine.Length; i++)
        {
            tLine[i] = int.Parse(infos[k++].Trim());
            // Likewise, every line id must already be in mStarSoulLineProDic before this row is
            // parsed.
            StarSoulLinePro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLineProDic[tLine[i]];
            starSoulLineProList.Add(pro);
            additionData = additionData + pro.additionData;
        }

    }
}
/// <summary>
/// 挂机奖励，接口表的挂机奖励。
/// </summary>
public class OnlineRewardPro
{
    public int tId;
    /// <summary>
    /// 挂机时间(分钟)
    /// </summary>
    public int tOnlineTime;
    /// <summary>
    /// 是否需要显示
    /// </summary>
    public bool tIsNeedShow;
    /// <summary>
    /// 用户看到的描述1-30个字
    /// </summary>
    public string tUserSeeDesc;
    /// <summary>
    /// 奖励描述
    /// </summary>
    public string tRewardDesc;
    /// <summary>
    /// 奖励B表的ID
    /// </summary>
    public RuleRewardPro tReward;
    /// <summary>
    /// Reads six columns: id, online minutes, show flag, user text, reward text and reward id. Only
    /// a flag value of 1 sets tIsNeedShow.
    /// </summary>
    public OnlineRewardPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());
        tOnlineTime = int.Parse(infos[k++].Trim());
        int IsNeedShow = int.Parse(infos[k++].Trim());
        tIsNeedShow = (IsNeedShow == 1) ? true : false;
      
        tUserSeeDesc = infos[k++].Trim();
        tRewardDesc = infos[k++].Trim();
        int tReward_ = int.Parse(infos[k++].Trim());
        // An unknown reward id is logged, and tReward stays null.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(tReward_))
        {
            tReward = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[tReward_];
        }
        else
        {
            Debuger.LogError("没有RewardId:" + tReward_);
        }
    }
}

/// <summary>
/// 新手奖励。
/// </summary>
public class NewRewardPro
{
    public int tId;
    /// <summary>
    /// 用户看到的描述1-30个字
    /// </summary>
    public string tUserSeeDesc;
    /// <summary>
    /// 奖励描述
    /// </summary>
    public string tRewardDesc;
    /// <summary>
    /// 奖励B表的ID
    /// </summary>
    public RuleRewardPro tReward;
    /// <summary>
    /// Reads four columns: id, user text, reward text and reward id. An unknown reward id is
    /// logged, and tReward stays null.
    /// </summary>
    public NewRewardPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());

        tUserSeeDesc = infos[k++].Trim();
        tRewardDesc = infos[k++].Trim();
        int tReward_ = int.Parse(infos[k++].Trim());
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(tReward_))
        {
            tReward = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[tReward_];
        }
        else
        {
            Debuger.LogError("没有RewardId:" + tReward_);
        }
    }
}

/// <summary>
/// 公告
/// </summary>
public class AnnouncementPro
{
    public int tId;
    /// <summary>
    /// 标题
    /// </summary>
    public string tTitle;
    /// <summary>
    /// 正文
    /// </summary>
    public string tContent;
    /// <summary>
    /// 落款
    /// </summary>
    public string tInscribe;
    public AnnouncementPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        // On any failure, the error is logged with the id read so far, the index and the raw line,
        // and then rethrown so the caller still sees it. Because k++ runs before the parse or
        // read, k is one past the failing column; for example, a bad id column logs index 1.
        try
        {
            tId = int.Parse(infos[k++].Trim());

            tTitle = infos[k++].Trim();
            // Each "|" in the body becomes a newline followed by two spaces.
            tContent = infos[k++].Trim().Replace("|", "\n  ");
            tInscribe = infos[k++].Trim();
        }
        catch (System.Exception e)
        {
            Debuger.LogError(e.ToString() + "ID:" + tId + " index " + k + "   \ntext " + info);
            throw e;
        }
    }
}
/// <summary>
/// 攻略，招募，手册
/// </summary>
public class RaidersPro
{
    public int tId;
    /// <summary>
    /// 标题
    /// </summary>
    public string tTitle;
    /// <summary>
    /// 正文
    /// </summary>
    public string tContent;
    public RaidersPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());
        tTitle = infos[k++].Trim();
        // The body is not trimmed. Existing newlines are removed first and "|" is turned into "\n"
        // afterwards, so only "|" marks line breaks. Swapping the two Replace calls would erase
        // the breaks just inserted.
        tContent = infos[k++].Replace("\n", string.Empty).Replace("|", "\n");

    }
}
/// <summary>
/// 玩法说明
/// </summary>
public class ExplanationPro
{
    public int tId;
    /// <summary>
    /// 标题
    /// </summary>
    public string tTitle;
    /// <summary>
    /// 正文
    /// </summary>
    public string tContent;
    public ExplanationPro(string info)
    {
        string[] infos = info.Split('\t');
        int k = 0;
        tId = int.Parse(infos[k++].Trim());
        tTitle = infos[k++].Trim();
        // This uses the same conversion as RaidersPro: raw newlines are dropped, then "|" becomes
        // a newline.
        tContent = infos[k++].Replace("\n", string.Empty).Replace("|", "\n");

    }
}
