/*
 * Draws one connecting line of a star soul layer. Init shows or hides its sprite and labels it
 * with the effect text of the matching line config, and Reset hides both.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarLinePosition : MonoBehaviour {

    public UILabel PropertyLabel;
    public UISprite sprite;

    public void Init(int line, int lay, bool judge)
    {
        if (judge)
        {
            sprite.enabled = true;
        }
        else
        {
            sprite.enabled = false;
        }
        PropertyLabel.enabled = true;
        List<StarSoulLinePro> mStarSoulLineList = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLineProList;
        // Matches tName as the line number and tLay as the layer.
        StarSoulLinePro starSoulLine = mStarSoulLineList.Find((StarSoulLinePro a) => { return a.tName == line && a.tLay == lay; });

        string str = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[starSoulLine.tEffectId[0]].tDesc;
        // Example: "Attack +50" becomes "Attack" and " + 50" on two lines. Any text after a second
        // '+' is dropped.
        string[] strD = str.Split('+');
        if (strD.Length > 1)
        {
            str = strD[0].Trim()+"\n + "+strD[1].Trim();
        }
        PropertyLabel.text = str;

    }

    public void Reset()
    {
        sprite.enabled = false;
        PropertyLabel.enabled = false;
    }

}
