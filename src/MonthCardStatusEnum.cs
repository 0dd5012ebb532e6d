/// <summary>
/// Month card state, worked out on the client. GetMonthCardStatusEnum returns HasNot for no card
/// while the screens test UnBuy for the buy button, so the two are one value.
/// </summary>
public enum MonthCardStatusEnum
{
    MonthCardStatusEnumUnBuy = 0,
    MonthCardStatusEnumHasNot = 0,
    MonthCardStatusEnumCanGetReward = 1,
    MonthCardStatusEnumHasGetReward = 2,
}
