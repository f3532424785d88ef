/*
 * Maps a file extension to a localized document-type name through ApplicationService string
 * lookups. It matches "prt", "asm" and "drw" case-insensitively and returns an empty string for
 * anything else.
 */
using System;
using System.Text;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Pro/E文件转换器
    /// </summary>
    public class ProEFileTypeTranslator : IFileTypeTranslator
    {
        #region IFileTypeTranslator 成员

        public string Tranlate(string fileExtension)
        {
            // Null or empty input returns an empty string without any lookup.
            if (string.IsNullOrEmpty(fileExtension))
            {
                return string.Empty;
            }
            string retValue=string.Empty;
            // Lowercasing lets "PRT" match. The extension must come without its leading dot:
            // ".prt" matches no case and yields an empty string.
            switch (fileExtension.ToLower())
            {
                case "prt":
                    retValue = ApplicationService.Instance.GetString("Part");
                    break;
                case "asm":
                    retValue = ApplicationService.Instance.GetString("Assembly");
                    break;
                case "drw":
                    retValue = ApplicationService.Instance.GetString("Drawing");
                    break;
            }
            return retValue;
        }

        #endregion
    }
}
