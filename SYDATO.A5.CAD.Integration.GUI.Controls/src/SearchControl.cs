/*
 * Holds the parts of a search UI. FiletypeNoXmlInfo is a serializable holder of three file type
 * strings, and SearchAttributeItem is one search condition. SearchAttributeItem exposes its fields
 * through IDisplayObject under both English and Chinese column names, maps operator and logic
 * codes to Chinese labels, and renders the condition as text in ToString. MetaTreeNode is a lazily
 * loaded tree of data classes that starts from a Root node with three fixed groups. LoadChildren
 * fills a group from the application's domains or the session's meta info, and fills a class node
 * from its child classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.ClientAPI.Operations;
using SYDATO.A5.EAP.CommonLibrary.ExceptionModel;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.ClientAPI;
using SYDATO.A5.EAP.CommonLibrary.Search;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    [Serializable]
    public class FiletypeNoXmlInfo
    {
        public string FILETYPE_NO
        {
            get;
            set;
        }
        public string FILETYPE_DISPLAYNAME
        {
            get;
            set;
        }
        public string FILETYPE_APPNAME
        {
            get;
            set;
        }

        public FiletypeNoXmlInfo(string filetype_no, string filetype_displayname, string filetype_appname)

        {
            this.FILETYPE_NO = filetype_no;
            this.FILETYPE_DISPLAYNAME = filetype_displayname;
            this.FILETYPE_APPNAME = filetype_appname;
        }
    }
    public class SearchAttributeItem : IDisplayObject
    {
        /// <summary>
        /// Name is neither read by GetValue nor set by SetValue; the "Name" column shows
        /// ExternalName instead.
        /// </summary>
        public string Name { get; set; }
        public string ExternalName { get; set; }
        public string Operate { get; set; }
        public string DisplayOperate
        {
            get
            {
                return TranslateOperate(Operate);
            }
        }
        public string Value { get; set; }
        public string Logic { get; set; }
        public string DisplayLogic
        {
            get
            {
                return TranslateLogic(Logic);
            }
        }

        /// <summary>
        /// Each column answers to an English and a Chinese key; unknown names return an empty
        /// string rather than null.
        /// </summary>
        public string GetValue(string name)
        {
            string result = string.Empty;
            switch (name)
            {
                case "Name":
                case "属性名称": result = ExternalName; break;
                case "Operate":
                case "操作符": result = DisplayOperate; break;
                case "Value":
                case "属性值": result = Value; break;
                case "Logic":
                case "逻辑符": result = DisplayLogic; break;
            }
            return result;
        }

        /// <summary>
        /// Only operator, value and logic are editable. Name and ExternalName cannot be set here,
        /// and unknown names are ignored.
        /// </summary>
        public void SetValue(string name, string value)
        {
            switch (name)
            {
                case "Operate":
                case "操作符": Operate = value; break;
                case "Value":
                case "属性值": Value = value; break;
                case "Logic":
                case "逻辑符": Logic = value; break;
            }
        }

        public static string TranslateOperate(string value)
        {
            // Null becomes empty, which then falls to the default label.
            if (string.IsNullOrEmpty(value))
                value = string.Empty;
            string result = string.Empty;
            // Input is trimmed, so " >= " maps like ">=". "like", an empty value and any unlisted
            // operator all yield the 包含 label.
            switch (value.Trim())
            {
                case "=": result = "等于"; break;
                case "<>": result = "不等于"; break;
                case ">": result = "大于"; break;
                case ">=": result = "大于等于"; break;
                case "<": result = "小于"; break;
                case "<=": result = "小于等于"; break;
                case "like":
                default: result = "包含"; break;
            }
            return result;
        }

        public static string TranslateLogic(string value)
        {
            string result = string.Empty;
            // The match is exact and case-sensitive: only "And" and "Or" get labels, and "and",
            // null or anything else yields an empty string.
            switch (value)
            {
                case "And": result = "并且"; break;
                case "Or": result = "或者"; break;
            }
            return result;
        }

        #region IDisplayObject 成员

        void IDisplayObject.SetValue(string name, object value)
        {
            // Null passes through as null; any other value is stored as its ToString text.
            SetValue(name, value == null ? null : value.ToString());
        }

        object IDisplayObject.GetValue(string name)
        {
            return GetValue(name);
        }

        public List<IDisplayObject> GetChildObjects()
        {
            // A condition has no child rows.
            return null;
        }

        public event EventHandler PropertiesChanged;

        public event EventHandler Deleted;

        public bool ContainsKey(string name)
        {
            // Every name is reported as present; GetValue answers unknown names with an empty
            // string.
            return true;
        }

        #endregion
        /// <summary>
        /// Value is swapped for its label only while the text is built and is restored before
        /// returning, so the stored condition keeps the code (e.g. "2").
        /// </summary>
        public override string ToString()
        {
            string code = Value;
            // Only three attribute names have code-to-label maps. Each if tests the already
            // updated Value, but no label equals a later code, so a code is mapped at most once.
            // Other names keep their raw Value.
            switch (ExternalName)
            {
                case "文档装配分类":
                    if (Value == "0")
                    {
                        Value = "-";
                    }

                    if (Value == "1")
                    {
                        Value = "未指定";
                    }

                    if (Value == "2")
                    {
                        Value = "总装图";
                    }

                    break;
                case "文档密级":
                    if (Value == "0")
                    {
                        Value = "-";
                    }

                    if (Value == "1")
                    {
                        Value = "非密";
                    }

                    if (Value == "2")
                    {
                        Value = "秘密";
                    }

                    if (Value == "3")
                    {
                        Value = "机密";
                    }

                    if (Value == "4")
                    {
                        Value = "绝密";
                    }

                    break;
                case "生命周期状态":
                    if (Value == "0")
                    {
                        Value = "-";
                    }

                    if (Value == "1")
                    {
                        Value = "设计";
                    }

                    if (Value == "2")
                    {
                        Value = "发布";
                    }

                    if (Value == "3")
                    {
                        Value = "归档";
                    }

                    if (Value == "4")
                    {
                        Value = "锁定";
                    }

                    break;
                case "处理类型":
                case "结构类型":
                default:

                    break;
            }

            // Example: ExternalName 文档密级, Operate "=" and Value "2" give 文档密级等于<秘密>, after which
            // Value is "2" again.
            string text = string.Format("{0}{1}<{2}>", ExternalName, DisplayOperate, Value);
            Value = code;
            return text;
        }

        public void Refresh()
        {

        }
    }

    /// <summary>
    /// Tree node for browsing data classes: either a fixed group node identified by Key, or a class
    /// node wrapping GalvazoClass.
    /// </summary>
    class MetaTreeNode : TreeNode
    {
        /// <summary>
        /// Class nodes keep Key null, so LoadChildren sends them to its default case.
        /// </summary>
        public MetaTreeNode(IGalvazoClassBase galvazoClass)
        {
            GalvazoClass = galvazoClass;
            Initialize();
        }

        /// <summary>
        /// Group nodes have no GalvazoClass; their Key alone picks their text, image and children.
        /// </summary>
        public MetaTreeNode(string key)
        {
            Key = key;
            Initialize();
        }

        public System.Data.DataTable Attributes
        {
            get
            {
                // The table is built on first access and cached, so later reads return the same
                // table even if the class's attributes change.
                if (mAttributes == null)
                {
                    mAttributes = new System.Data.DataTable();
                    mAttributes.Columns.Add("col_No");
                    mAttributes.Columns.Add("col_Visible");
                    mAttributes.Columns.Add("col_Name");
                    mAttributes.Columns.Add("col_LookUp");
                    mAttributes.Columns.Add("col_Up");
                    mAttributes.Columns.Add("col_Down");
                    if (GalvazoClass != null)
                    {
                        IEnumerable<IGalvazoClassAttribute> attris = GalvazoClass.Attributes;
                        int order = 0;
                        foreach (var attri in attris)
                        {
                            // Rows are numbered from 1 because order is pre-incremented. Each row
                            // starts visible, with an empty lookup and Up/Down labels. Group nodes
                            // get the columns but no rows.
                            mAttributes.Rows.Add(new object[] { ++order, true,
                            attri.ExternalName, string.Empty, "Up", "Down"});
                        }
                    }
                }
                return mAttributes;
            }
        }

        public IGalvazoClassBase GalvazoClass { get; private set; }

        public bool HasLoadChildren { get; private set; }

        public string Key { get; private set; }

        private System.Data.DataTable mAttributes = null;

        public void LoadChildren(bool isReload)
        {
            // Without isReload, a node that is already loaded returns at once; with it, the switch
            // runs again.
            if (!isReload && HasLoadChildren) // 是否需要继续装载
                return;
            MetaTreeNode node;
            switch (Key)
            {
                // Root adds the three fixed group nodes, which load their own children only when
                // LoadChildren is called on them.
                case "Root":
                    node = new MetaTreeNode("DomainClass");
                    this.Nodes.Add(node);
                    node = new MetaTreeNode("LinkClass");
                    this.Nodes.Add(node);
                    node = new MetaTreeNode("CommonClass");
                    this.Nodes.Add(node);
                    break;
                case "DomainClass":
                    #region 领域类初始化
                    {
                        // AddChildren runs once per domain, and each call sees the nodes added by
                        // earlier calls. A superclass shared by two domains therefore appears
                        // once.
                        foreach (IGalvazoDomain galvazoDomain in
                            EAPEntry.Instance.EAPApplication.Domains)
                        {
                            AddChildren(galvazoDomain.AllSuperClasses.ToList());
                        }
                    }
                    #endregion
                    break;
                case "CommonClass":
                    #region 公共类初始化
                    {
                        AddChildren(EAPEntry.Instance.CurrentSession.MetaInfo.AllCommonSuperClasses.ToList());
                    }
                    #endregion
                    break;
                case "LinkClass":
                    #region 关系类初始化
                    {
                        foreach (IGalvazoDomain galvazoDomain in
                            EAPEntry.Instance.EAPApplication.Domains)
                        {
                            AddChildren(galvazoDomain.AllRelationClasses.ToList());
                        }
                    }
                    #endregion
                    break;
                default:
                    #region 非树根初始化
                    {
                        // Only IGalvazoClass exposes child classes; other class kinds and unknown keys
                        // are left without children.
                        if (GalvazoClass is IGalvazoClass)
                        {
                            AddChildren((GalvazoClass as IGalvazoClass).AllChildClasses.ToList());
                        }
                    }
                    #endregion
                    break;
            }
            // The flag is set even when no child was added, so a later call without isReload does
            // nothing.
            HasLoadChildren = true;
        }

        private void AddChildren(IReadOnlyList<IGalvazoClassBase> query)
        {
            // New classes are checked only against children already present, compared by
            // reference; nodes built in this loop are added after it ends. On reload this adds
            // classes not yet shown and removes none.
            IEnumerable<MetaTreeNode> childsQuery = Nodes.Cast<MetaTreeNode>();
            List<MetaTreeNode> nodes = new List<MetaTreeNode>();
            for (int i = 0; i < query.Count; i++)
            {
                if (childsQuery.Count(e => e.GalvazoClass == query[i]) <= 0)
                {
                    nodes.Add(new MetaTreeNode(query[i]));
                }
            }
            this.Nodes.AddRange(nodes.ToArray());
        }

        private void Initialize()
        {
            if (GalvazoClass != null)
            {
                // Example: class name Part with external name 零件 shows "[Part] 零件". Link classes
                // take image 5 and other classes take image 4.
                this.Text = string.Format("[{0}] {1}", GalvazoClass.ClassName, GalvazoClass.ExternalName);
                if (GalvazoClass.ClassType == EnumClassTypes.CLASS_LINK)
                {
                    this.ImageIndex = 5;
                }
                else
                {
                    this.ImageIndex = 4;
                }
            }
            else
            {
                // Group keys get fixed texts and images 0 to 3; any other key leaves the node text
                // empty.
                if (Key.Equals("Root"))
                {
                    this.Text = "考试系统";
                    this.ImageIndex = 0;
                }
                else if (Key.Equals("CommonClass"))
                {
                    this.Text = "公共类";
                    this.ImageIndex = 3;
                }
                else if (Key.Equals("DomainClass"))
                {
                    this.Text = "领域类";
                    this.ImageIndex = 1;
                }
                else if (Key.Equals("LinkClass"))
                {
                    this.Text = "关系"; 
                    this.ImageIndex = 2;
                }
            }
        }
    }
}
