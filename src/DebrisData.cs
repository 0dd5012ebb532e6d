/*
 * Makes one left-hand slot of the chip exchange screen, bound to an exchange entry by its seatId.
 * Init shows the entry's reward image and name, and a click marks this slot as chosen and pushes
 * its entry to the right-hand panel.
 */
using UnityEngine;
using AppDataExample;

public class DebrisData : MonoBehaviour
{
    //这个用来记录当前按钮的sprite
    public UISprite heroSprite;
    public UILabel heroName;
    public UILabel checkLab;
    //记录这个按钮所对应的位置
    public int seatId;
    private ChipExchangeData mDebrisPro;

    //通过商品的数据初始化一个碎片的数据
    public void Init(ChipExchangeData chipPro)
    {
        mDebrisPro = chipPro;
        KitBagAtlasManager.Instance.SetSprite(heroSprite, mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
        ItemPro tPro = mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard as ItemPro;
        // When the reward card is an ItemPro linked to a hero, the hero's name is shown; otherwise
        // the card's own name is used.
        if (tPro != null && tPro.mHeroPro != null)
        {
            heroName.text = tPro.mHeroPro.GetName();
        }
        else
        {
            heroName.text = mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        }
    }

    void OnClick()
    {
        //改变checkLab文字：已选择
        DebrisUpManager.instance.CleanAllToggleBtnlab();
        checkLab.text = LabelDescManager.GetStr("DebrisUpManager_Start_debrisData_checkLab");
        //改变右侧的数据
        DebrisUpManager.instance.debrisChangeManager.Init(mDebrisPro);
        // selectNum is the index InitGoods uses to show the right panel again after a refresh, so
        // it is set to this slot's seatId.
        DebrisUpManager.instance.selectNum = seatId;
    }
}
