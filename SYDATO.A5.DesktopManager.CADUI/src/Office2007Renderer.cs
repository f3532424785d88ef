/*
 * Draws tool strips and context menus in the professional renderer's style, with rounded edges
 * turned on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 右键菜单的绘制风格
    /// </summary>
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
        public Office2007Renderer()
        {
            this.RoundedEdges = true;
        }
    }
}
