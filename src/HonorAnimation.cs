/*
 * Shows a gem's image, name and description over a backing sprite. Clicking that sprite destroys
 * the popup only after DestoryThis has set isCanDestory; earlier clicks are ignored.
 */
using UnityEngine;

public class HonorAnimation : MonoBehaviour
{

    public UISprite GemPic;
    private bool isCanDestory;
    public UISprite back;
    public UILabel desc;
    public UILabel name;
    public void Init(GemPro data)
    {
        KitBagAtlasManager.Instance.SetSprite(GemPic, data.GetImg());
        GemPic.spriteName = data.GetImg();
        desc.text = data.GetDesc();
        name.text = data.GetName();
    }

    public void DestoryThis()
    {
        isCanDestory = true;
    }
    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
    }

    void Close(GameObject go)
    {
        if (!isCanDestory)
        {
            return;
        }
        Destroy(gameObject);
    }
}
