/*
 * Shows one cost slot of an evolve recipe. One Init overload fills the icon and an owned/needed
 * count from an equipment-turn entry, another from a hero offer, and a third from a plain
 * equipment. For hero offers it also copies the already selected hero ids into the manager's list.
 * A click routes equipment entries back to Equipment_Evolve; other entries go to
 * HeroEvolveManager's hero list or item list, depending on the card type recorded in Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolvePosition : MonoBehaviour {

	public UISprite pic;
	public UISprite head;
	public UILabel laber;

    public bool isHero = false;
    public bool isEquip = false;
    public HeroEvolveManager heroEvolveManager;
    public HeroOfferShowData heroOfferShowData;
    public Equipment_Evolve equipment_Evolve;
    public EquipTurnShowData equipTurnShowData;
	
	public string Get02Name(HeroColorPro i)
	{
		return i.mCommonColorTypePro.tBgSpriteName2;
	}

    public void Init(EquipTurnShowData data)
    {
        equipTurnShowData = data;
        KitBagAtlasManager.Instance.SetSprite(pic, data.offerPro.mCard.GetImg());
        pic.spriteName = data.offerPro.mCard.GetImg();
        head.spriteName = string.Empty;
        //需要消耗装备
        isEquip = true;

        //需要的数量
        if (data.tOwnNum >= data.offerPro.tNum)
        {
            laber.text = data.tOwnNum + "/" + data.offerPro.tNum;
        }
        else
        {
            // NGUI color markup paints only the owned count red when it falls short. For example,
            // owning 2 of 5 gives "[FF0000]2[-]/5".
            laber.text = "[FF0000]" + data.tOwnNum + "[-]/" + data.offerPro.tNum;
        }
    }
	public void Init(HeroOfferShowData data)
	{
        if ( data.mSelectHeroDataList != null)
        {
            // The manager's list is replaced rather than appended to, so it mirrors the keys of
            // this offer's current selection.
            heroEvolveManager.list.Clear();
            foreach (KeyValuePair<int, HeroData> pair in data.mSelectHeroDataList)
            {
                heroEvolveManager.list.Add(pair.Key);
            }
        }
        heroOfferShowData = data;
		if (data.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
		{
            isHero = false;
			KitBagAtlasManager.Instance.SetSprite(pic, data.mCard.GetImg());
			head.spriteName = string.Empty;
		}
		else if (data.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
		{
            // Hero cards put the portrait on head and use pic for the background from the hero's
            // color type.
            isHero = true;
			//将头像给head
            KitBagAtlasManager.Instance.SetSprite(head, data.mCard.GetImg());
            pic.spriteName = (data.mCard as HeroData).heroPro.tColorTypeImg;
		}
		
		//需要的数量
		if (data.mNowNum >= data.mCostNum)
		{
			laber.text = data.mNowNum + "/" + data.mCostNum;
		}
		else
		{
			laber.text = "[FF0000]" + data.mNowNum + "[-]/" + data.mCostNum;
		}

	    pic.Update();
	    head.Update();
	}

    /// <summary>
    /// Equipment entries take precedence. Hero-offer clicks do nothing until Init has stored an
    /// offer.
    /// </summary>
    void OnClick()
    {
        if (isEquip && equipTurnShowData!=null)
        {
            equipment_Evolve.ShowStep2(equipTurnShowData);
            return;
        }
        if (heroOfferShowData != null)
        {
            if (isHero)
            {
                heroEvolveManager.ShowHeroList(heroOfferShowData);
            }
            else
            {
                heroEvolveManager.ShowEquipList(heroOfferShowData);
            }
        }
    }

    internal void Init(EquipData equipData)
    {
        KitBagAtlasManager.Instance.SetSprite(pic, equipData.mEquipPro.GetImg());
        pic.spriteName = equipData.mEquipPro.GetImg();
        head.spriteName = string.Empty;
        laber.text = "Lv "+equipData.tLv;
    }
}
