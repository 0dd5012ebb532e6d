/*
 * Collects a bug report. Start shows the device id, model, operating system and graphics device,
 * one per line, and binds the close and send buttons; Sender posts the typed text through
 * SendPacket.
 */
using UnityEngine;

public class BugReportManager : MonoBehaviour {

	public UIInput userInput;
	public UILabel systemInfolabel;
	public GameObject CLoseBtn;
	public GameObject sendBtn;
	private	string	systemInfo;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(CLoseBtn).onClick				+=	Close;
		UIEventListener.Get(sendBtn).onClick				+=	Sender;
		systemInfo  =  LabelDescManager.GetStr("BugReportManager_Start_DeviceId")+UserDeviceInfo.DeviceId+"\n"+
			LabelDescManager.GetStr("BugReportManager_Start_deviceModel")+UserDeviceInfo.deviceModel+"\n"+
				LabelDescManager.GetStr("BugReportManager_Start_operatingSystem")+UserDeviceInfo.operatingSystem+"\n"+
				LabelDescManager.GetStr("BugReportManager_Start_graphicsDeviceName")+UserDeviceInfo.graphicsDeviceName;
		systemInfolabel.text    =systemInfo;
		userInput.defaultText  =LabelDescManager.GetStr("Resources_PopView_Lobby@SetupPanel_BugReportPanel_UserInput_Input_Label");
	}

	void Sender(GameObject sender)
	{
		// Empty input is not sent; the panel stays open and the second tip is shown.
		if (!string.IsNullOrEmpty(userInput.value)) {
						//发送协议。
            Singleton<SendPacket>.Instance.USER_BUG_REPORT(userInput.value);
						Close(gameObject);
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("BugReportManager_Sender_ShowTextTips"));
				} else {
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("BugReportManager_Sender_ShowTextTips1"));
		}

	}

	void Close(GameObject sender)
	{
		// Only deactivates the panel; Start does not run again on reactivation, so the +=
		// listeners are added once.
		this.gameObject.SetActive(false);
	}
}
