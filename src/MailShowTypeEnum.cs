/// <summary>
/// Which mail tab a mail is listed on, from the mail table. The number is kept as read; no code
/// names a member.
/// </summary>
public enum MailShowTypeEnum
{
}
