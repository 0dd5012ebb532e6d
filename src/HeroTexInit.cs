/*
 * Shows one guild boss slot: its name, a level-requirement tip hidden once open, and the main
 * hero's texture from Resources under HeroTex/, tinted black while locked.
 */
using UnityEngine;

public class HeroTexInit : MonoBehaviour {

    public UILabel unOpentipsLabel;
    public UILabel bossNameLabel;
    public UITexture heroTex;
    public bool isCenter;

	public void Init(LeagueBossPro bossPro, bool isOpen)
    {
        bossNameLabel.text = bossPro.tBossGateName;
        unOpentipsLabel.gameObject.SetActive(!isOpen);
        unOpentipsLabel.text = string.Format(LabelDescManager.GetStr("GuildBossManager_OpenTips"), bossPro.tNeedLv);
        heroTex.mainTexture = Resources.Load("HeroTex/" + bossPro.GetMainHeroPro().tImgName) as Texture;
        heroTex.color = isOpen ? Color.white : Color.black;
	}
}
