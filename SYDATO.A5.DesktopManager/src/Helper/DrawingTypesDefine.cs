/*
 * Keeps, per CAD application type, which file extensions count as drawings, which are excluded,
 * and whether other types are allowed. Drawing extensions are parsed from the current CAD
 * interface's filter string when first read. GetCurDrawingTypesDefine returns the entry matching
 * the running CAD product and adds one to the caller's list when none matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SYDATO.A5.LanguageHelper;


using SYDATO.A5.DesktopManager.ProjectDesktop;

namespace SYDATO.A5.DesktopManager.Helper
{

    [Serializable]
    public class DrawingTypesDefine
    {

        /// <summary>
        /// Key compared with the CAD product name in GetCurDrawingTypesDefine.
        /// </summary>
        private String mApplicationType;
        private List<string> mDrawingFileType = new List<string>();
        private List<string> mUnDrawingFileTypes = new List<string>();
        private Boolean mAllowOthersFileType = false;


        public DrawingTypesDefine(String _ApplicationType)
        {
            ApplicationType = _ApplicationType;
        }

        private String ApplicationType
        {
            get { return mApplicationType; }
            set { mApplicationType = value; }
        }


        public List<string> DrawingFileType
        {
            get
            {
                // Parsing runs only while the list is empty and a CAD interface exists. If it
                // found nothing, or an empty list was set, the next read parses again.
                if (mDrawingFileType.Count == 0 && DesktopMain.Instance.CurDesktopController.IntegrationFacade.CADInterface != null)
                {
                    String tStr = DesktopMain.Instance.CurDesktopController.IntegrationFacade.CADInterface.SupportedFilter;
                    // A filter with no '|' after its first character yields nothing. For example,
                    // "*.dwg|*.dxf" gives "dwg" and "dxf".
                    if (tStr != "" && tStr.IndexOf("|") > 0)
                    {
                        String[] tFilters = tStr.Split(new String[] { "|" }, StringSplitOptions.None);
                        foreach (String FilterName in tFilters)
                        {
                            // Pieces with no dot, or a dot as their first character, are skipped.
                            // Everything after the first dot is kept, lowercased.
                            if (FilterName.IndexOf(".") > 0)
                            {
                                String tFileTypeName = FilterName.Substring(FilterName.IndexOf(".") + 1).ToLower();
                                mDrawingFileType.Add(tFileTypeName);
                            }
                        }
                    }

                }
                return mDrawingFileType;
            }
            set
            {
                mDrawingFileType = value;
            }
        }

        public List<string> UnDrawingFileTypes
        {
            get { return mUnDrawingFileTypes; }
            set { mUnDrawingFileTypes = value; }
        }

        public Boolean AllowOthersFileType
        {
            get { return mAllowOthersFileType; }
            set { mAllowOthersFileType = value; }
        }

        public static DrawingTypesDefine GetCurDrawingTypesDefine(List<DrawingTypesDefine> _DrawingTypesDefines)
        {
            string tApplicationType = DesktopMain.Instance.CurDesktopController.IntegrationFacade.CADInterface.ProductName;
            foreach (DrawingTypesDefine tTypesDefine in _DrawingTypesDefines)
            {
                if (tTypesDefine.ApplicationType == tApplicationType)
                {
                    return tTypesDefine;
                }
            }
            // The new entry has no excluded types and AllowOthersFileType false. It is appended so
            // later calls with the same list find it.
            DrawingTypesDefine rTypesDefine = new DrawingTypesDefine(tApplicationType);
            _DrawingTypesDefines.Add(rTypesDefine);
            return rTypesDefine;
        }

    }

}
