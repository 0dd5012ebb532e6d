/// <summary>
/// Sound ids for AudioManager.PlayAudio(int), named after their clips; the id is the clip's
/// number.
/// </summary>
public static class AudioEnum
{
    public const int sound_ui_185 = 185;    // 充值成功
    public const int sound_ui_186 = 186;    // 数值下降
    public const int sound_ui_193 = 193;    // 数值上涨
}
