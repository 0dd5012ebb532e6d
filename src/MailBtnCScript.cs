/*
 * Renders one plunder or server mail row. Init sets the message and time, hides the reward widgets
 * for server-sent mails, then Change draws the read state and the prestige change. Clicking opens
 * the detail panel through InitC.
 */
using UnityEngine;

public class MailBtnCScript : MonoBehaviour
{
	public UISprite backGround;

	public UISprite mailImg;

	public UILabel[] mailLab;

	public UISprite reward;

	public UILabel isOpenLab;

	public UILabel rewardLab;

	public SystemMail mSystemMail;

	public MailData mMailData;

	public UIAtlas mLobbyAtlas;

	public UIAtlas mKitBagAtlas;

	public UIAtlas mCommonAtlas;

	public static string mailCloseSpritName = "youjian01";

	public static string mailOpenSpritName = "youjian02";

	private MailBoxManager mMailBoxManager;

	private GameObject mMailInfo;

	private void Start()
	{
		UIEventListener.Get(gameObject).onClick = GetMailInfo;
	}

	public void Init(MailBoxManager mailBoxManager, MailData mailData, GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mMailData = mailData;
		mMailInfo = mailInfo;
		mailLab[0].text = mMailData.GetMsg();
		mailLab[1].text = mMailData.GetTimeStr();
		// When mMailPro is null, the mail id is logged instead of tType being read, and Change
		// then stops before the prestige switch.
		if (mMailData.mMailPro != null)
		{
			if (mMailData.mMailPro.tType == MailTypeEnum.MAIL_TYPE_SERVER_SEND)
			{
				reward.gameObject.SetActive(false);
				rewardLab.gameObject.SetActive(false);
			}
		}
		else
		{
			Debug.LogError("邮件静态数据为空，邮件id等于" + mMailData.tMailId);
		}
		Change();
	}

	public void Change()
	{
		if (mMailData.tIsOpen == 1)
		{
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailOpenSpritName;
			backGround.color = Color.gray;
			isOpenLab.text = "[CCCCCC]" + LabelDescManager.GetStr("MailBtnCScript_Change_yiyue");
		}
		else
		{
			mailImg.atlas = mCommonAtlas;
			mailImg.spriteName = mailCloseSpritName;
			isOpenLab.text = "[00FF00]" + LabelDescManager.GetStr("MailBtnCScript_Change_weiyue");
		}
		if (mMailData.mMailPro == null)
		{
			return;
		}
		// A defence win prints the negated prestige after a plus sign, so an mChangePrestige of
		// -15 shows "+15". A loss prints the value as stored, so -15 shows "-15". Other types
		// leave rewardLab unchanged.
		switch (mMailData.mMailPro.tType)
		{
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
			rewardLab.text = "[00FF00]+" + (-mMailData.mChangePrestige);
			break;
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
			rewardLab.text = "[FF0000]" + mMailData.mChangePrestige;
			break;
		}
	}

	private void GetMailInfo(GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo>().InitC(mMailData);
	}
}
