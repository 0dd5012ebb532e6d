/*
 * Queues system messages in mList and scrolls them across labPanel as cloned labels. GetStart
 * queues the text and starts a label at once only when the queue was empty and no label is in step
 * 1. Init takes the oldest message into a new SystemMsgLab and starts it moving. That label calls
 * Init again when it reaches step 2, and calls SetActive when it is destroyed, which hides this
 * object once no label is left.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SystemChat : MonoBehaviour {

    public UILabel chatLab;
    public UIPanel labPanel;
    private float interval = 60f;
    public List<string> mList = new List<string>();
    public List<SystemMsgLab> msgLabList;

    void Start()
    {
        this.gameObject.SetActive(false);
        
    }

    public void GetStart(string msg)
    {
        if (string.Empty == msg) return;
        if (null == msgLabList)
        {
            msgLabList = new List<SystemMsgLab>();
        }
        if (mList.Count == 0)
        {
            ListGet(msg);
            // A label still in step 1 will call Init itself when it reaches step 2, so no new
            // label is started here.
            if (msgLabList.Find(o => o.currentStep == 1) == null)
            {
                Init();
            }
        }else{
            ListGet(msg);
        }
    }

    private void ListGet(string msg)
    {
        mList.Add(msg);
    }

    public void Init()
    {
        // Does nothing on an empty queue, so a label reaching step 2 with nothing waiting starts
        // no follow-up.
        if (mList.Count == 0) return;
        gameObject.SetActive(true);
        GameObject g = Instantiate(chatLab.gameObject) as GameObject;
        g.transform.parent = labPanel.transform;
        g.transform.localScale = chatLab.transform.localScale;
        g.transform.localPosition = new Vector3(163, -2, 0);
        GetMsg(g);
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(g.transform);
        // The width is read after GetMsg sets the text, so the distances moved depend on the
        // length of the message.
        float width = g.GetComponent<UILabel>().localSize.x;
        float pWidth = labPanel.baseClipRegion.z;
        SystemMsgLab lab = g.GetComponent<SystemMsgLab>();
        lab.Move(width, pWidth, this.gameObject, mList.Count);
        msgLabList.Add(lab);
    }

    private void GetMsg(GameObject obj)
    {
        UILabel label = obj.GetComponent<UILabel>();
        label.text = mList[0];
        mList.RemoveAt(0);
    }

    public void SetActive()
    {
        if (msgLabList.Count == 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
