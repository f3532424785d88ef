using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 关系的角色名: the role of the product's own end, by which a product asks for its related objects.
    /// </summary>
    internal static class EAPRelationNames
    {
        /// <summary>产品的顶级装配件 (link 1036)</summary>
        public const string ProdWithTopAssembly = "ProductOfPart";
        /// <summary>产品下的文件夹 (link 3276)</summary>
        public const string ProductForFolders = "ProductForFolders";
        /// <summary>产品的文档 (link 1062)</summary>
        public const string ProductWithDocument = "ProductWithDocument";
    }

    /// <summary>
    /// 关系的角色名 of the new or moved object's end, as AttachFileToProduct, Move, Copy, Reference and
    /// CheckAllowedNewObject take them; ProductBaseOfProductClass is the product's end of link 1061.
    /// </summary>
    internal static class EAPRelationClass
    {
        public const string TopAssemblyInProd = "TopAssemblyInProd";
        public const string DocumentInProduct = "DocumentInProduct";
        public const string ProductBaseOfProductClass = "ProductBaseOfProductClass";
    }

    /// <summary>
    /// 实体状态, compared with EAPEntityBase.State: the library's lifecycle states.
    /// </summary>
    internal static class EntityState
    {
        /// <summary>已发布(冻结)</summary>
        public const int FROZEN = GalvazoLifecycleState.OnRelease;
        /// <summary>检出: only document masters are checked out, so no product's or part's state is this</summary>
        public const int CHECKED_OUT = -2;
    }

    /// <summary>
    /// 文件的CRC32校验码: the one the library computes.
    /// </summary>
    internal static class EapBaseCrc32
    {
        public static ulong GetFileCRC32(string path)
        {
            return EAPLibEngine.Instance.CurSession.DocumentManager.GetCRC(path);
        }
    }
}
