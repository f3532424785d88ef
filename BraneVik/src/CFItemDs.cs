/*
 * Pairs a table description name with a tag name and keeps such pairs in an ArrayList that can be
 * searched by tag. CFItemCol.Add builds a new pair from two strings, AddDs stores an existing one,
 * and GetValue walks the list in insertion order.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace BraneVik
{
    public class CFItemDs
    {
        //项目文件数据描述
        //描述数据表，例如 "CmbDs_51_53"或"TableDs_11_13"
        private string myTabName;
        public string TabName
        {
            get { return myTabName; }
            set { myTabName = value; }
        }
        //对应本项目文件中的水表信息表悟号码或门序号，例如"CmbSno"或"FloorNum"
        private string myTagName;
        public string TagName
        {
            get { return myTagName; }
            set { myTagName = value; }
        }
        /// <summary>
        /// Both values are stored as given, with no check for null or empty strings.
        /// </summary>
        public CFItemDs(string TabName, string TagName)
        {
            this.TabName = TabName;
            this.TagName = TagName;


        }
    }

    public class CFItemCol
    {
        //对应项目文件的水表信息表悟号码或门序号描述列集合
        public ArrayList mCol = new ArrayList();

        public CFItemCol()
        {
        }
        /// <summary>
        /// The new entry is returned so the caller can keep a reference to the object that now sits
        /// in mCol.
        /// </summary>
        public CFItemDs Add(string TabName, string TagName)
        {
            //用传递的参数创建CFItemDs对象
            CFItemDs objNewMember = new CFItemDs(TabName, TagName);
            //添加到集合
            mCol.Add(objNewMember);
            return (objNewMember);
        }

        public CFItemDs AddDs(CFItemDs objNewMember)
        {
            //添加到集合
            mCol.Add(objNewMember);
            return (objNewMember);
        }

        /// <summary>
        /// Returns the first entry whose TagName equals the argument, so with duplicate tags the
        /// earliest added wins; returns null when nothing matches or the list is empty.
        /// </summary>
        public CFItemDs GetValue(string TagName)
        {
            foreach (CFItemDs sc in mCol)
            {
                if (sc.TagName == TagName)
                {
                    return (sc);
                }
            }
            return null;
        }
    }
}
