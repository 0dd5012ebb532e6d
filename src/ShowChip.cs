/*
 * Popup showing a hero's chip item: its icon, its name, and owned chips against the count needed
 * for the hero's colour type. Clicking the background closes it.
 */
using UnityEngine;

public class ShowChip : MonoBehaviour
{
    public UILabel chipName;
    public UISprite chipPic;
    public UILabel chipNum;
    public UISprite back;
    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
    }
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    public void Init(HeroData heroData)
    {
        // Heroes without chip data count as 0 owned, so the label reads 0/ followed by the needed
        // count.
        int num = heroData.HeroChipData != null ? heroData.HeroChipData.GetNum() : 0;
        KitBagAtlasManager.Instance.SetSprite(chipPic, UserDataManager.Instance.downLoadDataManager.mItemProList[heroData.heroPro.mHeroNamePro.tChipProId].GetImg());
        chipName.text = (heroData.heroPro.GetName() + LabelDescManager.GetStr("ShowChip_Init_chipName"));
        chipPic.spriteName =  UserDataManager.Instance.downLoadDataManager.mItemProList[heroData.heroPro.mHeroNamePro.tChipProId].GetImg();
        chipNum.text = num + "/" + heroData.heroPro.mHeroNamePro.mChipCostList[heroData.heroPro.tColorType].mNeedChipNum;
    }
}
