/*
 * Holds the icon shown for one meta class in one state, with the class and state identifiers and
 * names, and derives a lookup key from the two identifiers.
 */
using System;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.LanguageHelper;
using System.Windows.Forms;



using System.Drawing;


namespace SYDATO.A5.DesktopManager.Helper
{
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(System.Drawing.Image))]
    public class MetaClassIconDefine : IMetaClassIconDefine
    {

        private short mClassID = -1;
        private string mClassName = "";

        private int mStateID = -1;
        private string mStateName = "";

        private Image mIcon = null;

        /// <summary>
        /// Stores each value as given, with no check on the IDs, names or icon.
        /// </summary>
        public MetaClassIconDefine(short _ClassID, string _ClassName, int _StateID, string _StateName, Image _Icon)
        {
            mClassID = _ClassID;
            mClassName = _ClassName;
            mStateID = _StateID;
            mStateName = _StateName;
            mIcon = _Icon;
        }



        public short ClassID
        {
            get { return mClassID; }
            set { mClassID = value; }
        }

        public string ClassName
        {
            get { return mClassName; }
            set { mClassName = value; }
        }

        public int StateID
        {
            get { return mStateID; }
            set { mStateID = value; }
        }

        public string StateName
        {
            get { return mStateName; }
            set { mStateName = value; }
        }

        public Image Icon
        {
            get { return mIcon; }
            set { mIcon = value; }
        }

        /// <summary>
        /// Joins the class and state IDs with '|'; ClassID 3 and StateID 7 give "3|7". Names and
        /// icon play no part, so entries with equal IDs share a key.
        /// </summary>
        public string ImageKey
        {
            get { return mClassID + "|" + mStateID; }
        }
    }
}
