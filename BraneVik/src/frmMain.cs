using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BraneVik
{
    /// <summary>
    /// 主窗体：holds the report database connection that the dialogs borrow.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        private static SqlConnection mCn;

        /// <summary>
        /// The open connection to the report database, opened on first use from the "RptDB"
        /// connection string in BraneVik.exe.config.
        /// </summary>
        public static SqlConnection Cn
        {
            get
            {
                if (mCn == null)
                {
                    mCn = new SqlConnection(ConfigurationManager.ConnectionStrings["RptDB"].ConnectionString);
                    mCn.Open();
                }
                return mCn;
            }
        }
    }
}
