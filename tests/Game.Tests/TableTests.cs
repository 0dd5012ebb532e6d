using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>Table rows as DownLoadDataManger.LoadData hands each table's text to its loader.</summary>
public class TableTests
{
    static DownLoadDataManger Tables { get { return Singleton<UserDataManager>.Instance.downLoadDataManager; } }

    /// <summary>The private Load&lt;Name&gt; call, made the way LoadData makes it.</summary>
    static void Load(string name, string text)
    {
        typeof(DownLoadDataManger).InvokeMember("Load" + name, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, Tables, new string[] { text.Trim() });
    }

    /// <summary>A rune row is read in its documented order, and its trailing gem effect ids link to the effect table (0 is an empty slot).</summary>
    [Fact]
    public void RuneRowsReadTheirColumnsInOrder()
    {
        Client.EnterLobby();
        int effectId = Tables.mGemEffectProList.Keys.First();

        Load("RunesPro", "901\tTest Rune\trunes_901\t4\t1001\t3\t2\t120\t15\t0\t" + effectId);

        RunesPro rune = Tables.mRunesProDic[901];
        Assert.Equal(new object[] { "Test Rune", "runes_901", CommonColorTypeEnum.COMMON_COLOR_PURPLE, 1001, 3, 2, 120 },
            new object[] { rune.tRunesName, rune.tRunesImg, rune.tCommonColorType, rune.tRunesBaseProId, rune.tRunesBaseCount, rune.tOpenLv, rune.tDanSoulExchangeNeedNum });
        Assert.Equal(new[] { Tables.mGemEffectProList[effectId] }, rune.gemEffectProList);
    }

    /// <summary>An empty line is skipped and a repeated id keeps the first row.</summary>
    [Fact]
    public void VipSignRowsSkipEmptyLinesAndKeepTheFirstOfAnId()
    {
        Client.EnterLobby();
        int rewardId = Tables.mRuleRewardProList.Keys.First();

        Load("VipSignPro", "7\t" + rewardId + "\t3\t2\n\n7\t" + rewardId + "\t5\t9\n8\t" + rewardId + "\t0\t0");

        Assert.Equal(new[] { 7, 8 }, Tables.mVipSignProDic.Keys.OrderBy(k => k));
        VipSignPro day = Tables.mVipSignProDic[7];
        Assert.Same(Tables.mRuleRewardProList[rewardId], day.mRuleRewardPro);
        Assert.Equal(3, day.tMultiVipLv);
        Assert.Equal(2, day.tMultiNum);
    }
}
