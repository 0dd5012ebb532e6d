/*
 * String helpers for laying text out in lines: turning separator-delimited text into
 * newline-delimited text, stacking text one word or one character per line, and testing for
 * characters above a code threshold.
 */
using System;
using UnityEngine;

public class SplitManager
{
    public static string GetSplitMsg(string msg)
    {
        return GetSplitMsg(msg, '|');
    }

    public static string GetSplitMsg(string msg, char split)
    {
        char[] c = {split};
        string[] strs = msg.Split(c);
        string returnStr = string.Empty;
        // Every piece gets a newline after it, including the last, so "a|b" becomes "a\nb\n".
        foreach (string str in strs)
        {
            returnStr += str + "\n";
        }
        return returnStr;
    }

    public static string GetVertial(string value, bool isSplitBySpace = false)
    {
        string vertical = string.Empty;

        if (isSplitBySpace)
        {
            // Runs of spaces give empty pieces, which become blank lines.
            string[] strs = value.Split(' ');
            for (int i = 0; i < strs.Length; i++)
            {
                vertical += strs[i].Trim();
                if (i < strs.Length - 1)
                {
                    vertical += '\n';
                }
            }
            return vertical;
        }

        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] != '\t' && value[i] != '\n' && value[i] != ' ')
            {
                vertical += value[i];

                // The test is against the end of the string, not the last kept character, so "ab "
                // yields "a\nb\n".
                if (i < value.Length - 1)
                {
                    vertical += "\n";
                }

            }
        }
        return vertical;
    }

    public static bool IsEastern(string str)
    {
        int i = 0;
        int strLength = str.Length;
        bool flag = false;
        while (i < strLength)
	    {
             char c = str[i];
             // Returns true if any character's code is above 12287; an empty string gives false.
             if (c > 12287)
             {
                 flag = true;
             }
             i++;
	    }

        return flag;

    }
}
