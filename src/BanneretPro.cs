/*
 * Holds one banneret tier's table values, including a score range and its officer list.
 */
using System.Collections.Generic;

public class BanneretPro
{

	public BanneretPro()
	{
	}
	public int tId;
	public int tMinScore;
	public int tMaxScore;
	public string tName;
	public int tUnlockStartNum;

	public List<OfficerPro> mOfficerProList = new List<OfficerPro>();
}
