/*
 * Builds the ranking list panel. After one frame it adds one row per frame from the ranking data,
 * filling each row only through InitInf, so rows show data but no fight or reward controls. Rows
 * are named by zero-padded index and laid out by NGUI grid repositions. The close button fades the
 * panel out. The attack purchase handlers match ArenaManager's but use inline prompt text.
 */
using UnityEngine;
using System.Collections;

public class ArenaRankingManager : MonoBehaviour
{
    public UIGrid grid2;
    public GameObject playerItem;
    public GameObject closeBtn;

    public UIScrollView mScrollView;

    public UILabel areanTime;
    public float springStrength = 8f;


    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        Init();
    }


    void Init()
    {
        StartCoroutine(InitSort());
    }

    IEnumerator InitSort()
    {
        yield return null;
        System.Collections.Generic.List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaRankShowDataList;
        int count = 0;
        foreach (ArenaShowData arenaShowData in arenaShowDataList)
        {
            GameObject temp = Instantiate(playerItem) as GameObject;
            temp.transform.parent = grid2.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.name = count.ToString("000");
            ArenaPlayerItem mArenaPlayerItem = temp.GetComponent<ArenaPlayerItem>();
            mArenaPlayerItem.InitInf(arenaShowData);
            count++;
            yield return null;
            grid2.repositionNow = true;
        }
        // Requests one more layout after the loop; with an empty list this is the only request.
        grid2.repositionNow = true;
    }

    void ClosePop(GameObject sender)
    {
        PopViewAnimManager.PlayOut(gameObject, PopViewInOutAnim.FadeOut, 0.5f, transform.parent.gameObject, "ShowMenu");
    }


    void AddFightingCount(GameObject sender)
    {
        int fightCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        if (fightCount < 5)
        {
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyArenaAtkNum, 1);
            GlobalModule.Instance.ShowTips("确定花费" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY) +"元宝购买竞技场次数？", AddFightingCount);
        }
    }

    /// <summary>
    /// Sends the purchase only when IsGoldEnough accepts the configured cost.
    /// </summary>
    public void AddFightingCount()
    {
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
        {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }

    }
}
