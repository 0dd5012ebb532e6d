/*
 * Shows one recharge reward entry. Init reads a PayOneReward, shows its two descriptions and the
 * icon of the first reward good, and sets the background from the pay count. If that good is a
 * hero chip item, Init keeps the hero data so that tapping the icon opens the hero skill popup.
 */
using UnityEngine;
using XmlConfig;

public class RechBtnScript : MonoBehaviour 
{
    public GoodsScript goods;
    public  UIAtlas lobbyAtlas;
    public  UIAtlas heroAtals;
    public  UISprite img;
    public  UISprite backGround;
    public  UISprite DoneSprite;
    public  UILabel nameLab;
    public  UILabel explanLab;
    public  UIGrid grid;

    PayOneRewardPro mPayOnePro;
    ItemPro itemPro;
    HeroPro mHeroPro;
    RewardGoodPro mRewardGoodPro;
    System.Collections.Generic.List<RewardGoodPro> rewardGoodProList;
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = BtnOnClick;
        UIEventListener.Get(img.gameObject).onClick = ShowHero;

    }
    public  void Init(PayOneReward payOneReward)
    {
        mPayOnePro = payOneReward.mPayOneRewardPro;
        //玩家名称
        nameLab.text = mPayOnePro.tUserSeeDesc;
        //描述
        explanLab.text = mPayOnePro.tRewardDesc;
        
        //充值后接受的东西
        rewardGoodProList = mPayOnePro.mRuleRewardPro.mRewardGoodProList;
        // Only the first reward good is shown, so the list must hold at least one entry; an empty
        // list throws ArgumentOutOfRangeException.
        mRewardGoodPro = rewardGoodProList[0];

        if (mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {

            // Attribute rewards take their sprite name straight from lobbyAtlas, while every other
            // type is resolved through KitBagAtlasManager.
            img.atlas = lobbyAtlas;
            img.spriteName = mRewardGoodPro.mCard.GetImg();
        }
        else if (mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {

            mRewardGoodPro = mPayOnePro.mRuleRewardPro.mRewardGoodProList[0];
            KitBagAtlasManager.Instance.SetSprite(img, mRewardGoodPro.mCard.GetImg());
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img, mRewardGoodPro.mCard.GetImg());
        }

        // mHeroPro is set only for normal items of chip type. It is not cleared here, so for any
        // other reward it keeps whatever value it already had.
        if (mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            ItemPro mHeroItemPro = mRewardGoodPro.mCard as ItemPro;
            if (mHeroItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
            {

                mHeroPro = mHeroItemPro.mHeroPro;
            }
        }

        // 是否可以领奖
        if (payOneReward.tPayNum > 1)
        {
            DoneSprite.gameObject.SetActive(true);
            backGround.spriteName = "kelingjiang";
        }
        else
        {
            DoneSprite.gameObject.SetActive(false);
            backGround.spriteName = "renwudi";
        }

    }

    private void BtnOnClick(GameObject sender)
    {

    }

    private void ShowHero(GameObject sender)
    {
        if (mHeroPro != null)
        {
            GameObject showHeroGameObject = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
            ShowHeroSkillManager showHeroSkillManager = showHeroGameObject.GetComponent<ShowHeroSkillManager>();
            // The popup receives the star level of the first reward good along with the chip's
            // hero.
            showHeroSkillManager.Init(mHeroPro, mRewardGoodPro.tStarLv);
        }
        else
        {
            Debuger.LogError("rech heroPro not found");
        }
    }
}
