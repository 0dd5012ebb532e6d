/// <summary>
/// Request numbers sent without an Opcodes member: the three mail "open" requests of
/// SystemMailManager.SystemMailOpen, in the 1600 mail block between the numbers SendPacket sends
/// (1602 get reward, 1606/1607 gm mail, 1610/1611 custom mail). No Opcodes member uses them.
/// </summary>
public static class PacketDefine
{
    public const short Packet_SYSTEM_MAIL_OPEN = 1601;          // 系统邮件打开
    public const short Packet_SYSTEM_GM_OPEN = 1605;            // gm邮件打开
    public const short Packet_CUSTOM_REWARD_MAIL_OPEN = 1609;   // 客诉邮件打开
}
