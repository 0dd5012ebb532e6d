/*
 * Holds one feature id paired with an integer entered flag; fields only, no logic.
 */
using UnityEngine;

public class FeatureEnterData  {
    public FeatureEnterProIdEnum tId;
    public int tIsEnter;

    public FeatureEnterData()
    { }
}
