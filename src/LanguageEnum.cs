/// <summary>
/// Languages of the text tables. LanguageControlManager registers the values 1 to 8 and reads
/// column value - 1, so Chinese (1, the fallback) is column 0; each new language takes the next
/// value up to 8.
/// </summary>
public enum LanguageEnum
{
    LanguageEnumChinese = 1,            // 简体中文
    LanguageEnumTraditionalSanguo = 2,  // 繁体
    LanguageEnumEnglishSanguo = 3,      // 英文
    LanguageEnumHanGuo = 4,             // 韩文
}
