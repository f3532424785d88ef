namespace SYDATO.A5.EAP.Common.Interface
{
    /// <summary>
    /// EAP 3D 图纸业务实体接口
    /// </summary>
    public interface IEAP3DSLDDrawingEntity : IEAP3DDrawingEntity
    {
        /// <summary>
        /// parent
        /// </summary>
        IEAP3DDrawingEntity SLD3DParent
        {
            // Typed as the general 3D drawing interface, so the parent can be either an assembly
            // or a part.
            set;
            get;
        }

    }
}
