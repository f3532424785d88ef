// Stand-in for the Infragistics WinForms controls (Infragistics.Win.UltraWinEditors): a combo
// editor built on the WinForms ComboBox, with editor buttons on its left and right.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A button beside the editor's text; clicking it raises the editor's EditorButtonClick.</summary>
    public class EditorButton : KeyedSubObjectBase
    {
        private string text;
        private bool visible = true;

        public EditorButton()
        {
        }

        public EditorButton(string key)
        {
            Key = key;
        }

        internal Button Control { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Control != null)
                    Control.Text = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Control != null)
                    Control.Visible = value;
            }
        }

        /// <summary>
        /// Stored but never applied to the button control in this stub, unlike Infragistics, where
        /// an editor button's Appearance changes how it is drawn; Width is likewise read only once,
        /// when the button is added.
        /// </summary>
        public Appearance Appearance { get; set; }

        public int Width { get; set; }
    }

    public class DropDownEditorButton : EditorButton
    {
        public DropDownEditorButton()
        {
        }

        public DropDownEditorButton(string key) : base(key)
        {
        }

        /// <summary>
        /// Stored only: in this stub a drop-down button opens nothing and acts like a plain editor
        /// button, unlike Infragistics, where it shows a drop-down area of about this size.
        /// </summary>
        public Size PreferredDropDownSize { get; set; }
    }

    public class EditorButtonsCollection : KeyedSubObjectsCollectionBase
    {
        private readonly UltraComboEditor owner;
        private readonly DockStyle side;

        internal EditorButtonsCollection(UltraComboEditor owner, DockStyle side)
        {
            this.owner = owner;
            this.side = side;
        }

        public EditorButton this[int index]
        {
            get { return (EditorButton)List[index]; }
        }

        public EditorButton this[string key]
        {
            get { return (EditorButton)ItemByKey(key); }
        }

        public void Add(EditorButton button)
        {
            InternalInsert(Count, button);
            owner.AddButton(button, side);
        }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public class ValueListItemsCollection : IEnumerable
    {
        private readonly ComboBox combo;

        internal ValueListItemsCollection(ComboBox combo)
        {
            this.combo = combo;
        }

        public int Count
        {
            get { return combo.Items.Count; }
        }

        public ValueListItem this[int index]
        {
            get { return (ValueListItem)combo.Items[index]; }
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem();
            item.DataValue = dataValue;
            item.DisplayText = displayText;
            combo.Items.Add(item);
            return item;
        }

        public void AddRange(ValueListItem[] items)
        {
            combo.Items.AddRange(items);
        }

        public void Clear()
        {
            combo.Items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return combo.Items.GetEnumerator();
        }
    }

    public class UltraComboEditor : UltraControlBase
    {
        private readonly ComboBox combo;
        private readonly EditorButtonsCollection buttonsLeft;
        private readonly EditorButtonsCollection buttonsRight;
        private readonly ValueListItemsCollection items;
        private bool readOnly;

        public UltraComboEditor() : this(new ComboBox())
        {
        }

        private UltraComboEditor(ComboBox combo) : base(combo)
        {
            this.combo = combo;
            buttonsLeft = new EditorButtonsCollection(this, DockStyle.Left);
            buttonsRight = new EditorButtonsCollection(this, DockStyle.Right);
            items = new ValueListItemsCollection(combo);
            combo.TextChanged += (s, e) => OnTextChanged(e);
            combo.SelectedIndexChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
            Height = combo.Height;
        }

        public EditorButtonsCollection ButtonsLeft
        {
            get { return buttonsLeft; }
        }

        public EditorButtonsCollection ButtonsRight
        {
            get { return buttonsRight; }
        }

        public ValueListItemsCollection Items
        {
            get { return items; }
        }

        public override string Text
        {
            get { return combo.Text; }
            set { combo.Text = value; }
        }

        public object Value
        {
            get
            {
                ValueListItem item = combo.SelectedItem as ValueListItem;
                return item != null ? item.DataValue : combo.Text;
            }
        }

        /// <summary>Kept; an empty combo shows no hint text.</summary>
        public string NullText { get; set; }

        public Appearance NullTextAppearance { get; set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                // Read-only here only switches the ComboBox to a drop-down list, so the user can
                // still pick another item, unlike the Infragistics editor, which keeps its value
                // from being changed while read-only.
                readOnly = value;
                combo.DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return combo.AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.Suggest ? AutoCompleteMode.Suggest : AutoCompleteMode.None; }
            set
            {
                combo.AutoCompleteMode = value == AutoCompleteMode.Suggest ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.None;
                combo.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public AutoSuggestFilterMode AutoSuggestFilterMode { get; set; }

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public TextRenderingMode TextRenderingMode { get; set; }

        /// <summary>Kept, not called: the ComboBox lays out its own parts.</summary>
        public IUIElementCreationFilter CreationFilter { get; set; }

        public event EditorButtonEventHandler EditorButtonClick;

        public event EventHandler SelectionChanged;

        public override UIElement UIElement
        {
            get { return new UIElement(null, ClientRectangle, this); }
        }

        internal void AddButton(EditorButton button, DockStyle side)
        {
            Button control = new Button();
            control.Text = button.Text;
            control.Visible = button.Visible;
            control.Dock = side;
            control.Width = button.Width > 0 ? button.Width : 24;
            control.Click += delegate
            {
                if (EditorButtonClick != null)
                    EditorButtonClick(this, new EditorButtonEventArgs(button));
            };
            button.Control = control;
            Controls.Add(control);
        }
    }
}
