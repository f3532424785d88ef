using System.Drawing;
using System.Collections.Generic;

namespace SYDATO.A5.EAP.ObjectTree
{
	/// <summary>
	/// 字体状态
	/// </summary>
	public enum FontStates
	{
		/// <summary>
		/// 已读
		/// </summary>
		Read,

		/// <summary>
		/// 未读
		/// </summary>
		Unread,

		/// <summary>
		/// 加红旗
		/// </summary>
		Flag,

		/// <summary>
		/// 提到关注
		/// </summary>
		Referrer,

		/// <summary>
		/// 错误提示
		/// </summary>
		Error,

		/// <summary>
		/// 有新回复
		/// </summary>
		NewComments,

		/// <summary>
		/// 显示未读的数目
		/// </summary>
		UnreadCounter
	}

    /// <summary>
    /// 节点的接口
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// 类型
        /// </summary>
        string ClassInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 状态
        /// </summary>
        string StateInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 额外信息
        /// </summary>
        string ExtraInfo
        {
            // The draw filter paints this after the node label only when it differs from
            // string.Empty.
            get;
            set;
        }

        /// <summary>
        /// 对应对象的ID
        /// </summary>
        string ObjectKey
        {
            get;
            set;
        }

        /// <summary>
        /// 儿子的状态集合
        /// </summary>
        Dictionary<string, NodeState> ChildrenState
        {
            // This is read-only. Callers change the entries of the dictionary, not the dictionary
            // itself.
            get;
        }

        /// <summary>
        /// 是否有配置按钮
        /// </summary>
        bool HasConfigButton
        {
            get;
            set;
        }

        /// <summary>
        /// 是否正在装载中
        /// </summary>
        bool IsLoding
        {
            // While true, the draw filter reports the selectable area as drawn, even with no
            // status text.
            get;
            set;
        }

        /// <summary>
        /// 是否出错
        /// </summary>
        bool IsError
        {
            // This is handled the same way as IsLoding in the draw filter. IsLoding is checked
            // first.
            get;
            set;
        }

        /// <summary>
        /// 是克隆来的兄弟么？
        /// </summary>
        bool IsClone
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是装载了的？
        /// </summary>
        bool IsLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// 状态框颜色
        /// </summary>
        Color IconBorderColor
        {
            // Color.Empty makes the draw filter use Color.DarkBlue for the frame.
            get;
            set;
        }

        /// <summary>
        /// 是否有状态框颜色
        /// </summary>
        bool HasIconBorder
        {
            // The icon frame is drawn only when this is true. IconBorderColor is ignored
            // otherwise.
            get;
            set;
        }
        /// <summary>
        /// 节点的配置图标
        /// </summary>
        Image ConfigIcon
        {
            get;
            set;
        }

        /// <summary>
        /// 装载节点的下级节点
        /// </summary>
        bool LoadChildren(bool reload);

        /// <summary>
        /// 配置
        /// </summary>
        void Config();

        /// <summary>
        /// 双击节点
        /// </summary>
        /// <param name="allowexpand">双击是否允许展开</param>
        void DoubleClickNode(ref bool allowexpand);

        /// <summary>
        /// 获取菜单状态
        /// </summary>
        /// <param name="name">菜单名称</param>
        /// <param name="caption">菜单标题</param>
        /// <param name="enable">是否有效</param>
        /// <param name="visible">是否可见</param>
        /// <param name="menu">菜单</param>
        void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu);
      
        /// <summary>
        /// 实施菜单
        /// </summary>
        /// <param name="name">菜单名称</param>
        void ClickMenuItem(string name);

        /// <summary>
        /// 是否允许拖拽
        /// </summary>
        bool CanDragDrop
        {
            get;
        }

        /// <summary>
        /// 是否满足条件
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        bool IsMatch(string condition);
    }

    /// <summary>
    /// 节点状态
    /// </summary>
    public struct NodeState
    {
        /// <summary>
        /// 选中？
        /// </summary>
        public bool Selected;

        /// <summary>
        /// 展开来？
        /// </summary>
        public bool Expanded;

        /// <summary>
        /// 节点文本
        /// </summary>
        public string Text;
    }
}
