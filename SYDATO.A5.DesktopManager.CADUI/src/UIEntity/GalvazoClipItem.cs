using SYDATO.A5.EAP.ObjectTree;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// 客户端剪贴板类别
    /// </summary>
    public enum EnumClipType
    {
        /// <summary>
        /// 剪切
        /// </summary>
        Cut = 1,
        
        /// <summary>
        /// 复制
        /// </summary>
        Copy = 2,
        
        /// <summary>
        /// 粘贴
        /// </summary>
        Paste = 3,

        /// <summary>
        /// 引用（借用）
        /// </summary>
        Reference = 4,
        Borrow = Reference
    }
    
    /// <summary>
    /// 剪贴板项
    /// </summary>
    public class GalvazoClipItem
        {
        /// <summary>
        /// 初始化一个剪切项对象
        /// </summary>
        public GalvazoClipItem(EnumClipType type, TreeNodeBase node)
        {
            // Both values are set only here. Data may be null, and the clipboard's HasData and
            // Last then treat the item as holding nothing.
            ClipType = type;
            Data = node;
        }
        /// <summary>
        /// 剪切数据对象(剪切、复制或粘贴)或null(粘贴不需要数据)
        /// </summary>
        public TreeNodeBase Data { get; private set; }
        /// <summary>
        /// 剪切类型:剪切，复制或粘贴
        /// </summary>
        public EnumClipType ClipType { get; private set; }
    }
}
