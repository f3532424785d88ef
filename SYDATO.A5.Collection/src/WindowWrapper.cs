/*
 * Wraps a raw window handle as an IWin32Window so that WinForms APIs taking an owner window can
 * accept it.
 */
using System.Windows.Forms;
using System;

namespace SYDATO.A5.Collection
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
