/// <summary>
/// Growth formula of a gem effect, column 7 of the gem effect table. The number is kept as read;
/// no code names a member.
/// </summary>
public enum GemEquationType
{
}
