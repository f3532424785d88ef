/*
 * Tags a behavior as class- or domain-level and, for class behaviors, whether it covers classes,
 * relations or both.
 */
namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	#region 用于行为（方法）的类型定义
	/// <summary>
	/// 行为类型（区分类的行为和域的行为）
	/// </summary>
	public enum EnumBehaviorTypes
	{
		CLASS_BEHAVIOR = 0,
		DOMAIN_BEHAVIOR = 1
	}

	/// <summary>
	/// 行为作用范围（仅对应CLASS_BEHAVIOR）
	/// </summary>
	public enum EnumBehaviorApplyTypes
	{
		APPLY_CLASS = 0,
		APPLY_RELATION = 1,
		APPLY_CLASSAndRELATION = 2
	}	
	#endregion
}
