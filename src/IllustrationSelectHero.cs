/*
 * Thumbnail for one HeroPro in the detail panel; clicking it runs the manager's Init again so the
 * panel shows that hero.
 */
using UnityEngine;

public class IllustrationSelectHero : MonoBehaviour {

    public UISprite heroPic;

    public UISprite heroBack;

    private HeroPro data;

    public heroInformation manager;

    public void Init(HeroPro data)
    {
        this.data = data;
        KitBagAtlasManager.Instance.SetSprite(heroPic, data.GetImg());
        heroBack.spriteName = data.tColorTypeImg;
    }

    void OnClick()
    {
        manager.Init(data);
    }
}
