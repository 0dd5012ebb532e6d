using UnityEngine;

/// <summary>
/// Tip over a sign-in reward: the reward's sprite, its count text and its name. A tap closes it.
/// </summary>
public class TipsScript : MonoBehaviour
{
    public UISprite icon;
    public UILabel numLabel;
    public UILabel nameLabel;

    public void Init(UISprite sprite, string num, string goodsName)
    {
        icon.atlas = sprite.atlas;
        icon.spriteName = sprite.spriteName;
        numLabel.text = num;
        nameLabel.text = goodsName;
    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
