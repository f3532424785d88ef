/*
 * Translates the "sldprt", "sldasm" and "slddrw" extensions into localized Part, Assembly and
 * Drawing names; every other extension gives an empty string.
 */
using System;
using System.Text;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class SWFileTypeTranslator : IFileTypeTranslator
    {
        #region IFileTypeTranslator 成员

        public string Tranlate(string fileExtension)
        {
            if (string.IsNullOrEmpty(fileExtension))
            {
                return string.Empty;
            }
            string retValue = string.Empty;
            // Example: "SLDASM" becomes "sldasm" and returns the Assembly string; "step" matches
            // no case, so retValue stays empty.
            switch (fileExtension.ToLower())
            {
                case "sldprt":
                    retValue = ApplicationService.Instance.GetString("Part");
                    break;
                case "sldasm":
                    retValue = ApplicationService.Instance.GetString("Assembly");
                    break;
                case "slddrw":
                    retValue = ApplicationService.Instance.GetString("Drawing");
                    break;
            }
            return retValue;
        }

        #endregion
    }
}
