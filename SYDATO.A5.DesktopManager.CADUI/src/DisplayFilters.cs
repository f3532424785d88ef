/*
 * Hooks for the Infragistics search list and search box that leave their drawing and child element
 * creation at the default, plus a static forwarder that gets a file type's icon from FileUtility.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 搜索结果列表的绘制过滤器：不改变列表项的绘制
    /// </summary>
    internal class ListViewItemDrawFilter : IUIElementDrawFilter
    {
        /// <summary>
        /// Returning DrawPhase.None asks for no phases, so the list's items keep their default
        /// look.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            return false;
        }
    }

    /// <summary>
    /// 搜索框的元素过滤器：不改变搜索框的元素
    /// </summary>
    internal class ComboEditorCreationFilter : IUIElementCreationFilter
    {
        public void AfterCreateChildElements(UIElement parent)
        {
        }

        /// <summary>
        /// False lets the default child elements be created, and AfterCreateChildElements then
        /// changes nothing.
        /// </summary>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            return false;
        }
    }

    /// <summary>
    /// 文件类型的图标
    /// </summary>
    internal static class FileSystemSupport
    {
        public static Icon IconFromFileExtension(string extension, IconSize size, out IntPtr handle)
        {
            return FileUtility.Instance.IconFromFileExtension(extension, size, out handle);
        }
    }
}
