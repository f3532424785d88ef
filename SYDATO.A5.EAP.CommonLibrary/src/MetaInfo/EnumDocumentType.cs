namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 文档类型
	/// Plm对象是否为文档，若为文档，还必须实现IPlmObjectDocumentTag接口
	/// </summary>
	public enum EnumDocumentType
	{
		/// <summary>
		/// SessionGlobal picks GalvazoMaster, GalvazoRevision, GalvazoIterator or GalvazoObject from this value.
		/// </summary>
		None=0,			//普通对象
		Master=1,		//主对象
		Revision=2,	//修订对象
		Iteration=3	//详细对象
	}
}
