/*
 * A horizontal scroll bar that does not hold keyboard focus: it is kept out of the Tab order, and
 * any focus it receives is handed to its parent control. Its m-prefixed properties write through
 * to the inherited layout and range properties only when the new value differs, so assigning the
 * current value leaves the control untouched. The width and height getters report zero while the
 * bar is hidden, so a hidden bar adds no size to any layout that reads them.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;



namespace SYDATO.A5.DesktopManager.CADUI
{
    class ManagedHScrollBar:HScrollBar 
    {
        public ManagedHScrollBar()
        {
            this.TabStop = false;
            // TabStop alone only keeps the bar out of Tab navigation, so this handler is what
            // passes on focus from other sources, such as a mouse click.
            this.GotFocus += new EventHandler(ReflectFocus);
        }

        public void ReflectFocus( object source,EventArgs e)
        {
            // Debug.WriteLine is compiled only into builds that define DEBUG.
            Debug.WriteLine("focus called");
            this.Parent.Focus( );
        }

        private void InitializeComponent()
        {
        }


        /// <summary>
        /// This property is write-only, so read Top directly; every setter below follows the same
        /// compare-then-assign pattern.
        /// </summary>
        public int mTop
        {
            set
            {
                if (Top != value)
                {
                    Top = value;
                }

            }
        }

        public int mLeft
        {
            set
            {
                if (value != Left)
                {
                    Left = value;
                }
            }
        }

        public int mWidth
        {
            get
            {
                int result;
                // Example: a visible bar 200 wide returns 200, and after mVisible = false it
                // returns 0 even though Width is still 200.
                if (Visible)
                {
                    result = Width;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
            set
            {
                if (Width != value)
                {
                    Width = value;
                }
            }
        }

        public int mHeight
        {
            get
            {
                int result;
                // Example: a visible bar 17 high returns 17, and a hidden one returns 0.
                if (Visible)
                {
                    result = Height;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
            set
            {
                if (Height != value)
                {
                    Height = value;
                }
            }
        }

        public bool mVisible
        {
            set
            {
                if (Visible != value)
                {
                    Visible = value;
                }
            }
        }

        public int mSmallChange
        {
            set
            {
                if (SmallChange != value)
                {
                    SmallChange = value;
                }
            }
        }

        public int mLargeChange
        {
            set
            {
                if (LargeChange != value)
                {
                    LargeChange = value;
                }
            }
        }

        public int mMaximum
        {
            set
            {
                if (Maximum != value)
                {
                    Maximum = value;
                }
            }
        }



    }
}
