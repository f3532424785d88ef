/*
 * Provides a modal folder-path editor: GetEditStyle marks the edit as modal, and EditValue opens
 * an ExFolderBrowserDialog seeded with the current value and returns the chosen path.
 */
using System;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Dialog
{
    public class ExFolderNameEditor : UITypeEditor
    {
        /// <summary>
        /// Static, so the value is shared by every instance of this editor.
        /// </summary>
        public static string tpml;
        public static string tpml2;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {

            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ExFolderBrowserDialog dialog = new ExFolderBrowserDialog();
            if (value != null)
            {
                // Formatting with "{0}" turns any non-null value into its ToString text.
                dialog.DirectoryPath = string.Format("{0}", value);
            }
            if (dialog.ShowDialog(null) == DialogResult.OK)
            {
                return dialog.DirectoryPath;
            }
            // Cancelling or closing the dialog hands back the original value unchanged.
            return value;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            ExFolderBrowserDialog dialog = new ExFolderBrowserDialog();
            tpml = dialog.DirectoryPath;
            Director(tpml);
        }

        /// <summary>
        /// Walks the tree depth-first by calling itself on each subdirectory, skipping files.
        /// </summary>
        private void Director(string dir)
        {
            DirectoryInfo dirs = new DirectoryInfo(dir);
            FileSystemInfo[] fsinfos = dirs.GetFileSystemInfos();
            foreach (FileSystemInfo fsinfo in fsinfos)
            {
                if (fsinfo is DirectoryInfo)     //判断是否文件夹
                {
                    Director(fsinfo.FullName);

                }

            }
        }
    }
}
