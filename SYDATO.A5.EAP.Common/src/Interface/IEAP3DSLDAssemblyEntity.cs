namespace SYDATO.A5.EAP.Common.Interface
{
    /// <summary>
    /// A5 3D sld 装配文件业务接口
    /// </summary>
    public interface IEAP3DSLDAssemblyEntity : IEAP3DDrawingEntity
    {
        /// <summary>
        /// 装配
        /// </summary>
        IEAP3DSLDAssemblyEntity[] ASMChildren
        {
            // Direct assembly children only. AllChildren3DFiles, inherited, holds every level.
            set;
            get;
        }
        /// <summary>
        /// 零件
        /// </summary>
        IEAP3DSLDPartEntity[] PRTChildren
        {
            // Direct part children of this assembly.
            set;
            get;
        }

        /// <summary>
        /// 引用2D图纸
        /// </summary>
        IEAP3DSLDDrawingEntity[] Ref2DDraws
        {
            // The 2D drawings that reference this assembly.
            get;
            set;
        }

        /// <summary>
        /// 三维装配父件
        /// </summary>
        IEAP3DSLDAssemblyEntity ASMParent
        {
            // Null is expected for a top-level assembly.
            get;
            set;
        }

        /// <summary>
        /// 获取下一级最新版本的子文件
        /// </summary>
        void GetLastestChildren(string path);

        /// <summary>
        /// 获取下一级最新版本的子文件
        /// </summary>
        void GetLastestChildren();

        /// <summary>
        /// 连接新增子文件
        /// </summary>
        IEAPDocumentExternRefLink LinkNewChild(IEAPDrawingEntity newDrawing);
    }
}
