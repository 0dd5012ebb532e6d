/*
 * Fills a grid with one head-image cell for each entry returned by GetHeadImg, once at Start, and
 * hides itself on a background click. Each cell is given the manager object and this picker's own
 * GameObject, so the cell can hide the picker after a choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPhotoManager : MonoBehaviour
{
    public GameObject grayBagd;
    public GameObject heroObj;
    public UIGrid grid;
    public GameObject managerObj;

    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        Init();
	}

    void Init()
    {
        List<HeroPro> tempList = UserDataManager.Instance.mSetDataManager.GetHeadImg();
        foreach (HeroPro tempHero in tempList)
        {
            GameObject tempHeroHead = Instantiate(heroObj) as GameObject;
            tempHeroHead.GetComponent<HeroPhotoScript>().Init(tempHero, managerObj, gameObject);
            tempHeroHead.transform.parent = grid.transform;
            tempHeroHead.transform.localPosition = Vector3.zero;
            tempHeroHead.transform.localScale = heroObj.transform.localScale;
           
        }
    }

    void GetClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
