namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    ///////////////////////////////////////////////////////////////////////////
    //
    //-----------------------------数据仓库（SYDATOStore）接口 ---------------------
    //
    ////////////////////////////////////////////////////////////////////////////
    /// <remarks>
    /// 这个委托描述了所有的CaxSession支持的对象的事件响应的handle函数定义
    /// </remarks>
    public delegate void GalvazoObjectEvent(object sender, IGalvazoObjectEventArgs e);
}
