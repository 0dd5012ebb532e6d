/// <summary>
/// Music ids for AudioManager.PlayMusic(int). The lobby music takes the next free id of the 2000
/// music block of AudioClipEnum.
/// </summary>
public static class PackMusicEnum
{
    public const int PackMusicEnumLobby = 2005;
}
