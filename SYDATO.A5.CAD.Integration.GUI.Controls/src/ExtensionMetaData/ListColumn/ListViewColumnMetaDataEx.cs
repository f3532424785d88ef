/*
 * Reads and writes list-column settings kept as string-keyed entries in a MetaData bag, and builds
 * the column definition lists used by the list views. Each factory method creates new MetaData
 * objects, fills them through the setter extensions in this class and appends them in display
 * order, so the order of the list is the order of the columns. GetColumnFormat and
 * GetVisibleInTilesView fall back to a default when their key is absent, while GetColumnName,
 * GetColumnText and GetColumnDataType read their key directly. CreateEntityColmns and
 * CreateLinkColmns derive columns from class metadata, and CreateSearchResultsColmns first looks
 * the class up by name in the current session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn
{
    /// <summary>
    /// 列属性设置
    /// </summary>
    internal static class ListViewColumnMetaDataEx
    {
        /// <summary>
        /// 判断是否为主列
        /// </summary>
        public static bool IsMainColumn(this MetaData settings)
        {
            // Only the presence of the "main" key is checked, never its value, so a column
            // carrying any "main" entry counts as the main column.
            return settings.ContainsKey("main");
        }

        /// <summary>
        /// 获取列名
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static String GetColumnName(this MetaData settings)
        {
            // Reads "name" without a presence check, so the result for a column that never had
            // SetColumnName called depends on the MetaData indexer; ToString turns whatever object
            // is stored into the name.
            return settings["name"].ToString();
        }

        /// <summary>
        /// 设置列名
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="value"></param>
        public static void SetColumnName(this MetaData settings, String value)
        {
            // Written with AddValue, the same call used by the text, format, tile-view and type
            // setters, whereas SetReadOnly and SetLookup assign through the indexer.
            settings.AddValue("name", value);
        }

        /// <summary>
        /// 获取列标题
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static String GetColumnText(this MetaData settings)
        {
            // Like GetColumnName, reads "text" with no presence check; every column built by the
            // factories in this class has its text set.
            return settings["text"].ToString();
        }

        /// <summary>
        /// 设置列标题
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="value"></param>
        public static void SetColumnText(this MetaData settings, String value)
        {
            settings.AddValue("text", value);
        }

        /// <summary>
        /// 获取列格式(日期)
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static String GetColumnFormat(this MetaData settings)
        {
            // Format is optional, so the key is checked before the indexer is read, and columns
            // without one get an empty string.
            if (settings.ContainsKey("format"))
            {
                return settings["format"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置列格式(日期)
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="value"></param>
        public static void SetColumnFormat(this MetaData settings, String value)
        {
            // None of the factories in this class set a format, so any "format" entry comes from
            // callers.
            settings.AddValue("format", value);
        }

        /// <summary>
        /// 设置在大图标视图中是否可见
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="value"></param>
        public static void SetVisibleInTilesView(this MetaData settings, bool value)
        {
            // Stores a bool, which is what the (bool) cast in GetVisibleInTilesView expects to
            // unbox.
            settings.AddValue("VisibleInTilesView", value);
        }

        /// <summary>
        /// 获取在大图标视图中是否可见
        /// </summary>
        /// <param name="settings"></param>
        public static bool GetVisibleInTilesView(this MetaData settings)
        {
            // Columns are visible in the tile view by default; only an explicit false hides them,
            // as with size, type and createtime in CreateFavoriteColumns.
            if (!settings.ContainsKey("VisibleInTilesView"))
            {
                return true;
            }
            // The unboxing cast throws if something other than a bool was stored under this key.
            return (bool)settings["VisibleInTilesView"];
        }

        /// <summary>
        /// 获取数据类型
        /// </summary>
        /// <param name="settings"></param>
        public static Type GetColumnDataType(this MetaData settings)
        {
            // The as-cast yields null rather than throwing when the stored value is not a Type.
            return settings["type"] as Type;
        }

        /// <summary>
        /// 设置数据类型
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="value"></param>
        public static void SetColumnDataType(this MetaData settings, Type value)
        {
            // Stores the Type object itself, such as typeof(String) or typeof(IDisplayObject),
            // which GetColumnDataType reads back.
            settings.AddValue("type", value);
        }

        /// <summary>
        /// 设置只读属性
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="value"></param>
        public static void SetReadOnly(this MetaData setting, bool value)
        {
            // Assigns through the indexer instead of AddValue; this class has no matching getter
            // for "readonly".
            setting["readonly"] = value;
        }

        /// <summary>
        /// 设置Lookup
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="value"></param>
        public static void SetLookup(this MetaData setting, String value)
        {
            // No factory in this class calls SetLookup; the value is only stored under the
            // "lookup" key.
            setting["lookup"] = value;
        }

        /// <summary>
        /// 创建查询对象结果集列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateSearchConditionColumns()
        {
            // Three columns: a read-only Name, an editable Value and a hidden "this" column typed
            // IDisplayObject; none of them is marked main.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("Name");
            md.SetColumnText("属性名称");
            md.SetReadOnly(true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("Value");
            md.SetColumnText("属性值");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            // "hidden" is set through the indexer rather than a setter extension, and every place
            // in this class that sets it sets it to true.
            md["hidden"] = true;
            list.Add(md);

            return list;
        }


        /// <summary>
        /// 创建临时列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateTempColumns()
        {
            // A single main column; CreateSelectFileDialogColumns builds the same definition.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("名称");
            md.SetValue("main", true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建共享页面列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateFavoriteColumns()
        {
            // Six columns and no hidden "this" column; size, type and createtime opt out of the
            // tile view, so the tiles show name, state and revision.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("名称");
            md.SetValue("main", true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("size");
            md.SetColumnText("大小(KB)");
            // Size is the only numeric column in this list, typed double.
            md.SetColumnDataType(typeof(double));
            md.SetVisibleInTilesView(false);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("type");
            md.SetColumnText("类型");
            md.SetColumnDataType(typeof(String));
            md.SetVisibleInTilesView(false);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("state");
            md.SetColumnText("状态");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("revision");
            md.SetColumnText("版本");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("createtime");
            md.SetColumnText("创建时间");
            md.SetColumnDataType(typeof(string));
            md.SetVisibleInTilesView(false);
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建子文件列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateFileColumns()
        {
            // Five columns: name as the main column, then type, state, revision and the hidden
            // "this" column.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("名称");
            md.SetValue("main", true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("type");
            md.SetColumnText("类型");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("state");
            md.SetColumnText("状态");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("revision");
            md.SetColumnText("版本");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建出库文件列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateChecktedOutFileColumsn()
        {
            // Here docname rather than name is the main column; each key is paired with its header
            // exactly as set below, for example "cappinfopath" with 出库原因.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("docname");
            md.SetColumnText("文件名称");
            md.SetValue("main", true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("type");
            md.SetColumnText("类型");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("revision");
            md.SetColumnText("版本");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("date");
            md.SetColumnText("出库日期");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("cappinfopath");
            md.SetColumnText("出库原因");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建设计副本列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateDesignCopyColumns()
        {
            // No column is marked main; filename and filetype are read-only, while newname and the
            // two Boolean columns delete and borrow are editable, and the returned list has six
            // entries ending with the hidden "this" column.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("filename");
            md.SetColumnText("文件名称");
            md.SetReadOnly(true);
            md.SetColumnDataType(typeof(String));
            list.Add(md);


            md = new MetaData();
            md.SetColumnName("newname");
            md.SetColumnText("新名称");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("delete");
            md.SetColumnText("删除");
            md.SetColumnDataType(typeof(Boolean));
            md.SetReadOnly(false);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("borrow");
            md.SetColumnText("借用");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(Boolean));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("filetype");
            md.SetColumnText("文件类型");
            md.SetColumnDataType(typeof(String));
            md.SetReadOnly(true);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("Entity");
            md.SetColumnText("Entity");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建版次版本列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateRevisionColumns()
        {
            // No main column and no readonly entries; the returned list holds no, creator,
            // creationdate, state, size, description and the hidden "this" column, in that order.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("no");
            md.SetColumnText("版本/版次号");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("creator");
            md.SetColumnText("创建人");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("creationdate");
            md.SetColumnText("创建时间");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("state");
            md.SetColumnText("状态");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("size");
            md.SetColumnText("大小(KB)");
            // Size is typed double, as in CreateFavoriteColumns and CreateFileListColumns.
            md.SetColumnDataType(typeof(double));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("baseline");
            md.SetColumnText("基线");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;

            md = new MetaData();
            md.SetColumnName("description");
            md.SetColumnText("描述");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建属性页类型数据列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateEntityColmns(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClass galvazoClass, string prefix = "")
        {
            // Builds columns from the class's visible attributes in ExIndex order, in two passes,
            // so that a visible "name" attribute always comes first as the main column.
            List<MetaData> columns = new List<MetaData>();

            MetaData column;
            // First pass: stops at the first visible attribute named exactly "name" and adds it
            // with the main flag but without a data type; if no visible attribute has that name,
            // nothing is added and the list has no main column.
            foreach (var item in galvazoClass.Attributes.Where(e => e.ExVisible).OrderBy(e => e.ExIndex))
            {
                column = new MetaData();
                // With prefix "B", an attribute named code becomes the column name "B.code"; with
                // the default empty prefix, the attribute name is used unchanged.
                column.SetColumnName(String.IsNullOrEmpty(prefix) ? item.Name : String.Format("{0}.{1}", prefix, item.Name));
                column.SetColumnText(item.ExternalName);

                if (item.Name.Equals("name"))
                {
                    column["main"] = true;
                    columns.Add(column);
                    break;
                }
            }

            // Second pass: every other visible attribute, again in ExIndex order, gets a column
            // typed IGalvazoLookUpValue for lookups and string otherwise, and every attribute
            // named "name" is skipped. For example, visible attributes code (ExIndex 2), name (1)
            // and status (3) give the columns name, code, status, this.
            foreach (var item in galvazoClass.Attributes.Where(e => e.ExVisible).OrderBy(e => e.ExIndex))
            {
                column = new MetaData();
                column.SetColumnName(String.IsNullOrEmpty(prefix) ? item.Name : String.Format("{0}.{1}", prefix, item.Name));
                column.SetColumnText(item.ExternalName);
                if (!item.Name.Equals("name"))
                {
                    if (item.IsLookUp)
                        column.SetColumnDataType(typeof(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue));
                    else
                        column.SetColumnDataType(typeof(string));

                    columns.Add(column);
                }
            }

            // The hidden "this" column is appended unconditionally, so even a class with no
            // visible attributes yields a one-column list.
            column = new MetaData();
            column.SetColumnName("this");
            column.SetColumnText("this");
            column.SetColumnDataType(typeof(IDisplayObject));
            column["hidden"] = true;
            columns.Add(column);

            return columns;
        }

        /// <summary>
        /// 创建关系类型数据列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateLinkColmns(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLinkClass linkClass)
        {
            // Starts with the columns of the link's ClassB, each prefixed "B.", including ClassB's
            // hidden "this" column, so the link's own attributes are appended after that "this"
            // column.
            List<MetaData> columns = CreateEntityColmns(linkClass.ClassB, "B");

            MetaData column;

            // Link attributes keep their stored order and are not sorted by ExIndex; they get no
            // prefix and no main flag, so a link attribute named name yields a plain "name" column
            // next to "B.name".
            foreach (var item in linkClass.Attributes.Where(e => e.ExVisible))
            {
                column = new MetaData();
                column.SetColumnName(item.Name);
                column.SetColumnText(item.ExternalName);
                if (item.IsLookUp)
                    column.SetColumnDataType(typeof(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue));
                else
                    column.SetColumnDataType(typeof(string));
                columns.Add(column);
            }

            return columns;
        }

        /// <summary>
        /// 创建查询列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateSearchColmns()
        {
            // name is not marked main and carries no readonly entry, while searchclass and
            // condition are explicitly editable.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("查询名称");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("searchclass");
            md.SetColumnText("查询类型");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("condition");
            md.SetColumnText("查询条件");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建查询页面查询结果类型数据列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateSearchResultsColmns(string className)
        {
            // If the name matches no class, or a class that is not an IGalvazoClass, iclass is null
            // and CreateEntityColmns throws.
            var iclass = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(className) as SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClass;
            // The columns are exactly those CreateEntityColmns builds from the class's visible
            // attributes, with no prefix.
            List<MetaData> list = CreateEntityColmns(iclass);

            return list;
        }

        /// <summary>
        /// 创建文件列表列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateFileListColumns(bool includeLinkProperties = false)
        {
            // Keys with a "B." prefix follow the form CreateLinkColmns gives ClassB attributes,
            // while classname, state, version, size and referencetype have no prefix. The base
            // list has nine columns, the application-name branch adds three and
            // includeLinkProperties adds one, for at most thirteen.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("B.name");
            md.SetColumnText("名称");
            md.SetValue("main", true); //主列
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            // An exact, case-sensitive comparison with the application name; only for that value
            // are the three part columns inserted directly after the main column.
            if (EAPEntry.Instance.ApplicationName == "SYDATO ProE AddOn")
            {
                md = new MetaData();
                md.SetColumnName("B.itemnumber");
                md.SetColumnText("零件代号");
                md.SetColumnDataType(typeof(String));
                list.Add(md);

                md = new MetaData();
                md.SetColumnName("B.itemname");
                md.SetColumnText("零件名称");
                md.SetColumnDataType(typeof(String));
                list.Add(md);

                md = new MetaData();
                md.SetColumnName("B.itemMaterial");
                md.SetColumnText("零件材料");
                md.SetColumnDataType(typeof(String));
                list.Add(md);
            }


            md = new MetaData();
            md.SetColumnName("classname");
            md.SetColumnText("文档类型");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("state");
            md.SetColumnText("状态");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("B.filetype");
            md.SetColumnText("文件类型");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("version");
            md.SetColumnText("版本");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("size");
            md.SetColumnText("大小(KB)");
            md.SetColumnDataType(typeof(double));
            md.SetVisibleInTilesView(false);
            // Besides opting out of the tile view, size stores "TextHAlign" as "Right"; no other
            // column in this class sets that key.
            md.SetValue("TextHAlign", "Right");
            list.Add(md);

            // When requested, referencetype is placed after size and before B.creator, and it is
            // also kept out of the tile view.
            if (includeLinkProperties)
            {
                md = new MetaData();
                md.SetColumnName("referencetype");
                md.SetColumnText("引用方向");
                md.SetColumnDataType(typeof(String));
                md.SetVisibleInTilesView(false);
                list.Add(md);
            }

            md = new MetaData();
            md.SetColumnName("B.creator");
            md.SetColumnText("创建人");
            md.SetColumnDataType(typeof(String));
            md.SetVisibleInTilesView(false);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("B.creationdate");
            md.SetColumnText("创建时间");
            md.SetColumnDataType(typeof(String));
            md.SetVisibleInTilesView(false);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            // As in CreatePropetyMappingColumns, this hidden column is also explicitly excluded
            // from the tile view.
            md.SetVisibleInTilesView(false);
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建属性映射列定义
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreatePropetyMappingColumns()
        {
            // name is both the main column and explicitly editable, filefilter is editable too,
            // and value, part and file carry no readonly entry.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("文件属性");
            md.SetValue("main", true);
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);


            md = new MetaData();
            md.SetColumnName("value");
            md.SetColumnText("属性值");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("filefilter");
            md.SetColumnText("文件类型");
            md.SetReadOnly(false);
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("part");
            md.SetColumnText("零件属性");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("file");
            md.SetColumnText("文档属性");
            md.SetColumnDataType(typeof(String));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md.SetVisibleInTilesView(false);
            md["hidden"] = true;
            list.Add(md);

            return list;
        }

        /// <summary>
        /// 创建选择文件列
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateSelectFileDialogColumns()
        {
            // The same single main column as CreateTempColumns, with no hidden "this" column.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("名称");
            md.SetValue("main", true); //主列
            md.SetColumnDataType(typeof(String));
            list.Add(md);
            return list;
        }

        /// <summary>
        /// 创建更新文件属性列
        /// </summary>
        /// <returns></returns>
        public static List<MetaData> CreateUpdateFilePropertyDialogColumns()
        {
            // name, identityno and file are read-only, and the Boolean update column carries no
            // readonly entry; "this" is marked hidden through AddValue instead of the indexer used
            // in the other factories.
            List<MetaData> list = new List<MetaData>();
            MetaData md = new MetaData();
            md.SetColumnName("name");
            md.SetColumnText("名称");
            md.SetValue("main", true); //主列
            md.SetColumnDataType(typeof(String));
            md.SetReadOnly(true);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("identityno");
            md.SetColumnText("代号");
            md.SetColumnDataType(typeof(String));
            md.SetReadOnly(true);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("file");
            md.SetColumnText("文件");
            md.SetColumnDataType(typeof(String));
            md.SetReadOnly(true);
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("update");
            md.SetColumnText("是否更新");
            md.SetColumnDataType(typeof(Boolean));
            list.Add(md);

            md = new MetaData();
            md.SetColumnName("this");
            md.SetColumnText("this");
            md.SetColumnDataType(typeof(IDisplayObject));
            md.AddValue("hidden", true);
            list.Add(md);

            return list;
        }
    }
}
