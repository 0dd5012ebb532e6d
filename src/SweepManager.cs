/*
 * Shows sweep results one fight at a time in a scroll view. Start raises this panel and its scroll
 * panel above existing depths and starts Init, a coroutine that adds a row per fight with pauses
 * between them and ends with a summary block. isEliteSweep is static; the coroutine reads it after
 * the rows and resets it to false at the end, so a later sweep uses the normal layout unless it is
 * set again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SweepManager : MonoBehaviour
{
    public GameObject sweepPrefab;
    public UIScrollView parent;
    public GameObject closeBtn;
    public GameObject backgroundBtn;
    public GameObject sweepOverPrefab;

    public static bool isEliteSweep = false;     //是否为精英关卡扫荡
    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Init());

        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
        parent.panel.depth = UIPanel.nextUnusedDepth + 1;
        UIEventListener.Get(closeBtn).onClick += Close;
    }

    IEnumerator Init()
    {
        // Rows start at y 194.5 and each one moves the next down by its height plus 10; e.g. a row
        // 100 high leaves yPos at 84.5.
        float yPos = 150 + 44.5f;

        List<SweepRewardData> mSweepRewardDataList = UserDataManager.Instance.mRewardDataManager.mSweepRewardDataList;
        yield return new WaitForSeconds(0.5f);
        // Every entry but the last becomes a numbered fight row; the last entry is read after the
        // loop, so the list must hold at least one entry.
        for (int i = 0; i < mSweepRewardDataList.Count - 1; i++)
        {
            GameObject obj = NGUITools.AddChild(parent.gameObject, sweepPrefab);
            SweepItem item = obj.GetComponent<SweepItem>();
            item.titleLabel.text = string.Format(LabelDescManager.GetStr("SweepManager_FightingCount"),i + 1);
            item.Init(mSweepRewardDataList[i]);
            obj.transform.localPosition = new Vector3(0, yPos, 0);
            // The first row stays where it is; later rows spring the view so the new row is
            // centred.
            if (i > 0)
            {
                SpringPos(obj);
            }

            yield return new WaitForSeconds(1f);

            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);

            yPos -= (bounds.size.y + 10);
            if (yPos > parent.panel.width)
            {
                parent.contentPivot = UIWidget.Pivot.Bottom;
                parent.ResetPosition();
            }
        }

        if (isEliteSweep == false)
        {
            // In normal mode the last entry's rewards fill the summary block's item list instead
            // of a fight row.
            GameObject overObj = NGUITools.AddChild(parent.gameObject, sweepOverPrefab);
            overObj.transform.localPosition = new Vector3(0, yPos);
            SweepRewardItemList list = overObj.GetComponentInChildren<SweepRewardItemList>();
            list.Init(mSweepRewardDataList[mSweepRewardDataList.Count - 1].mRewardGoodProList);

            SpringPos(overObj);
        }
        else
        {
            // In elite mode the last entry becomes one more fight row, numbered by the list count,
            // and the summary block follows with its item list and title sprite hidden.
            GameObject obj = NGUITools.AddChild(parent.gameObject, sweepPrefab);
            SweepItem item = obj.GetComponent<SweepItem>();
            item.titleLabel.text = string.Format(LabelDescManager.GetStr("SweepManager_FightingCount"), mSweepRewardDataList.Count);
            item.Init(mSweepRewardDataList[mSweepRewardDataList.Count - 1]);
            obj.transform.localPosition = new Vector3(0, yPos, 0);
            
            yield return new WaitForSeconds(1f);

            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);

            yPos -= (bounds.size.y + 10);
            if (yPos > parent.panel.width)
            {
                parent.contentPivot = UIWidget.Pivot.Bottom;
                parent.ResetPosition();
            }

            GameObject overObj = NGUITools.AddChild(parent.gameObject, sweepOverPrefab);
            overObj.transform.localPosition = new Vector3(0, yPos);
            SweepRewardItemList list = overObj.GetComponentInChildren<SweepRewardItemList>();
            list.gameObject.SetActive(false);
            Transform trans = overObj.transform.FindChild("TitleSprite");
            if (trans != null)
            {
                trans.gameObject.SetActive(false);
            }

            SpringPos(overObj);
        }

        // The close button is activated and background clicks start closing only here, after every
        // row is placed.
        closeBtn.gameObject.SetActive(true);
        UIEventListener.Get(backgroundBtn).onClick += Close;

        isEliteSweep = false;
    }

    void SpringPos(GameObject obj)
    {
        GameObject go = parent.panel.cachedGameObject;
        Vector3[] conners = parent.panel.worldCorners;
        // The midpoint of corners 0 and 2 is the panel's visible centre; the item's offset from it
        // in scroll view space is subtracted from the view's position, so SpringPanel moves the
        // item to the centre at strength 7.
        Vector3 center = (conners[2] + conners[0]) * 0.5f;
        Vector3 PosInView = parent.transform.InverseTransformPoint(obj.transform.position); //item的坐标变换到模型坐标系
        Vector3 viewCenter = parent.transform.InverseTransformPoint(center);
        Vector3 temp = PosInView - viewCenter;
        SpringPanel.Begin(go, parent.transform.localPosition - temp, 7f);
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
}
