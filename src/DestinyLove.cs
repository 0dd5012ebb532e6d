/*
 * Floating affection label: ShowLabel writes the number into localized text, and DestroyLove
 * removes the object.
 */
using UnityEngine;

public class DestinyLove : MonoBehaviour
{
    public UILabel label;

    void Start()
    {
    }

    public void ShowLabel(int num)
    {
       label.text = string.Format(LabelDescManager.GetStr ("DestinyGamePart_texiaoLabel"), num);
    }

    public void DestroyLove()
    {


        Destroy(this.gameObject);
    }
}
