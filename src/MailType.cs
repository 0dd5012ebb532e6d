/// <summary>
/// Kind of mail a mail list button shows.
/// </summary>
public enum MailType
{
    System = 0,
    Guild = 1,
}
