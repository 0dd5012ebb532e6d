using UnityEngine;

/// <summary>
/// One skill slot of a fair-arena troop seat. mHeroNamePro is the hero that lends the skill
/// (TroopBattleManager builds its hero data for the link rate); it is null when the slot names no
/// lending hero.
/// </summary>
public class FairSkill
{
    public HeroNamePro mHeroNamePro;
    public SkillPro mSkillPro;

    /// <summary>
    /// From the troop-seat packet: the seat's hero, the skill id, the slot (from 1) and the id of
    /// the hero the skill is taken from (the heroNameProId that FAIL_ARENA_TROOP_SKILL_CHANGE
    /// sends; 0 or an unknown id means none). An unknown skill id is logged and leaves mSkillPro
    /// null.
    /// </summary>
    public FairSkill(HeroNamePro seatHeroNamePro, int skillProId, int slotId, int offerHeroNameProId)
    {
        DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        if (downLoadDataManager.skillProList.ContainsKey(skillProId))
        {
            mSkillPro = downLoadDataManager.skillProList[skillProId];
        }
        else
        {
            Debug.LogError("FairSkill skillPro not found, skillProId = " + skillProId + " slotId = " + slotId);
        }
        if (downLoadDataManager.mHeroNameProList.ContainsKey(offerHeroNameProId))
        {
            mHeroNamePro = downLoadDataManager.mHeroNameProList[offerHeroNameProId];
        }
    }
}
