/*
 * Two diagnostic commands report what the retrieve engine sees. One goes through every opened file
 * and the other shows the active file. Each file appears in its own message box with its name,
 * full path, type and its changed, new and read-only flags.
 */
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class TestOpenedFiles : AbstractCommand
    {
        public override void Run()
        {
            ICxCADFile[] files = EAPEntry.Instance.RetrieveEngine.OpendFiles;
            // A null array and null entries are reported by message rather than skipped silently,
            // and the count shown includes null entries.
            if (files == null)
            {
                ExMessage.Information("OpendFiles is null");
                return;
            }

            ExMessage.Information("OpendFiles count;" + files.Length);
            foreach (ICxCADFile each in files)
            {
                if (each == null)
                {
                    ExMessage.Error("each is null.");
                    continue;
                }

                ShowFileInfo(each);
            }
        }

        /// <summary>
        /// Builds one multi-line message; TestActiveFile.ShowFileInfo produces the same text.
        /// </summary>
        private void ShowFileInfo(ICxCADFile file)
        {
            ExMessage.Information(
                "File is not null." +
                "\n Name: " + file.Name +
                    "\n FullName: " + file.FullName +
                    "\n FileType: " + file.FileType +
                    "\n Changed: " + file.Changed.ToString() +
                    "\n IsNew: " + file.IsNew.ToString() +
                    "\n ReadOnly: " + file.ReadOnly.ToString());
        }
    }
    public class TestActiveFile : AbstractCommand
    {
        public override void Run()
        {
            ICxCADFile file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            // With no active file, only a short notice is shown.
            if (file == null)
            {
                ExMessage.Information("ActiveFile is null");
                return;
            }

            ShowFileInfo(file);
        }

        private void ShowFileInfo(ICxCADFile file)
        {
            ExMessage.Information(
                "File is not null." +
                "\n Name: " + file.Name +
                    "\n FullName: " + file.FullName +
                    "\n FileType: " + file.FileType +
                    "\n Changed: " + file.Changed.ToString() +
                    "\n IsNew: " + file.IsNew.ToString() +
                    "\n ReadOnly: " + file.ReadOnly.ToString());
        }
    }
}
