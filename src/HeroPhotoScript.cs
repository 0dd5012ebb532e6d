using UnityEngine;

public class HeroPhotoScript : MonoBehaviour
{
    public UISprite heroCase;
    public UISprite heroImg;

    int headID;
    HeroPro mHeroPro;
    GameObject mObj;
    GameObject sObj;

    string heroReImg;
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(gameObject).onClick = GetClick;
	}

    public void Init(HeroPro heroPro, GameObject managerObj, GameObject scriptObj)
    {
        mObj = managerObj; sObj = scriptObj;
        mHeroPro = heroPro;
        headID = mHeroPro.GetId();
        heroCase.spriteName = mHeroPro.tColorTypeImg;
        heroReImg = mHeroPro.tImgName;
        KitBagAtlasManager.Instance.SetSprite(heroImg, heroReImg);
    }

    /// <summary>
    /// Sends the chosen head id, then swaps images: this cell takes SetupManager's current image
    /// and SetupManager gets this hero's. heroReImg and headID follow the swap, so a later click
    /// hands over the swapped image and sends its id. The picker is then hidden.
    /// </summary>
    public void GetClick(GameObject sender)
    {
        int lastHeadID = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        SendPacket.Instance.SET_HEAD_IMG(headID);
        headID = lastHeadID;
        heroImg.spriteName = mObj.GetComponent<SetupManager>().ImgReturn();
        mObj.GetComponent<SetupManager>().GetChange(heroReImg);
        heroReImg = heroImg.spriteName;
        sObj.SetActive(false);
    }
}
