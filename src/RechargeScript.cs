/*
 * One mail-based activity row in the recharge list. Init shows its title, remaining time and
 * image, with a new marker while the mail is unopened. A click opens the activity through
 * RechargeManager.instance and sends the open request. When that request returns true, the click
 * also hides the marker and refreshes the tip count.
 */
using UnityEngine;

public class RechargeScript : MonoBehaviour
{
	public UISprite img;
	public UILabel nameLab;
	public UILabel timeLab;
	public GameObject newObj;
	
	RechargeManager rechargeManager;
	
	SystemMail mSystemMail;
	
	void Start() 
	{
	}
	
	public void Init(RechargeManager manager,SystemMail systemMail)
	{
		mSystemMail = systemMail;
		rechargeManager = manager;
		
		if (mSystemMail.tIsOpen == 1) {
			newObj.SetActive(false);
		} else {
			newObj.SetActive(true);
		}	
		nameLab.text = mSystemMail.mSystemMailPro.tTitle;
		timeLab.text = mSystemMail.mSystemMailPro.tRemainTimeStr;
		img.spriteName = mSystemMail.mSystemMailPro.tActivityImgName;
	}
	
	void OnClick()
	{
		RechargeManager.instance.InitComActivity(mSystemMail);
		bool click = Singleton<SendPacket>.Instance.SYSTEM_MAIL_OPEN(mSystemMail);
		if(click)
		{
			newObj.SetActive(false);
			RechargeManager.instance.RefreshTipsNum();
		}
		
	}
}
