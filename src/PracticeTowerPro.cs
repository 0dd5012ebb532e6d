/*
 * Parses one practice tower gate row: id, gate id, layer id, star level and boss id, from five
 * tab-separated columns. It then resolves the boss against mPracticeTowerBossProDic, so that table
 * must be loaded first. gate() turns the layer and gate pair into an overall gate number.
 */
using System;

public class PracticeTowerPro
{
    public int tId;
    public int tGateId;
    public int tLayerId;
    public int tStarLv;
    public int tLeagueBossProId;
    public LeagueBossPro mLeagueBossPro;

    public PracticeTowerPro()
    {

    }

    public PracticeTowerPro(string text)
    {
        // Null or empty input throws straight away instead of failing later in Split or parsing.
        if (string.IsNullOrEmpty(text))
        {
            throw new Exception("text is null in  PracticeTowerPro");
        }

        int i = 0;
        string[] strProArray = text.Split('\t');

        tId = int.Parse(strProArray[i++]);
        tGateId = int.Parse(strProArray[i++]);
        tLayerId = int.Parse(strProArray[i++]);
        tStarLv = int.Parse(strProArray[i++]);
        tLeagueBossProId = int.Parse(strProArray[i++]);

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerBossProDic.ContainsKey(tLeagueBossProId))
        {
            mLeagueBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerBossProDic[tLeagueBossProId];
        }
        else
        {
            // An unknown boss id is logged, and mLeagueBossPro stays null.
            Debuger.LogError("LeagueBossPro not found tid :" + tLeagueBossProId + "  in PracticeTowerPro : id " + tId);
        }

    }

    /// <summary>
    /// 总关卡id
    /// </summary>
    /// <returns></returns>
    public int gate()
    {
        // This assumes three gates per layer. For example, layer 2, gate 1 gives (2-1)*3+1 = 4,
        // and layer 1, gate 3 gives 3.
        return (tLayerId - 1) * 3 + tGateId;
    }
}
