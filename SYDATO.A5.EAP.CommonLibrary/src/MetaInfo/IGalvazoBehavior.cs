namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// Metadata for one class or domain behaviour; all members are read-only.
    /// </summary>
    public interface IGalvazoBehavior
    {
    	#region 公共属性
        /// <summary>
        /// 获取行为（方法）的名称
        /// </summary>
        /// <value>行为（方法）的名称</value>
        string Name { get;}
    
        /// <summary>
        /// 获取行为（方法）的为用户显示的名称
        /// </summary>
        /// <value>行为（方法）为用户显示的名称</value>
        string ExternalName { get;}
         
        /// <summary>
        /// 获取行为（方法）的解释
        /// </summary>
        /// <value>行为（方法）解释</value>
        string Description { get;}
                            
        /// <summary>
        /// 行为（方法）类型（区分为域和类的行为）
        /// </summary>
        /// <value>行为类型</value>
        EnumBehaviorTypes BehaviorTypes { get; }

        /// <summary>
        /// 标识行为（方法）是否为内部行为（对设计人员不可见）
        /// </summary>
        /// <value>返回true 表示为内部行为</value>
        bool InnerBehavior { get;}
        
        /// <summary>
        /// 获取行为对象的作用（类或关系）
        /// </summary>
        /// <value>作用类型 类或关系</value>
        EnumBehaviorApplyTypes BehaviorApplyTypes { get;}

        #endregion

        #region 关系行为（方法）无需实现
        /// <summary>
        /// 获取关系行为下所有方法的集合
        /// </summary>
        /// <value>集合</value>
        IGalvazoReadOnlyCollection<IGalvazoBehaviorMethod> RelationAllMethods { get;}
        #endregion

        #region 增加修改程序和服务名称属性
        /// <summary>
        /// 获取行为（方法）的使用属性
        /// </summary>
        /// <value>方法的使用属性</value>
        IGalvazoReadOnlyCollection <IGalvazoClassAttribute> Attributes { get;}
        #endregion

        #region 增加域的依赖关系的属性
        /// <summary>
        /// 获取行为（方法）对应的依赖域的名称
        /// </summary>
        /// <value>依赖域的名称</value>
        IGalvazoReadOnlyCollection< IGalvazoBehavior> ReliantBehaviors {get;}

        /// <summary>
        /// 获取行为（方法）对应的排斥域的名称
        /// </summary>
        /// <value>排斥域的名称</value>
        IGalvazoReadOnlyCollection< IGalvazoBehavior> RepellentBehaviors {get;}
        #endregion
  	}
}
