/*
 * Plain data holders: a world-boss pick whose TotalHp sums the nine per-slot HP values, a
 * day/night activity window in hours 0 to 23, and one boss-battle history row.
 */
using UnityEngine;
using System;

//世界boss选择boss data
public class LeagueSelectBossData
{
	public LeagueBossPro mLeagueBossPro;
	public int[] mHp = new int[9];

	public int TotalHp
	{
		get
		{
			int total = 0;
			for(int i = 0; i < mHp.Length; ++i)
			{
				total += mHp[i];
			}
			return total;
		}
	}
}

//日夜活动数据
public class DateActionData
{
	public DateActionPro mDateActionPro;
	public int mStartTime;//[0-23]
	public int mEndTime;//[0-23]
}

public class BossBattleHistory
{
	public Int32 tUserId;
	public string tNickName;
	public int tBossAtkHp;
}
