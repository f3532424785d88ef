namespace SYDATO.A5.EAP.Common.Interface
{
    /// <summary>
    /// EAP3DSLD零件接口
    /// </summary>
    public interface IEAP3DSLDPartEntity : IEAP3DDrawingEntity
    {
        /// <summary>
        /// 子零件
        /// </summary>
        IEAP3DSLDPartEntity[] PRTChildren
        {
            // Direct part children only.
            set;
            get;
        }

        /// <summary>
        /// 引用2D图纸
        /// </summary>
        IEAP3DSLDDrawingEntity[] Ref2DDraws
        {
            // The 2D drawings that reference this part.
            set;
            get;
        }

        /// <summary>
        /// parent
        /// </summary>
        IEAP3DDrawingEntity SLD3DParent
        {
            // Typed as the general 3D drawing interface, so the parent can be an assembly or
            // another part.
            set;
            get;
        }

        /// <summary>
        /// 获取下一级最新版本的子文件
        /// </summary>
        void GetLastestChildren(string path);
    }
}
