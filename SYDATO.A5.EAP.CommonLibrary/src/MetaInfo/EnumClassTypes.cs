namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	#region 用于类的类型定义
	/// <summary>
	/// 类类型：
	/// 1、有域（Domain）概念（包括类和LookUp，不包括关系）
	/// 2、totallycontains 已去掉
	/// 3、min 可为0(可以没有实例)，不再需要大于0
	/// 4、add strong typing 这好像体现在属性里
	/// add persistence和transaction 这好像体现在类里
	/// </summary>
	public enum EnumClassTypes
	{
		/// <summary>
		/// SessionGlobal treats NORMAL and SUPER as object classes and LINK as relations.
		/// </summary>
		CLASS_NORMAL = 0,	// 普通（非LookUp和Relation）类(和结构中的class一直）
		CLASS_LOOKUP = 1,	// LookUp属性的常量（和结构中的listkey一致）
		CLASS_KNOWLEDGE = 2,// 知识(和结构中的class/knowledge一致)
		CLASS_SUPER = 3,		// 超类（有继承功能）
		CLASS_LINK = 4,		// relation
		NVO_PROJECT = 5		// 项目类 (019 deletes it without the lifecycle); the schema has none
	}
	#endregion
}
