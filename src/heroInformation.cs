/*
 * Hero detail panel opened from the illustration screen. Init loads the chosen hero's textures,
 * name, rank sprites and bond list, and shows stats for the current star count. Start wires the
 * buttons and builds the variant thumbnails and skill text from the hero Init stored, so Init has
 * to run before Start, as createPop does right after creating the panel. Star changes from the add
 * and min buttons or the star cells go through SelectStar, which redraws the stars and the stats.
 */
using UnityEngine;

public class heroInformation : MonoBehaviour
{

    public IllustrationManage manager;

    private HeroPro data;

    /// <summary>
    /// 武将的图片
    /// </summary>
    public UITexture heroPic;
    /// <summary>
    /// 武将画像的颜色背景图
    /// </summary>
    public UITexture heroColor;

    public UITexture heroBack;

	public UISprite heroKind;

    public UISprite Quality;

    public UILabel heroName;

    public UISprite heroPinzhi;

    //关闭
    public GameObject CloseBtn;
    //技能按钮
    public GameObject skillBtn;
    //羁绊按钮
    public GameObject friendBtn;
    //羁绊框
    public GameObject friendList;
    //羁绊布局
    public UIGrid listGrid;
    //技能面板
    public GameObject skill;
    //羁绊面板
    public GameObject friend;
    //基础属性面板
    //武力
    public UILabel wuli;
    //体质
    public UILabel tizhi;
    //护甲
    public UILabel hujia;
    //攻击
    public UILabel gongji;
    //生命
    public UILabel shengming;
    //防御
    public UILabel fangyu;
    //统帅
    public UILabel tongshuai;
    //暴击
    public UILabel baoji;
    //闪避
    public UILabel shanbi;
    //命中
    public UILabel mingzhong;
    //攻击速度
    public UILabel gongjisudu;
    //技能暴击
    public UILabel jinengboaji;
    //格挡
    public UILabel gedang;
    //减伤
    public UILabel jianshang;
    //反伤
    public UILabel fanshang;
    //技能图标
    public UISprite SkillPic;
    //技能名称
    public UILabel SkillName;
    //技能介绍
    public UILabel SkillInf;
    //图鉴
    public UIGrid grid;
    //预制
    public GameObject prefab;
    //星星层级
    public UIGrid xingxingGrid;
    //星级预制
    public GameObject xingPrefab;
    //星星list
    public UISprite[] xingList;
    public UISprite AddBtn;

    public UISprite MinBtn;



    /// <summary>
    /// Star count used for the stats; Add and Min only step it within 0 to 6.
    /// </summary>
    public int star;

    public FriendChipShowManager mFriendChipShowManager;

