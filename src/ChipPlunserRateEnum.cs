public enum ChipPlunserRateEnum
{
	/// <summary>
	/// Starts at 1, so 0 is not a valid rate.
	/// </summary>
	ChipPlunserRateEnumLow = 1,    //弱
	ChipPlunserRateEnumMedium = 2,    //中
	ChipPlunserRateEnumHigh = 3,    //强
}
