/*
 * At Start, replaces the UILabel's text with the scene-language string keyed by strName. GetStr
 * turns '|' into line breaks, and Start also turns literal "\n" sequences into newlines. An empty
 * result keeps the label's existing text.
 */
using UnityEngine;

public class LabelDescManager : MonoBehaviour {

    public string strName;
	[HideInInspector]
    public UILabel label;
	// Use this for initialization
	void Start () 
    {
		label = gameObject.GetComponent<UILabel> ();
		if (label == null) {
						return;
				}
        string str = GetStr(strName.Trim()).Replace("\\n", "\n");
        if (!string.IsNullOrEmpty(str))
        {
            label.text = str;
        }
        
	}

    public static string GetStr(string strName)
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.GetSceneLanguageProStr(strName.Trim()).Replace('|','\n')
            ;
    }
}
