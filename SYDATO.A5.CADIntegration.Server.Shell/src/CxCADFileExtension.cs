using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>The file calls the import makes beyond ICxCADFile.</summary>
    internal static class CxCADFileExtension
    {
        /// <summary>
        /// Saves the changed related files, then the file itself when it is new or changed.
        /// cancelled is true when the file is still new afterwards: the user cancelled the save dialog.
        /// </summary>
        public static bool SaveAll(this ICxCADFile file, out bool cancelled)
        {
            cancelled = false;
            foreach (ICxCADFile related in file.RelatedFile ?? new ICxCADFile[0])
            {
                if (related != null && related.Changed && !related.Save())
                {
                    return false;
                }
            }
            if (!file.IsNew && !file.Changed)
            {
                return true;
            }
            bool saved = file.Save();
            cancelled = file.IsNew;
            return saved && !cancelled;
        }

        /// <summary>Full names of the files the file links to (empty for one never saved).</summary>
        public static List<string> GetLinkedFiles(this ICxCADFile file)
        {
            return (file.RelatedFile ?? new ICxCADFile[0]).Where(each => each != null).Select(each => each.FullName ?? string.Empty).ToList();
        }
    }
}
