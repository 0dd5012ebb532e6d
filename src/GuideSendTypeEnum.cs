/// <summary>
/// Where a guide step is finished, from the guide table. Numbered from 1 in order lobby, battle.
/// </summary>
public enum GuideSendTypeEnum
{
    GUIDE_SEND_TYPE_LOBBY = 1,
    GUIDE_SEND_TYPE_BATTLE = 2,
}
