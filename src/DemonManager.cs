/*
 * Shows a devil-boss activity: Init fills the portrait, remaining HP with its bar, level, reward
 * text and the stamina cost of single and double runs. Start wires the two start buttons and
 * begins a once-a-second attack-cooldown countdown. Both buttons write a global devilMuti value of
 * 1 or 2 and then open the same fight-confirmation popup with the stored boss data. The countdown
 * started in Start reads the data Init stores, so Init has to be called first.
 */
using UnityEngine;
using System.Collections;

public class DemonManager : MonoBehaviour {
    
    public UISprite backGround;
    public UITexture heroTextrue;
    public UILabel titleLab;
    public UILabel HPLab;
    public UILabel LVLab;
    public UILabel CaptionLab;
    public UILabel timeLab;
    public UILabel oneStartLabel;//花费
    public UILabel doubleStartLabel;//花费
    public GameObject startGame;
    public GameObject startGameDoubleGame;
    

    public UIProgressBar proGress;

    public ActivityDevilShowData mActivityDevilShowData;
	// Use this for initialization
	void Start () {
        StartCoroutine(ShowCountDown());
        UIEventListener.Get(startGame).onClick = GameStart;
        UIEventListener.Get(startGameDoubleGame).onClick = GameStartDouble;

        PlotManager.Instance.energyInfo.SetActive(true);
	}

    public void Init(ActivityDevilShowData activityDevilShowData, string nameLab)
    {

        PlotManager.Instance.energyInfo.SetActive(true);

        mActivityDevilShowData = activityDevilShowData;

        heroTextrue.mainTexture = Resources.Load("HeroTex/" + activityDevilShowData.mActivityDevilPro.mHeroPro.tImgName) as Texture;
        HPLab.text = LabelDescManager.GetStr("DemonManager_Init_HPLab") + activityDevilShowData.GetRemainHp().ToString() + "/" + activityDevilShowData.GetSumHp().ToString();
        LVLab.text = "LV:" + activityDevilShowData.mActivityDevilPro.tLv.ToString();
        CaptionLab.text = activityDevilShowData.mActivityDevilPro.tRewardStr;
        // The * 1.0f forces float division, so 750 of 1000 HP gives 0.75 rather than an integer 0.
        proGress.value = activityDevilShowData.GetRemainHp() * 1.0f / activityDevilShowData.GetSumHp();
        PlotManager.Instance.titleLabel.text = string.Empty;
        titleLab.text = nameLab;

        int muscleCostNum = activityDevilShowData.mActivityDevilPro.mElitePro.tCostMuscle;
        string oneText = LabelDescManager.GetStr("Resources_PopView_Lobby@DemonPanel_GrayBagd_EnterBtn_Label");
        oneStartLabel.text = string.Format(oneText, muscleCostNum);

        string doubleText = LabelDescManager.GetStr("Resources_PopView_Lobby@DemonPanel_GrayBagd_DoubleEnterBtn_Label");
        // The double run shows twice the single cost, e.g. 6 becomes 12.
        doubleStartLabel.text = string.Format(doubleText, muscleCostNum * 2);

    }

    /// <summary>
    /// Each tick starts a new copy of the coroutine, so the label updates every second until the
    /// cooldown reaches zero, and then the loop stops.
    /// </summary>
    IEnumerator ShowCountDown()
    {
        int timeCount = TimeManager.GetFitureSyn(mActivityDevilShowData.mActivityDevilData.tAtkCd);

        if (timeCount > 0)
        {
            timeLab.text = TimeManager.GetTimeString(timeCount, "mm:ss");
            yield return new WaitForSeconds(1);
            StartCoroutine(ShowCountDown());
        }
        else
        {
            timeLab.text = "00:00:00";
        }
    }
    /// <summary>
    /// Waits a second between checks. Once the energy cooldown is over, it asks the server for
    /// recovery only when energy is below the maximum, and in either case it stops looping.
    /// </summary>
    IEnumerator RefreshEnergyNum()
    {

        int energyNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ENERGY);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_ENERGY_MAX);

        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tEnergyCd);
        yield return new WaitForSeconds(1);
        if (nextTime <= 0)
        {
            if (energyNum < maxNum)
            {
                Singleton<SendPacket>.Instance.USER_ENERGY_RECOVER();
            }
        }
        else
        {
            StartCoroutine(RefreshEnergyNum());
        }

    }

    /// <summary>
    /// Single and double starts differ only in the devilMuti value written before the popup is
    /// created.
    /// </summary>
    void GameStart(GameObject sender)
    {
        GlobalModule.Instance.devilMuti = 1;
        EnsurePopManager tmpChallengeScript = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        tmpChallengeScript.InitDemonFighting(mActivityDevilShowData);
    }

    void GameStartDouble(GameObject sender)
    {
        GlobalModule.Instance.devilMuti = 2;
        EnsurePopManager tmpChallengeScript = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        tmpChallengeScript.InitDemonFighting(mActivityDevilShowData);
    }

    void HideSelf()
    {
        gameObject.SetActive(false);
    }
}
