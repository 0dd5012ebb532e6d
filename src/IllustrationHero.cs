using UnityEngine;

/// <summary>
/// One hero card of the handbook. In the handbook a click opens the hero's details; opened from the
/// affinity screen (isDestiny) it shows the affinity level and a click makes the hero the one the
/// affinity screen works on. A hero not collected yet shows the "wenhao" sprite.
/// </summary>
public class IllustrationHero : MonoBehaviour
{
    public UISprite heroPic;
    public UILabel nameLabel;
    public GameObject love;
    public UILabel loveLabel;

    [HideInInspector]
    public HeroPro data;
    [HideInInspector]
    public bool isDestiny;
    [HideInInspector]
    public IllustrationManage manager;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnHeroClick;
    }

    public void Init(HeroPro data)
    {
        this.data = data;
        nameLabel.text = data.GetName();
        KitBagAtlasManager.Instance.SetSprite(heroPic, data.GetImg());
    }

    void OnHeroClick(GameObject sender)
    {
        bool isOpen = heroPic.spriteName != "wenhao";
        if (isDestiny)
        {
            if (isOpen)
            {
                DestinyManager.Instance.InitPow(this);
            }
        }
        else
        {
            manager.createPop(data, isOpen);
        }
    }
}
