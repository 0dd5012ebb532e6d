/// <summary>
/// Ids of the IntBasePro table's rows (its first column; GetIntBaseProValue looks them up).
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
