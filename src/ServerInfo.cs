/*
 * Displays one server entry. Init stores the ServerData and sets the name, plus a status label
 * whose text and color depend on the trimmed status string.
 */
using System;
using UnityEngine;

// 区服信息
public class ServerInfo : MonoBehaviour {
    public UILabel serverName;
    public UILabel stateLab;
    public UIButton button;
    public ServerData data;

    int state;
	// Use this for initialization
	void Start () {
	    if (state == 0)
        {
        }
	}
    void Awake()
    {
        // Replaces any inspector value with the UIButton on this object.
        button = GetComponent<UIButton>();
    }
    public void Init(ServerData data)
    {
        this.data = data;
        serverName.text = data.tName;
        // "xin" shows green, while "re" and "man" show red. Any other status keeps the label text
        // and colors from the previous Init, which matters when pooled entries are reused.
        if (data.tServerStatusStr.Trim() == "xin")
        {
            stateLab.text = LabelDescManager.GetStr("ServerInfo_Init_xin_stateLab"); ;
            stateLab.color = Color.green;
            serverName.color = Color.green;
        }
        else if (data.tServerStatusStr.Trim() == "re")
        {
            stateLab.text = LabelDescManager.GetStr("ServerInfo_Init_re_stateLab");
            stateLab.color =Color.red;
            serverName.color =Color.red;
        }
        else if (data.tServerStatusStr.Trim() == "man")
        {
            stateLab.text = LabelDescManager.GetStr("ServerInfo_Init_man_stateLab");
            stateLab.color = Color.red;
            serverName.color = Color.red;
        }
    }
}
