/*
 * Shows one rival in the plunder list and starts a fight against them. Init fills the portrait,
 * name, level, battle effect, a coloured chance label and up to five hero slots from an
 * ArenaShowData. The fight button runs Fighting, which checks the attempt count for the list type
 * and the troop state, then records the target and sends ARENA_BATTLE_ENEMY. When chip attempts
 * run out it offers a purchase, and isWaitingEnter makes the CHIP_PLUNDER_BUY_ATK_NUM reply run
 * Fighting again.
 */
using System;
using UnityEngine;

public class RobPlayerItem : MonoBehaviour
{
    public UISprite playerPortrait;
    public UILabel playerNameLabel;
    public UILabel playerLevelLabel;
    public UILabel playerEffectLabel;
    public UILabel robChanceLabel;
    public GameObject robBtn;
    public HeroBase[] heroList;

    private ArenaShowData mArenaShowData;
    /// <summary>
    /// True from the moment AddFightingCount sends a purchase until the next Fighting call that
    /// reaches the battle request.
    /// </summary>
    private bool isWaitingEnter;
    /// <summary>
    /// Chooses which attempt attribute is checked and where the pending target is stored.
    /// </summary>
    private RobingScript.ManagerType mType;

    private void Start()
    {
        UIEventListener.Get(robBtn).onClick = Fighting;
    }

    public void Init(ArenaShowData data, RobingScript.ManagerType mType)
    {
        this.mType = mType;
        mArenaShowData = data;

        // When tRoleType is missing from heroProList, the portrait keeps its previous sprite.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.ContainsKey(mArenaShowData.tRoleType))
        {
            KitBagAtlasManager.Instance.SetSprite(playerPortrait, Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[mArenaShowData.tRoleType].GetImg());
        }
        playerNameLabel.text = mArenaShowData.tNickName;
        playerLevelLabel.text = "Lv." + mArenaShowData.tLv;
        playerEffectLabel.text = mArenaShowData.tBattleEffect.ToString();
        // Low, medium and high chances are coloured red, yellow and green; any other value clears
        // the text but keeps the previous colour.
        switch (mArenaShowData.mChipPlunserRateEnum)
        {
            case ChipPlunserRateEnum.ChipPlunserRateEnumLow:
                robChanceLabel.text = LabelDescManager.GetStr("RobPlayerItem_Init_ChipPlunserRateEnumLow_robChanceLabel");
                robChanceLabel.color = Color.red;
                break;
            case ChipPlunserRateEnum.ChipPlunserRateEnumMedium:
                robChanceLabel.text = LabelDescManager.GetStr("RobPlayerItem_Init_ChipPlunserRateEnumMedium_robChanceLabel");
                robChanceLabel.color = Color.yellow;
                break;
            case ChipPlunserRateEnum.ChipPlunserRateEnumHigh:
                robChanceLabel.text = LabelDescManager.GetStr("RobPlayerItem_Init_ChipPlunserRateEnumHigh_robChanceLabel");
                robChanceLabel.color = Color.green;
                break;
            default:
                robChanceLabel.text = string.Empty;
                break;
        }

   

        // Exactly five slots are handled, so heroList needs at least five entries; with three
        // heroes, slots 0 to 2 are filled and slots 3 and 4 are hidden, and heroes past the fifth
        // are not shown.
        for (int i = 0; i < 5; i++)
        {
            if (i < mArenaShowData.mArenaHeroList.Count)
            {
                heroList[i].Init(mArenaShowData.mArenaHeroList[i], mArenaShowData);
                heroList[i].gameObject.SetActive(true);
            }
            else
            {
                heroList[i].gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// 战斗前检测玩家是否可以进行战斗
    /// </summary>
    /// <param name="go"></param>
    private void Fighting(GameObject go)
    {
        // count stays 0 for any other type, so the check below stops the fight.
        int count = 0;
        switch (mType)
        {
            case RobingScript.ManagerType.mManager:
                count = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_NUM);
                break;
            case RobingScript.ManagerType.mMagicManager:
                count = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MAGIC_CHIP_PLUNDER_NUM);
                break;
        }
        if (count <= 0)
        {
            switch (mType)
            {
                case RobingScript.ManagerType.mManager:
                    // The prompt shows the chip attempt price and names AddFightingCount as its
                    // callback.
                    GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaPlayerItem_Fighting_ShowTips"),  Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_CHIP_PLUNDER_NUM_BUY_COST)), AddFightingCount);
                    break;
                case RobingScript.ManagerType.mMagicManager:
                   
                    break;
            }
                
            return;
        }

        // When IsUserCanFighting(0) is false, the method returns without sending anything.
        if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(0) == false)
        {
            return;
        }

        // The target's name and id are stored on GlobalModule before the battle request is sent.
        GlobalModule.Instance.fightingTargetUserNickName = mArenaShowData.tNickName;

        GlobalModule.Instance.fightingTargetUserId = mArenaShowData.tUserId;

        Singleton<SendPacket>.Instance.ARENA_BATTLE_ENEMY(mArenaShowData.tUserId);

        // mManager stores the pending data in ArenaInManager, and any other
        // value stores it in troopDataManager.
        if (mType == RobingScript.ManagerType.mManager)
        {
            ArenaInManager.Instance.waitShowArenaShowData = mArenaShowData;
            ArenaInManager.Instance.isWaitBeginChipPlunder = true;
        }
        else
        {
            Singleton<UserDataManager>.Instance.troopDataManager.mWaitShowArenaShowData = mArenaShowData;
        }

        // Cleared so a later CHIP_PLUNDER_BUY_ATK_NUM reply does not start another fight.
        isWaitingEnter = false;
    }

    private void AddFightingCount()
    {
        // The purchase is sent only when IsGoldEnough returns true, and isWaitingEnter is then set
        // so the reply reruns Fighting; the callback given to IsGoldEnough also calls Fighting.
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_CHIP_PLUNDER_NUM_BUY_COST), () => 
        {
             Fighting(gameObject); 
        }))
        {
            isWaitingEnter = true;
            Singleton<SendPacket>.Instance.CHIP_PLUNDER_BUY_ATK_NUM();
        }
    }
  


    /// <summary>
    /// Subscribed only while enabled, so a purchase reply arriving while hidden does not start a
    /// fight.
    /// </summary>
    protected void OnEnable()
    {
        PacketManager.OnReceiveEvent += this.OnReceive;
    }

    protected void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }

    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.CHIP_PLUNDER_BUY_ATK_NUM:
                // Purchase replies that this item did not start are ignored, because
                // isWaitingEnter is false.
                if (isWaitingEnter)
                {
                    Fighting(gameObject);
                }
                break;

            default:
                break;
        }
    }
}
