/*
 * Fills a hero detail panel from one HeroData. The description comes from heroPro, every other
 * label reads from totalAdditionData, and the same hero is then handed to the friend chip manager.
 */
using UnityEngine;

public class HeroDetailManager : MonoBehaviour {
    public UILabel HeroIntroduce;
    public UILabel HeroAtkGrow;
    public UILabel HeroHpGrow;
    public UILabel heroDefGrow;
    public UILabel HeroAtk;
    public UILabel HeroHp;
    public UILabel HeroDef;
    public UILabel HeroLead;

    public FriendChipShowManager mFriendChipShowManager;

      
    public UILabel HeroCrit;
    public UILabel HeroAvoid;
    public UILabel HeroHit;
    public UILabel HeroAtkSort;
    public UILabel HeroSkillCrit;
    public UILabel HeroBlock;
    public UILabel HeroMinHurt;
    public UILabel HeroTurnAtk;


    public void Init(HeroData data){
        // Each label below is dereferenced without a null check, so all serialized labels and
        // mFriendChipShowManager must be assigned before Init is called.
        AdditionData totalAddData = data.totalAdditionData;
        HeroIntroduce.text = data.heroPro.tHeroDesc;
        HeroAtkGrow.text = totalAddData.atkGrowUp.ToString();
        HeroHpGrow.text = totalAddData.hpGrowUp.ToString();
        heroDefGrow.text = totalAddData.defendGrowUp.ToString();
        HeroAtk.text = totalAddData.atk.ToString();
        HeroHp.text = totalAddData.hp.ToString();
        HeroDef.text = totalAddData.defend.ToString();
        HeroLead.text = totalAddData.leader.ToString();


        // Rate stats are shown as the raw number with a percent sign appended, e.g. critRate 15
        // displays as "15%". minHurt is the only value in this block shown without one.
        HeroCrit.text = totalAddData.critRate.ToString() + "%";
        HeroAvoid.text = totalAddData.avoidRate.ToString() + "%";
        HeroHit.text = totalAddData.hitRate.ToString() + "%";
        HeroAtkSort.text = totalAddData.atkSort.ToString() + "%";
        HeroSkillCrit.text = totalAddData.skillCritRate.ToString() + "%"; 
        HeroBlock.text = totalAddData.blockRateRate.ToString() + "%";   
        HeroMinHurt.text = totalAddData.minHurt.ToString();
        HeroTurnAtk.text = totalAddData.turnAtkRate.ToString()+"%";


        mFriendChipShowManager.Init(data);
    }


  
}
