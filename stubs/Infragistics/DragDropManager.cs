// Stand-in for the drag helper that the trees here use with the Infragistics tree (nothing in the
// tree holds it): it watches a control for a press and drag on an element of a given type, asks
// the drag source for the data, runs a WinForms drag and drop with it, and reports the end.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class DragDropManager
    {
        /// <summary>The control that drags and what it drags.</summary>
        public interface IDragSource
        {
            UltraControlBase Control { get; }

            /// <summary>A drag starts only on an element of this type or inside one.</summary>
            Type HitTestElementType { get; }

            Cursor DragMoveCursor { get; }

            Cursor DragCopyCursor { get; }

            /// <summary>Sets the data to drag, or Cancel to drag nothing.</summary>
            void OnDragOperationStarting(DragOperationStartingInfo info);

            void OnDragOperationContinuing(DragOperationContinuingInfo info);

            /// <summary>Called when the data was dropped somewhere.</summary>
            void OnDragOperationCompleting(DragOperationCompletingInfo info);
        }

        public class DragOperationStartingInfo
        {
            public bool Cancel { get; set; }

            public object Data { get; set; }

            public UIElement[] DragImageElements { get; set; }
        }

        public class DragOperationContinuingInfo
        {
            internal DragOperationContinuingInfo(object data, DragAction action)
            {
                Data = data;
                Action = action;
            }

            public object Data { get; private set; }

            /// <summary>Continue while the button is held; set Cancel to end the drag.</summary>
            public DragAction Action { get; set; }
        }

        public class DragOperationCompletingInfo
        {
            internal DragOperationCompletingInfo(object data, DragDropEffects effect)
            {
                Data = data;
                Effect = effect;
            }

            public object Data { get; private set; }

            public DragDropEffects Effect { get; private set; }
        }

        private readonly IDragSource source;
        private Rectangle dragBox = Rectangle.Empty;

        public DragDropManager(IDragSource source)
        {
            this.source = source;
            Control control = source.Control;
            control.MouseDown += OnMouseDown;
            control.MouseMove += OnMouseMove;
            control.MouseUp += delegate { dragBox = Rectangle.Empty; };
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            dragBox = Rectangle.Empty;
            if (e.Button != MouseButtons.Left)
                return;
            UIElement element = source.Control.UIElement.ElementFromPoint(e.Location);
            while (element != null && !source.HitTestElementType.IsInstanceOfType(element))
                element = element.Parent;
            if (element == null)
                return;
            Size size = SystemInformation.DragSize;
            dragBox = new Rectangle(new Point(e.X - size.Width / 2, e.Y - size.Height / 2), size);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragBox.IsEmpty || (e.Button & MouseButtons.Left) == 0 || dragBox.Contains(e.Location))
                return;
            dragBox = Rectangle.Empty;
            DragOperationStartingInfo starting = new DragOperationStartingInfo();
            source.OnDragOperationStarting(starting);
            if (starting.Cancel || starting.Data == null)
                return;
            object data = starting.Data;
            Control control = source.Control;
            QueryContinueDragEventHandler query = (s, q) =>
            {
                DragOperationContinuingInfo continuing = new DragOperationContinuingInfo(data, q.Action);
                source.OnDragOperationContinuing(continuing);
                q.Action = continuing.Action;
            };
            GiveFeedbackEventHandler feedback = (s, f) =>
            {
                Cursor cursor = f.Effect == DragDropEffects.Copy ? source.DragCopyCursor : f.Effect == DragDropEffects.Move ? source.DragMoveCursor : null;
                f.UseDefaultCursors = cursor == null;
                if (cursor != null)
                    Cursor.Current = cursor;
            };
            control.QueryContinueDrag += query;
            control.GiveFeedback += feedback;
            try
            {
                DragDropEffects effect = control.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
                if (effect != DragDropEffects.None)
                    source.OnDragOperationCompleting(new DragOperationCompletingInfo(data, effect));
            }
            finally
            {
                control.QueryContinueDrag -= query;
                control.GiveFeedback -= feedback;
            }
        }
    }
}
