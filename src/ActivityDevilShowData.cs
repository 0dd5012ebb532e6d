/// <summary>
/// Wraps one activity's data and config for display: the level comes from the config, and the total
/// HP is the sum over its elite config. Remaining HP adds up the per-hero HP values in the live
/// data. Entry is refused with ERR_DEVIL_NEED_ENTER once the current time is past tAtkCd, tAtkIsWin
/// is 1, or the data's level is not positive.
/// </summary>
public class ActivityDevilShowData : ActivityShowData {
    public ActivityDevilData mActivityDevilData;
    public ActivityDevilPro mActivityDevilPro;
    public int mActivityId;
    
    public int GetLv() {
        return this.mActivityDevilPro.tLv;
    }

    public int GetSumHp() {
        return this.mActivityDevilPro.mElitePro.GetAllHp();
    }

    public int GetRemainHp() {
        // A tAtkIsWin of 1 reports zero remaining HP, whatever values mHeroHp still holds.
        if (mActivityDevilData.tAtkIsWin == 1) {
            return 0;
        }

        int allHp = 0;
        foreach (int hp in mActivityDevilData.mHeroHp) {
            allHp += hp;
        }

        return allHp;
    }
    
    public override Errcode IsCanEnter() {
        Errcode errcode = base.IsCanEnter();
        if (errcode != Errcode.PROC_CLIENT_SUCCESS) {
            return errcode;
        }

        int curTime = TimeManager.GetEpochSyn();
        if (curTime > mActivityDevilData.tAtkCd ||
            mActivityDevilData.tAtkIsWin == 1 ||
            this.mActivityDevilData.tLv <= 0) {
            return Errcode.ERR_DEVIL_NEED_ENTER;
        }

        return errcode;
    }
}
