namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// Read-only naming data for one method of a behaviour.
    /// </summary>
    public interface IGalvazoBehaviorMethod
    {
       #region 公共属性
        /// <summary>
        /// 获取行为方法的名称
        /// </summary>
        /// <value>行为方法的名称</value>
        string Name { get;}
        
         /// <summary>
        /// 获取行为（方法）的为用户显示的名称
        /// </summary>
        /// <value>行为（方法）为用户显示的名称</value>
        string ExternalName { get;}
                
        /// <summary>
        /// 获取行为方法的解释
        /// </summary>
        /// <value>行为方法的解释</value>
        string Description { get;}
        #endregion	
    }
}
