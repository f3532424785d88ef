/*
 * Menu and toolbar plumbing for the CAD integration workbench, built on ICSharpCode.Core add-in
 * commands and conditions. The condition evaluators read flags from the CurrentFileContainer
 * singleton, or the server-connection state, to enable or grey out menu items. The toolbar
 * commands act on the same singleton's current session and its selected file master.
 * WindowsBuilder fills a submenu with one item per pad of the owning workbench, and the Show*
 * commands ask that workbench to show a view by name. The remaining commands call the EAP
 * application entry point, native DLL exports, or the workbench singleton for logout, re-login and
 * reconnection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.Common;

using SYDATO.A5.CAD.Integration.GUI.Workbench;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    #region 标志是否有文件的条件类

    /// <summary>
    /// 条件接口，激活或灰化菜单
    /// </summary>
    /// <remarks></remarks>
    public class HasCurrentFileCondition : IConditionEvaluator
    {
        /// <summary>
        /// Enables the item only while a current file exists. Any exception while reading the
        /// singleton is shown to the user as information, and the item is then treated as disabled.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                return CurrentFileContainer.Instance.CurrentFile != null;
            }
            catch (Exception ex)
            {
                ExMessage.Information(ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// Same pattern as HasCurrentFileCondition, but the result is the container's EnableSave flag.
    /// </summary>
    public class EnableSaveCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                return CurrentFileContainer.Instance.EnableSave;
            }
            catch (Exception ex)
            {
                ExMessage.Information(ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// 是否可以出库
    /// </summary>
    /// <remarks></remarks>
    public class CanCheckOutCondition : IConditionEvaluator
    {
        /// <summary>
        /// Reads EnableCheckOut. On an exception it reports the message and returns false.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                return CurrentFileContainer.Instance.EnableCheckOut;
            }
            catch (Exception ex)
            {
                ExMessage.Information(ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// Check-in counterpart: reads EnableCheckIn, with the same report-and-return-false handling.
    /// </summary>
    public class CanCheckInCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                return CurrentFileContainer.Instance.EnableCheckIn;
            }
            catch (Exception ex)
            {
                ExMessage.Information(ex.Message);
                return false;
            }
        }
    }

    #endregion 标志是否有文件的条件类

    #region 工具栏命令

    /// <summary>
    /// 保存命令
    /// </summary>
    /// <remarks></remarks>
    public class ToolBarSaveCommand : ICSharpCode.Core.AbstractMenuCommand
    {
        /// <summary>
        /// Saves through the current session's selected file. Unlike the conditions, no exception
        /// is caught here.
        /// </summary>
        public override void Run()
        {
            CurrentFileContainer.Instance.CurrentSession.SaveSelectedFile();
        }
    }

    /// <summary>
    /// Save-as counterpart of ToolBarSaveCommand, also without a catch.
    /// </summary>
    public class ToolBarSaveAsCommand : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            CurrentFileContainer.Instance.CurrentSession.SaveAsSelectedFile();
        }
    }

    public class ToolBarCheckOutCommand : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            // A null file master is treated as a file not yet imported to the server. The user is
            // told to import it from the document or structure tree, and nothing else happens.
            if (CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster == null)
            {
                ExMessage.Information("新增文件必须导入到服务器，才能出库.\n请先在文档树或结构树将文件导入！");
                return;
            }
            // Check-out is given the local full path of the current file, while check-in and
            // cancel take no path.
            string fullname = CurrentFileContainer.Instance.CurrentFile.FullName;
            // A false result only produces a failure message; nothing is undone here.
            if (!CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster.CheckOut(fullname))
            {
                ExMessage.Information("出库失败，操作终止");
            }
        }
    }
    /// <summary>
    /// Uses the same null-master guard as check-out, then calls CheckIn on the selected file master
    /// and reports a failure when it returns false.
    /// </summary>
    public class ToolBarCheckInCommand : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            if (CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster == null)
            {
                ExMessage.Information("新增文件必须导入到服务器，才能入库.\n请先在文档树或结构树将文件导入！");
                return;
            }
            if (!CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster.CheckIn())
            {
                ExMessage.Information("入库失败，操作终止");
            }
        }
    }

    /// <summary>
    /// 取消出库命令
    /// </summary>
    public class ToolBarCancelCheckOutCommand : ICSharpCode.Core.AbstractMenuCommand
    {
        /// <summary>
        /// Guarded like check-in. CancelCheckout works on the file master alone, and a false result
        /// gives a failure message.
        /// </summary>
        public override void Run()
        {
            if (CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster == null)
            {
                ExMessage.Information("新增文件必须导入到服务器，才能取消出库.\n请先在文档树或结构树将文件导入！");
                return;
            }
            if (!CurrentFileContainer.Instance.CurrentSession.SelectedFileMaster.CancelCheckout())
            {
                ExMessage.Information("取消出库失败，操作终止");
            }
        }
    }

    #endregion 工具栏命令


    #region 窗口命令

    /// <summary>
    /// Submenu builder that lists the workbench's pads. The list is rebuilt from
    /// PadContentCollection on every call, so the items always match the collection at build time.
    /// </summary>
    public class WindowsBuilder : ISubmenuBuilder
    {
        /// <summary>
        /// Menu item bound to one pad descriptor; clicking it brings that pad to the front.
        /// </summary>
        private class MyMenuItem : MenuCommand
        {
            private PadDescriptor padDescriptor;

            /// <summary>
            /// Both base arguments are null, so the item's text and shortcut come only from the
            /// descriptor, as set below.
            /// </summary>
            public MyMenuItem(PadDescriptor padDescriptor) : base(null,null)
            {
                this.padDescriptor = padDescriptor;
                // The title is run through StringParser, so any placeholders in it are expanded
                // before display.
                Text = StringParser.Parse(padDescriptor.Title);
                // Pads without a shortcut string keep the default empty ShortcutKeys.
                if (padDescriptor.Shortcut != null)
                {
                    ShortcutKeys = ParseShortcut(padDescriptor.Shortcut);
                }
            }

            /// <summary>
            /// Base click handling runs first, then the pad is brought forward.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                padDescriptor.BringPadToFront();
            }
        }

        /// <summary>
        /// Returns one item per pad descriptor, in collection order, and an empty array for a null
        /// owner. A non-null owner must be an IWorkbench, because the cast result is used directly.
        /// </summary>
        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> menu = new List<ToolStripItem>();
            IWorkbench workbench = owner as IWorkbench;
            if (owner != null)
                foreach (PadDescriptor content in workbench.PadContentCollection)
                {
                    MyMenuItem item = new MyMenuItem(content);
                    menu.Add(item);
                }
            return menu.ToArray();
        }
    }

    /// <summary>
    /// 回话工具条
    /// </summary>
    /// <remarks></remarks>
    public class ShowSessionContent : ICSharpCode.Core.AbstractMenuCommand
    {
        /// <summary>
        /// Asks the owning workbench to show the view named Session. The as-cast is not checked, so
        /// Owner must be an IWorkbench.
        /// </summary>
        public override void Run()
        {
            (Owner as IWorkbench).ShowView("Session");
        }
    }

    /// <summary>
    /// Same as ShowSessionContent, with the view name CheckoutList.
    /// </summary>
    public class ShowCheckoutListContent : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            (Owner as IWorkbench).ShowView("CheckoutList");
        }
    }

    /// <summary>
    /// 收藏夹工具条
    /// </summary>
    /// <remarks></remarks>
    public class ShowDesktopContent : ICSharpCode.Core.AbstractMenuCommand
    {
        /// <summary>
        /// Same as ShowSessionContent, with the view name Desktop.
        /// </summary>
        public override void Run()
        {
            (Owner as IWorkbench).ShowView("Desktop");
        }
    }
    /// <summary>
    /// Same as ShowSessionContent, with the view name DesignCopy.
    /// </summary>
    public class ShowDesignCopyContent : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            (this.Owner as IWorkbench).ShowView("DesignCopy");
        }
    }

    /// <summary>
    /// Help and About go straight to the EAP application object rather than to the workbench.
    /// </summary>
    public class ShowHelp : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.EAPApplication.OpenHelp();
        }
    }

    /// <summary>
    /// 关于界面
    /// </summary>
    public class ShowAbout : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.EAPApplication.ShowAbout();
        }
    }

    /// <summary>
    /// Same as ShowSessionContent, with the view name Options.
    /// </summary>
    public class ShowOptionsContent : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            (Owner as IWorkbench).ShowView("Options");
        }
    }

    #endregion 窗口命令

    /// <summary>
    /// Holds the Kernel32 LoadLibrary and GetProcAddress imports and the GetFunction helper that
    /// ShowProperyMatchRule calls.
    /// </summary>
    public class MatchRuler : ICSharpCode.Core.AbstractMenuCommand
    {
        [System.Runtime.InteropServices.DllImport("Kernel32")]
        public extern static IntPtr LoadLibrary(string DllName);
        [System.Runtime.InteropServices.DllImport("Kernel32")]
        public extern static IntPtr GetProcAddress(IntPtr handle, string funcName);
        /// <summary>
        /// Loads the DLL, returns its module handle through dllModule, looks up the export by name
        /// and wraps it in a delegate of functionType. Throws when the library cannot be loaded.
        /// Because the result is cast to ExternaMatchRule, functionType must be that delegate type
        /// or the cast fails.
        /// </summary>
        public static System.Delegate GetFunction(string dllName, string functionName, Type functionType, ref IntPtr dllModule)
        {
            // The handle goes out through the ref parameter, so the caller receives the loaded
            // module.
            dllModule = LoadLibrary(dllName);
            if (dllModule == IntPtr.Zero)
            {
                throw new Exception("未能加载成功");
            }
            return (ExternaMatchRule)
            (System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(
            GetProcAddress(dllModule, functionName), functionType));
        }
        public override void Run()
        {

        }
    }
    public class ShowPropertyMap : ICSharpCode.Core.AbstractMenuCommand
    {
        [System.Runtime.InteropServices.DllImport("EAPUILotInput.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public extern static void OnSettingPropertyMap();
        /// <summary>
        /// Calls the OnSettingPropertyMap export of EAPUILotInput.dll through a static P/Invoke
        /// binding, which is resolved when the method is first called.
        /// </summary>
        public override void Run()
        {
            OnSettingPropertyMap();
        }
    }
    public class ShowProperyMatchRule : ICSharpCode.Core.AbstractMenuCommand
    {
        [System.Runtime.InteropServices.DllImport("EAPUILotInput.dll")]
        public extern static IntPtr OnSettingMatchRule();
        /// <summary>
        /// Reaches OnSettingMatchRule by loading EAPUILotInput.dll at run time through
        /// EapullLotdll.
        /// </summary>
        public override void Run()
        {
            string dllName = "EAPUILotInput.dll";
            string functionName = "OnSettingMatchRule";
            string pareneter = ""; 
            EapullLotdll(dllName, functionName, pareneter); 
        }
        /// <summary>	
        /// 调用dll中的函数
        /// </summary>
        /// <param name="dllName">dll名称</param> 
        /// <param name="functionName">函数名</param> 
        /// <param name="pareneter">参数</param> 
        public static void EapullLotdll(string dllName, string functionName, string pareneter)
        {
            // Any exception from loading, lookup or the cast is caught and discarded, so the
            // command returns quietly when one occurs.
            try
            {
                IntPtr dllModule = IntPtr.Zero;
                // dllModule starts as IntPtr.Zero and receives the loaded module handle from
                // GetFunction.
                ExternaMatchRule mydelegate = (ExternaMatchRule)MatchRuler.GetFunction(dllName, functionName, typeof(ExternaMatchRule), ref dllModule);
                // The export is called with no arguments, which matches the ExternaMatchRule
                // signature.
                mydelegate();
            }
            catch (Exception )
            {
            }
        }
    }

    /// <summary>
    /// Delegate shape for parameterless void DLL exports invoked through GetFunction.
    /// </summary>
    public delegate void ExternaMatchRule();

    public class ReLogin : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            // Only an OK answer goes on; any other answer leaves the session as it is.
            if (ExMessage.Question("确定要注销本次登录，并重新登录CAXA PLM 协同管理吗？") != DialogResult.OK)
                return;
            // After a successful logoff, the workbench is terminated and hidden before the login
            // dialog appears. It is rebuilt only after LoginWithUI returns.
            if (SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.CurrentSession.UserLogoff())
            {
                SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Termination();
                SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.Hide();
                SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.CurrentSession.LoginWithUI(false);
                SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.ReInitializeWorkbench();
            }
            else
                ExMessage.Error("注销失败！");
        }
    }

    public class Logout : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            if (ExMessage.Question("确定要注销本次登录吗？") != DialogResult.OK)
                return;
            // Terminates the workbench, then tells the WinForms message loops to exit. Any
            // exception is reported with its full ToString text.
            try
            {
                SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Termination();
                System.Windows.Forms.Application.Exit();
            }
            catch (Exception ex)
            {
                ExMessage.Error("注销失败!\n" + ex.ToString());
            }
        }
    }

    public class ExitAddOn : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            
        }
    }

    /// <summary>
    /// True while the application monitor reports no server connection. Unlike the file conditions,
    /// exceptions are not caught here. EAPApplication must implement IEAPApplicationMonitor for the
    /// cast to succeed.
    /// </summary>
    public class NeedReConnectServerCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            return !((SYDATO.A5.EAP.CommonLibrary.IEAPApplicationMonitor)SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.EAPApplication).ConnectedWithServer;
        }
    }

    public class ReConnectServer : ICSharpCode.Core.AbstractMenuCommand
    {
        public override void Run()
        {
            // Disable(true) is called on the workbench only when ReConnectServer returns true; a
            // false result shows nothing.
            if (((SYDATO.A5.EAP.CommonLibrary.IEAPApplicationMonitor)SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.EAPApplication).ReConnectServer())
                SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.Disable(true);
        }
    }
}
