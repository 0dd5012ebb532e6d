/*
 * Drives the equipment level-up panel. Init shows the current and next level, the silver cost and
 * the per-level gem effects. Two buttons send a single level-up or a quick multi-level request.
 * Received opcodes come in through PacketManager events, which are subscribed while the panel is
 * enabled. They redraw the panel through Refresh and play a progress-bar fill once for each level
 * gained. levelCount and isAnimation are shared by OnReceive and the AddSoldier coroutine so that
 * repeated responses queue extra fills.
 */
using UnityEngine;
using System.Collections;

public class Equipment_LevelUp : MonoBehaviour
{
    public EquipmentManager equipmentManager;
    public EquipData equipData;

    public UISprite equipPic;
    public UILabel equipName;
    public UILabel equipLevel;

    public UILabel equipAtk;

    public UILabel Store;
    public UILabel Cast;

    public UIButton ConfirmBtn;
    public UIButton quickConfirmBtn;

    public UIProgressBar ProgressBar;
    public GameObject trans;

    /// <summary>
    /// Number of progress-bar fills still owed; each level-up response adds one.
    /// </summary>
    int levelCount = 0;
    bool isAnimation;
    /// <summary>
    /// Progress added on each 0.02 s animation step, so one fill from 0 takes 20 steps (about 0.4
    /// s).
    /// </summary>
    float num = 0.05f;

    /// <summary>
    /// A null item only sets the cost label. equipLevel is written up to three times: first as
    /// "lv→lv+1", then replaced if IsLvFull, then replaced again if tLv has reached tMaxLv.
    /// </summary>
    public void Init(EquipData data)
    {
        if (data == null)
        {
            Cast.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_Cast");
            return;
        }

        Debuger.Log("init");
        equipData = data;
        KitBagAtlasManager.Instance.SetSprite(equipPic, data.GetImg());
        equipPic.spriteName = data.mEquipPro.tImg;
        equipName.text = data.mEquipPro.mCommonColorTypePro.tRGBColor + data.mEquipPro.GetName();
        Store.text = string.Format(LabelDescManager.GetStr("Equipment_LevelUp_Init_Store"), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER).ToString());
        equipLevel.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_equipLevel") + data.tLv + "→" + (data.tLv + 1);

        if (equipData.IsLvFull())
        {
            equipLevel.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_IsLvFull_equipLevel");
        }
              

