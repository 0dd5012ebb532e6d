/*
 * Configures and closes a second-level tip popup. Each Init overload sets the message, wires the
 * ensure, close and quit buttons through UIEventListener, and raises the panel depth above
 * UIPanel.nextUnusedDepth. The narrower overloads adjust one thing and then delegate. The ensure
 * button runs the stored callbacks and closes; the close and quit buttons run tipsQuit, when set,
 * before closing.
 */
using System.Collections;
using UnityEngine;

public class TipsManager : MonoBehaviour
{
	public GameObject ensureQuitBtn;
	public GameObject closeBtn;
	public GameObject quitBtn;

	public UILabel tipsLabel;

	public UILabel buttonNameLabel;

	private TipsType tipsType;

	public System.Action tipsEnsure;
	public System.Action tipsQuit;
    public System.Action<ArrayList> tipsEnsureWithParam;

	private ArrayList ensureParam = null;

	private bool enableQuit = true;

	void Awake ()
	{
		if (ensureQuitBtn != null) {
			buttonNameLabel = ensureQuitBtn.GetComponentInChildren<UILabel> ();
		}
	}

	public void Init (string info)
	{
		Init (info, Color.white);
		GetComponent<UIPanel> ().depth = UIPanel.nextUnusedDepth + 2;
	}

	/// <summary>
	/// This message-only form hides the ensure and quit buttons, leaving only the close button.
	/// </summary>
	public void Init (string info, Color color)
	{
		tipsLabel.text = info;
		tipsLabel.color = color;
		ensureQuitBtn.gameObject.SetActive (false);
		quitBtn.gameObject.SetActive (false);
		UIEventListener.Get (closeBtn).onClick = ClosePop;
		GetComponent<UIPanel> ().depth = UIPanel.nextUnusedDepth + 2;
	}

	/// <summary>
	/// The colour is set before delegating, because the delegated overload does not touch it.
	/// </summary>
	public void Init (string info, Color color, System.Action tipsEnsure)
	{
		tipsLabel.color = color;
		Init (info, tipsEnsure);
	}

	public void Init (string info, System.Action tipsEnsure, System.Action tipsQuit)
	{
		this.tipsQuit = tipsQuit;
		Init (info, tipsEnsure);
	}

    public void Init(string info, System.Action<ArrayList> tipsEnsure, ArrayList param)
    {
        this.tipsEnsureWithParam = tipsEnsure;
        this.ensureParam = param;
        this.tipsLabel.text = info;
        this.tipsType = TipsType.Other;
        UIEventListener.Get(ensureQuitBtn).onClick = Ensure;
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        UIEventListener.Get(quitBtn).onClick = ClosePop;
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth + 2;
    }

	public void Init (string info, System.Action tipsEnsure)
	{
		tipsLabel.text = info;
		this.tipsEnsure = tipsEnsure;
		tipsType = TipsType.Other;
		UIEventListener.Get (ensureQuitBtn).onClick = Ensure;
		UIEventListener.Get (closeBtn).onClick = ClosePop;
		UIEventListener.Get (quitBtn).onClick = ClosePop;
		GetComponent<UIPanel> ().depth = UIPanel.nextUnusedDepth + 2;
	}

	/// <summary>
	/// Applied after delegation so it overrides the handlers just wired: the close button is hidden
	/// and the quit button disabled.
	/// </summary>
	public void Init (string info, System.Action tipsEnsure, bool enableQuit)
	{
		Init (info, tipsEnsure);
		this.enableQuit = enableQuit;
		closeBtn.SetActive (enableQuit);
		quitBtn.GetComponent<UIButton> ().isEnabled = enableQuit;
	}

	/// <summary>
	/// Needs Awake to have found the label inside the ensure button.
	/// </summary>
	public void Init (string info, string buttonName, System.Action tipsEnsure)
	{
		if (buttonNameLabel != null) {
			buttonNameLabel.text = buttonName;
		}
		Init (info, tipsEnsure);
	}

	/// <summary>
	/// Runs both callback forms when they are set, then closes through the overload that skips
	/// tipsQuit.
	/// </summary>
	private void Ensure (GameObject sender)
	{
        if (this.tipsType == TipsType.Other)
        {
            if (this.tipsEnsure != null)
            {
                this.tipsEnsure();
            }
            if (this.tipsEnsureWithParam != null)
            {
                this.tipsEnsureWithParam(this.ensureParam);
            }
            this.ClosePop();
        }
        else if (this.tipsType == TipsType.QuitGameTips)
        {
            Application.Quit();
        }
	}

	private void ClosePop (GameObject sender)
	{
		if (tipsQuit != null) {
			tipsQuit ();
		}
		PopViewManager.CloseSecondPopPanel (gameObject);
	}

	/// <summary>
	/// Closes without calling tipsQuit.
	/// </summary>
	public void ClosePop ()
	{
		PopViewManager.CloseSecondPopPanel (gameObject);
	}
}
