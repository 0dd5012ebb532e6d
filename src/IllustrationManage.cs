/*
 * Builds the hero illustration screen: one cell per entry in each of the four country groups,
 * showing relationship levels only when isDestiny is set. Cells call back into createPop. It opens
 * one shared heroInformation panel, created on first use and reused afterwards. This screen hides
 * itself while that panel is open, and the panel's close handler turns it back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武将图鉴界面 
/// </summary>
public class IllustrationManage : MonoBehaviour
{
    public GameObject prefab;

    public GameObject weiGrid;

    public GameObject shuGrid;

    public GameObject wuGrid;

    public GameObject qunGrid;

    public UITable table;

    public GameObject CloseBtn;

    public bool isDestiny;

    public List<IllustrationHero> heroList;

    heroInformation heroInf;

    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;

        Init();
        StartCoroutine(Fresh());
    }

    void Close(GameObject go)
    {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        GetComponent<UIPlayTween>().Play(false);
    }

    public void ClosePanel()
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    private void Init()
    {
        //魏
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_WEI, weiGrid);
        //蜀
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_SHU, shuGrid);
        //吴
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_WU, wuGrid);
        //群
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_QUN, qunGrid);

        if (isDestiny)
        {
            DestinyManager.Instance.FirstPow();
        }
    }

    private void InitGrid(CountryTypeEnum en ,GameObject gird)
    {

        // The country group is looked up directly by key, so a country missing from the dictionary
        // throws KeyNotFoundException.
        foreach (KeyValuePair<int, IllustrationsData> list in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataByCountryDic[en].mIllustrationsDataDic)
        {
            // Only the first HeroPro in the entry's list stands for the hero in its cell.
            HeroPro pro = list.Value.mHeroNamePro.mHeroProList[0];

            GameObject Obj = NGUITools.AddChild(gird, prefab);
            IllustrationHero Content = Obj.GetComponent<IllustrationHero>();

            heroList.Add(Content);

            Content.Init(pro);
            Content.isDestiny = isDestiny;
            if (isDestiny)
            {
                Content.loveLabel.text = list.Value.tLv.ToString();
            }
            else
            {
                Content.love.SetActive(false);
            }

            Content.manager = this;
            // A tIsOpen of 0 marks a hero not yet unlocked, and its picture is replaced by the
            // "wenhao" sprite.
            if(list.Value.tIsOpen == 0)
            {
                KitBagAtlasManager.Instance.SetSprite(Content.heroPic, "wenhao");
            }
        }

    }

    IEnumerator Fresh()
    {
        yield return null;
        table.repositionNow = true;
    }

    public void createPop(HeroPro pro , bool isOpen)
    { 
        // On reuse, both tint values are assigned because the panel may still carry the previous
        // hero's colour.
        if (heroInf != null)
        {
            heroInf.Init(pro);
            heroInf.heroPic.color = isOpen ? Color.white : Color.black;
            heroInf.isNotOpen = !isOpen;
            heroInf.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            Object obj = Resources.Load("PopView/Lobby/HeroInfromation", typeof(GameObject)) as GameObject;
            // The panel is parented to this object's parent rather than to this object, so it
            // stays visible while this object is inactive.
            GameObject panel = NGUITools.AddChild(gameObject.transform.parent.gameObject, (GameObject)obj);
            heroInf = panel.GetComponent<heroInformation>();
            heroInf.Init(pro);
            heroInf.manager = this;
            // The locked look is applied here when the panel is first created; later reuse sets
            // it again for each hero.
            if(!isOpen)
            {
                heroInf.heroPic.color = Color.black;
                heroInf.isNotOpen = true;
            }
        }


    }
	
	void OnDestroy()
	{
		// The panel lives outside this object's hierarchy, so it has to be destroyed explicitly
		// here.
		if (heroInf != null)
		{
			Destroy(heroInf.gameObject);
		}
	}
}
