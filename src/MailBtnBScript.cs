/*
 * Renders one arena-defence mail row from MailData. Change sets the read state, and Init adds a
 * win or lose sprite from the mail type, the rank change, the message and the time. Clicking opens
 * the detail panel through InitB, which shows the text without rewards.
 */
using UnityEngine;

public class MailBtnBScript : MonoBehaviour
{
	public UISprite backGround;

	public UISprite mailImg;

	public UILabel[] mailLab;

	public UISprite reward;

	public UILabel rewardLab;

	public UILabel isOpenLab;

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
		Change();
		// Mail types other than the two arena-defence ones keep whatever sprite the prefab already
		// has.
		switch (mMailData.mMailPro.tType)
		{
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
			reward.spriteName = "shengli";
			break;
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
			reward.spriteName = "shibai";
			break;
		}
		reward.MakePixelPerfect();
		int arenaRankerChangeNum = mMailData.GetArenaRankerChangeNum();
		// A rank change of 0 clears the label instead of printing 0; a change of 5 shows "5".
		if (arenaRankerChangeNum == 0)
		{
			rewardLab.text = string.Empty;
		}
		else
		{
			rewardLab.text = arenaRankerChangeNum.ToString();
		}
		mailLab[0].text = mMailData.GetMsg();
		mailLab[1].text = mMailData.GetTimeStr();
	}

	/// <summary>
	/// Unread mails take the closed envelope from the common atlas. Read ones take the open
	/// envelope from the lobby atlas and a grey background.
	/// </summary>
	public void Change()
	{
		if (mMailData.tIsOpen == 1)
		{
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailOpenSpritName;
			isOpenLab.text = "[CCCCCC]" + LabelDescManager.GetStr("Mail_MailState");
			backGround.color = Color.gray;
		}
		else
		{
			mailImg.atlas = mCommonAtlas;
			mailImg.spriteName = mailCloseSpritName;
			isOpenLab.text = "[00FF00]" + LabelDescManager.GetStr("Mail_MailState1");
		}
	}

	private void GetMailInfo(GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo>().InitB(mMailData);
		LobbyManager.Instance.RefreshTipsNum();
	}
}
