using UnityEngine;

/// <summary>
/// 声音管理: background music, sound effects and hero voice lines. Clips load from "Audio/" + their
/// number (AudioClipEnum, AudioEnum, PackMusicEnum), voice lines from "Audio/HeroSpeak/" + the
/// name the hero gives. The three switches are kept in PlayerPrefs (1 on, 0 off, on by default),
/// so the player's choice survives a restart. The manager lives on its own object across scenes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private const string AudioFloder = "Audio/";
    private const string HeroSpeakFloder = "Audio/HeroSpeak/";

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "AudioManager";
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    private AudioSource musicSource;
    private AudioSource soundSource;

    void Awake()
    {
        instance = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
        SetBool();
    }

    public bool BackGroudMusicSwitch
    {
        get { return PlayerPrefs.GetInt("BackGroudMusicSwitch", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("BackGroudMusicSwitch", value ? 1 : 0);
            SetBool();
        }
    }

    public bool SoundSwitch
    {
        get { return PlayerPrefs.GetInt("SoundSwitch", 1) == 1; }
        set { PlayerPrefs.SetInt("SoundSwitch", value ? 1 : 0); }
    }

    public bool HeroSpeakSwitch
    {
        get { return PlayerPrefs.GetInt("HeroSpeakSwitch", 1) == 1; }
        set { PlayerPrefs.SetInt("HeroSpeakSwitch", value ? 1 : 0); }
    }

    /// <summary>
    /// Applies the stored music switch: the music keeps running muted while it is off.
    /// </summary>
    public void SetBool()
    {
        musicSource.mute = !BackGroudMusicSwitch;
    }

    /// <summary>
    /// Loops the music; asking for the music already playing does not restart it.
    /// </summary>
    public void PlayMusic(int musicId)
    {
        AudioClip clip = LoadClip(AudioFloder + musicId);
        if (musicSource.clip == clip)
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void PlayAudio(int audioId)
    {
        if (SoundSwitch)
        {
            soundSource.PlayOneShot(LoadClip(AudioFloder + audioId));
        }
    }

    public void AtkSound(AudioClipEnum clipId)
    {
        PlayAudio((int)clipId);
    }

    /// <summary>
    /// Plays the hero's next voice line; a hero without voice lines says nothing.
    /// </summary>
    public void HeroSpeak(HeroPro heroPro)
    {
        if (!HeroSpeakSwitch)
        {
            return;
        }
        string speakName = heroPro.HeroSpeakAudioName;
        if (speakName != string.Empty)
        {
            soundSource.PlayOneShot(LoadClip(HeroSpeakFloder + speakName));
        }
    }

    private AudioClip LoadClip(string path)
    {
        return Resources.Load(path, typeof(AudioClip)) as AudioClip;
    }
}
