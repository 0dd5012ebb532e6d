/*
 * Main star soul panel, showing one layer's soul positions, connecting lines and stat bonuses.
 * Init() draws the player's current layer (tStarSoulLayerProId) with real compose states, while
 * Init(lay) draws a lower layer as fully composed. Before and After step layNum between 1 and the
 * current layer and redraw. Start stores the component in the static instace, which the positions,
 * cost slots and tip panel use to reach the tip panels and to redraw after a sweep. A
 * STAR_SOUL_COMPOSE response redraws the current layer.
 */
using UnityEngine;
using System.Collections.Generic;
using BRANELOR.Rpc.Packets;

public class StarSoulManager : MonoBehaviour
{
    public StarLinePosition[] lineSprite;
    public StarSoulPosition[] position;
    public UILabel Lay;
    public UILabel Lay2;
    public UILabel layLabel;
    public UILabel AllStar;
    public UILabel NumLab;    
    /// <summary>
    /// The layer on screen, counted from 1. After and Before change it before calling Init(lay).
    /// </summary>
    private int layNum;
    public GameObject beforeBtn;
    public GameObject afterBtn;
    public StarTipPanel tip;
    public StarShowPanel tip2;
    public GameObject CloseBtn;
    public GameObject homeBtn;
    /// <summary>
    /// Set only when empty, and cleared in OnDestroy and Close, so callers that go through it need
    /// the panel to be open.
    /// </summary>
    public static StarSoulManager instace;


    // Use this for initialization
    void Start()
    {
        if (instace == null) { instace = this; }
        UIEventListener.Get(CloseBtn).onClick = this.Close;
        UIEventListener.Get(homeBtn).onClick+= this.Close;
        UIEventListener.Get(beforeBtn).onClick = this.Before;
        UIEventListener.Get(afterBtn).onClick = this.After;
        Init();
    }

    private void OnDestroy()
    {
        instace = null;
    }

    private void After(GameObject go)
    {
        // The current layer is the highest one that can be viewed, so going further does nothing.
        if (layNum >= Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId)
        {
            return;
        }
        Init(++layNum);
    }

    private void Before(GameObject go)
    {
        if (layNum <= 1)
        {
            return;
        }
        Init(--layNum);
    }

    void Close(GameObject go) {
        instace = null;
        PopViewManager.ClosePopPanel(gameObject);
    }

