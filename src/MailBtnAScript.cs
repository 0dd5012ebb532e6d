/*
 * Renders one row of the mail list for either a system mail or a guild mail, chosen by which Init
 * overload runs and remembered in mMailtype. Each Init sets the icon, the read or unread label,
 * and the title, sender and time labels; a reward image, when present, replaces the envelope icon.
 * Clicking the row fills the shared mail detail panel and sends an open request. When that request
 * call returns true, the row is redrawn as read and the mail and tips counters in the list and
 * lobby are refreshed.
 */
using UnityEngine;

public class MailBtnAScript : MonoBehaviour
{
	public UISprite backGround;

	public UISprite mailImg;

	public UILabel[] mailLab;

	public UILabel isOpenLab;

	public SystemMail mSystemMail;

	public MailData mMailData;

	public UIAtlas mLobbyAtlas;

	public UIAtlas mCommonAtlas;

	public static string mailCloseSpritName = "youjian01";

	public static string mailOpenSpritName = "youjian02";

	private MailBoxManager mMailBoxManager;

	private GameObject mMailInfo;

	private bool isChange;

	private MailType mMailtype;

	private void Start()
	{
		UIEventListener.Get(gameObject).onClick = GetMailInfo;
	}

	public void Init(MailBoxManager mailBoxManager, SystemMail systemMail, GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mSystemMail = systemMail;
		mMailInfo = mailInfo;
		mMailtype = MailType.System;
		// The reward card's table type picks the atlas. Attribute cards use the lobby atlas
		// directly, while item, equipment and gem cards go through KitBagAtlasManager; other types
		// leave the sprite untouched.
		if (systemMail.mSystemMailPro.mRewardImg != null)
		{
			switch (systemMail.mSystemMailPro.mRewardImg.mCard.GetTableType())
			{
			case TableType.TABLE_TYPE_ATTR:
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = systemMail.mSystemMailPro.mRewardImg.mCard.GetImg();
				break;
			case TableType.TABLE_TYPE_NORMA_ITEM:
			case TableType.TABLE_TYPE_EQUIP:
			case TableType.TABLE_TYPE_GEM:
				KitBagAtlasManager.Instance.SetSprite(mailImg, systemMail.mSystemMailPro.mRewardImg.mCard.GetImg());
				break;
			}
		}
		// Only a tIsOpen of 1 greys the background. The envelope sprite is set only when no reward
		// image took its place.
		if (systemMail.tIsOpen == 1)
		{
			if (systemMail.mSystemMailPro.mRewardImg == null)
			{
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			isOpenLab.text = "[CCCCCC]" + LabelDescManager.GetStr("Mail_MailState");
			backGround.color = Color.gray;
		}
		else
		{
			if (systemMail.mSystemMailPro.mRewardImg == null)
			{
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailCloseSpritName;
			}
			isOpenLab.text = "[00FF00]" + LabelDescManager.GetStr("Mail_MailState1");
		}
		mailImg.MakePixelPerfect();
		mailLab[0].text = systemMail.mSystemMailPro.tTitle;
		mailLab[1].text = systemMail.mSystemMailPro.tSendName;
		mailLab[2].text = systemMail.mSystemMailPro.tTimeStr;
	}

	/// <summary>
	/// Guild mails skip the reward-card atlas lookup and MakePixelPerfect, so only the envelope
	/// sprite may change here.
	/// </summary>
	public void Init(MailBoxManager mailBoxManager, MailData guildMail, GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mMailData = guildMail;
		mMailInfo = mailInfo;
		mMailtype = MailType.Guild;
		if (mMailData.tIsOpen == 1)
		{
			if (mMailData.GetRewardImg() == null)
			{
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			isOpenLab.text = "[CCCCCC]" + LabelDescManager.GetStr("Mail_MailState");
			backGround.color = Color.gray;
		}
		else
		{
			if (mMailData.GetRewardImg() == null)
			{
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailCloseSpritName;
			}
			isOpenLab.text = "[00FF00]" + LabelDescManager.GetStr("Mail_MailState1");
		}
		mailLab[0].text = guildMail.mMailPro.tTitle;
		mailLab[1].text = guildMail.mMailPro.tInscriber;
		mailLab[2].text = guildMail.GetTimeStr();
	}

	public void GetMailInfo(GameObject sender)
	{
		if (mMailtype == MailType.System)
		{
			mMailInfo.GetComponent<MailInfo>().Init(mSystemMail);
			isChange = Singleton<SendPacket>.Instance.SYSTEM_MAIL_OPEN(mSystemMail);
		}
		else if (mMailtype == MailType.Guild)
		{
			mMailInfo.GetComponent<MailInfo>().Init(mMailData);
			isChange = Singleton<SendPacket>.Instance.MAIL_OPEN_ONE(mMailData);
		}
		// isChange is a field that keeps its last value; it is reassigned on each click of a
		// System or Guild row.
		if (isChange)
		{
			backGround.color = Color.gray;
			isOpenLab.text = "[CCCCCC]" + LabelDescManager.GetStr("Mail_MailState");
			mMailBoxManager.RefreshNum();
			LobbyManager.Instance.RefreshMailNum();
			LobbyManager.Instance.RefreshTipsNum();
		}
	}
}
