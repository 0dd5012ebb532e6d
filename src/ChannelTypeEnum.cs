//频道类型
public enum ChannelTypeEnum
{
    /// <summary>
    /// BASE at 0 and MAX at 8 bound the real channels, numbered 1 through 7.
    /// </summary>
    CHANNEL_TYPE_BASE  = 0, 
    CHANNEL_TYPE_WORLD = 1, 
    CHANNEL_TYPE_COUNTRY = 2, 
    CHANNEL_TYPE_LEAGUE = 3, 
    CHANNEL_TYPE_ALL = 4,
    CHANNEL_TYPE_SYSTEM = 5,
    CHANNEL_TYPE_GM = 6,
    CHANNEL_TYPE_TEAM = 7,
    CHANNEL_TYPE_MAX = 8,
}
