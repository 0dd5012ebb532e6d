/*
 * Runs the sound settings panel with four toggles. Background music, sound effects and hero voice
 * are switches on AudioManager, while the skill-effect state is a user attribute that is changed
 * by sending SET_OPEN_CHANGE. Init reads each current state and labels it Open or Close. Each
 * click handler reads the live state, writes the label for the opposite state, then flips or
 * requests the flip. The speak button is shown only when a config value allows it, and the gray
 * backdrop hides the panel.
 */
using UnityEngine;
public  class SoundScript : MonoBehaviour
{
    public GameObject musicBtn;
    public GameObject soundBtn;
	public GameObject speakBtn;
    public GameObject effectBtn;
    public UILabel musicLab;
    public UILabel soundLab;
    public UILabel speakLab;
    public UILabel effectLab;
    public GameObject grayBagd;
    /// <summary>
    /// Local copies of the four states; every handler reads its source again before using it, so
    /// these are not relied on between clicks.
    /// </summary>
    bool music;
    bool sound;
    bool speak;
    bool effect;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(musicBtn).onClick = GetMusic;
        UIEventListener.Get(soundBtn).onClick = GetSound;
        UIEventListener.Get(speakBtn).onClick = GetSpeak;
        UIEventListener.Get(grayBagd).onClick = GetClose;
        // The effect handler is added with +=, while the other buttons have their onClick replaced
        // with =.
        UIEventListener.Get(effectBtn).onClick += GetEffect;
        
        Init();
    }

    void GetEffect(GameObject go)
    {
        // An attribute value of 0 means skill effects are on (Init labels 0 as Open), so clicking
        // while they are on writes the Close label.
        effect = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT) == 0;
        if (effect)
        {
            effectLab.text = LabelDescManager.GetStr("SoundScript_SkillEffect") + LabelDescManager.GetStr("SoundScript_Close");
        }
        else
        {
            effectLab.text = LabelDescManager.GetStr("SoundScript_SkillEffect") +LabelDescManager.GetStr("SoundScript_Open");
        }
        // Only the local flag flips; the attribute itself is not written here, and the next click
        // reads it again.
        effect = !effect;
        // The flip is requested by sending SET_OPEN_CHANGE with the attribute type; no new value
        // is sent.
        Singleton<SendPacket>.Instance.SET_OPEN_CHANGE(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT);
    }

    /// <summary>
    /// 界面显示初始化
    /// </summary>
    void Init()
    {
        //说话按钮是否需要显示
	    bool isSpeakBtnNeedShow = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_SETUP_SPEAKBTN_IS_NEED_SHOW) == 1;
        // The speak button is shown only when the config value is exactly 1; its label below is
        // still set either way.
        speakBtn.SetActive(isSpeakBtnNeedShow);

        #region 界面展示相关
        // The three audio switches are read from AudioManager, and the skill effect from the user
        // attribute, with 0 meaning Open.
        music = AudioManager.Instance.BackGroudMusicSwitch;
        sound = AudioManager.Instance.SoundSwitch;
        speak = AudioManager.Instance.HeroSpeakSwitch;
        effect = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT) == 0;
        if (music)
        {
            musicLab.text = LabelDescManager.GetStr("SoundScript_Music") + LabelDescManager.GetStr("SoundScript_Open");
        }
        else
        {
            musicLab.text = LabelDescManager.GetStr("SoundScript_Music") + LabelDescManager.GetStr("SoundScript_Close");
        }

        if (sound)
        {
            soundLab.text = LabelDescManager.GetStr("SoundScript_Effect") + LabelDescManager.GetStr("SoundScript_Open");
        }
        else
        {
            soundLab.text = LabelDescManager.GetStr("SoundScript_Effect") + LabelDescManager.GetStr("SoundScript_Close");
        }
        if (speak)
        {
            speakLab.text = LabelDescManager.GetStr("SoundScript_Peiyin") + LabelDescManager.GetStr("SoundScript_Open");
        }
        else
        {
            speakLab.text = LabelDescManager.GetStr("SoundScript_Peiyin") + LabelDescManager.GetStr("SoundScript_Close");
        }
        if (effect)
        {
            effectLab.text = LabelDescManager.GetStr("SoundScript_SkillEffect") + LabelDescManager.GetStr("SoundScript_Open");
        }
        else
        {
            effectLab.text = LabelDescManager.GetStr("SoundScript_SkillEffect") + LabelDescManager.GetStr("SoundScript_Close");
        }
        #endregion
    }

    private void GetMusic(GameObject sender)
    {
        // The label shows the state after the click: if music is on, the label reads Close and the
        // switch is set to false; if it is off, the label reads Open and the switch is set to
        // true.
        music = AudioManager.Instance.BackGroudMusicSwitch;
        if (music)
        {
            musicLab.text = LabelDescManager.GetStr("SoundScript_Music") + LabelDescManager.GetStr("SoundScript_Close");
        }
        else
        {
            musicLab.text = LabelDescManager.GetStr("SoundScript_Music") + LabelDescManager.GetStr("SoundScript_Open");
        }
        AudioManager.Instance.BackGroudMusicSwitch = !music;
    }
    private void GetSound(GameObject sender)
    {
        // Same pattern as GetMusic, for the sound-effect switch.
        sound = AudioManager.Instance.SoundSwitch;
        if (sound)
        {
            soundLab.text = LabelDescManager.GetStr("SoundScript_Effect") + LabelDescManager.GetStr("SoundScript_Close");
        }
        else
        {
            soundLab.text = LabelDescManager.GetStr("SoundScript_Effect") + LabelDescManager.GetStr("SoundScript_Open");
        }
        AudioManager.Instance.SoundSwitch = !sound;
    }
    private void GetSpeak(GameObject sender)
    {
        // Same pattern as GetMusic, for the hero voice switch.
        speak = AudioManager.Instance.HeroSpeakSwitch;
        if (speak)
        {
            speakLab.text = LabelDescManager.GetStr("SoundScript_Peiyin") + LabelDescManager.GetStr("SoundScript_Close");
        }
        else
        {
            speakLab.text = LabelDescManager.GetStr("SoundScript_Peiyin") + LabelDescManager.GetStr("SoundScript_Open");
        }
        AudioManager.Instance.HeroSpeakSwitch = !speak;
    }

    private void GetClose(GameObject sender)
    {
        // Closing only deactivates this object; it does not go through PopViewManager, so the
        // panel can be shown again by activating it.
        gameObject.SetActive(false);
    }
}