    private void Init(int lay)
    {
        // Stepping back up to the current layer uses the full redraw, so that real compose states
        // and conditionally lit lines appear.
        if (lay == Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId)
        {
            Init();
        }
        else
        {
            string i = lay.ToString();
            string tmp = string.Format(LabelDescManager.GetStr("StarSoulPanel_Lable_StarSoulLayer"), i);
            string tmp2 = string.Format(LabelDescManager.GetStr("StarSoulPanel_Lable_StarSoulLayer1"), i);
            Lay.text = tmp2;
            Lay2.text = tmp;
            // Shows the viewed layer over the current layer, e.g. "2/5", followed by a suffix
            // text.
            layLabel.text = lay.ToString() + "/" + Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId + LabelDescManager.GetStr("StarSoulManager_Init_Laylabel");

            int[] ComposeState = Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.mSoulIsCompose;
            for (int i1 = 0; i1 < ComposeState.Length; i1++)
            {
                // Passing 1 marks every position on a lower layer as composed. The loop length
                // comes from the current compose-state array, so the position array must be at
                // least that long.
                position[i1].Init(lay, i1, 1);
            }

            foreach (StarLinePosition line in lineSprite)
            {
                line.Reset();
            }
            List<StarSoulLinePro> StarSoulLineList = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLineProList;
            // Keeps only the lines of the viewed layer, and every one is lit because that layer
            // counts as complete.
            StarSoulLineList = StarSoulLineList.FindAll((StarSoulLinePro a) => { return a.tLay == lay; });
            foreach (StarSoulLinePro item in StarSoulLineList)
            {
                lineSprite[item.tName - 1].Init(item.tName, item.tLay, true);
            }
            if (layNum != Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId)
            {
                // layNum equals lay here, because After and Before update it before the call.
                AdditionData tmp1 = Singleton<UserDataManager>.Instance.mStarSoulDataManager.GetStarSoulAdditionDataInLayer(layNum);

                // Three lines of text: the attack, defence and HP bonuses, each after its label
                // text.
                AllStar.text = LabelDescManager.GetStr("StarSoulManager_AtkAdd")+tmp1.atk.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_DefenceAdd") + tmp1.defend.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_HpAdd") + tmp1.hp.ToString();
            }
            else
            {
                AdditionData curAddition = Singleton<UserDataManager>.Instance.mStarSoulDataManager.CurrentLayerAdditionData(true);
                AllStar.text = LabelDescManager.GetStr("StarSoulManager_AtkAdd") + curAddition.atk.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_DefenceAdd") + curAddition.defend.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_HpAdd") + curAddition.hp.ToString();
            }
        }

    }

    public void Init()
    {
        foreach (StarLinePosition item in lineSprite)
        {
            item.Reset();
        }
        layNum = Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId;
        string str = layNum.ToString();
        string tmp = string.Format(LabelDescManager.GetStr("StarSoulPanel_Lable_StarSoulLayer"), str);
        string tmp2 = string.Format(LabelDescManager.GetStr("StarSoulPanel_Lable_StarSoulLayer1"), str);
        Lay.text = tmp2;
        Lay2.text = tmp;
        // Both sides are the current layer here, e.g. "5/5".
        layLabel.text = layNum.ToString() + "/" + layNum.ToString() + LabelDescManager.GetStr("StarSoulManager_Init_Laylabel");
        int[] ComposeState = Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.mSoulIsCompose;
        for (int i = 0; i < ComposeState.Length; i++)
        {
            // ComposeState[i] is 1 when the soul at position i is composed.
            position[i].Init(layNum, i, ComposeState[i]);
        }
        List<StarSoulLinePro> StarSoulLineList = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLineProList;
        StarSoulLineList = StarSoulLineList.FindAll((StarSoulLinePro a) => { return a.tLay == layNum; });
        foreach (StarSoulLinePro item in StarSoulLineList)
        {
            bool tmp1 = true;
            // A line lights only when every soul listed in its tCostSoulId is open. The ids count
            // from 1, so {1, 2} checks position[0] and position[1]. This relies on the positions
            // having been set up by the loop above.
            for (int i = 0; i < item.tCostSoulId.Length; i++)
            {
                if (!position[(item.tCostSoulId[i]) - 1].isOpen)
                {
                    tmp1 = false;
                    break;
                }
            }
            if (tmp1)
            {
                lineSprite[item.tName - 1].Init(item.tName, item.tLay, true);
            }
            else
            {
                lineSprite[item.tName - 1].Init(item.tName, item.tLay, false);
            }
        }
        if (layNum != Singleton<UserDataManager>.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId)
        {
            AdditionData tmp1 = Singleton<UserDataManager>.Instance.mStarSoulDataManager.GetStarSoulAdditionDataInLayer(layNum);
            AllStar.text = LabelDescManager.GetStr("StarSoulManager_AtkAdd") + tmp1.atk.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_DefenceAdd") + tmp1.defend.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_HpAdd") + tmp1.hp.ToString();
        }
        else
        {
            AdditionData curAddition = Singleton<UserDataManager>.Instance.mStarSoulDataManager.CurrentLayerAdditionData(true);
            AllStar.text = LabelDescManager.GetStr("StarSoulManager_AtkAdd") + curAddition.atk.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_DefenceAdd") + curAddition.defend.ToString() + "\n" + LabelDescManager.GetStr("StarSoulManager_HpAdd") + curAddition.hp.ToString();
        }
    }

    void OnEnable()
    {
        // Subscribed only while enabled, and OnDisable removes the handler, so a hidden panel does
        // not redraw.
        PacketManager.OnReceiveEvent += this.OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }


    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.STAR_SOUL_COMPOSE:
                // A compose changes the current layer's states, so the current layer is redrawn
                // even if a lower layer was being viewed.
                Init();
                break;
        }
    }
}
