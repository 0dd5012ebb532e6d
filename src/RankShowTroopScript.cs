/*
 * Fills a ranked player's troop card. One of three Init overloads first sets the name and level
 * labels and stores the level. SetHead then reads the enemy troop from troopDataManager to set the
 * head sprite and total battle effect, and rebuilds the hero grid with one head per seat. Because
 * every hero head receives the stored level, an Init overload should run before SetHead; otherwise
 * the heads get 0.
 */
using UnityEngine;
using XmlConfig;

// 伙伴卡上显示的武将部分
public class RankShowTroopScript : MonoBehaviour
{
    public UISprite UserHead; // 头像
    public UILabel UserName;
    public UILabel UserLv;
    public UILabel battleEffect;
    public UIGrid gird;
    public GameObject prefab;
    public GameObject CloseObj;
    private int userLv = 0;
    void Start()
    {
        UIEventListener.Get(CloseObj).onClick = Close;
    }
    public void Init(SortScoreData sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng") + ":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji") + ":" + sortData.mLv.ToString();
        // The level is kept because the private Init passes it to every GuildHeroHead it creates.
        userLv = sortData.mLv;
    }
    public void Init(SortGateData sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng") + ":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji") + ":" + sortData.mLv.ToString();
        userLv = sortData.mLv;
    }
    public void Init(SortBattleEffect sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng") + ":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji") + ":" + sortData.mLv.ToString();
        userLv = sortData.mLv;
    }
    public void SetHead()
    {
        TroopBattleManager mTroopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;
        KitBagAtlasManager.Instance.SetSprite(UserHead, mTroopBattleManager.mEnemyImg.GetImg());
        battleEffect.text = LabelDescManager.GetStr("guildManager_Application_zhandouli") + ":" + mTroopBattleManager.GetSumBattleEffect(false).ToString();
        Init();
    }
    private void Init()
    {
        // Old heads are destroyed before the new ones are added, so repeated SetHead calls do not
        // stack entries.
        foreach (Transform item in gird.transform)
        {
            Destroy(item.gameObject);
        }
        System.Collections.Generic.Dictionary<int, TroopSeatData> dic = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        foreach (System.Collections.Generic.KeyValuePair<int, TroopSeatData> keyValuePair in dic)
        {
            TroopSeatData mTroopSeatData = keyValuePair.Value;
            GameObject mHeroHead = NGUITools.AddChild(gird.gameObject, prefab);
            GuildHeroHead guildHeroHead = mHeroHead.GetComponent<GuildHeroHead>();
            guildHeroHead.Init(mTroopSeatData, userLv);
        }
        // The grid is asked to lay out its children again on its next update, so the new heads are
        // arranged.
        gird.repositionNow = true;
    }
    private void Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
