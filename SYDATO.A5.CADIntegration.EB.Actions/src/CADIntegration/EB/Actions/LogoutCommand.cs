/*
 * Handles the logout button. While a CAD file is open, it shows a localized reminder and ignores
 * the request. Otherwise it stops autosave, clears the CAD cache and then raises the logout
 * notification.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.LanguageHelper;
using System.Windows.Forms;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“注销”，可继承，调用实现内容。
    /// </summary>
    [Guid("2ED9DBF8-78D6-43F4-973D-C10F32CB3FE7")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class LogoutCommand:CXCommandBase
    {
        /// <summary>
        /// 执行Logout事件。（如果CAD环境中有显示的文件，那么提示，然后忽略请求）
        /// </summary>
        public override void TriggerEvent()
        {
            // The null test comes first so that IsOpen is read only when a current file exists. A
            // file that exists but is closed does not block logout.
            if ((AddOnHelper.Instance.CADInterface.CurrentFile != null && AddOnHelper.Instance.CADInterface.CurrentFile.IsOpen))
            {
                // This is the only effect of this branch: no notification is raised and the
                // session stays as it is.
                MessageBox.Show(LangHelper.GetString("LogoutRemind"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // Cleanup runs before listeners are told, so by the time logout is raised,
                // autosave is stopped and the cache is empty.
                AddOnHelper.Instance.StopAutoSave();
                AddOnHelper.Instance.CADInterface.ClearCache();
                EventSender.OnLogout();
            }
        }        
    }
}
