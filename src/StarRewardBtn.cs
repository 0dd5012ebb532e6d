using UnityEngine;

/// <summary>
/// One chapter star chest. Its sprite shows the tier's state; a click on a chest that can be
/// claimed sends Opcodes.GATE_STAR_REWARD (chapter id, tier id 1-3), any other click previews the reward.
/// </summary>
public class StarRewardBtn : MonoBehaviour
{
    public UISprite boxSprite;
    public UILabel needStarLabel;

    private GateChapterStarInfo starInfo;
    private StarRewardShow starRewardShow;
    private bool isWaitReward = false;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnBoxClick;
    }

    public void Init(GateChapterStarInfo starInfo, StarRewardShow starRewardShow)
    {
        this.starInfo = starInfo;
        this.starRewardShow = starRewardShow;
        needStarLabel.text = starInfo.mReardPro.tNeedStar.ToString();
        switch (starInfo.GetStatus())
        {
            case GateChapterStarInfoStatusEnum.CAN_GET_REWARD:
                boxSprite.spriteName = "baoxiang_kai";
                break;
            case GateChapterStarInfoStatusEnum.HAS_GET_REWARD:
                boxSprite.spriteName = "baoxiang_kong";
                break;
            default:
                boxSprite.spriteName = "baoxiang_guan";
                break;
        }
    }

    void OnBoxClick(GameObject sender)
    {
        if (starInfo.GetStatus() == GateChapterStarInfoStatusEnum.CAN_GET_REWARD)
        {
            isWaitReward = true;
            Singleton<SendPacket>.Instance.GATE_STAR_REWARD(starInfo.mGateChapterReward.mGateChapterPro.tId, starInfo.tStarId);
        }
        else
        {
            starRewardShow.Init(starInfo.mReardPro, gameObject);
        }
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Claim flags arrive in GATE_CHAPTER_INIT; on the echo of its own request the chest shows the
    /// rewards received.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.GATE_CHAPTER_INIT && starInfo != null)
        {
            Init(starInfo, starRewardShow);
        }
        else if (opCode == Opcodes.GATE_STAR_REWARD && isWaitReward)
        {
            isWaitReward = false;
            Init(starInfo, starRewardShow);
            starRewardShow.InitGetReward();
        }
    }
}
