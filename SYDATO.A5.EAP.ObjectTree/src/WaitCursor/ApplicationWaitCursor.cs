/*
 * Keeps the busy cursor chosen by the program and shows it at once through Cursor.Current; Delay
 * only stores a wait time.
 */
using System;
using System.Windows.Forms;

namespace SYDATO.A5.EAP.ObjectTree.WaitCursor
{
    /// <summary>
    /// 程序忙时的光标：设置后即显示，直到程序再处理消息
    /// </summary>
    public static class ApplicationWaitCursor
    {
        private static Cursor mCursor;

        public static Cursor Cursor
        {
            get { return mCursor; }
            set
            {
                mCursor = value;
                // Windows Forms resets Cursor.Current once the program handles messages again, so
                // the cursor shows only until then.
                System.Windows.Forms.Cursor.Current = value;
            }
        }

        /// <summary>
        /// 显示光标之前的等待时间
        /// </summary>
        public static TimeSpan Delay { get; set; }
    }
}
