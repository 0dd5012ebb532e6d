// Stand-in for the TalkingData Game Analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem,
// TDGAMission, TDGAVirtualCurrency, AccountType): records each call and sends nothing.

/// <summary>
/// TalkingData account kinds that src sets.
/// </summary>
public enum AccountType
{
    REGISTERED = 1,
}

public static class TalkingDataGA
{
    public static void OnStart() { SdkCalls.Record("TalkingDataGA.OnStart"); }

    public static void OnEnd() { SdkCalls.Record("TalkingDataGA.OnEnd"); }
}

/// <summary>
/// One analytics account, as returned by SetAccount.
/// </summary>
public class TDGAAccount
{
    private string mAccountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        SdkCalls.Record("TDGAAccount.SetAccount", accountId);
        return new TDGAAccount { mAccountId = accountId };
    }

    public void SetAccountName(string name) { SdkCalls.Record("TDGAAccount.SetAccountName", mAccountId, name); }

    public void SetAccountType(AccountType type) { SdkCalls.Record("TDGAAccount.SetAccountType", mAccountId, type); }

    public void SetGameServer(string server) { SdkCalls.Record("TDGAAccount.SetGameServer", mAccountId, server); }

    public void SetLevel(int level) { SdkCalls.Record("TDGAAccount.SetLevel", mAccountId, level); }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, int price) { SdkCalls.Record("TDGAItem.OnPurchase", item, number, price); }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { SdkCalls.Record("TDGAMission.OnBegin", missionId); }

    public static void OnCompleted(string missionId) { SdkCalls.Record("TDGAMission.OnCompleted", missionId); }

    public static void OnFailed(string missionId, string reason) { SdkCalls.Record("TDGAMission.OnFailed", missionId, reason); }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, float amount, string currencyType, int virtualAmount, string paymentType)
    {
        SdkCalls.Record("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, amount, currencyType, virtualAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId) { SdkCalls.Record("TDGAVirtualCurrency.OnChargeSuccess", orderId); }

    public static void OnReward(int virtualAmount, string reason) { SdkCalls.Record("TDGAVirtualCurrency.OnReward", virtualAmount, reason); }
}
