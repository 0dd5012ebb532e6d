using System;

public class FairArenaPro
{
    public int tId;

    public int tWeekDay;

    public int tStartTime1;

    public int tEndTime1;

    public int tStartTime2;

    public int tEndTime2;

    public int tType;
    /// <summary>
    /// 可进入排行
    /// </summary>
    public int tEnterRank;

    public int tRandomRankMin;

    public int tRankomRankMax;

    public int tRandomAddUser;

    public int tEnterLv;

    public int tIsOpen;

    public int tAutoOpenTime;

    public string tPlayDesc;

    public FairArenaPro()
    { }
    public FairArenaPro(string text)
    {
        int i = 0;
        string[] strArray = text.Split('\t');

        tId = int.Parse(strArray[i++].Trim());

        // Only the id and the play description are read. The thirteen columns in between are
        // skipped, so the other fields stay 0.
        i += 13;

        //玩法介绍
        tPlayDesc = (strArray[i++].Trim()).ToString();



    }




}
