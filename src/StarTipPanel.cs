/*
 * Compose panel for a soul not yet composed. Init fills in the soul details, one StarSoulNeed slot
 * per cost item and the current stamina, and ShowChoose slides in a StarGate row per source gate.
 * A compose response closes the panel and opens the success popup. A sweep response refreshes this
 * panel and the main panel.
 */
using UnityEngine;
using System.Collections.Generic;
using BRANELOR.Rpc.Packets;

public class StarTipPanel : MonoBehaviour
{
    public UISprite sprite;
    public UILabel SoulName;
    public UILabel[] EffectLabel;
    public StarSoulNeed[] SoulEffect;
    public GameObject ComposeBtn;
    public GameObject back;
    public GameObject tip;
    public GameObject choose;
    public UIGrid grid;
    public GameObject prefab;
    public UILabel tili;
    public UILabel chapterName;
    /// <summary>
    /// Kept together with starSoulPro so the success popup and the refresh after a sweep can reuse
    /// them.
    /// </summary>
    private int id;
    private StarSoulPro starSoulPro;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(back).onClick = this.Close;
        UIEventListener.Get(ComposeBtn).onClick = this.Compose;
    }

    void Compose(GameObject go)
    {
        Singleton<SendPacket>.Instance.STAR_SOUL_COMPOSE(id);

    }

    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }

    internal void Init(StarSoulPro pro, int id)
    {
        // Resets the slide tween and hides the chooser, so each opening starts with the gate list
        // closed.
        tip.GetComponent<TweenPosition>().ResetToBeginning();
        choose.SetActive(false);

        this.id = id;
        this.starSoulPro = pro;
        sprite.spriteName = pro.tImg;
        SoulName.text = pro.tName;

        for (int i = 0; i < EffectLabel.Length; i++)
        {
            EffectLabel[i].text = pro.tEffectList[i].tDesc;
        }
        int num = 0;
        foreach (KeyValuePair<ItemPro, int> item in pro.CostItemDic)
        {
            // Slots are filled in dictionary order, so the number of cost items must not exceed
            // SoulEffect.Length.
            SoulEffect[num++].Init(item.Key, item.Value);
        }
        for (int i = 0; i < SoulEffect.Length; i++)
        {
            SoulEffect[i].Select(false);
        }

        InitTili();
    }

    private void InitTili()
    {
        tili.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE).ToString();
    }

    void OnEnable()
    {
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
                // Closing deactivates the panel, and OnDisable then removes this listener.
                Close(null);
                GameObject success = PopViewManager.CreatePopPanel("Lobby/StarComposeSuccess");
                success.GetComponent<StarComposeSuccess>().Init(starSoulPro, id);
                break;
            case Opcodes.GATE_SWEEP:
                PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
                // Running Init again recounts the owned items after the sweep, and the manager
                // redraw updates the positions and lines.
                Init(starSoulPro, id);
                StarSoulManager.instace.Init();
                break;
        }
    }



    public void ShowChoose(ItemPro pro, int times)
    {
        tip.GetComponent<TweenPosition>().PlayForward();
        choose.SetActive(true);
        InitGrid(pro, times);
    }

    private void InitGrid(ItemPro pro, int times)
    {
        foreach (Transform item in grid.transform)
        {
            // Unity defers Destroy, so the old rows are still children while the new ones are
            // added.
            Destroy(item.gameObject);
        }
        foreach (GatePro gate in pro.mGetGateProList)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, prefab);
            obj.GetComponent<StarGate>().Init(gate,times);
        }
        grid.repositionNow = true;
        // The chapter title comes from the first source gate only, so the gate list must not be
        // empty.
        chapterName.text = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[pro.mGetGateProList[0].tChapterId].tName;
    }

    private void CloseChoose()
    {
        tip.GetComponent<TweenPosition>().PlayReverse();
        choose.SetActive(false);
    }
}
