/*
 * Parses one tower layer win-condition row: id, description, a PracticeWinConditionType and three
 * integer values, read from six tab-separated columns in that order. The meaning of the three
 * values is not fixed here.
 */
using System;

public class PracticeTowerLayerConditionPro
{
    public int tId;

    public string tDesc;

    public PracticeWinConditionType tConditionType;

    public int tValue1;

    public int tValue2;

    public int tValue3;


    public PracticeTowerLayerConditionPro()
    {

    }

    public PracticeTowerLayerConditionPro(string text)
    {
        int i = 0;
        string[] strArray = text.Split('\t');

        tId = int.Parse(strArray[i++].Trim());
        tDesc = strArray[i++].Trim();
        tConditionType = (PracticeWinConditionType)int.Parse(strArray[i++].Trim());
        tValue1 = int.Parse(strArray[i++].Trim());
        tValue2 = int.Parse(strArray[i++].Trim());
        tValue3 = int.Parse(strArray[i++].Trim());

    }


}
