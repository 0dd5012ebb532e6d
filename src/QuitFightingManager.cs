/*
 * A confirm popup with a countdown. Init sets the message and callbacks and starts TimeCountDown,
 * which updates the label each second and confirms on its own at zero. Confirming runs tipsEnsure
 * and then closes; the quit and close buttons run tipsQuit and then close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuitFightingManager : MonoBehaviour
{
    public GameObject ensureQuitBtn;
    public GameObject closeBtn;
    public GameObject quitBtn;
    public UILabel tipsLabel;
    public UILabel buttonNameLabel;
    public UILabel timeCountLabel;
    private TipsType tipsType;
    public Action tipsEnsure;
    public Action tipsQuit;
    public Action<ArrayList> tipsEnsureWithParam;
    ArrayList ensureParam;
    private bool enableQuit = true;
    private int totalTime = 10;
    private int currentTime;

    void Awake()
    {
        if (ensureQuitBtn != null)
        {
            buttonNameLabel = ensureQuitBtn.GetComponentInChildren<UILabel>();
        }
    }

    void Start()
    {
        // The confirm handler replaces any existing one, while the other two handlers are added.
        UIEventListener.Get(ensureQuitBtn).onClick = Ensure;
        UIEventListener.Get(quitBtn).onClick += ClosePop;
        UIEventListener.Get(closeBtn).onClick += ClosePop;
    }

    public void Init(string info, int time, Action tipsEnsure, Action quit)
    {
        this.tipsEnsure = tipsEnsure;
        // tipsEnsure is replaced but quit is appended, so quit handlers from earlier Init calls on
        // this instance also run.
        this.tipsQuit += quit;
        tipsLabel.text = info;
        currentTime = time;
        totalTime = time;
        // The coroutine is started by name, so renaming TimeCountDown breaks both this start and
        // its restart. With time 3 the label shows 3, 2, 1, 0, and Ensure fires after about 3 s.
        StartCoroutine("TimeCountDown");
    }

    IEnumerator TimeCountDown()
    {
        timeCountLabel.text = string.Format(LabelDescManager.GetStr("QuitFightingManager_TimeCountDownTips"), currentTime);
        if (currentTime > 0)
        {
            yield return new WaitForSeconds(1);
            currentTime--;
            StartCoroutine("TimeCountDown");
        }
        else
        {
            Ensure(gameObject);
            StopAllCoroutines();
        }
    }

    void ClosePop(GameObject sender)
    {
        if (tipsQuit != null)
        {
            tipsQuit();
        }
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
    /// <summary>
    /// Closes without running tipsQuit, so Ensure can close the popup without firing the quit
    /// callback.
    /// </summary>
    public  void ClosePop()
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
    void Ensure(GameObject sender)
    {
        if (tipsEnsure != null)
        {
            tipsEnsure();
        }

        ClosePop();
    }
}
