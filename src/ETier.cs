/*
 * Declares kinds of game data table, ending with TABLE_TYPE_MAX, which equals 9, plus two table
 * names.
 */
using ICSharpCode.SharpZipLib.Zip;
using LitJson;

public enum TableType
{
    TABLE_TYPE_NONE,
    TABLE_TYPE_NORMA_ITEM,
    TABLE_TYPE_EQUIP,
    TABLE_TYPE_GEM,
    TABLE_TYPE_HERO,
    TABLE_TYPE_ATTR,
    TABLE_TYPE_RUNES,
    TABLE_TYPE_MAGIC_CHIP,
    TABLE_TYPE_MAGIC,

    TABLE_TYPE_MAX
}

public enum TableName
{
    IntPro,
    IntBasePro
}
