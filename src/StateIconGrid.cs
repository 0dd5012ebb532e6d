using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The buff icons over a soldier squad, one per addition, in a UIGrid on this object. An icon's
/// sprite is the addition type and "_add" for a buff or "_sub" for a debuff, e.g. "AddAtk_add".
/// Icons are kept and reused; the ones not needed are hidden.
/// </summary>
public class StateIconGrid : MonoBehaviour
{
    public GameObject iconPrefab;

    private List<UISprite> mIconList = new List<UISprite>();

    public void Init(List<Addition> additionList)
    {
        for (int i = 0; i < additionList.Count; i++)
        {
            if (i >= mIconList.Count)
            {
                mIconList.Add(NGUITools.AddChild(gameObject, iconPrefab).GetComponent<UISprite>());
            }
            mIconList[i].gameObject.SetActive(true);
            mIconList[i].spriteName = additionList[i].additionType + (additionList[i].isGood ? "_add" : "_sub");
        }
        for (int i = additionList.Count; i < mIconList.Count; i++)
        {
            mIconList[i].gameObject.SetActive(false);
        }
        GetComponent<UIGrid>().repositionNow = true;
    }
}
