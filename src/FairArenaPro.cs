/*
 * Parses one arena schedule row from a tab-separated line. The constructor reads fifteen columns
 * with a running index, so the data's column order must match the read order: fourteen integers
 * (id, weekday, two start/end time pairs, type, rank and random-rank settings, entry level, open
 * flag, auto-open time) and then the play description text.
 */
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
        // Every column is trimmed before parsing. A missing column throws
        // IndexOutOfRangeException, and a non-numeric integer column throws FormatException;
        // neither is caught here.
        string[] strArray = text.Split('\t');

        tId = int.Parse(strArray[i++].Trim());

        tWeekDay = int.Parse(strArray[i++].Trim());
        tStartTime1 = int.Parse(strArray[i++].Trim());
        tEndTime1 = int.Parse(strArray[i++].Trim());
        tStartTime2 = int.Parse(strArray[i++].Trim());
        tEndTime2 = int.Parse(strArray[i++].Trim());
        tType = int.Parse(strArray[i++].Trim());
        tEnterRank = int.Parse(strArray[i++].Trim());
        tRandomRankMin = int.Parse(strArray[i++].Trim());
        tRankomRankMax = int.Parse(strArray[i++].Trim());
        tRandomAddUser = int.Parse(strArray[i++].Trim());
        tEnterLv = int.Parse(strArray[i++].Trim());
        tIsOpen = int.Parse(strArray[i++].Trim());
        tAutoOpenTime = int.Parse(strArray[i++].Trim());

        //玩法介绍
        tPlayDesc = (strArray[i++].Trim()).ToString();



    }




}
