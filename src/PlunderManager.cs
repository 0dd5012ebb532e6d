using UnityEngine;

/// <summary>
/// Plunder panel of the arena (Lobby/PlunderPop): the opponent the server matched (PLUNDER_ENTER,
/// details in PLUNDER_REWARD_INFO) with what can be robbed and won, a button to fight it
/// (Opcodes.PLUNDER_BATTLE_START, then the battle) and one to match another (Opcodes.PLUNDER_REFRESH_ENEMY).
/// </summary>
public class PlunderManager : MonoBehaviour
{
    public UILabel enemyNameLabel;
    public UILabel enemyLvLabel;
    public UILabel enemyScoreLabel;
    public UILabel banneretLabel;
    public UILabel robSliverLabel;
    public UILabel rewardSliverLabel;
    public UILabel robExploitLabel;
    public UILabel rewardExploitLabel;
    public UILabel refreshCostLabel;
    public GameObject fightBtn;
    public GameObject refreshBtn;

    private bool isWaitBattle = false;

    void Start()
    {
        UIEventListener.Get(fightBtn).onClick = Fight;
        UIEventListener.Get(refreshBtn).onClick = RefreshEnemy;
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
    /// Called right after ArenaInManager sent PLUNDER_ENTER; the opponent is shown again when the
    /// reply arrives.
    /// </summary>
    public void Enter()
    {
        ShowEnemy();
    }

    void ShowEnemy()
    {
        PlunderDataManager manager = Singleton<UserDataManager>.Instance.mPlunderDataManager;
        enemyNameLabel.text = manager.mEnemyNickName;
        enemyLvLabel.text = manager.mEnemyUserLv.ToString();
        enemyScoreLabel.text = manager.mEnemyScore.ToString();
        banneretLabel.text = manager.mBanneretPro == null ? string.Empty : manager.mBanneretPro.tName;
        robSliverLabel.text = manager.mRobSliver.ToString();
        rewardSliverLabel.text = manager.mRewardSliver.ToString();
        robExploitLabel.text = manager.mRobExploit.ToString();
        rewardExploitLabel.text = manager.mRewardExploit.ToString();
        refreshCostLabel.text = manager.GetRefreshEnemyCost().ToString();
    }

    void Fight(GameObject sender)
    {
        isWaitBattle = true;
        Singleton<SendPacket>.Instance.PLUNDER_BATTLE_START();
    }

    /// <summary>
    /// The same checks as entering (attempts, silver, cooldown) run first; a failed check that did
    /// not already prompt shows its error.
    /// </summary>
    void RefreshEnemy(GameObject sender)
    {
        bool isShowErr = true;
        Errcode errcode = Singleton<SendPacket>.Instance.PLUNDER_REFRESH_ENEMY(ref isShowErr);
        if (errcode != Errcode.PROC_CLIENT_SUCCESS && isShowErr)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(errcode);
        }
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.PLUNDER_ENTER || opCode == Opcodes.PLUNDER_REWARD_INFO || opCode == Opcodes.PLUNDER_REFRESH_ENEMY)
        {
            ShowEnemy();
        }
        else if (opCode == Opcodes.PLUNDER_BATTLE_START && isWaitBattle)
        {
            isWaitBattle = false;
            GlobalModule.Instance.playerFightingWith = FightingWith.Plunder;
            GlobalModule.Instance.LoadLevel("Fighting");
        }
    }
}
