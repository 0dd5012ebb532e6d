/// <summary>
/// Ids of the IntBasePro table's rows (its first column; GetIntBaseProValue looks them up).
/// src does not show the ids, so they are numbered from 1 in name order, and the shipped table uses
/// these numbers. 0 stays free: TipsState treats id 0 as "no setting". A new member takes the next
/// number.
/// </summary>
public enum IntBaseProEnum
{
    IntBaseProEnumChipDailyGiveNum = 1,
    IntBaseProEnumChipOpenLV = 2,
    IntBaseProEnumChipPlunderCdCost = 3,
    IntBaseProEnumFateOneHeroDiceMaxNum = 4,
    IntBaseProEnumIllutrationFateOpenLv = 5,
    IntBaseProEnumMagicBagMaxNum = 6,
    IntBaseProEnumMagicOpenLv = 7,
    IntBaseProEnumPlunderBuyCdAddSecond = 8,
    IntBaseProEnumPlunderBuyCdCostGold = 9,
    IntBaseProEnumPracticeTowerOpenLv = 10,
    IntBaseProEnumPracticeTowerRankNum = 11,
}
