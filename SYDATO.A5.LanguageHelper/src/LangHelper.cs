/*
 * Fetches named strings from an embedded resource table, turning literal backslash-n pairs into
 * Windows line breaks.
 */
using System;
using System.Text;

namespace SYDATO.A5.LanguageHelper
{
    public static class LangHelper
    {
        /// <summary>
        /// Created once when the type initializes; each lookup uses the current UI culture.
        /// </summary>
        private static  System.Resources.ResourceManager Stringreource = new global::System.Resources.ResourceManager("SYDATO.A5.LanguageHelper.EAPIntegrationHelper", typeof(LangHelper).Assembly);
        private static System.Resources.ResourceManager StringReource
        {
            get
            {
                return LangHelper.Stringreource;
            }
            set { LangHelper.Stringreource= value; }
        }

        public static string GetString(string Name)
        {

            string resourceString= StringReource.GetString(Name);
            // Example: stored "A\nB" (a backslash, then n) is returned as A, CR, LF, B.
            return resourceString.Replace("\\n", "\r\n");
        }

    }
}
