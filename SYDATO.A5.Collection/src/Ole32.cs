/*
 * Declares Win32 and COM entry points and finds the main window of a process by its id.
 * GetCurrentWindowHandle first checks a static cache that maps process ids to handles, and reuses
 * an entry while IsWindow still accepts it. Otherwise it enumerates top-level windows, and
 * EnumWindowsProc stores the first match in the cache and stops the walk. GetAllUserPath asks the
 * shell for a folder path and returns that folder's parent.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace SYDATO.A5.Collection
{
    public class Ole32
    {
        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error read the error left when enumeration
        /// ends. GetCurrentWindowHandle uses this to tell a stop by the callback apart from a
        /// failure.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);

        /// <summary>
        /// Returning true continues the enumeration and false stops it; lParam carries the process
        /// id being searched for.
        /// </summary>
        public delegate bool WNDENUMPROC(IntPtr hwnd, uint lParam);

        [
            DllImport("kernel32.dll", SetLastError = false)
        ]
        public static extern void SetLastError(uint dwErrCode);

        [
            DllImport("user32.dll", SetLastError = true)
        ]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [
            DllImport("user32.dll")
        ]
        public static extern uint GetWindowThreadProcessId(
            IntPtr hWnd,
            ref uint lpdwProcessId);


        [
            DllImport("user32.dll")
        ]
        public static extern bool IsWindow(
            IntPtr hWnd);


        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetParent(IntPtr hChild, IntPtr hParent);

        [DllImport("oleaut32.dll")]
        public static extern int RegisterActiveObject(
            [MarshalAs(UnmanagedType.IUnknown)]
            object punk,
            ref Guid rclsid,
            uint dwFlags,
            out int pdwRegister);

        [DllImport("oleaut32.dll")]
        public static extern uint GetActiveObject(
            ref Guid rclsid,
            IntPtr pvReserved,
            out IntPtr ppunk);
        
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("ole32.dll")]
        public static extern int GetRunningObjectTable(uint reserved, out System.Runtime.InteropServices.ComTypes.IRunningObjectTable pprot);

        [DllImport("ole32.dll")]
        public static extern int CreateItemMoniker([MarshalAs(UnmanagedType.LPWStr)]string lpszDelim, [MarshalAs(UnmanagedType.LPWStr)]string lpszItem, out System.Runtime.InteropServices.ComTypes.IMoniker ppmk);

        [DllImport("ole32.dll")]
        public static extern int CreateBindCtx(uint reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx pctx);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [ DllImport("shfolder.dll ", CharSet=CharSet.Auto)]
        internal static extern int SHGetFolderPath(  IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);
        /// <summary>
        /// Keys are boxed uint process ids and values are boxed IntPtr handles. The writer and both
        /// readers all use uint, because a boxed int key would not match.
        /// </summary>
        private static Hashtable processWnd;
        /// <summary>
        /// Runs once before first use, so the cache exists for every call; entries are only added
        /// or overwritten, never removed.
        /// </summary>
        static Ole32()
        {
            processWnd = null;
            if (processWnd == null)
            {
                processWnd = new Hashtable();
            }
        }
        public static IntPtr GetCurrentWindowHandle(Int32 pid)
        {
            IntPtr zero = IntPtr.Zero;
            uint key = (uint)pid;
            // A cached handle is reused only while it is non-zero and IsWindow still reports a
            // live window; a destroyed window falls through to a fresh search.
            object obj2 = processWnd[key];
            if (obj2 != null)
            {
                zero = (IntPtr)obj2;
                if ((zero != IntPtr.Zero) && IsWindow(zero))
                    return zero;
                zero = IntPtr.Zero;
            }
            // EnumWindows returns false both on failure and when the callback stops it. The
            // callback sets the last error to 0 before stopping, so false with error 0 means a
            // match was stored. If no window matches, enumeration runs to the end and returns
            // true, and zero is returned.
            if (!EnumWindows(new WNDENUMPROC(Ole32.EnumWindowsProc), key) && (Marshal.GetLastWin32Error() == 0))
            {
                obj2 = processWnd[key];
                if (obj2 != null)
                {
                    zero = (IntPtr)obj2;
                }
            }
            return zero;
        }

        public static IntPtr GetCurrentWindowHandle(IntPtr pid)
        {
            IntPtr zero = IntPtr.Zero;
            // ToInt32 requires the value to fit in 32 bits and otherwise throws OverflowException;
            // from here on the steps match the Int32 overload.
            uint key = (uint)pid.ToInt32();
            object obj2 = processWnd[key];
            if (obj2 != null)
            {
                zero = (IntPtr)obj2;
                if ((zero != IntPtr.Zero) && IsWindow(zero))
                    return zero;
                zero = IntPtr.Zero;
            }
            if (!EnumWindows(new WNDENUMPROC(Ole32.EnumWindowsProc), key) && (Marshal.GetLastWin32Error() == 0))
            {
                obj2 = processWnd[key];
                if (obj2 != null)
                {
                    zero = (IntPtr)obj2;
                }
            }
            return zero;
        }

        private static bool EnumWindowsProc(IntPtr hwnd, uint lParam)
        {
            uint lpdwProcessId = 0 ;
            // Only windows for which GetParent returns zero are considered, so child windows of
            // the process are skipped.
            if (GetParent(hwnd) == IntPtr.Zero)
            {
                GetWindowThreadProcessId(hwnd, ref lpdwProcessId);
                if (lpdwProcessId == lParam)
                {
                    // Overwrites any older cached handle for this process, so the first qualifying
                    // window in enumeration order wins.
                    processWnd[lpdwProcessId] = hwnd;
                    SetLastError(0);
                    return false;
                }
            }
            return true;
        }
  
        /// <summary>
        /// 获取全部用户数据当前的路径。
        /// 由于机器语言的问题,用“All Users”、“Documents and Settings”是不可行的。
        /// </summary>
        /// <returns></returns>
        public static string GetAllUserPath()
        {
            // 0x104 is 260 characters, the classic Windows path limit, which sizes the buffer for
            // the folder path the shell writes.
            StringBuilder @string = new StringBuilder(0x104);
            SHGetFolderPath(IntPtr.Zero, 0x2e, IntPtr.Zero, 0, @string);
            // Returns the parent of the folder the shell reports; for example, a path A\B\C gives
            // A\B.
            return Directory.GetParent(@string.ToString()).FullName;
        }
    }
}
