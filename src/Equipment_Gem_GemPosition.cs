/*
 * Manages one gem socket on a piece of equipment: it shows the socket's state, accepts gems
 * dragged onto it and reports the outcome to the dragged item. Init sets the socket from slot
 * data, and ChangeGem starts the swap. ChangeGem can go through up to two confirmation tips
 * (isHaved) before GetChange runs. The equipment's gemDict, keyed by gem type id, is shared
 * between sockets so that only one gem of each type can be fitted. GetChange updates that
 * dictionary and sends the change to the server.
 */
using UnityEngine;

public class Equipment_Gem_GemPosition : MonoBehaviour {

    public UISprite Icon;

    public Equipment_Gem equipment_Gem;
    public GemData gemData;
    public int positionId;
    /// <summary>
    /// Set on each accepted drop; not read elsewhere in this class.
    /// </summary>
    private GemDropItem gemDropItem;
    /// <summary>
    /// Only a locked socket (closed, seat id 2 or lower) sets this to false, and ChangeGem then
    /// refuses every drop.
    /// </summary>
    bool enable = true;

    public EquipSlotData equipSlotData;

    /// <summary>
    /// The gem and drag item from the latest ChangeGem call, kept so the confirmation callbacks can
    /// reach them.
    /// </summary>
    GemData data;
    GemDropItem item;

    bool judge;


    /// <summary>
    /// An open socket shows its gem's image, or "kong" when empty. Closed seats 0–2 show "suo" and
    /// turn off drops. Higher closed seats get a blank sprite and keep enable as it was.
    /// </summary>
    public void Init(EquipSlotData data)
    {
        equipSlotData = data;
        positionId = data.mSeatId;
        if (data.mIsOpen)
        {
            if (data.mGemData != null)
            {

                gemData = data.mGemData;
                Icon.spriteName = data.mGemData.mGemPro.tImg;
            }
            else
            {
                Icon.spriteName = "kong";
            }
        }
        else
        {
            if (positionId <= 2)
            {
                Icon.spriteName = "suo";
                enable = false;
            }
            else
            {
                Icon.spriteName = string.Empty;
            }
        }
    }


    /// <summary>
    /// A refused drop calls item.GetResult(false), which makes the bag icon visible again. When the
    /// socket already holds a gem, the player must confirm replacing it before the type check in
    /// isHaved runs.
    /// </summary>
    public void ChangeGem(GemData data ,GemDropItem item)
    {
        this.data = data;
        this.item = item;
       
        if (!enable)
        {
            item.GetResult(false);
            return;
        }
         gemDropItem = item;
         judge = false;

        if(gemData != null)
         {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("Equipment_Gem_GemPosition_ChangeGem_ShowTips"), () => { isHaved(); }
          , () =>
            {
                item.GetResult(false);
                judge = false;
            });
            
        }
         else
         {
             isHaved();
         }
    }
    /// <summary>
    /// Enforces one gem per type on the equipment. If the type is already fitted, it may only
    /// replace the gem in this same socket, after a second confirmation. Any other socket holding
    /// that type makes the drop fail with a tip.
    /// </summary>
    private void isHaved()
    {
        if (equipment_Gem.gemDict.ContainsKey(data.mGemPro.tGemTypeId))//查找符文类型 有判断等级 没有 则更换  
         {

            if (gemData != null && gemData.mGemPro.tGemTypeId == data.mGemPro.tGemTypeId)
            {

                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("Equipment_Gem_GemPosition_isHaved_ShowTips"), () =>
                         {


                             GetChange();
                         }
           , () =>
             {

                 item.GetResult(false);
                 judge = false;
             });
            }
            else
            {
                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("Equipment_Gem_GemPosition_isHaved_ShowTips1"));
                item.GetResult(false);
            }
         }
         else
         {
             GetChange();
         }
    }

    /// <summary>
    /// Swaps the socket's gem in gemDict. If the type is already listed, the entry whose value is
    /// the old gem is pointed at the new one. Otherwise the new type is added, and any entry for
    /// the old gem is left as it is. The server is then told the gem id and seat, and the counts
    /// are redrawn.
    /// </summary>
    void GetChange()
    {
        
        GemData oldGem = gemData;
        gemData = data;
        Icon.spriteName = data.mGemPro.tImg;

        if (equipment_Gem.gemDict.ContainsKey(gemData.mGemPro.tGemTypeId))
        {
            foreach (var item in equipment_Gem.gemDict)
            {
                if (item.Value == oldGem)
                {
                    equipment_Gem.gemDict[item.Key] = gemData;
                    break;
                }
            }
        }
        else
        {
            equipment_Gem.gemDict.Add(data.mGemPro.tGemTypeId, gemData);
        }

       
        equipment_Gem.SendPack(data.GetId(), positionId);
        equipment_Gem.InitGemNum();
    }

    /// <summary>
    /// Called by NGUI on click. gemData may be null for an empty socket and is passed on as it is.
    /// </summary>
    void OnClick()
    {
        if (this == null)
        {
            Debuger.Log("OnClick is Empty");
        }

        equipment_Gem.ShowGemDetail(gemData, this);

    }

    /// <summary>
    /// Resets only the icon and the local gem; gemDict is not changed here.
    /// </summary>
    public void RemoveGem()
    {
        Icon.spriteName = "EmptyGem";
        gemData = null;
    }
}
