/// <summary>
/// Anything shown as a goods card (items, equipment, gems, heroes, runes, magic, attributes): the
/// table it comes from plus the id, name, icon, description, count and quality colour.
/// </summary>
public interface ICard
{
    TableType GetTableType();
    int GetId();
    string GetName();
    string GetImg();
    string GetDesc();
    int GetNum();
    string GetColorRGB();
    CommonColorTypePro GetCommonColor();
}
