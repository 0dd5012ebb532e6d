/// <summary>
/// Login state kept for the login screens: whether the account is bound (set from the LOGIN reply).
/// </summary>
public class LoginDataManager
{
    public bool tIsBind;
}
