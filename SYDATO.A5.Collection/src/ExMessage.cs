/*
 * Shows modal message boxes that share the static Title as their caption and differ only in icon
 * and buttons. Each method returns the button the user pressed.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SYDATO.A5.Collection
{
    /// <summary>
    /// 信息提示桟
    /// </summary>
    [ComVisibleAttribute(false)]
    public class ExMessage
    {
        /// <summary>
        ///  标题
        /// </summary>
        public static string Title { get; set; } = "CAXA协同管理";

        /// <summary>
        /// Every member is static, so instances carry no state.
        /// </summary>
        public ExMessage() { }

        /// <summary>
        /// 成功信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult Information(string message)
        {
            // Title is read at call time, so setting it once changes the caption of every later
            // box from any caller.
            return MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult Error(string message)
        {
            return MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// 错误：异常的信息
        /// </summary>
        public static DialogResult Error(System.Exception error)
        {
            // Only the exception's Message is shown, not its inner exceptions or stack trace; a
            // null argument throws NullReferenceException here.
            return Error(error.Message);
        }

        /// <summary>
        /// 警告
        /// </summary>
        public static DialogResult Warn(string message)
        {
            return MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 询问
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult Question(string message)
        {
            // This is the only variant with a Cancel button, so callers should test for
            // DialogResult.OK before going ahead.
            return MessageBox.Show(message, Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
