/*
 * Works with Unix-style second counts: reading the local clock, keeping a static offset to the
 * server clock, converting dates to and from second counts, and turning counts into clock strings
 * or localized relative text. SetTimeSynServer stores the offset that GetEpochSyn adds; until it
 * runs the offset is 0 and synced time equals the local clock. GetFitureSyn, GetTimeBeforeStr and
 * GetTimeAfterStr all measure against that synced time.
 */
using System;
using UnityEngine;

/// <summary>
/// 时间管理器 
/// </summary>
public class TimeManager
{ 
    /// <summary>
    /// 与服务器的时间差值 
    /// </summary>
    private static int gapTimeWithServer = 0;

    /// <summary>
    /// 获取客户端时间戳 
    /// </summary>
    public static int GetEpoch()
    {
        TimeSpan epochTicks = (DateTime.UtcNow - new DateTime(1970, 1, 1)); 
        // The 1970 date carries no kind, so subtracting it from UtcNow counts UTC seconds since
        // the Unix epoch; the cast drops the fractional second.
        int unixTime = (int)epochTicks.TotalSeconds;
        return unixTime;
    }

    /// <summary>
    /// 根据时间获取UTC时间 
    /// </summary>
    public static Int32 GetEpochByDateTime(int year, int mon, int day, int hour, int min, int sec)
    {
        //时间为0时 
        if (year <= 0)
        { 
            // Year, month and day below 1 are raised to defaults because DateTime rejects them;
            // hour, minute and second are not checked, so out-of-range values throw and end in the
            // catch.
            year = 1980;
        }

        if (mon <= 0)
        { 
            mon = 1;
        }   

        if (day <= 0)
        { 
            day = 1;
        }

        Int32 gapTime;
        TimeSpan timeSpan;
        Int32 dateTime;

        try
        { 
            //获取时间差 
            timeSpan = (DateTime.UtcNow - DateTime.Now);
            // UtcNow minus Now is the negated local offset, for example -28800 at UTC+8; adding it
            // treats the input as local time, so local 1970-01-01 08:00 there gives 28800 - 28800
            // = 0.
            gapTime = (Int32)timeSpan.TotalSeconds;


            //获取UTC时间
            timeSpan = new DateTime(year, mon, day, hour, min, sec) - new DateTime(1970, 1, 1);
            dateTime = (Int32)timeSpan.TotalSeconds;

            //计算UTC时间 
            dateTime += gapTime;

            return dateTime;
        }
        //异常处理 
        catch (Exception e)
        {
            string str = string.Format("{0}-{1}-{2}----{3}:{4}:{5}", year, mon, day, hour, min, sec);
            Debug.LogError(year + " " + mon + " " + day + " " + hour + " " + min + " " + sec);
            Debug.LogError(e.ToString());
            Debug.LogError(str);

            return 0;
        }
    }

    public static double GetEpochMill()
    {
        TimeSpan epochTicks = DateTime.UtcNow - new DateTime(1970, 1, 1);
        return epochTicks.TotalMilliseconds; 
    }

    /// <summary>
    /// 获取 同步后的服务器时间 
    /// </summary>
    public static int GetEpochSyn()
    {
        return GetEpoch() + gapTimeWithServer; 
    }

    /// <summary>
    /// 根据时间戳，设置同步后的时间  
    /// </summary>
    public static int SetTimeSynServer(int timeServer)
    {
        int timeClient = GetEpoch();

        // For example, a server time of 1000 with a client time of 990 stores 10.
        gapTimeWithServer = timeServer - timeClient;
        return gapTimeWithServer; 
    }

    /// <summary>
    /// 根据时间，获取距未来时间的剩余秒数 
    /// </summary>
    public static int GetFitureSyn(int time)
    {
        int f = time - GetEpochSyn();

        if (f < 0)
            f = 0;

        return f;
    }

    /// <summary>
    /// 时间转换成字符串 
    /// </summary>
    public static string GetTimeString(int time, string type)
    {
        DateTime unixTime = new DateTime(1970, 1, 1).AddSeconds(time);

        if (type.Length != 8)
        {
            return unixTime.ToString(type);
        }

        // With a length-8 type its text is ignored and whole days fold into hours: 90061 seconds
        // is January 2, 01:01:01, so day is 1 and the result is "25:01:01". Counting days from the
        // day of the month holds only while time stays under 31 days.
        string strTime = unixTime.ToString("dd:HH:mm:ss");
        string[] strTime2 = strTime.Split(':');

        int l2 = 0;
        int day = int.Parse(strTime2[l2++]) - 1;
        int hour = int.Parse(strTime2[l2++]);
        hour = day * 24 + hour;
        int min = int.Parse(strTime2[l2++]);
        int sec = int.Parse(strTime2[l2++]);

        return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
    }

    public static string GetTimeString(int time, string typeDay, string type)
    {
        string ret = string.Empty;
        // Whole days are split off first: 90061 gives "1" plus typeDay, and the remaining 3661
        // seconds go to the other overload; no prefix appears when day is 0.
        int day = time / (3600 * 24);

        if (day > 0)
        {
            ret = ret + day.ToString() + typeDay;
        }

        time -= day * (3600 * 24);
        ret += GetTimeString(time, type);
        return ret;
    }

    /// <summary>
    /// unix时间转换为datetime 
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by ten million, turning them into
        // 100-nanosecond ticks; the start is the epoch converted to local time, so the result is
        // local.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    /// <summary>
    /// 获取时刻前文字显示：多少天前 多少小时前 多少分钟前 多少秒钟前  
    /// </summary>
    public static string GetTimeBeforeStr(int timeBefore)
    {
        int curTime = GetEpochSyn();
        // Only the largest nonzero unit is reported: a gap of 3725 seconds has 0 days and 1 hour,
        // so the hour text gets 1. A future timeBefore fails every > 0 test and reaches the
        // seconds text with a value of 0 or below.
        int gap = curTime - timeBefore;

        //处理天 
        int day = gap / (24 * 3600);

        if (day > 0)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_Day"), day);
        }

        gap = gap % (24 * 3600);
 
        //处理时
        int hour = gap / 3600;
    
        if (hour > 0)
        {
          return string.Format(LabelDescManager.GetStr("TimeManager_Hour"), hour);
        }
        
        gap = gap % 3600;

        //处理分 
        int min = gap / 60; 

        if (min > 0)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_Min"), min);
        }

        //计算秒 
        int sec = gap % 60;
        return string.Format(LabelDescManager.GetStr("TimeManager_Sec"), sec);
    }

    /// <summary>
    /// 获取时刻后文字显示：还有多少天 还有多少时 还有多少分钟 还有多少秒 
    /// </summary>
    public static string GetTimeAfterStr(int timeAfter)
    {
        int curTime = GetEpochSyn();
        int gap = timeAfter - curTime;

        if (gap <= 0)
        { 
            // Times that are now or already past get the over text, with no count.
            return string.Format(LabelDescManager.GetStr("TimeManager_OverSec")); 
        } 
         
        //处理天 
        int day = gap / (24 * 3600);

        if (day > 0)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_AfterDay"), day);
        }

        gap = gap % (24 * 3600);

        //处理时
        int hour = gap / 3600;

        if (hour > 0)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_AfterHour"), hour);
        }

        gap = gap % 3600;

        //处理分 
        int min = gap / 60;

        if (min > 0)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_AfterMin"), min);
        }

        //计算秒 
        int sec = gap % 60;
        return string.Format(LabelDescManager.GetStr("TimeManager_AfterSec"), sec); 
    }
}
