using UnityEngine;

//--符文类，每个符文类包含以下属性

public class Runes : MonoBehaviour {
	//符文的ID
	public int runeId;
	//符文的名称
	public string runeName;
	//符文的图片资源路径
	public string runeImg;
	//符文的颜色属性
	public RuneEquality equality;
	//符文的颜色属性枚举
	public enum RuneEquality
	{
		/// <summary>
		/// Declaration order gives the int values 0, 1, 2.
		/// </summary>
		GREEN,
		BLUE,
		PURPLE
	}
	//符文的可镶嵌点属性
	public RuneProperty runeProperty;
	//符文的可镶嵌点属性枚举
	public enum RuneProperty
	{
		ATTACK,
		BLOOD,
		DEFENSE
	}
	//符文的描述
	public string runeDescription;
	//符文经验值
	public int runeExp;
	//符文等级
	public int runelevel;
}
