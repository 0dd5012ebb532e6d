/*
 * Popup shown after a star soul compose: Init fills in the soul's icon, name and effect texts, and
 * the back button closes it through PopViewManager.
 */
using UnityEngine;

public class StarComposeSuccess : MonoBehaviour
{
    public UISprite Pic;
    public UILabel name;
    public UILabel[] effect;
    public GameObject back;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(back).onClick = this.Close;
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    internal void Init(StarSoulPro starSoulPro, int id)
    {
        KitBagAtlasManager.Instance.SetSprite(Pic,starSoulPro.tImg);
        Pic.spriteName = starSoulPro.tImg;
        name.text = starSoulPro.tName;

        // Label i reads tEffectList[i], so that list needs at least as many entries as there are
        // labels.
        for (int i = 0; i < effect.Length; i++)
        {
            effect[i].text = starSoulPro.tEffectList[i].tDesc;
        }
    }
}
