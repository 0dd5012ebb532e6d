//聊天者的身份
public enum ChatMsgTypeEnum
{
    /// <summary>
    /// Members 1 to 3 are real sender kinds; BASE and MAX are bounds only.
    /// </summary>
    CHAT_MSG_TYPE_BASE  = 0, 
    CHAT_MSG_TYPE_NOTICE = 1,   // 系统公告
    CHAT_MSG_TYPE_USER = 2,   // 玩家聊天信息
    CHAT_MSG_TYPE_GM_SAY = 3,// gm 信息
    CHAT_MSG_TYPE_MAX = 4,
}
