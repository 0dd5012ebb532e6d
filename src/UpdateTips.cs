/*
 * Drives a title-and-details dialog. InitLabel sets the text, the panel depths, whether the close
 * button is visible, and the confirm callback. The close button removes the dialog through
 * PopViewManager, while confirm only runs the callback and does not close anything itself.
 */
using System;
using UnityEngine;

public class UpdateTips : MonoBehaviour {
	public UILabel tittleLabel;
	public UILabel detailsLabel;
	public GameObject closeBtn;
	public GameObject confirmBtn;

	Action confirmAction;

	void Start () {
		UIEventListener.Get(closeBtn).onClick = OnCloseBtn;
		UIEventListener.Get(confirmBtn).onClick = OnConfirmBtn;
	}

	public void InitLabel(string tittle, string details, bool isShowCloseBtn, Action confirmAction){
		// For example, if nextUnusedDepth is 5, this panel gets depth 7 and the details label's
		// parent panel gets 8, placing both above existing panels.
		int depth = UIPanel.nextUnusedDepth+2;
		GetComponent<UIPanel>().depth = depth++;
		detailsLabel.GetComponentInParent<UIPanel> ().depth = depth;
		tittleLabel.text = tittle;
		detailsLabel.text = details;
		closeBtn.SetActive (isShowCloseBtn);
		this.confirmAction = confirmAction;
	}

	void OnCloseBtn(GameObject btn){
		PopViewManager.ClosePopPanel (gameObject);
	}
	void OnConfirmBtn(GameObject btn){
		// A null callback leaves the confirm button doing nothing.
		if(confirmAction != null){
			confirmAction ();
		}
	}
}
