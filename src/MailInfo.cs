/*
 * Detail panel shared by all mail rows. Init(SystemMail) and Init(MailData) fill the title, sender
 * and body and choose the rewards and the receive button; InitUniversal then lays out the text and
 * reward entries top-down in the scroll view. InitB and InitC show text only and hide the receive
 * button. GetReceive sends the claim request that matches the mail kind, or opens an input panel
 * for mails that need a typed reply, which ReturnInPutData then sends. While enabled, the panel
 * listens for the server answers to those requests so it can play a sound and close the input
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailInfo : MonoBehaviour
{
	public GameObject z0;

	public GameObject z1;

	public GameObject rewardA;

	public GameObject rewardB;

	public UILabel contentLab;

	public UILabel fromLab;

	public UILabel titleLab;

	public GameObject scrollView;

	public SystemMail mSystemMail;

	public MailData mGuildMail;

	public GameObject closeSpriet;

	public GameObject receiveBtn;

	public GameObject confirmBtn;

	public GameObject playerInputPanel;

	public UIInput playerInput;

	public UILabel receiveLab;

	public GameObject inputPanelClose;

	private MailData mMailData;

	/// <summary>
	/// Chooses which reply request ReturnInPutData sends: true for custom-reward GM mails, false
	/// for the tId 102 mail.
	/// </summary>
	private bool mIsCustomSystemMail;

	private List<RewardGoodPro> mMailRewardGoodProList = new List<RewardGoodPro>();

	private void Start()
	{
		UIEventListener.Get(closeSpriet).onClick = GetClose;
		UIEventListener.Get(receiveBtn).onClick = GetReceive;
		UIEventListener.Get(confirmBtn).onClick = ReturnInPutData;
		UIEventListener.Get(inputPanelClose).onClick = CloseInputPanel;
	}

	/// <summary>
	/// The panel subscribes only while enabled, so responses that arrive while it is hidden are not
	/// handled here.
	/// </summary>
	private void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	private void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	private void OnReceive(Opcodes opCode)
	{
		switch (opCode)
		{
		case Opcodes.MAIL_GET_REWARD:
		case Opcodes.SYSTEM_MAIL_GET_REWARD:
		case Opcodes.SYSTEM_MAIL_GM_GET_REWARD:
		case Opcodes.SYSTEM_MAIL_GM_RESPONSE:
		case Opcodes.SYSTEM_MAIL_CUSTOM_GET_REWARD:
		case Opcodes.SYSTEM_MAIL_CUSTOM_RESPONSE:
			AudioManager.Instance.PlayAudio(1024);
			playerInputPanel.SetActive(false);
			break;
		}
	}

	public void Init(SystemMail systemMail)
	{
		mMailData = null;
		mSystemMail = systemMail;
		contentLab.text = mSystemMail.GetDesc();
		fromLab.text = mSystemMail.mSystemMailPro.tSendName;
		titleLab.text = mSystemMail.mSystemMailPro.tTitle;
		mMailRewardGoodProList = mSystemMail.GetRewardGoodProList();
		// Mail 102, and custom-reward mails with no preset rewards, expect a typed reply. For them
		// the button is shown with the response label even when there are no rewards; otherwise it
		// appears only when there are rewards to claim.
		if (mSystemMail.mSystemMailPro.tId == 102 || (mSystemMail.mIsCustomReward && mSystemMail.GetRewardGoodProList().Count <= 0))
		{
			receiveBtn.SetActive(true);
			receiveLab.text = Singleton<UserDataManager>.Instance.downLoadDataManager.GetSceneLanguageProStr("MainInfoResponse");
		}
		else
		{
			receiveLab.text = Singleton<UserDataManager>.Instance.downLoadDataManager.GetSceneLanguageProStr("Resources_PopView_Lobby@MailBoxPanel_CenterObj_Content_Button_Label");
			if (mMailRewardGoodProList.Count <= 0)
			{
				receiveBtn.SetActive(false);
			}
			else
			{
				receiveBtn.SetActive(true);
			}
		}
		InitUniversal();
	}

	public void Init(MailData guildMail)
	{
		// Clearing mSystemMail is what lets GetReceive, which tests mSystemMail first, reach the
		// guild branch.
		mSystemMail = null;
		mGuildMail = guildMail;
		contentLab.text = mGuildMail.GetMsg();
		fromLab.text = mGuildMail.mMailPro.tInscriber;
		titleLab.text = mGuildMail.mMailPro.tTitle;
		mMailRewardGoodProList = mGuildMail.GetGoodsList();
		if (mMailRewardGoodProList.Count <= 0)
		{
			receiveBtn.SetActive(false);
		}
		else
		{
			receiveBtn.SetActive(true);
		}
		InitUniversal();
	}

	private void InitUniversal()
	{
		// Old reward entries are destroyed before new ones are made. Unity removes them at the end
		// of the frame, and the new entries are placed by the running offset rather than by the
		// old ones.
		base.gameObject.SetActive(true);
		MailReward[] componentsInChildren = scrollView.GetComponentsInChildren<MailReward>();
		MailReward[] array = componentsInChildren;
		foreach (MailReward mailReward in array)
		{
			UnityEngine.Object.Destroy(mailReward.gameObject);
		}
		scrollView.GetComponent<UIScrollView>().ResetPosition();
		// num walks downwards from the z0 anchor: first the body height plus 20, then the sender
		// height plus 70, then each reward takes its full height, centred at x 18. For example,
		// with z0 at y 200 and a body 100 tall, the sender sits at 80. A sender 30 tall brings num
		// to -20, so a 60-tall reward is centred at -50 and the next one starts at -80.
		float num = z0.transform.localPosition.y;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		num -= bounds.size.y + 20f;
		fromLab.transform.localPosition = new Vector3(z1.transform.localPosition.x, num, 0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds(fromLab.transform);
		num -= bounds.size.y + 70f;
		foreach (RewardGoodPro mMailRewardGoodPro in mMailRewardGoodProList)
		{
			// Attribute cards use the rewardB template; every other type, listed or not, uses
			// rewardA.
			GameObject original = rewardA;
			switch (mMailRewardGoodPro.mCard.GetTableType())
			{
			case TableType.TABLE_TYPE_ATTR:
				original = rewardB;
				break;
			case TableType.TABLE_TYPE_NORMA_ITEM:
			case TableType.TABLE_TYPE_EQUIP:
			case TableType.TABLE_TYPE_GEM:
			case TableType.TABLE_TYPE_RUNES:
				original = rewardA;
				break;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
			MailReward component = gameObject.GetComponent<MailReward>();
			component.Init(mMailRewardGoodPro);
			gameObject.transform.parent = scrollView.transform;
			bounds = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform);
			num -= bounds.size.y / 2f;
			gameObject.transform.localPosition = new Vector3(18f, num, 0f);
			gameObject.transform.localScale = Vector3.one;
			num -= bounds.size.y / 2f;
		}
	}

	public void InitB(MailData mailData)
	{
		mMailData = mailData;
		base.gameObject.SetActive(true);
		MailReward[] componentsInChildren = scrollView.GetComponentsInChildren<MailReward>();
		MailReward[] array = componentsInChildren;
		foreach (MailReward mailReward in array)
		{
			UnityEngine.Object.Destroy(mailReward.gameObject);
		}
		float num = z0.transform.localPosition.y;
		contentLab.text = mailData.GetMsg();
		fromLab.text = mailData.mMailPro.tInscriber;
		titleLab.text = mailData.mMailPro.tTitle;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		num -= bounds.size.y + 20f;
		fromLab.transform.localPosition = new Vector3(z1.transform.localPosition.x, num, 0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds(fromLab.transform);
		num -= bounds.size.y + 70f;
		// The button is hidden, so GetReceive cannot be triggered for these mails until an Init
		// shows it again.
		receiveBtn.SetActive(false);
	}

	public void InitC(MailData mailData)
	{
		mMailData = mailData;
		base.gameObject.SetActive(true);
		MailReward[] componentsInChildren = scrollView.GetComponentsInChildren<MailReward>();
		MailReward[] array = componentsInChildren;
		foreach (MailReward mailReward in array)
		{
			UnityEngine.Object.Destroy(mailReward.gameObject);
		}
		float num = z0.transform.localPosition.y;
		contentLab.text = mailData.GetMsg();
		fromLab.text = mailData.mMailPro.tInscriber;
		titleLab.text = mailData.mMailPro.tTitle;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		num -= bounds.size.y + 20f;
		fromLab.transform.localPosition = new Vector3(z1.transform.localPosition.x, num, 0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds(fromLab.transform);
		num -= bounds.size.y + 70f;
		receiveBtn.SetActive(false);
	}

	private void GetReceive(GameObject sender)
	{
		// The 102 check comes first, so that mail always opens the reply panel and never sends a
		// claim request.
		if (mSystemMail != null && mSystemMail.mSystemMailPro.tId == 102)
		{
			playerInput.value = string.Empty;
			playerInputPanel.SetActive(true);
			mIsCustomSystemMail = false;
			return;
		}
		if (mSystemMail != null)
		{
			// GM mails with custom rewards claim when preset rewards exist and otherwise ask for a
			// reply. Other GM mails and regular system mails send their own claim requests, the
			// latter by template id.
			if (mSystemMail.mIsGm)
			{
				if (mSystemMail.mIsCustomReward)
				{
					if (mSystemMail.mSystemMailPro.mRewardGoodProList.Count > 0)
					{
						Singleton<SendPacket>.Instance.SYSTEM_MAIL_CUSTOM_GET_REWARD(mSystemMail);
					}
					else
					{
						playerInput.value = string.Empty;
						playerInputPanel.SetActive(true);
						mIsCustomSystemMail = true;
					}
				}
				else
				{
					Singleton<SendPacket>.Instance.SYSTEM_MAIL_GM_GET_REWARD(mSystemMail);
				}
			}
			else
			{
				Singleton<SendPacket>.Instance.SYSTEM_MAIL_GET_REWARD(mSystemMail.tSystemMailProId);
			}
		}
		else if (mGuildMail != null)
		{
			Singleton<SendPacket>.Instance.MAIL_GET_REWARD(mGuildMail);
		}
		LobbyManager.Instance.RefreshTipsNum();
	}

	private void ReturnInPutData(GameObject sender)
	{
		// An empty input shows a tip and sends nothing, and the panel stays open.
		if (string.IsNullOrEmpty(playerInput.value))
		{
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("MailInfo_UserInput_Invalid"));
			return;
		}
		if (mIsCustomSystemMail)
		{
			Singleton<SendPacket>.Instance.SYSTEM_MAIL_CUSTOM_RESPONSE(mSystemMail, playerInput.value);
		}
		else
		{
			Singleton<SendPacket>.Instance.SYSTEM_MAIL_GM_RESPONSE(mSystemMail, playerInput.value);
		}
	}

	private void GetClose(GameObject sender)
	{
		base.gameObject.SetActive(false);
	}

	private void CloseInputPanel(GameObject sender)
	{
		playerInputPanel.SetActive(false);
	}
}
