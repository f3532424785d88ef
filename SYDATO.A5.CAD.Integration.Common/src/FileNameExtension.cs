using System.IO;

namespace SYDATO.A5.CAD.Integration.Common.Extension.FileName
{
    /// <summary>File-name helpers for the integration.</summary>
    public static class FileNameExtension
    {
        /// <summary>The extension of a file name without its dot, e.g. "exb" for "a.exb"; empty when it has none.</summary>
        public static string GetExtension(this string fileName)
        {
            return Path.GetExtension(fileName).TrimStart('.');
        }
    }
}
