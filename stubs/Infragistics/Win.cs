// Stand-in for the Infragistics WinForms controls (Infragistics.Win): appearances, UI elements
// (the rectangles a control is made of, for hit tests and draw filters), the control base class
// and the small enums the callers set. Built on System.Windows.Forms and System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum UIElementBorderStyle
    {
        Default,
        None,
        Solid,
        RaisedSoft
    }

    public enum HAlign
    {
        Default,
        Center
    }

    public enum VAlign
    {
        Default,
        Middle
    }

    public enum GradientStyle
    {
        None,
        Vertical
    }

    public enum UIElementButtonStyle
    {
        Default,
        VisualStudio2005Button
    }

    public enum ToolTipDisplayStyle
    {
        Default,
        Office2007
    }

    public enum TextRenderingMode
    {
        Default,
        GDIPlus
    }

    public enum EmbeddableElementDisplayStyle
    {
        Default,
        Office2007
    }

    public enum AutoSuggestFilterMode
    {
        Default,
        Contains
    }

    public enum AutoCompleteMode
    {
        None,
        Suggest
    }

    /// <summary>Font settings of an appearance; unset values follow the control's font.</summary>
    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }

        /// <summary>Bold as "True", "False" or "Default".</summary>
        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }

        public string Name { get; set; }

        public float SizeInPoints { get; set; }

        /// <summary>The font to draw with, or null when nothing differs from baseFont.</summary>
        public Font CreateFont(Font baseFont)
        {
            if (Bold == DefaultableBoolean.Default && string.IsNullOrEmpty(Name) && SizeInPoints <= 0)
                return null;
            FontStyle style = Bold == DefaultableBoolean.True ? baseFont.Style | FontStyle.Bold
                : Bold == DefaultableBoolean.False ? baseFont.Style & ~FontStyle.Bold : baseFont.Style;
            return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name,
                SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, style);
        }
    }

    /// <summary>Colours, font and image of an item; empty values fall back to the control's.</summary>
    public class Appearance
    {
        private readonly FontData fontData = new FontData();
        private Color backColor;
        private Color foreColor;
        private object image;

        /// <summary>Raised when a colour or the image changes, so the control that shows it can follow.</summary>
        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        public Color BackColor2 { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnChanged(); }
        }

        public FontData FontData
        {
            get { return fontData; }
        }

        public object Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public HAlign ImageHAlign { get; set; }

        public VAlign ImageVAlign { get; set; }

        public string TextHAlignAsString { get; set; }

        /// <summary>Copies the values set here into data where data has none yet.</summary>
        internal void MergeInto(ref AppearanceData data)
        {
            if (data.ForeColor.IsEmpty)
                data.ForeColor = ForeColor;
            if (data.BackColor.IsEmpty)
                data.BackColor = BackColor;
            if (data.FontData.Bold == DefaultableBoolean.Default)
                data.FontData.Bold = fontData.Bold;
            if (string.IsNullOrEmpty(data.FontData.Name))
                data.FontData.Name = fontData.Name;
            if (data.FontData.SizeInPoints <= 0)
                data.FontData.SizeInPoints = fontData.SizeInPoints;
        }
    }

    [Flags]
    public enum AppearancePropFlags
    {
        None = 0,
        FontData = 1
    }

    /// <summary>The resolved appearance of an item.</summary>
    public struct AppearanceData
    {
        private FontData fontData;

        public Color ForeColor;

        public Color BackColor;

        public FontData FontData
        {
            get
            {
                if (fontData == null)
                    fontData = new FontData();
                return fontData;
            }
        }

        public Font CreateFont(Font baseFont)
        {
            return FontData.CreateFont(baseFont);
        }
    }

    /// <summary>A rectangle of a control (a node, its text, its image) with its parent and children.</summary>
    public class UIElement
    {
        private readonly UIElementsCollection childElements = new UIElementsCollection(0);

        public UIElement(UIElement parent, Rectangle rect, object context)
        {
            Parent = parent;
            Rect = rect;
            Context = context;
            if (parent != null)
                parent.ChildElements.Add(this);
        }

        public UIElement Parent { get; private set; }

        public UIElementsCollection ChildElements
        {
            get { return childElements; }
        }

        public Rectangle Rect { get; set; }

        /// <summary>Elements here draw no borders, so this is Rect.</summary>
        public Rectangle RectInsideBorders
        {
            get { return Rect; }
        }

        /// <summary>The object the element stands for (a node, an item); null for plain parts.</summary>
        public object Context { get; private set; }

        /// <summary>The first context of that type on this element or, if walkUp, on its ancestors.</summary>
        public object GetContext(Type type, bool walkUp)
        {
            for (UIElement element = this; element != null; element = walkUp ? element.Parent : null)
            {
                if (element.Context != null && type.IsInstanceOfType(element.Context))
                    return element.Context;
            }
            return null;
        }

        /// <summary>The first descendant of that type, depth first.</summary>
        public UIElement GetDescendant(Type type)
        {
            foreach (UIElement child in childElements)
            {
                if (type.IsInstanceOfType(child))
                    return child;
                UIElement found = child.GetDescendant(type);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The deepest element that holds the point; null when this one does not.</summary>
        public UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point))
                return null;
            foreach (UIElement child in childElements)
            {
                UIElement found = child.ElementFromPoint(point);
                if (found != null)
                    return found;
            }
            return this;
        }
    }

    /// <summary>The image part of an item.</summary>
    public class ImageUIElement : UIElement
    {
        public ImageUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }

    public class UIElementsCollection : IEnumerable
    {
        private readonly List<UIElement> elements;

        public UIElementsCollection(int initialCapacity)
        {
            elements = new List<UIElement>(initialCapacity);
        }

        public int Count
        {
            get { return elements.Count; }
        }

        public UIElement this[int index]
        {
            get { return elements[index]; }
        }

        public void Add(UIElement element)
        {
            elements.Add(element);
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    /// <summary>The drawing stages a draw filter can take part in.</summary>
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        AfterDrawForeground = 1,
        AfterDrawElement = 2,
        BeforeDrawForeground = 4
    }

    /// <summary>What a draw filter gets: the element, the graphics and the area being drawn.</summary>
    public struct UIElementDrawParams
    {
        public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect)
        {
            Element = element;
            Graphics = graphics;
            InvalidRect = invalidRect;
        }

        public UIElement Element { get; private set; }

        public Graphics Graphics { get; private set; }

        public Rectangle InvalidRect { get; private set; }

        public Brush CreateSolidBrush(Color color)
        {
            return new SolidBrush(color);
        }

        /// <summary>Draws a border round rect: a plain line for Solid, a raised 3D edge otherwise.</summary>
        public void DrawBorders(UIElementBorderStyle style, Border3DSide sides, Color color, Color lightColor, Color darkColor, Rectangle rect, Rectangle clip)
        {
            Graphics.SetClip(clip);
            if (style == UIElementBorderStyle.Solid)
            {
                using (Pen pen = new Pen(color))
                    Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            else
            {
                ControlPaint.DrawBorder(Graphics, rect, lightColor, ButtonBorderStyle.Outset);
                using (Pen pen = new Pen(color))
                    Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            Graphics.ResetClip();
        }
    }

    /// <summary>Draws over parts of a control after the control has drawn them.</summary>
    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        /// <summary>True when the filter drew the element itself.</summary>
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    /// <summary>May move or replace the child elements of a control's parts when they are laid out.</summary>
    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);

        bool BeforeCreateChildElements(UIElement parent);
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element)
        {
            Element = element;
        }

        public UIElement Element { get; private set; }
    }

    public static class DrawUtility
    {
        public static Bitmap IconToBitmap(Icon icon)
        {
            return icon == null ? null : icon.ToBitmap();
        }
    }

    /// <summary>A value of a drop-down list and the text shown for it.</summary>
    public class ValueListItem
    {
        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText ?? (DataValue == null ? string.Empty : DataValue.ToString());
        }
    }

    /// <summary>
    /// Base of the controls here: a control that hosts one WinForms control filling it and passes
    /// that control's mouse, key and drag events on as its own.
    /// </summary>
    public abstract class UltraControlBase : Control, System.ComponentModel.ISupportInitialize
    {
        private readonly Control inner;

        protected UltraControlBase(Control inner)
        {
            this.inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.DragEnter += (s, e) => OnDragEnter(e);
            inner.DragOver += (s, e) => OnDragOver(e);
            inner.DragDrop += (s, e) => OnDragDrop(e);
            inner.DragLeave += (s, e) => OnDragLeave(e);
        }

        public UIElementBorderStyle BorderStyle { get; set; }

        /// <summary>The element of the whole control; its children are the parts under it.</summary>
        public abstract UIElement UIElement { get; }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                inner.AllowDrop = value;
            }
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            inner.ContextMenuStrip = ContextMenuStrip;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            inner.Font = Font;
        }

        /// <summary>The designer code brackets its settings with these; nothing waits for them here.</summary>
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }
}
