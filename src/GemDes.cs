/*
 * Shows a gem's image and a combined name-and-description line, or clears every field for null.
 * The isHG platform shows the level in place of the name.
 */
using UnityEngine;

public class GemDes : MonoBehaviour {

    public UISprite GemPic;
    public UILabel GemName;
    public UILabel GemDesciption;


	public void Init(GemData data)
    {
        if(data != null)
        {  
            KitBagAtlasManager.Instance.SetSprite(GemPic , data.mGemPro.GetImg());
            GemName.text =  data.mGemPro.GetName() + " " +  data.mGemPro.GetDesc();
            if (GlobalModule.Instance.mPlatDataManager.isHG())
            {
            	//韩国屏蔽符文名
            	GemName.text = data.mGemPro.tLevel + " " + "Lv" + " " + data.mGemPro.GetDesc();
            }
             
            GemDesciption.text = string.Empty;
        }
        else
        { 
             GemPic.spriteName = string.Empty;
             GemName.text = string.Empty;
             GemDesciption.text = string.Empty;
        }
    }
}
