/*
 * Provides three disposable scope objects for GDI+ drawing. Each constructor saves one Graphics
 * setting and replaces it, and Dispose writes the saved value back. They are meant to wrap drawing
 * code in using blocks, and nested scopes must be disposed in reverse order so the outermost saved
 * value wins.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 在作用域内启用抗锯齿，释放时恢复原设置
    /// </summary>
    public class UseAntiAlias : IDisposable
    {
        private Graphics _g;
        private SmoothingMode _old;

        public UseAntiAlias(Graphics g)
        {
            _g = g;
            _old = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
        }

        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }
    }

    /// <summary>
    /// 在作用域内启用ClearType文字渲染，释放时恢复原设置
    /// </summary>
    public class UseClearTypeGridFit : IDisposable
    {
        private Graphics _g;
        private TextRenderingHint _old;

        public UseClearTypeGridFit(Graphics g)
        {
            _g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }
    }

    /// <summary>
    /// 在作用域内限制剪辑区域，释放时恢复原剪辑区域
    /// </summary>
    public class UseClipping : IDisposable
    {
        private Graphics _g;
        private Region _old;

        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;
            _old = g.Clip;
            // The saved region is cloned before the intersection so _old stays intact for Dispose.
            // Intersecting also means the new clip can only shrink the one already in force.
            Region clip = _old.Clone();
            clip.Intersect(path);
            _g.Clip = clip;
        }

        public UseClipping(Graphics g, Region region)
        {
            _g = g;
            _old = g.Clip;
            Region clip = _old.Clone();
            clip.Intersect(region);
            _g.Clip = clip;
        }

        public void Dispose()
        {
            _g.Clip = _old;
        }
    }
}
