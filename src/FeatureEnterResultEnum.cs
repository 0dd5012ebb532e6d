/// <summary>
/// FeatureEnterData.tIsEnter as the server sends it: 0 means the feature has not been entered yet
/// (the other screens compare tIsEnter with 0 for the same thing).
/// </summary>
public enum FeatureEnterResultEnum
{
    FeatureEnterResultEnumNo = 0,
}
