/*
 * A bag entry on the composition screen. Clicking it rebuilds the selector for its gem and moves
 * the highlight to this icon among its siblings.
 */
using UnityEngine;
using System.Collections;

public class GemIcon : MonoBehaviour {

    public UISprite GemPic;
    public UILabel GemLv;
    public UILabel GemNum;
    public UISprite jinbian;

    GemData data;

    public void Init(GemData data)
    {
        this.data = data;
        KitBagAtlasManager.Instance.SetSprite(GemPic, data.mGemPro.GetImg());
        GemPic.spriteName = data.mGemPro.GetImg();
        GemLv.text = "LV." + data.mGemPro.tLevel;
        GemNum.text = data.mNum.ToString();
    }

    void OnClick()
    {
        // Passes the gem itself rather than its next level. A level-2 gem gives entries for levels
        // 2 and 3, and Fresh's index 1 then centers on level 3.
        GemCompose.instance.Init(data.mGemPro);
        StartCoroutine(Fresh());
        foreach (Transform ts in transform.parent)
        {
            ts.GetComponent<GemIcon>().jinbian.gameObject.SetActive(false);
        }
        jinbian.gameObject.SetActive(true);

    }

    /// <summary>
    /// Waits a frame for the rebuilt selector, then centers on the child at index level-1, clamped
    /// to the last child, as GemCompose.Fresh does.
    /// </summary>
    IEnumerator Fresh()
    {
        yield return null;

        GemCompose.instance.ComposeDes.center.Recenter();
        Transform ts = GemCompose.instance.ComposeDes.center.transform.GetChild(Mathf.Min(data.mGemPro.tLevel - 1, GemCompose.instance.ComposeDes.center.transform.childCount - 1));
        GemCompose.instance.ComposeDes.center.CenterOn(ts);
    }
}
