/*
 * Star-up popup for one hero. Init shows the name, one star per officer-star level up to six, the
 * required rank, and chip progress toward the next level. Confirming sends the up-star request.
 * When the reply arrives while the popup is enabled, Init reruns with the same hero, a
 * hero-obtained popup opens and the hero display is refreshed.
 */
using UnityEngine;

public class PromotionShow : MonoBehaviour
{
    public UILabel heroName;
    public UIGrid grid;
    public GameObject xingxing;
    public UILabel guanJueLaber;
    public UISprite chipPic;
    public UIProgressBar Bar;
    public UILabel chipNumber;
    public UIButton confirmBtn;
    public UISprite back;
    HeroData heroData;
    int num;

    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
        UIEventListener.Get(confirmBtn.gameObject).onClick = Confrim;
    }

    void Confrim(GameObject go)
    {
        SendPacket.Instance.HERO_UP_STAR(heroData.tHeroId);
    }



    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    public void Init(HeroData data, int num)
    {
        this.num = num;
        heroData = data;
        heroName.text = string.Format(LabelDescManager.GetStr("HeroLevelUpManager_Init_heroName"),data.heroPro.GetColorRGB(),(data.mOfficerStarPro!=null?data.mOfficerStarPro.tId:0), data.heroPro.GetName());
        //官绝
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
        // Stars shown equal the officer-star id plus one, or one with no star data, capped at six.
        // For example, id 2 gives three stars and id 7 gives six.
        for (int i = 0; i < (data.mOfficerStarPro != null ? data.mOfficerStarPro.tId + 1 : 1); i++)
        {
            if (i < 6)
            {
                GameObject go1 = NGUITools.AddChild(grid.gameObject, xingxing);
            }
        }
        grid.repositionNow = true;
        //官绝描述
        int number = (data.mOfficerStarPro != null ? (data.mOfficerStarPro.tBanneret != null ? (data.mOfficerStarPro.tBanneret.tId) : 100) : 0);
        string red = number > UserDataManager.Instance.mUserAttr.mBanneretPro.tId ? "[FF0000]" : string.Empty;
        // Without a rank on the star data the text shows " MAX"; without star data it shows the
        // name of rank entry 1.
        guanJueLaber.text = red + (string.Empty) + (data.mOfficerStarPro != null ? (data.mOfficerStarPro.tBanneret != null ? (data.mOfficerStarPro.tBanneret.tName):" MAX"):UserDataManager.Instance.downLoadDataManager.mBanneretProList[1].tName );
        //小将图片
        KitBagAtlasManager.Instance.SetSprite(chipPic, data.heroPro.mHeroNamePro.mChipPro != null ? data.heroPro.mHeroNamePro.mChipPro.GetImg() : string.Empty);
        chipPic.spriteName = data.heroPro.mHeroNamePro.mChipPro != null ? data.heroPro.mHeroNamePro.mChipPro.GetImg() : string.Empty;



        //碎片数量

        int c = 0 ;
        if (data.HeroChipData != null)
        {
            c = data.HeroChipData.GetNum();
        }
        // Chips needed come from the next officer-star entry (id + 1). If that entry doesn't
        // exist, 999 is used; with no star data, entry 1 is used. With 30 chips and 60 needed, the
        // bar is 0.5 and the label reads 30/60.
        int NeedNum = (data.mOfficerStarPro != null ? (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(data.mOfficerStarPro.tId + 1) ? Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[(data.mOfficerStarPro.tId + 1)].tUplvNeedExp : 999) : Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].tUplvNeedExp);
        Bar.value = c * 1.0f / (NeedNum);
        chipNumber.text = c + "/" + (NeedNum);
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_UP_STAR:
                Init(heroData, num);
                GameObject go = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                GetHeroManager ghm = go.GetComponent<GetHeroManager>();
                ghm.Init(heroData);
                HeroShowManger.instance.UpdateHeroInf(heroData);
                if (HeroShowManger.instance.seatData != null)
                {
                    HeroShowManger.instance.UpdateGuanjue();
                }
                break;
        }
    }
}
