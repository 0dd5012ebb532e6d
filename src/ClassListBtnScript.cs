/*
 * Category button in the server list. Init stores the category index, label text and owning
 * ServerListManager and clears the toggle, and a click passes the index to
 * ProcessSelectedServerList through that manager's instance field.
 */
using UnityEngine;

public class ClassListBtnScript : MonoBehaviour
{
    //DTTM 분류 버튼 ...0 or 1,2,3.....

    public UILabel numLab;

    ServerListManager serverListManager;

    int dexNum;//DTTM 분류표시자 0 or 1,2,3....

    UIToggle toggle;
	// Use this for initialization
	void Start ()
	{
	}

    public void Init(int num,string name,ServerListManager script)
    {
        serverListManager = script;
        dexNum = num;
        numLab.text = name;

        if (toggle == null)
        {
            toggle = GetComponent<UIToggle>();
        }

        toggle.value = false;
    }

    void OnClick()
    {
        serverListManager.instance.ProcessSelectedServerList(dexNum);
        
    }
}
