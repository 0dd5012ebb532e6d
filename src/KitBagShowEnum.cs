/// <summary>
/// Which bag page a KitBagShowData is for. No code names a member.
/// </summary>
public enum KitBagShowEnum
{
}
