/*
 * A popup that shows one rune's details and sends the equip, unequip, decompose and level-up
 * requests for it. ShowIntroduce binds the clicked BagRune and its RunesData, and later handlers
 * use both. heroOrBag of 0 means a bag rune, so the main button equips it and decompose is
 * enabled; any other value is the seat it sits in, so the button unequips it. ReShow reloads the
 * rune from the data manager after a level-up.
 */
using UnityEngine;
/// <summary>
/// 点击弹出虎符详情
/// </summary>
public class RuneIntroduce : MonoBehaviour
{
    public UILabel expLabel;
    public UILabel nameLabel;
    public UISprite runeSprite;
    public UILabel upDownLabel;
    public UILabel introduceLabel;

    public GameObject resolveBtn;
    public GameObject levelUpBtn;
    public GameObject upDownBtn;
    public GameObject closeBtn;

    public RuneHero runeHero;


    public RunesData runesData;
    public BagRune bagRunes;


    void Start()
    {
        UIEventListener.Get(upDownBtn).onClick = OnUpDownBtn;
        UIEventListener.Get(resolveBtn).onClick = OnResolveBtn;
        UIEventListener.Get(levelUpBtn).onClick = OnLevelUpBtn;
        UIEventListener.Get(closeBtn).onClick = OnClose;
    }

    /// <summary>
    /// A bag rune is sent with its rune id and the first free seat from runeHero. An equipped rune
    /// is sent with id 0 and its current seat. Both go to the troop seat runeHero is showing.
    /// </summary>
    void OnUpDownBtn(GameObject upDownBtn)
    {
        int dex;
        int guobaodex;
        if (bagRunes.heroOrBag == 0)
        {
            dex = runesData.tRunesId;
            guobaodex = runeHero.GetEquipDex();
            if (guobaodex == -1)
            {                
                Debug.LogError("虎符8个位置装满虎符了");
                return;
            }
        }
        else
        {
            dex = 0;
            guobaodex = bagRunes.heroOrBag;
        }
        Singleton<SendPacket>.Instance.RUNES_CHANGE_TROOP(runeHero.currentKey, guobaodex, dex);
    }
    /// <summary>
    /// 分解虎符
    /// </summary>
    /// <param name="resolveBtn"></param>
    public void OnResolveBtn(GameObject resolveBtn)
    {
        Singleton<SendPacket>.Instance.RUNES_DECOMPOSE(runesData);
    }
    /// <summary>
    /// 虎符升级
    /// </summary>
    /// <param name="levelUpBtn"></param>
    public void OnLevelUpBtn(GameObject levelUpBtn)
    {
        // Requests are blocked with a tip when the shared rune experience pool is 0.
        if (RuneGame.Instance.RunesExp == 0)
        {
            string rennesString = LabelDescManager.GetStr("RuneGame_OnLevelUpBtn");
            GlobalModule.Instance.ShowTextTips(rennesString);
            return;
        }
        Singleton<SendPacket>.Instance.RUNES_UP_LV(runesData);
    }


    public void OnClose(GameObject closeBtn)
    {
        CloseIntroduce();
    }

    public void CloseIntroduce()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Enables decompose only for bag runes. Upgrade and equip stay as they were, including after
    /// notClick has disabled them.
    /// </summary>
    public void ShowIntroduce(BagRune bagRunes)
    {
        this.bagRunes = bagRunes;
        runesData = bagRunes.mRune;
        string zhongBei = LabelDescManager.GetStr("RuneIntroduce_ShowIntorduce_zhuangBei");
        string xieXia = LabelDescManager.GetStr("RuneIntroduce_ShowIntorduce_xieXia");
        upDownLabel.text = (bagRunes.heroOrBag == 0) ? zhongBei : xieXia;
        bool isActive = (bagRunes.heroOrBag == 0);
        resolveBtn.GetComponent<UIButton>().isEnabled = isActive;
        gameObject.SetActive(true);
        introduceLabel.text = runesData.mRunesPro.GetDescStr(runesData.tLv);
        string expString = LabelDescManager.GetStr("RuneIntroduce_ShowIntorduce_exp");
        // The format receives the rune's current exp and the exp needed to level up at its current
        // level.
        expLabel.text = string.Format(expString, runesData.tExp, runesData.mRunesPro.mLvUpExp(runesData.tLv));
        KitBagAtlasManager.Instance.SetSprite(runeSprite, runesData.mRunesPro.tRunesImg);
        nameLabel.text = string.Format("{0} LV{1}", runesData.mRunesPro.tRunesName, runesData.tLv.ToString());
    }

    /// <summary>
    /// 虎符升级后 重新加载虎符的数据
    /// </summary>
    public void ReShow()
    {
        // Re-reads the rune by id so the bound BagRune and this popup both hold the refreshed
        // data; the sprite isn't reloaded.
        int dex = runesData.tRunesId;
        bagRunes.mRune = Singleton<UserDataManager>.Instance.mRunesDataManager.GetRunesDataDictionary()[dex];
        runesData = bagRunes.mRune;
        introduceLabel.text = runesData.mRunesPro.GetDescStr(runesData.tLv);
        string expString = LabelDescManager.GetStr("RuneIntroduce_ShowIntorduce_exp");
        expLabel.text = string.Format(expString, runesData.tExp, runesData.mRunesPro.mLvUpExp(runesData.tLv));
        nameLabel.text = string.Format("{0} LV{1}", runesData.mRunesPro.tRunesName, runesData.tLv.ToString());        
    }
    /// <summary>
    /// 虎符抽奖中按钮不可点击
    /// </summary>
    public void notClick()
    {
        upDownBtn.GetComponent<UIButton>().isEnabled = false;
        resolveBtn.GetComponent<UIButton>().isEnabled = false;
        levelUpBtn.GetComponent<UIButton>().isEnabled = false;
    }

}
