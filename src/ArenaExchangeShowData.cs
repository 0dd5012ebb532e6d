/// <summary>
/// Builds the display text for one arena exchange entry from its tDesc. When tIncPrestigeScore is
/// positive, it adds a new line with a localized format filled with that score and the
/// prestige-score attribute's name.
/// </summary>
public class ArenaExchangeShowData {
    public ArenaExchangePro mArenaExchangePro;
    
    public string GetDesc() {
        if (mArenaExchangePro.tIncPrestigeScore <= 0) {
            return mArenaExchangePro.tDesc;
        }
        
        string result = mArenaExchangePro.tDesc;
        result += "\n";
        string prestigeScoreName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_PRESTIGE_SCORE].tName;
        string strFormat = LabelDescManager.GetStr("ArenaManager_GetDesc_strFormat");
        result += string.Format(strFormat, mArenaExchangePro.tIncPrestigeScore, prestigeScoreName);

        return result;
    }
}
