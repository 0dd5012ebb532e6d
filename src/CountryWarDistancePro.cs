using System.Collections.Generic;

/// <summary>
/// Which cities the commander can reach from one city. Row layout: city id, then the ids of the
/// reachable cities to the end of the row (0 is an empty slot and is skipped).
/// </summary>
public class CountryWarDistancePro
{
    public int tCityId;
    private List<int> mCanMoveCityIdList = new List<int>();

    public CountryWarDistancePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tCityId = int.Parse(split[idx++].Trim());
        while (idx < split.Length)
        {
            int cityId = int.Parse(split[idx++].Trim());
            if (cityId != 0) mCanMoveCityIdList.Add(cityId);
        }
    }

    /// <summary>
    /// True when this row is for fromCityId and toCityId is listed as reachable from it.
    /// </summary>
    public bool isCanMove(int fromCityId, int toCityId)
    {
        return fromCityId == tCityId && mCanMoveCityIdList.Contains(toCityId);
    }
}
