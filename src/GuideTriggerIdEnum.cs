/// <summary>
/// Id of a guide trigger row. The number is kept as read; no code names a member.
/// </summary>
public enum GuideTriggerIdEnum
{
}
