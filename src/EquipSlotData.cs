/*
 * Two plain holders: one gem slot's open flag, gem and owner, and a post-turn message whose
 * SetIsOpenNumSlot flags whether the new config allows more gems than mBeforeEquipPro.
 */
using UnityEngine;

// 保存每个装备孔的信息
public class EquipSlotData
{
    public bool mIsOpen;
    public GemData mGemData;
    public int mSeatId;
    public EquipData mEquipData;
}


// 承载传递装备转职成功之后的传递的信息
public class EquipTurnSuccessMsg
{
    public EquipPro mBeforeEquipPro;
    public bool mIsOpenNumSlot;

    public void SetIsOpenNumSlot(EquipData equipData)
    {
        if (equipData.mEquipPro.tMaxGemNum > mBeforeEquipPro.tMaxGemNum)
        {
            mIsOpenNumSlot = true;
        }
        else
        {
            mIsOpenNumSlot = false;
        }
    }
}
