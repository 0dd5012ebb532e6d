/*
 * KnockInf is a plain holder whose constructor sets only start position and ranker type, leaving
 * end position and knock count at their defaults.
 */
using UnityEngine;

public class KnockManager : MonoBehaviour
{
    public void Knock(HeroFighting heroFight)
    {
    }
}


public class KnockInf
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public RankerTypeEnum rankerType;
    public int knockNum;
    public KnockInf(Vector3 startPosition, RankerTypeEnum rankerType)
    {
        this.startPosition = startPosition;
        this.rankerType = rankerType;
    }
}
