// / 强制登陆服务器
public enum ForceLoginServerEnum
{
		/// <summary>
		/// 不存在
		/// </summary>
	ForceLoginServerEnumNo 				= 0	,	
		/// <summary>
		/// 线上
		/// </summary>
	ForceLoginServerEnumPelranexOnline 	= 1	,	
		/// <summary>
		/// 审核
		/// </summary>
	ForceLoginServerEnumPelranexReview 	= 2	,	
		/// <summary>
		/// 中国画质线上
		/// </summary>
	ForceLoginServerEnumChinaOnline	 	= 3,		
		/// <summary>
		/// 中国画质测试
		/// </summary>
	ForceLoginServerEnumChinaTest	 	= 4,		
		/// <summary>
		/// 台湾画质线上
		/// </summary>
	ForceLoginServerEnumTht	 			= 5,		
		/// <summary>
		/// 联通91线上
		/// </summary>
	ForceLoginServerEnumLiantongOnline	= 6,		
		/// <summary>
		/// 中国画质审核
		/// </summary>
	ForceLoginServerEnumChinaReview	 	= 7,		
		/// <summary>
		/// 线上
		/// </summary>
	ForceLoginServerEnumPelvato				= 8,	
		/// <summary>
		/// 线上
		/// </summary>
	ForceLoginServerEnumFennelin				= 9,		
	/// <summary>
	/// 10 to 13 have no description; they follow the online-then-review pairing of their names.
	/// </summary>
	ForceLoginServerEnumHgOnline		= 10,
	ForceLoginServerEnumHgReview			= 11,
	ForceLoginServerEnumNornenixOnline		= 12,	
	ForceLoginServerEnumNornenixReview	 	= 13,
		/// <summary>
		/// 线上
		/// </summary>
	ForceLoginServerEnumPelviZoOnline		= 14,		
		/// <summary>
		/// 审核
		/// </summary>
	ForceLoginServerEnumPelviZoReview	 	= 15,		
	ForceLoginServerEnumKyDnyOnline		= 16,
	ForceLoginServerEnumKyDnyReview		= 17,
	ForceLoginServerEnumSnsgzOnline		= 18,
}
