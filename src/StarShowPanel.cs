/*
 * Info panel for a soul that is already composed. Init fills in the icon, name and effect texts
 * and clears the selection on every cost slot, and both the back and compose buttons only hide the
 * panel.
 */
using UnityEngine;

public class StarShowPanel : MonoBehaviour
{
    public UISprite sprite;
    public UILabel SoulName;
    public UILabel[] EffectLabel;
    public StarSoulNeed[] SoulEffect;
    public GameObject ComposeBtn;
    public GameObject back;
    private int id;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(back).onClick = this.Close;
        UIEventListener.Get(ComposeBtn).onClick = this.Close;
    }

    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }

    internal void Init(StarSoulPro pro, int id)
    {
        this.id = id;
        sprite.spriteName = pro.tImg;
        SoulName.text = pro.tName;

        // Label i reads tEffectList[i], so that list must be at least as long as EffectLabel.
        for (int i = 0; i < EffectLabel.Length; i++)
        {
            EffectLabel[i].text = pro.tEffectList[i].tDesc;
        }

        for (int i = 0; i < SoulEffect.Length; i++)
        {
            SoulEffect[i].Select(false);
        }
    }


}
