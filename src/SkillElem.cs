using UnityEngine;

/// <summary>
/// Shows one skill: its icon and name. A null skill shows nothing.
/// </summary>
public class SkillElem : MonoBehaviour
{
    public UISprite skillPic;
    public UILabel skillName;

    public void Init(SkillPro skillPro)
    {
        skillPic.spriteName = skillPro == null ? string.Empty : skillPro.tImg;
        skillName.text = skillPro == null ? string.Empty : skillPro.tSkillName;
    }
}
