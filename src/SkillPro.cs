using System.Collections.Generic;

/// <summary>
/// 技能表
/// </summary>
public class SkillPro
{
    public SkillPro()
    {
        effectProIdList = new List<int>();
		skillTimeProList = new List<SkillTimePro>();
    }
	/// <summary>
	/// 技能产生效果
	/// </summary>
	public void InitSkillEffectPro(Dictionary<int, SkillEffectPro> skillEffectPro)
	{
		// Rebuilds the list on every call, in the order of effectProIdList. Call it after
		// effectProIdList is filled.
		skillEffectList = new List<SkillEffectPro>();
		foreach (int effectProId in effectProIdList)
		{
			// Id 0 marks an empty slot and is skipped.
			if(effectProId != 0)
			{
				// Every non-zero id must be a key of skillEffectPro, or the indexer throws
				// KeyNotFoundException. A repeated id is logged and added only once.
				if(!skillEffectList.Contains(skillEffectPro[effectProId]))
				{
					skillEffectList.Add((skillEffectPro[effectProId]));
				}
				else
				{
					Debuger.LogError("skillEffectList already Exits thisSkillEffectPro id:" + effectProId );
				}
			}
		}
	}

    /// <summary>
    /// 技能Id
    /// </summary>
    public int tId;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string tSkillName;

    /// <summary>
    /// 技能使用Cd值
    /// </summary>
    public int tUseCd;

    /// <summary>
    /// 技能产生效果
    /// </summary>
    public List<int> effectProIdList;

    /// <summary>
    /// 技能消耗能量
    /// </summary>
    public int tCostEnergy;
    
    /// <summary>
    /// 技能产生效果
    /// </summary>
    public List<SkillEffectPro> skillEffectList;
    
    /// <summary>
    /// 技能图片
    /// </summary>
    public string tImg;

    /// <summary>
    /// 技能音效帧名称
    /// </summary>
    public string tAudioStr;

    /// <summary>
    /// 技能文字描述
    /// </summary>
    public string tDesc;
	/// <summary>
	/// 技能作用时间
	/// </summary>
	public List<SkillTimePro> skillTimeProList;

}

/// <summary>
/// 技能效果
/// </summary>
public class SkillEffectPro
{
    /// <summary>
    /// Parses one tab-separated table row.
    /// </summary>
    public SkillEffectPro(string tableStr)
    {
        SetData0(tableStr);
    }

    void SetData0(string tableStr)
    {
		
		// Columns come in fixed order: id, description, target type, target count, three 0/1
		// flags, effect type, rounds, attack count, then five values. A row with fewer than 15
		// columns is logged and leaves every field at its default. Extra columns are ignored.
		int num = 15;
		string[] strs = tableStr.Split('\t');
		if (strs.Length < num)
		{
			Debuger.LogError("LoadHeroColorPro columnNumErr expect columnNum = " + num + " reality columnNum = " + strs.Length + " " + strs);
			return;
		}
		int index = 0;
		// int.Parse throws on an empty or non-numeric cell, which stops the rest of the row.
		tId = int.Parse(strs[index++].Trim());

		tDesc = strs[index++].Trim();
		tTargetType = (SkillTargetTypeEnum)int.Parse(strs[index++]);
		tTargetNum = int.Parse(strs[index++]);
		// Only the text "1" counts as true.
		tIsIf = strs[index++].Trim() == "1";
		tIsNeedJudge = strs[index++].Trim() == "1";
		tIsSelf = strs[index++].Trim() == "1";

		tEffectType = (SkillEffectTypeEnum)int.Parse(strs[index++]);
		tRoundNum = int.Parse(strs[index++]);
		tAtkNum = int.Parse(strs[index++]);

		tValue1 = int.Parse(strs[index++]);
		tValue2 = int.Parse(strs[index++]);
		tValue3 = int.Parse(strs[index++]);
		tValue4 = int.Parse(strs[index++]);
		tValue5 = int.Parse(strs[index++]);
	}

    /// <summary>
    /// 技能效果Id
    /// </summary>
    public int tId;
    /// <summary>
    /// 是否几率触发，默认为，true几率触发
    /// </summary>
    public bool tIsIf;
    /// <summary>
    /// 技能目标类型
    /// </summary>
    public SkillTargetTypeEnum tTargetType;
    /// <summary>
    /// 技能目标数量
    /// </summary>
    public int tTargetNum;
    /// <summary>
    /// 技能效果
    /// </summary>
    public SkillEffectTypeEnum tEffectType;
    /// <summary>
    /// 技能作用回合数
    /// </summary>
    public int tRoundNum;
    /// <summary>
    /// 技能作用攻击次数
    /// </summary>
    public int tAtkNum;
	/// <summary>
	/// 技能效果值1(已加密)
	/// </summary>
	private EncInt tValue1Enc;
	/// <summary>
	/// 技能效果值1
	/// </summary>
	public int	tValue1 
	{
		get 
		{
			return tValue1Enc.value;
		}
		set
		{
			tValue1Enc.value=value;
		}
	}
    /// <summary>
    /// 技能效果值2
    /// </summary>
    public int tValue2;
    /// <summary>
    /// 技能效果值3
    /// </summary>
    public int tValue3;
    /// <summary>
    /// 技能效果值4
    /// </summary>
    public int tValue4;
    /// <summary>
    /// 技能效果值5
    /// </summary>
    public int tValue5;

    // 目标是否需要判定，true为需要再次判断，false不需要再次判断
    public bool tIsNeedJudge;
    // 是否是对自身造成伤害,true 自己，false 敌方
    public bool tIsSelf;
    /// <summary>
    /// 技能效果描述
    /// </summary>
    public string tDesc;
}