        if (data.tLv < data.mEquipPro.tMaxLv)
        {

            // The cost comes from mLevelInfoProList indexed by the current level. For example, at
            // tLv 3 entry 3 is read, and the number is prefixed with red "[FF0000]" when the
            // player's silver is below it.
            Cast.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_Cast1") + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[data.tLv].tEquipLvUpCostSliver ? "[FF0000]" : string.Empty) + Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[data.tLv].tEquipLvUpCostSliver.ToString(); ;
            
            equipAtk.text = string.Empty;

            for (int i = 0; i < data.mEquipPro.mGemEffectProList.Count; i++)
            {
                // Each effect line shows its value at tLv and tLv+1, for example "desc+10→12".
                equipAtk.text += data.mEquipPro.mGemEffectProList[i].tDesc + "+" + data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv ) + "→" + data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv +1 )+ "\n";
            }
        }
        else
        {

            equipLevel.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_equipLevel1");
            Cast.text = LabelDescManager.GetStr("Equipment_LevelUp_Init_Cast2");
            equipAtk.text = string.Empty;
            for (int i = 0; i < data.mEquipPro.mGemEffectProList.Count; i++)
            {
                // At max level both sides of the arrow use GetIntValue(data.tLv).
                equipAtk.text += data.mEquipPro.mGemEffectProList[i].tDesc + "+" + data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv) + "→" + data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv) + "\n";
            }
        }

    }

    void Start()
    {
        UIEventListener.Get(ConfirmBtn.gameObject).onClick = LevelUp;

        UIEventListener.Get(quickConfirmBtn.gameObject).onClick = QuickLvUp;
    }

    /// <summary>
    /// Subscribed only while enabled, and removed in OnDisable, so a hidden panel does not react to
    /// packets.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;

        PacketManager.ErrOnReceiveEvent += OnRrr;
    }


    void OnRrr(Opcodes protocolID)
    {
        switch (protocolID)  
        {
            case Opcodes.EQUIP_UP_LV:
                break;


            default:
                break;
        }
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;

        PacketManager.ErrOnReceiveEvent -= OnRrr;
    }
    /// <summary>
    /// Both level-up replies add one pending fill and start the coroutine only if it is not already
    /// running. The running coroutine consumes the extra count. Each reply also redraws the panel
    /// and adds a LevelUpPanel popup under trans. A USER_ATTR_CHANGE reply only redraws, for
    /// example to refresh the silver shown.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.EQUIP_UP_LV:

                ++levelCount;

                if (!isAnimation)
                {
                    StartCoroutine(AddSoldier(1f));
                }

                Refresh();

                GameObject prefab = Resources.Load("PopView/Lobby/LevelUpPanel", typeof(GameObject)) as GameObject;
                NGUITools.AddChild(trans, prefab);

                break;
            case Opcodes.EQUIP_LV_UP_QUICK:
                ++levelCount;

                if (!isAnimation)
                {
                    StartCoroutine(AddSoldier(1f));
                }

                Refresh();

                GameObject prefab1 = Resources.Load("PopView/Lobby/LevelUpPanel", typeof(GameObject)) as GameObject;
                NGUITools.AddChild(trans, prefab1);

                break;
            case Opcodes.USER_ATTR_CHANGE:
                Refresh();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Blocks the request with a tip when the item is already at full level; otherwise asks
    /// SendPacket_Song to send EQUIP_UP_LV with Refresh as its callback.
    /// </summary>
    void LevelUp(GameObject go)
    {
        if(equipData.IsLvFull())
         {
			 GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("Equipment_LevelUp_LevelUp_ShowTextTips"));
			 return;
		 }
		 
        if (!Singleton<SendPacket_Song>.Instance.EQUIP_UP_LV(equipData.tEquipId, Refresh))
        {
           
        }
    }


    /// <summary>
    /// If EQUIP_UP_ALL_LV returns true, the confirmation starts at once. The same method is also
    /// handed over as the callback.
    /// </summary>
    void QuickLvUp(GameObject sender)
    {
        if(equipData.IsLvFull())
        { 
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("Equipment_LevelUp_LevelUp_ShowTextTips"));
			return;
		}
		
        if (Singleton<SendPacket_Song>.Instance.EQUIP_UP_ALL_LV(equipData.tEquipId, sendServerQuickLvUp))
        {
            sendServerQuickLvUp();


        }
    }

    /// <summary>
    /// Rereads the item from the kit bag by tEquipId, so the cost uses the level currently stored.
    /// If silver is below the next level's cost, nothing is shown. Otherwise a confirmation tip is
    /// formatted with colour codes and cost values, and SendMsg runs on confirm.
    /// </summary>
    void sendServerQuickLvUp()
    {

        EquipData equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipData.tEquipId];

        int tEquipLvUpCostSliver = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[equipDataList.tLv].tEquipLvUpCostSliver;

        if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, tEquipLvUpCostSliver))
        {
            return;
        }

        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("Equipment_LevelUp_QuickLvUp_GlobalModule_Instance_ShowTips"), "[00FF00]", Singleton<SendPacket_Song>.Instance.GetAllLvCostExpliit(equipData.tLv).ToString(), "[8B00FF]", equipData.mEquipPro.tName, "[FF0000]", Singleton<SendPacket_Song>.Instance.GetUpLvCostExpliit().ToString()), SendMsg);
    }

    void SendMsg()
    {

        Singleton<SendPacket>.Instance.EQUIP_LV_UP_QUICK(equipData.tEquipId);

    }
    /// <summary>
    /// Fills the bar in steps of num every 0.02 s and restarts itself until the bar reaches 1, then
    /// resets it to 0. The post-decrement check repeats the fill while more levels are pending.
    /// Example: with levelCount 2, the first full bar tests 2 &gt; 1 and runs again (count 1). The
    /// second tests 1 &gt; 1, drops to 0 and clears isAnimation.
    /// </summary>
    IEnumerator AddSoldier(float p)
    {
        isAnimation = true;

        ProgressBar.value += num;
      
        yield return new WaitForSeconds(0.02f);
        if (ProgressBar.value < p)
        {
            StartCoroutine(AddSoldier(p));
        }
        else if (ProgressBar.value >= 1)
        {
            ProgressBar.value = 0;
            if (levelCount-- > 1)
            {
                StartCoroutine(AddSoldier(p));
            }
            else
            {
                isAnimation = false;
            }
        }
    }
    
    /// <summary>
    /// Redraws this panel, the hero position and troop-seat model, and the owning equipment
    /// manager, all from the same equipData.
    /// </summary>
    void Refresh()
    {
        HeroData heroData = equipData.GetHeroData();

        Init(equipData);

        SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
        SelectHeroManager.instance.heroShowManager.UpdateHero(equipData.GetTroopSeat());

          equipmentManager.Init(equipData);
    }
}
