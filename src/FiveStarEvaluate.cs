/*
 * Shows a rate-the-game panel with three parts: a description chosen by platform, a list of
 * rewards read from the five-star reward data manager, and one button whose text, pulse animation
 * and a separate sign object follow the reward status. Outside code must call InitEvaluate to fill
 * the panel, because Start only wires the button. Pressing the button sends either a click request
 * or a reward request, depending on the status and the count. The server's replies arrive through
 * PacketManager.OnReceiveEvent, which is subscribed only while the panel is enabled. Each reply
 * either opens the review URL or shows a tip, and then re-reads the status to refresh the button
 * and the sign.
 */
using UnityEngine;
using System.Collections.Generic;

public class FiveStarEvaluate : MonoBehaviour
{
	public UIGrid rewardGrid;
	public GameObject rewardPrefab;
	public UILabel descriptLabel;
	public UIScrollView rewardScrollView;
	public GameObject goBtn;

	public UILabel btnLabel;

	public GameObject fiveStarSign;
	
	/// <summary>
	/// Pool of reward item objects reused by every InitEvaluate call; surplus entries are
	/// deactivated rather than destroyed, so the list only grows.
	/// </summary>
	List<GameObject> rewardTmpList = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (goBtn).onClick = OnGoBtn;
	}

	void OnEnable ()
	{
		// Paired with the unsubscribe in OnDisable, so a hidden panel ignores replies and leaves
		// no handler on the static event.
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive (Opcodes opCode)
	{
		switch (opCode) {
		case Opcodes.FIVE_STAR_CLICK:
			// Reached only after the server acknowledges the click request sent by OnGoBtn; the
			// URL is opened before the button and sign are refreshed from the updated status.
			Application.OpenURL (Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetOpenUrl ());
			ChangeBtn ();
			showSign ();
			break;
		case Opcodes.FIVE_STAR_REWARD:
			GlobalModule.Instance.ShowTextTips (LabelDescManager.GetStr ("Resources_PopView_Lobby@FirstPayPanel_TipsPanel_Sprite_Label"));
			ChangeBtn ();
			showSign ();
			break;
		}
	}
	
	public void InitEvaluate ()
	{
		string description = string.Empty;
		// Only iPhone gets its own text; Android and every other platform fall through to the
		// Android string.
		if (Application.platform == RuntimePlatform.Android) {
			description = LabelDescManager.GetStr ("FiveStarEvaluate_InitEvaluate_android");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			description = LabelDescManager.GetStr ("FiveStarEvaluate_InitEvaluate_ios");
		} else {
			description = LabelDescManager.GetStr ("FiveStarEvaluate_InitEvaluate_android");
		}
		descriptLabel.text = description;

		List<RewardGoodPro> rewardList = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetRuleRewardPro ().mRewardGoodProList;
		if (rewardTmpList == null)
			rewardTmpList = new List<GameObject> ();
		int i = 0;
		foreach (RewardGoodPro goods in rewardList) {
			GameObject tmpGO = null;
			// Reuses a pooled object when one exists and creates one otherwise. With 5 pooled and
			// 3 rewards, the first 3 are reused and the last 2 are hidden by the loop below; with
			// 5 pooled and 7 rewards, 2 new objects are added to the pool.
			if (i < rewardTmpList.Count) {
				tmpGO = rewardTmpList [i];
				tmpGO.SetActive (true);
			} else {
				tmpGO = NGUITools.AddChild (rewardGrid.gameObject, rewardPrefab);
				rewardTmpList.Add (tmpGO);
			}
			UILabel tmpLabel = tmpGO.GetComponentInChildren<UILabel> ();
			// Label reads card name, then "X", then the amount, for example a name followed by
			// "X3".
			tmpLabel.text = goods.mCard.GetName () + "X" + goods.mRewardNum;
			UISprite sprite = tmpGO.GetComponent<UISprite> ();
			KitBagAtlasManager.Instance.SetSprite (sprite, goods.mCard.GetImg ());
			// Each item must point at the scroll view so that dragging on an item scrolls the
			// reward list.
			tmpGO.GetComponent<UIDragScrollView> ().scrollView = rewardScrollView;
			++i;
		}
		for (int j = i; j < rewardTmpList.Count; ++j) {
			rewardTmpList [j].SetActive (false);
		}

		// Asks the grid to lay out its children again, because items were just shown, hidden or
		// added.
		rewardGrid.repositionNow = true;
		
		ChangeBtn ();
	}
	
	public void OnGoBtn (GameObject btn)
	{
		// Only two cases send anything: CountDown with GetCount() equal to zero asks for the
		// reward, and NotKick sends the click. Any other status, or a nonzero count, makes the
		// press do nothing.
		FiveStarRewardStatus status = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetFiveStarRewardStatus ();
		if (status == FiveStarRewardStatus.FiveStarRewardStatusCountDown) {
			if (Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetCount () == 0) {
				Singleton<SendPacket>.Instance.FIVE_STAR_REWARD ();
			}
		} else if (status == FiveStarRewardStatus.FiveStarRewardStatusNotKick) {
			Singleton<SendPacket>.Instance.FIVE_STAR_CLICK ();
		}
	}

	void ChangeBtn ()
	{
		string btnText = string.Empty;
		FiveStarRewardStatus status = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetFiveStarRewardStatus ();
		// The pulse tween is added lazily on the first call and set to ping-pong between scale 1
		// and 1.2 every 0.5 seconds.
		TweenScale tweenScale = goBtn.GetComponent<TweenScale> ();
		if (tweenScale == null) {
			tweenScale = goBtn.AddComponent<TweenScale> ();
			tweenScale.from = Vector3.one;
			tweenScale.to = Vector3.one * 1.2f;
			tweenScale.style = UITweener.Style.PingPong;
			tweenScale.duration = 0.5f;
		}
		if (status == FiveStarRewardStatus.FiveStarRewardStatusCountDown) {
			if (Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetCount () != 0) {
				btnText = LabelDescManager.GetStr ("FiveStarEvaluate_ChangeBtn_ddlq");
				// Turning the tween off leaves the button at whatever scale it had reached, so the
				// scale is put back to one here and in the other idle branches.
				goBtn.transform.localScale = Vector3.one;
				tweenScale.enabled = false;
			} else {
				btnText = LabelDescManager.GetStr ("FiveStarEvaluate_ChangeBtn_lqjl");
				tweenScale.enabled = true;
			}
		} else if (status == FiveStarRewardStatus.FiveStarRewardStatusHasGetReward) {
			btnText = LabelDescManager.GetStr ("FiveStarEvaluate_ChangeBtn_ylq");
			goBtn.transform.localScale = Vector3.one;
			tweenScale.enabled = false;
		} else if (status == FiveStarRewardStatus.FiveStarRewardStatusNotKick) {
			btnText = LabelDescManager.GetStr ("FiveStarEvaluate_ChangeBtn_qwwxpj");
			goBtn.transform.localScale = Vector3.one;
			tweenScale.enabled = false;
		}
		
		// A status that matches no branch leaves btnText empty and clears the label.
		btnLabel.text = btnText; 
	}

	public void showSign ()
	{
		FiveStarRewardStatus status = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetFiveStarRewardStatus ();

		// Hidden first, then shown only in the two states where OnGoBtn would send a request, so
		// the sign mirrors whether the button does anything.
		fiveStarSign.SetActive (false);
		if (status == FiveStarRewardStatus.FiveStarRewardStatusCountDown) {
			if (Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetCount () == 0) {
				fiveStarSign.SetActive (true);
			}
		} else if (status == FiveStarRewardStatus.FiveStarRewardStatusNotKick) {
			fiveStarSign.SetActive (true);
		}

	}
}
