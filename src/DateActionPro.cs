/// <summary>
/// A dated league action. LoadDateActionPro keeps column 0 (id) and column 9 (text shown to the
/// player) and skips the eight columns between them.
/// </summary>
public class DateActionPro
{
    public DateActionProIdEnum tId;
    public string tUserSeeDesc;
}