    /// <summary>
    /// Set by IllustrationManage for heroes not yet unlocked; InitColor then covers each thumbnail
    /// with the "wenhao" sprite.
    /// </summary>
    public bool isNotOpen;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(skillBtn).onClick = SkillShow;
        UIEventListener.Get(friendBtn).onClick = FriendShow;
		UIEventListener.Get(AddBtn.gameObject).onClick = Add;
		UIEventListener.Get(MinBtn.gameObject).onClick = Min;
		UIEventListener.Get(heroBack.gameObject).onClick = HeroClick;
        InitColor();
        InitSkill();

    }
    void FriendShow(GameObject go)
    {
        skill.SetActive(false);
        friend.SetActive(true);
        // Switching tabs disables the shown tab's button and re-enables the other, so the active
        // tab can't be clicked again.
        CleanBtnEnd();
        friendBtn.GetComponent<UIButton>().isEnabled = false;
    }
    void SkillShow(GameObject go)
    {
        skill.SetActive(true);
        friend.SetActive(false);
        CleanBtnEnd();
        skillBtn.GetComponent<UIButton>().isEnabled = false;
    }
    void CleanBtnEnd()
    {
        friendBtn.GetComponent<UIButton>().isEnabled = true;
        skillBtn.GetComponent<UIButton>().isEnabled = true;
    }
	
	void HeroClick(GameObject go)
	{
		AudioManager.Instance.HeroSpeak(data);
	}
	
	void Min(GameObject go)
	{
		// Stops at 0 so this button never makes the star count negative.
		if(star > 0)
		{
			star --;
			SelectStar(star);
		}
		
	}
	
	void Add(GameObject go)
	{
		if(star < 6)
		{
			star ++;
			SelectStar(star);
		}
	}

    void Close(GameObject go)
    {
        // Closing turns the illustration screen back on, since createPop hid it.
        PopViewManager.ClosePopPanel(gameObject);
        manager.gameObject.SetActive(true);
    }

    public void Init(HeroPro pro)
    {
        data = pro;
        heroPinzhi.spriteName = pro.JiaJi;
		heroKind.spriteName = data.RankerTypeName;
		
		// Textures load by path from Resources. The image name is trimmed, and the border value
		// picks both the back texture (gai0 prefix) and the colour texture (0 prefix).
		heroPic.mainTexture = (Resources.Load("HeroTex/"+ data.tImgName.Trim()) as Texture);
		heroBack.mainTexture = (Resources.Load("HeroTex/gai0"+ data.HeroBorderImg) as Texture);
		heroName.text = data.GetName();
		
		Quality.spriteName = pro.mHeroNamePro.heroLvShowImg;
		heroColor.mainTexture = (Resources.Load("HeroTex/0" + data.HeroBorderImg) as Texture);
        // Stats are redrawn with the current star value, which is not reset here and so carries
        // over from the previous hero.
        GetAdditionData();
        mFriendChipShowManager.Init(pro.mHeroNamePro);
    }

    public void GetAdditionData()
    {
        // Growth values and flat stats are shown as plain numbers, and rate stats get a percent
        // sign; each label is a localised prefix, a space and the value.
        AdditionData atrr = data.GetAdditionData(star);
        wuli.text =LabelDescManager.GetStr("heroInformation_GetAdditionData_wuli") + " " + atrr.atkGrowUp.ToString();
        tizhi.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_tizhi") + " " + atrr.hpGrowUp.ToString();
        hujia.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_hujia") + " " + atrr.defendGrowUp.ToString();
        gongji.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_gongji") + " " + atrr.atk.ToString();	
        shengming.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_shengming") + " " + atrr.hp.ToString();
        fangyu.text =LabelDescManager.GetStr("heroInformation_GetAdditionData_fangyu") + " " + atrr.defend.ToString();
        tongshuai.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_tongshuai") + " " + atrr.leader.ToString();
        baoji.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_baoji") + " " + atrr.critRate.ToString()+"%";	
        shanbi.text =LabelDescManager.GetStr("heroInformation_GetAdditionData_shanbi") + " " + atrr.avoidRate.ToString()+"%";
        mingzhong.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_mingzhong") + " " + atrr.hitRate.ToString()+"%";	
        gongjisudu.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_gongjisudu") + " " + atrr.atkSort.ToString()+"%";	
        gedang.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_gedang") + " " + atrr.blockRateRate.ToString()+"%";
        jianshang.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_jianshang") + " " + atrr.minHurt.ToString();	
        jinengboaji.text = LabelDescManager.GetStr("heroInformation_GetAdditionData_jinengboaji") + " " + atrr.skillCritRate.ToString()+"%";
        fanshang.text =LabelDescManager.GetStr("heroInformation_GetAdditionData_fanshang") + " "+ atrr.turnAtkRate.ToString()+"%";
    }

    void InitSkill()
    {
        // Needs data set by Init, since it reads data.mSkillPro.
        SkillPic.spriteName = data.mSkillPro.tImg;
        SkillName.text = data.mSkillPro.tSkillName;
        SkillInf.text = data.mSkillPro.tDesc;
    }
    void InitColor()
    {
        // Adds one thumbnail per HeroPro in the hero's name group, each pointing back here, so a
        // click runs Init again with that variant.
        foreach (HeroPro pro in data.mHeroNamePro.mHeroProList)
        {
            GameObject Obj = NGUITools.AddChild(grid.gameObject, prefab);
            IllustrationSelectHero Content = Obj.GetComponent<IllustrationSelectHero>();
            Content.Init(pro);
            Content.manager = this;
            if(isNotOpen)
            {
                Content.heroPic.spriteName = "wenhao";
            }

        }
    }

    public void SelectStar(int num)
    {
        star = num;
        // Removes the old star cells and adds num new ones from xingPrefab.
        foreach (Transform child in xingxingGrid.transform)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < num; i++)
        {
            NGUITools.AddChild(xingxingGrid.gameObject, xingPrefab);
        }

        // Fixed star sprites below index num are lit and the rest show the empty base; num 3 with
        // six sprites lights 0 to 2 and dims 3 to 5.
        for (int i = 0; i < xingList.Length; i++)
        {
            if (i + 1 <= num)
            {
                xingList[i].spriteName = "xinxin";
            }
            else
            {
                xingList[i].spriteName = "xinxindiban";
            }
        }
        // Layout waits for repositionNow, and GetAdditionData then shows stats for the new star
        // count.
        xingxingGrid.repositionNow = true;
        GetAdditionData();

    }
}
