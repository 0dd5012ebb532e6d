/// <summary>
/// Sends account setup and tutorial-guide progress to the TDGA analytics classes. The three guide
/// methods share one pattern: return at once when IsUseTalkData is off, log the call, then, unless
/// the id is eEmpty, report a mission begin, completion or failure named by a fixed prefix plus the
/// enum's integer value.
/// </summary>
public class MyTdgaWrap
{

	public static TDGAAccount SetAccount ()
	{
		// Account and server id are joined with "|", so one account on two servers is tracked as
		// two analytics accounts.
		return TDGAAccount.SetAccount (MyPlayerPrefs.GetAccount () + "|" + MyPlayerPrefs.GetServerId());
	}

    public static void GuideStart(GuildeProIdEnum guildeProIdEnum)
    {
        if (GlobalModule.Instance.mPlatDataManager.IsUseTalkData == false)
            return;

        Debuger.Log("tdga GuideStart guildeProIdEnum = " + guildeProIdEnum);

        // The numeric value, not the enum name, identifies the mission, so renumbering
        // GuildeProIdEnum moves events to other missions.
        if (guildeProIdEnum != GuildeProIdEnum.eEmpty)
            TDGAMission.OnBegin("引导Id" + ((int)guildeProIdEnum).ToString());
	}

    public static void GuideFinish(GuildeProIdEnum guildeProIdEnum)
    {
        if (GlobalModule.Instance.mPlatDataManager.IsUseTalkData == false)
            return;

        Debuger.Log("tdga GuideFinish guildeProIdEnum = " + guildeProIdEnum);

        if (guildeProIdEnum != GuildeProIdEnum.eEmpty)
            TDGAMission.OnCompleted("引导Id" + ((int)guildeProIdEnum).ToString());
    }

    public static void GuideFail(GuildeProIdEnum guildeProIdEnum, string reason)
    {
        if (GlobalModule.Instance.mPlatDataManager.IsUseTalkData == false)
            return;

        Debuger.Log("tdga GuideFail guildeProIdEnum = " + guildeProIdEnum);

        if (guildeProIdEnum != GuildeProIdEnum.eEmpty)
            TDGAMission.OnFailed("引导Id" + ((int)guildeProIdEnum).ToString(), reason);
    }
}
