// Stand-in for the PLM server's type library (Interop.EAPLib / Interop.PLMComApiLib): the interfaces,
// coclasses and enums that the EAP library (016/017) uses and that the declarations in
// SYDATO.A5.EAP.CommonLibrary/src/Interop do not hold. Members are the ones the library calls; the
// work is done by the classes in PlmServer.cs over a local data folder.
using System;
using System.Runtime.InteropServices;

namespace Interop.EAPLib
{
    public enum METAPROPERTYTYPE { PROPERTY_BOOL, PROPERTY_BYTE, PROPERTY_SHORT, PROPERTY_LONG, PROPERTY_FLOAT, PROPERTY_DOUBLE, PROPERTY_MONEY, PROPERTY_DATE, PROPERTY_DATETIME, PROPERTY_STRING, PROPERTY_BLOB, PROPERTY_REFCLASS }

    [Flags]
    public enum METAPROPERTYMASK { PROPERTY_NORMAL = 0, PROPERTY_NOEMPTY = 1, PROPERTY_READONLY = 2, PROPERTY_HIDE = 4 }

    public enum SORTMODE { SORT_ASCEND, SORT_DESCEND }

    public enum COMPAREOPSYMBOL { EQ_OP, NOTEQ_OP, GR_OP, GREQ_OP, LT_OP, LTEQ_OP, BETWEEN_OP, CONTAIN_OP, NOTCONTAIN_OP, PRECONTAIN_OP, POSTCONTAIN_OP }

    public enum LOGICOPSYMBOL { AND_OP, OR_OP }

    public enum METACOMPOSITETREETYPE { FOR_QUERY, FOR_STRUCTURE }

    // ---- metadata ----
    public interface ICxMetaElement
    {
        string internal_name { get; }
        string display_name { get; }
        string description { get; }
    }

    /// <summary>class_type: 0 normal, 1 lookup, 2 knowledge, 3 super, 4 link; document_type: 0 none, 1 master, 2 revision, 3 iteration.</summary>
    public interface ICxMetaClass : ICxMetaElement
    {
        short class_id { get; }
        string table_name { get; }
        int class_type { get; }
        int document_type { get; }
        ICxMetaClass parent_class { get; }
        /// <summary>File extensions a document class takes, separated by '|'.</summary>
        string file_extensions { get; }
        object get_all_properties();
        CxStringArray get_primary_identifier();
        object get_all_behaviors();
    }

    public interface ICxMetaLink : ICxMetaClass { }

    public interface ICxMetaLookup : ICxMetaClass
    {
        object get_all_lookup_values();
    }

    public interface ICxMetaDomain : ICxMetaElement
    {
        bool use_license_flag { get; }
        bool internal_flag { get; }
        object get_all_links();
        object get_all_self_classes();
        object get_all_self_behaviors();
        object get_self_dependence_domain();
        object get_self_exclusive_domain();
        object all_self_tree_composite_links { get; }
    }

    /// <summary>behavior_type: 0 class behavior, 1 domain behavior.</summary>
    public interface ICxMetaBehavior : ICxMetaElement
    {
        int behavior_type { get; }
        object get_all_methods();
    }

    public interface CxMetaDictionary
    {
        object get_all_domains();
        object get_all_classes();
    }

    public interface CxMetaReferenceClassDescriptor : ICxMetaReferenceClassDescriptor { }

    public interface CxStringArray
    {
        uint size();
        string get_element(uint index);
    }

    public interface CxMetaCompositeLinkTree
    {
        METACOMPOSITETREETYPE type { get; }
        object find_node(string class_name, bool include_child);
    }

    public interface CxMetaCompositeLinkTreeNode { }

    // ---- objects ----
    public interface CxPropertySet
    {
        CxStringArray get_names();
        object get_value(string name);
        void set_value(string name, object value);
    }

    public interface ICxOtlObject : ICxOtlIdentifierObject, ICxOtlNode, ICxOtlPersistObject, ICxOtlAttribute, ICxOtlManagedObject { }

    public interface ICxOtlRevision : ICxOtlObject { }

