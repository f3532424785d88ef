/*
 * Lists the kinds of value a metadata property can hold, numbered upward by one from PROPERTY_BOOL
 * at 0.
 */
namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// 元数据类型
    /// </summary>
    public enum EnumMetaDataTypes
    {
        PROPERTY_BOOL=0,
        PROPERTY_BYTE,
        PROPERTY_SHORT,
        PROPERTY_LONG,
        PROPERTY_FLOAT,
        PROPERTY_DOUBLE,
        PROPERTY_MONEY,
        PROPERTY_DATE,
        PROPERTY_DATETIME,
        PROPERTY_STRING,
        PROPERTY_BLOB,
        /// <summary>
        /// This member has the value 11.
        /// </summary>
        PROPERTY_REFCLASS
    };
}
