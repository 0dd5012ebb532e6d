/*
 * Wraps the SendPacket sender for hero, troop, bag, equipment, gem and skill requests. Costed
 * requests first compute a price from user data and ask GlobalModule.IsRequestEnough, passing a
 * delegate that sends the request. GetAllLvCostExpliit and GetUpLvCostExpliit share the temNum
 * field, so the level count must be read after the cost is computed.
 */
using System.Collections.Generic;

public class SendPacket_Song : Singleton<SendPacket_Song>
{
    /// <summary>
    /// Set by GetAllLvCostExpliit and returned by GetUpLvCostExpliit. It is written only when a
    /// level is added, so otherwise it keeps the previous call's value.
    /// </summary>
    private int temNum;

    /// <summary>
    /// Captured once when the singleton is constructed.
    /// </summary>
    SendPacket send = Singleton<SendPacket>.Instance;

    protected SendPacket_Song()
    {
    }

    //英雄升级
    public bool HERO_UP_LV(int heroId, System.Action callBack)
    {
        int costExp = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId].GetThisLvCostExpliit();
        // The cost is the exploit points for the hero's current level; the delegate sends the
        // request and then runs callBack.
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_EXPLOLT, costExp, delegate()
        {
            send.HERO_UP_LV(heroId);
            callBack();
        }))
        {
            // On a true result the request is sent at once, and callBack is not run here.
            send.HERO_UP_LV(heroId);
            return true;
        }
        else
        {
            return false;
        }
    }
    //英雄一键升级
    public bool HERO_UP_ALL_LV(int heroId, System.Action callBack)
    {
        int costExp = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId].GetAllLvCostExpliit();
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_EXPLOLT, costExp, delegate()
        {
            // Unlike HERO_UP_LV, the request is sent only from the delegate; a true result sends
            // nothing.
            send.HERO_LV_UP_QUICK(heroId);
            callBack();
        }))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //英雄转生
    public void HERO_TURN(int heroId, List<int> offerList)
    {
        send.HERO_TURN(heroId, offerList);
    }

    //英雄遣散
    public void HERO_SEND(int heroId)
    {
        send.HERO_SEND(heroId);
    }

    //战术换阵
    public void TROOP_SEAT_CHANGE(int srcSeatId, int desSeatId)
    {
        send.TROOP_SEAT_CHANGE(srcSeatId, desSeatId);
    }

    //换英雄
    public Errcode TROOP_HERO_CHANGE(int seatId, int heroId)
    {
        return send.TROOP_HERO_CHANGE(seatId, heroId);
    }

    //替换装备
    public Errcode TROOP_CHANGE_EQUIP(int seatId, EquipType equipType, int equipId)
    {
        return send.TROOP_CHANGE_EQUIP(seatId, equipType, equipId);
    }

    //释放卡牌
    public void KIT_BAG_SEND(ICard card, int num)
    {
        send.KIT_BAG_SEND(card, num);
    }

    public void KIT_BAG_SEND(TableType tableType, int goodsId, int num)
    {
        send.KIT_BAG_SEND(tableType, goodsId, num);
    }

    //使用道具
    public void KIT_BAG_ITEM_USE(TableType tableType, int goodsId, int num)
    {
        send.KIT_BAG_ITEM_USE(tableType, goodsId, num);
    }

    //装备升级
    public bool EQUIP_UP_LV(int equipId, System.Action callBack)
    {
        EquipData equipData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipId];
        // The silver cost is read from the level table at the equipment's current level.
        int costMoney = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[equipData.tLv].tEquipLvUpCostSliver;
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, costMoney, delegate()
        {
            send.EQUIP_UP_LV(equipId);
            callBack();
        }))
        {
            send.EQUIP_UP_LV(equipId);
            return true;
        }
        else
        {
            return false;
        }
    }

    //装备一键升级
    public bool EQUIP_UP_ALL_LV(int equipId, System.Action callBack)
    {
        EquipData equipData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipId];
        int tLv = equipData.tLv;
        int costMoney = GetAllLvCostExpliit(tLv);

        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, costMoney, delegate()
        {
            send.EQUIP_LV_UP_QUICK(equipId);
           callBack();
        }))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetAllLvCostExpliit(int tLv)
    {
        int costMoney = 0;

        // Walks from the equipment's level up to one below the player's level, adding each level's
        // cost while the running total stays within the current silver. An unaffordable level is
        // skipped rather than ending the walk. Example: silver 100 with costs 40, 70, 30 adds 40,
        // skips 70 and adds 30, giving a total of 70 with temNum one past the third index.
        for (int i = tLv; i < Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV); i++)
        {
            if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) >= (costMoney + Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[i].tEquipLvUpCostSliver))
            {
                costMoney += Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[i].tEquipLvUpCostSliver;
                temNum = i + 1;
            }
        }
        return costMoney;
    }

    /// <summary>
    /// Meaningful only after GetAllLvCostExpliit has run.
    /// </summary>
    public int GetUpLvCostExpliit()
    {
          return temNum;
    }

    //装备转生
    public void EQUIP_TURN(int equipId)
    {
        EquipData equipData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipId];
        int costMoney = equipData.mEquipPro.tTurnCostPrice;
        // Any unmet silver or offer-card requirement returns without sending; no retry delegate is
        // passed here.
        if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, costMoney))
        {
            return;
        }
        List<EquipTurnShowData> equipTurnShowData = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetEquipTurnShowDataList(equipData);
        foreach (EquipTurnShowData data in equipTurnShowData)
        {
            if (!GlobalModule.Instance.IsRequestEnough(data.offerPro.mCard, data.offerPro.tNum))
            {
                return;
            }
        }
        Singleton<UserDataManager>.Instance.mKitBagDataManager.InitBeforeEquipTurnSuccessMsg(equipData);
        send.EQUIP_TURN(equipId);
    }

    //装备镶嵌
    public void EQUIP_ADD_GEM(int equipId, int gemId, int seatId, int  costMoney, AttrType attrType)
    {
        // Cost and currency come from the caller. The delegate sends without showing the loading
        // indicator that a true result shows.
        if (!GlobalModule.Instance.IsRequestEnough(attrType, costMoney, delegate()
        {
            send.EQUIP_ADD_GEM(equipId, gemId, seatId);
        }))
        {
            return;
        }
        send.EQUIP_ADD_GEM(equipId, gemId, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    //装备取下
    public void EQUIP_REMOVE_GEM(int equipId, int seatId)
    {
        send.EQUIP_REMOVE_GEM(equipId,seatId);
    }

    //技能替换
    public void SKILL_CHANGE(int heroId,int slotSeatId,int offerHeroId)
    {
        send.SKILL_CHANGE(heroId, slotSeatId, offerHeroId);
    }
}
