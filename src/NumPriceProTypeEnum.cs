/// <summary>
/// What a NumPricePro row prices, column 0 of the price table. No number is fixed by the code, so
/// they run from 1.
/// </summary>
public enum NumPriceProTypeEnum
{
    NumPriceProTypeEnumMuscle = 1,                  // 体力
    NumPriceProTypeEnumTeamBattleAtkNum = 2,        // 组队副本次数
    NumPriceProTypeEnumFairArenaNum = 3,            // 公平竞技复活
    NumPriceProTypeEnumPracticeBuyRefreshNum = 4,   // 试炼塔重置
}
