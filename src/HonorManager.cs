/*
 * Builds the honor exchange screen: one HonorPrefab row per arena exchange entry, plus prestige,
 * score and gold totals. While enabled it listens for packets, and an ARENA_EXCHANGE reply spawns
 * the reward popup and refreshes the totals.
 */
using System.Collections.Generic;
using UnityEngine;

public class HonorManager : MonoBehaviour
{
    public UILabel HonorText;
    public UILabel JifenText;
    public UILabel YuanbaoText;
    public GameObject prefab;
    public GameObject grid;
    public GameObject animationPanel;
    public GameObject animationPrefab;

    void Start()
    {
        Init();
        InitInf();
    }

    public void Init()
    {
        // Rows are only ever added, never cleared, so each further Init call appends another full
        // set.
        List<ArenaExchangeShowData> mDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.GetArenaExchangeShowDataList();
        foreach (var item in mDataList)
        {
            GameObject o = NGUITools.AddChild(grid, prefab);
            HonorPrefab h = o.GetComponent<HonorPrefab>();
            h.Init(item);
        }
        // Set once after all rows exist, so the grid lays them out together.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void InitInf()
    {
        HonorText.text = LabelDescManager.GetStr("HonorManager_InitInf_HonorText")+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE);
        JifenText.text = LabelDescManager.GetStr("HonorManager_InitInf_JifenText") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE_SCORE);
        YuanbaoText.text = LabelDescManager.GetStr("HonorManager_InitInf_YuanbaoText") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
    }

    void OnEnable()
    {
        // Pairing this with OnDisable keeps the static event from reaching the screen while it is
        // disabled or after it is destroyed.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.ARENA_EXCHANGE:
                {
                    Debuger.Log("sucess");
                    ShowAnimation();
                    InitInf();
                }
                break;
        }
    }

    private void ShowAnimation()
    {
        GameObject obj=NGUITools.AddChild(animationPanel,animationPrefab);
        // The gem is read from the arena manager's last exchange message, so that message must
        // already hold the reply when the opcode is raised.
        obj.GetComponent<HonorAnimation>().Init(Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaExchangeMsg.mGemPro);
        Animator ani=obj.GetComponent<Animator>();
        ani.Play("OpenBox");
    }  
}
