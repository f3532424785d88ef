using System.IO;
using System.Linq;

namespace SYDATO.A5.EAP.CommonLibrary.Compatible
{
    /// <summary>Lifecycle states as IGalvazoMaster.LifecycleState holds them.</summary>
    internal enum LifecycleState
    {
        /// <summary>设计（创建）状态</summary>
        Create = GalvazoLifecycleState.UnderWorking
    }

    /// <summary>File names that carry a version number after the extension, as "part.prt.3".</summary>
    internal static class FileWithRevisionHandler
    {
        /// <summary>The name without its trailing version number: "C:\a\part.prt.3" gives "C:\a\part.prt".</summary>
        public static string GetClearName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            if (extension.Length > 1 && extension.Substring(1).All(char.IsDigit))
            {
                return fileName.Substring(0, fileName.Length - extension.Length);
            }
            return fileName;
        }
    }
}