    public interface ICxOtlIteration : ICxOtlObject { }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000101"), CoClass(typeof(CxOtlObjectClass))]
    public interface CxOtlRevision : ICxOtlRevision { }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000102"), CoClass(typeof(CxOtlObjectClass))]
    public interface CxOtlObject : ICxOtlObject { }

    public interface CxOtlDocumentMaster : ICxOtlObject, ICxOtlMaster { }

    public interface CxOtlFile : ICxOtlObject { }

    public interface CxBclFolder : ICxOtlObject { }

    public interface CxOtlObjectGraphNode : ICxOtlObjectGraphNode { }

    public interface CxOtlObjectCollectionIterator { }

    public interface CxOtlObjectGraphTraversalCriteria { }

    public interface CxExpression { }

    public interface CxProcedureBody { }

    public interface CxCslPersonInfo
    {
        string name { get; set; }
        uint id { get; }
        string ext_name { get; }
        string description { get; }
        DateTime login_time { get; }
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000103"), CoClass(typeof(CxCslPersonClass))]
    public interface CxCslPerson : CxCslPersonInfo { }

    // ---- session ----
    public interface CxPlmSessionMgr
    {
        object all_sessions { get; }
        ICxPlmSession create_session();
        void remove_session(ICxPlmSession session);
    }

    public interface CxPlmConnection : ICxPlmConnection { }

    public interface CxPlmSystem { }

    public interface CxCslSecurityCenter
    {
        CxCslPerson get_person(uint _person_id);
    }

    public interface CxDalPersistenceDeviceInfo { }

    public interface CxServerInfo
    {
        string server_ip { get; set; }
        string server_name { get; set; }
        uint server_port { get; set; }
        short server_state { get; set; }
    }

    public interface CxOtlVault : ICxOtlVault
    {
        string vault_path { get; }
    }

    public interface ICxCslTransaction
    {
        ICxDalDatabase database_connection { get; }
    }

    public interface CxCslTransaction : ICxCslTransaction { }

    public interface ICxDalDatabase
    {
        int record_count { get; }
        object get_field(string field);
        bool is_eof();
        void move_next();
        void initialize_sql(string sql);
        void execute_sql();
    }

    // ---- queries ----
    public interface ICxCslQuery
    {
        CxCslQueryCondition condition { get; set; }
        CxCslQueryResultConfiguration configuration { get; set; }
        void do_query();
        ICxCslQueryResultIteration result_iteration { get; }
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000104"), CoClass(typeof(CxCslQueryClass))]
    public interface CxCslQuery : ICxCslQuery { }

    public interface ICxCslQueryResultIteration
    {
        void reset();
        uint how_many();
        void next_n_obj(uint count, out object objects, out object keys);
    }

    public interface ICxCslQueryCondition
    {
        string queried_class_name { get; set; }
        void add_condition_item(CxDalWhereClause item);
        string get_condition_string();
        uint get_condition_item_count();
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000105"), CoClass(typeof(CxCslQueryConditionClass))]
    public interface CxCslQueryCondition : ICxCslQueryCondition { }

    public interface ICxCslQueryResultConfiguration
    {
        SORTMODE sort_mode { get; set; }
        void set_queried_property_list(ref object list);
        CxDalLinkedProperty property_to_sort { get; set; }
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000106"), CoClass(typeof(CxCslQueryResultConfigurationClass))]
    public interface CxCslQueryResultConfiguration : ICxCslQueryResultConfiguration { }

    public interface ICxDalLinkedProperty
    {
        string property_name { get; set; }
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000107"), CoClass(typeof(CxDalLinkedPropertyClass))]
    public interface CxDalLinkedProperty : ICxDalLinkedProperty { }

    public interface ICxDalWhereClause
    {
        string property_name { get; set; }
        COMPAREOPSYMBOL op_symbol { get; set; }
        void set_op_value1(ref object value);
        void set_op_value2(ref object value);
        LOGICOPSYMBOL logic_op_symbol { get; set; }
        short left_splitter_num { get; set; }
        short right_splitter_num { get; set; }
        string class_name { get; set; }
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000108"), CoClass(typeof(CxDalWhereClauseClass))]
    public interface CxDalWhereClause : ICxDalWhereClause { }
}

namespace Interop.PLMComApiLib
{
    public interface CxToolLotinputEngine { }
}
