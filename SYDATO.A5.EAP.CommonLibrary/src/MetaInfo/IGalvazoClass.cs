using System.Drawing;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 普通类的元数据
	/// </summary>
	public interface IGalvazoClass : IGalvazoClassBase
	{
		#region 公共属性

		/// <summary>
		/// 获得当前类的子类集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> AllChildClasses { get; }

		/// <summary>
		/// 获得当前类的叶子类集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> LeafClasses { get; }

		/// <summary>
		/// 获得当前类的直接子类集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> DirectChildClasses { get; }

		/// <summary>
		/// 获得直接与当前类相关的关系类 包括其自身 不包含其子类 
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLinkClass> DirectRelationClasses { get; }
        
		/// <summary>
		/// 获得当前类的所有父类集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> AllParentClasses { get; }
        
		/// <summary>
		/// 获得当前类的直接父类
		/// </summary>
		IGalvazoClass ParentClass { get; }
        
		/// <summary>
		/// 获得当前类所属的超类
		/// </summary>
        IGalvazoClass SuperClass { get; }
            
		/// <summary>
		/// 获得只属于当前类的属性集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClassAttribute> SpecificAttributes { get; }

		#endregion

		#region 公共方法
		/// <summary>
		/// 是否为ClassId的子类
		/// </summary>
		/// <param name="ClassId">父类ID</param>
		/// <returns>如果是返回true</returns>
		bool ChildOf(short ClassId);
        
		/// <summary>
		/// 获取目录树使用的图标
		/// </summary>
		/// <param name="IconOpen">打开时图标</param>
		/// <param name="IconClose">关闭时图标</param>
		void GetIcons(Image IconOpen, Image IconClose);

		/// <summary>
		/// 如果该类存在子类则返回true
        /// 或者覆盖子类
		/// </summary>
        bool HasChildren { get; }

		/// <summary>
		/// 是否为子类的父类
		/// </summary>
		/// <param name="SubClassID">子类</param>
		/// <returns>如果是返回true</returns>
		bool ParentOf(short SubClassID);

		/// <summary>
		/// 是否为父类的子类
		/// </summary>
		/// <param name="ParentClassID">父类</param>
		/// <returns>如果是返回true</returns>
		bool SubClassOf(short ParentClassID);

		#endregion
	}
}
