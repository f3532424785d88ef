using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义所有的CAXCO对象的基础属性，功能同后台处理的CGalvazoObjectBase
    /// </summary>
    public interface IGalvazoObjectBase : SYDATO.A5.CAD.Integration.Common.IDisplayObject
    {
        #region PROPERTY
        /// <summary>
        /// 返回存储（客户端缓存）属性Dictionary集合的引用，
        /// 键值是属性名
        /// </summary>
        Dictionary<string, IGalvazoObjectProperty> Attributes { get; }

        /// <summary>
        /// 得到CAXCO对象类（Class对象）
        /// </summary>
        short ClassId { get; }

        /// <summary>
        /// 得到CAXCO对象类名（Class对象）
        /// </summary>
        string ClassName { get; }

        /// <summary>
        /// 得到CAXCO对象ID（相同CAXCO对象类内的唯一标识）
        /// </summary>
        int ObjectId { get; }

        /// <summary>
        /// 返回ClassID.ObjectID组成的Key作为CAXCO对象在系统内的唯一标识
        /// </summary>
        string ObjectKey { get; }

        /// <summary>
        /// 创建该对象的环境（对象存储句柄）
        /// </summary>
        ObjectStore.IGalvazoObjectStore ObjectStore { get; }

        #endregion

        #region Method

        /// <summary>
        /// 返回该类所有具有PROPERTY标识的属性值的连接字符串
        /// </summary>
        /// <param name="Seperator">分隔符（如空格等）</param>
        /// <returns>以分隔符隔开属性值的连接字符串</returns>
        string PrimaryAttributesAsString(string Seperator);

        /// <summary>
        /// 刷新当前对象的属性值
        /// </summary>
        /// <remarks>使用该方法时，务必确保ClassID和ObjectID存在</remarks>
        void Refresh();

        /// <summary>
        /// 从服务器取出数据并填充集合、Connection实例，该方法需要知道ClassID和ObjectID
        /// </summary>
        void Retrieve();

        /// <summary>
        /// 查询当前对象是否存在，如果存在返回True，否则返回False
        /// </summary>
        /// <returns>判断结果</returns>
        bool Exists();

        /// <summary>
        /// 为要添加的数据库对象设置属性类型的默认值
        /// </summary>
        void FillDefaults();

        /// <summary>
        /// 向数据库中新增对象
        /// </summary>
        /// <remarks>接触服务器数据对象</remarks>
        bool Insert();

        /// <summary>
        /// 更新以更改属性的对象
        /// </summary>
        void Update();

        /// <summary>
        /// 从数据库中删除对象
        /// </summary>
        void Delete();

        /// <summary>
        /// 取得属性实例的值
        /// </summary>
        /// <param name="AttributeName">属性名称</param>
        /// <returns>得到的属性实例</returns>
        /// <remarks>该方法不适用于取得多值属性中的值，只适用于单值属性。</remarks>
        object GetValue(string AttributeName);

        /// <summary>
        /// 得到属性值，如果是数值类型，将其转换成字符串行。该方法不涉及与服务器联系。
        /// </summary>
        /// <param name="AttributeName">属性名称</param>
        /// <returns>返回该属性字符型的值，如果该属性不存在或该属性的值为空，则返回空值（注意不是NULL类型）</returns>
        /// <remarks> 该方法适用于单值属性和多值属性，但对多值属性返值属性里的第一个值（通常是英文）
        /// </remarks>
        string GetValueAsString(string AttributeName);


        /// <summary>
        /// Counterpart of GetValue, keyed by the same attribute names as Attributes.
        /// </summary>
        void SetValue(string AttributeName, object AttributeValue);

        /// <summary>
        /// Redeclared here so every object type supplies its own readable text.
        /// </summary>
        string ToString();

        /// <summary>
        /// The clone is typed as IGalvazoObjectBase, so callers must cast it back to the specific
        /// interface.
        /// </summary>
        IGalvazoObjectBase Clone();

        /// <summary>
        /// Names of the identity attributes; these match properties whose IsIdentity is true.
        /// </summary>
        IGalvazoReadOnlyCollection<string> PrimaryIdentifierNames { get;}

        event GalvazoObjectEvent OnObjectEvent;

        /// <summary>
        /// Reports whether attribute values have been edited since they were loaded.
        /// </summary>
        bool IsChanged { get;}

        /// <summary>
        /// Raises OnObjectEvent with the given type. Before and after events exist for each action,
        /// so handlers can act on either side of it.
        /// </summary>
        void RaiseEvent(EnumObjectEventTypes eventtype);

        /// <summary>
        /// Raises OnObjectEvent with the given arguments, whose object may be another one (e.g. a new link).
        /// </summary>
        void TriggerEvent(GalvazoObjectEventArgs e);

        /// <summary>
        /// The object's name attribute.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The class of the object.
        /// </summary>
        IGalvazoClassBase RawClass { get; }

        #endregion
    }
}
