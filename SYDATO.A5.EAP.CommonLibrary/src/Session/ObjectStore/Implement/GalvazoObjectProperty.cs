/*
 * Holds one attribute value of an object, bound to the metadata class attribute that supplies its
 * name, type, default, lookup class and referenced class. Writes through PropertyValue convert the
 * input to the attribute's type, or resolve COM identifier objects, names and IDs into lookup
 * values or session objects; any failure falls back to the metadata default. Reads fill an unset
 * value lazily from the default or a type-based fallback. The text form is cached and reset on
 * every write. RealValue gives a 24-digit key for lookups and linked objects and the plain value
 * otherwise, and ToString joins display name, name and text.
 */
using System;
using System.Text;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>
    /// 对象属性
    /// </summary>
    class GalvazoObjectProperty : IGalvazoObjectProperty
    {
        /// <summary>
        /// 类属性引用
        /// </summary>
        private IGalvazoClassAttribute mClassAttribute = null;
        /// <summary>
        /// 属性值
        /// </summary>
        private object mPropertyValue = null;
        /// <summary>
        /// 属性值的字符串形式
        /// </summary>
        private string mPropertyValueToString = string.Empty;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="ClassAttribute">元数据类属性引用</param>
        public GalvazoObjectProperty(IGalvazoClassAttribute ClassAttribute)
        {
            //检查参数
            if (ClassAttribute == null)
                throw new Exception(ApplicationService.Instance.GetString("CommonLibErrorNull"));

            // The attribute reference is set only here and never reassigned, so after construction
            // every member can read name, type, lookup and default through it, and the null checks
            // on it elsewhere always pass.
            mClassAttribute = ClassAttribute;
        }
        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName
        {
            get { return mClassAttribute.Name; }
        }

        public string DisplayName
        {
            // Used as the first part of ToString, with PropertyName following in parentheses.
            get { return mClassAttribute.ExternalName; }
        }


        /// <summary>
        /// 属性值
        /// </summary>
        public object PropertyValue
        {
            get
            {
                // The default is filled in on first read and stored in the field, so later reads
                // return the same object; a REFCLASS attribute with no metadata default stays null
                // and repeats this check on every read.
                if (mPropertyValue == null)
                {
                    //设置默认值
                    mPropertyValue = RefClassAttribute.DefaultValue;
                    // The type-based fallback applies only when the metadata gives no default; a
                    // type not listed in the switch leaves the value null.
                    if (mPropertyValue == null)
                    {
                        switch (RefClassAttribute.AttributeType)
                        {
                            // Object, Enum, DateTime and String fall back to empty text, while the
                            // numeric kinds fall back to a boxed 0 of their declared type, except
                            // Byte, which gets an int 0.
                            case EnumMetaDataTypes.PROPERTY_BLOB://ObjectProperty
                                {
                                    mPropertyValue = "";
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_BOOL:
                                {
                                    mPropertyValue = false;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_BYTE:
                                {
                                    mPropertyValue = 0;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_DATETIME:
                                {
                                    mPropertyValue = string.Empty;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_STRING:
                                {
                                    mPropertyValue = string.Empty;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_DOUBLE:
                                {
                                    mPropertyValue = 0d;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_FLOAT:
                                {
                                    mPropertyValue = 0f;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_LONG:
                                {
                                    mPropertyValue = 0;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_MONEY:
                                {
                                    mPropertyValue = 0m;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_REFCLASS:
                                {
                                    mPropertyValue = null;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_SHORT:
                                {
                                    mPropertyValue = (short)0;
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_ENUM:
                                {
                                    mPropertyValue = "";
                                }
                                break;
                        }
                    }
                }
                return mPropertyValue;
            }
            set
            {
                // The text cache is cleared after the try/catch, so it is reset whether the write
                // succeeded or fell back to the default.
                try
                {
                    // A COM identifier object is resolved before the type switch, so for lookup
                    // and object attributes the stored value is the resolved lookup value or
                    // session object rather than the COM object itself.
                    if (value is Interop.EAPLib.ICxOtlIdentifierObject)
                    {
                       Interop.EAPLib.ICxOtlIdentifierObject cxOtlIdentifier = value as Interop.EAPLib.ICxOtlIdentifierObject;
                        // The lookup path resolves by this integer ID, while the object path hands
                        // the COM object itself to SessionGlobal.
                        int id = (int)cxOtlIdentifier.get_id();

                        //LookUp对象属性
                        if (mClassAttribute.IsLookUp)
                        {
                            mPropertyValue = mClassAttribute.LookupClass.GetValue(id);
                        }
                        //直通对象属性
                        else if (mClassAttribute.AttributeType == EnumMetaDataTypes.PROPERTY_REFCLASS)
                        {
                            mPropertyValue = SessionGlobal.GetGalvazoObject(value as Interop.EAPLib.ICxOtlIdentifierObject);
                        }
                        else
                        {
                            mPropertyValue = value;
                        }                       
                    }
                    else
                    {
                        // Numeric and Boolean kinds go through Convert: the string "3.5" becomes
                        // 3.5d for PROPERTY_DOUBLE, a null input stores 0 or false rather than
                        // null, and "abc" throws a FormatException that the catch below replaces
                        // with the metadata default.
                        switch (RefClassAttribute.AttributeType)
                        {
                            case EnumMetaDataTypes.PROPERTY_BOOL:
                                {
                                    mPropertyValue = Convert.ToBoolean(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_BYTE:
                                {
                                    // Inputs outside -128 to 127, such as 200, raise an
                                    // OverflowException here, which the catch turns into the
                                    // default.
                                    mPropertyValue = Convert.ToSByte(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_DOUBLE:
                                {
                                    mPropertyValue = Convert.ToDouble(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_FLOAT:
                                {
                                    mPropertyValue = Convert.ToSingle(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_LONG:
                                {
                                    // The server's Long is 32 bits: an int, like the default the
                                    // getter fills in and the (int) casts of the callers.
                                    mPropertyValue = Convert.ToInt32(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_MONEY:
                                {
                                    mPropertyValue = Convert.ToDecimal(value);
                                }
                                break;
                            case EnumMetaDataTypes.PROPERTY_SHORT:
                                {
                                    mPropertyValue = Convert.ToInt16(value);
                                }
                                break;
                            // For a lookup, the value is accepted as a ready lookup value, a name
                            // to resolve, or a raw int ID to resolve. Any other input, and any
                            // non-lookup object property, leaves the previous value in place; the
                            // text cache is still cleared below.
                            case EnumMetaDataTypes.PROPERTY_REFCLASS:
                                {
                                    if (mClassAttribute.IsLookUp)
                                    {
                                        if (value is IGalvazoLookUpValue)
                                            mPropertyValue = value;
                                        else if (value is string)//通过名称设置值
                                        {
                                            mPropertyValue = mClassAttribute.LookupClass.GetValue(value.ToString());
                                        }
                                        else if (value is int)//通过ID设置值
                                        {
                                            mPropertyValue = mClassAttribute.LookupClass.GetValue((int)value);
                                        }
                                    }
                                }
                                break;
                            // BLOB, DATETIME, STRING, ENUM and any unlisted type are stored
                            // exactly as given, with no conversion or check.
                            default:
                                {
                                    mPropertyValue = value;
                                }
                                break;
                        }
                    }

                  
                }
                catch
                {
                    // Every exception, whether from a conversion or from resolving a lookup or
                    // session object, is swallowed here; if the default is itself null, the next
                    // read of PropertyValue supplies the type fallback.
                    mPropertyValue = RefClassAttribute.DefaultValue;
                }

                //设置字符串属性值无效
                mPropertyValueToString = string.Empty;

            }
        }

        /// <summary>
        /// 属性值的字符串形式
        /// </summary>
        public string PropertyValueToString
        {
            get
            {
                // The text is built from the raw field, not from PropertyValue, so an unset value
                // yields an empty string rather than the default's text. An empty result cannot be
                // told apart from an empty cache, so a value whose text is empty is recomputed on
                // each read.
                if (mPropertyValueToString == string.Empty && mPropertyValue != null && mClassAttribute != null)
                {
                    try
                    {
                        //非对象属性
                        mPropertyValueToString = mPropertyValue.ToString();
                        //对象属性
                        if (mClassAttribute.AttributeType == EnumMetaDataTypes.PROPERTY_REFCLASS)
                        {
                            //LookUp属性
                            if (mClassAttribute.IsLookUp)
                            {
                                // For lookup attributes, the lookup's Name replaces the ToString
                                // text set above, and a stored value that is not a lookup value,
                                // such as an unresolved name string, gives empty text; non-lookup
                                // object properties keep their ToString text.
                                IGalvazoLookUpValue lookupValue = mPropertyValue as IGalvazoLookUpValue;
                                if (lookupValue != null)
                                    mPropertyValueToString = lookupValue.Name;
                                else
                                    mPropertyValueToString = string.Empty;
                            }
                            else
                            {
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors are logged and then rethrown in the form the exception manager
                        // produces, so unlike the setter, this getter does not hide failures.
                        ErroLogClass.WriteErroMessage(e);
                        throw GalvazoExceptionManager.Instance.TransformException(e);
                    }
                }
                return mPropertyValueToString;
            }
        }

        public bool IsIdentity
        {
            get
            {
                // True when this attribute's Name is a key of the referenced class's
                // PrimaryIdentifier; an attribute with no referenced class is never an identity.
                return mClassAttribute != null && mClassAttribute.ReferencedClass != null ? mClassAttribute.ReferencedClass.PrimaryIdentifier.ContainsKey(mClassAttribute.Name) : false;
            }
        }

        /// <summary>
        /// Returns the same reference as the private field, which is why the getter and setter can
        /// use either one.
        /// </summary>
        public IGalvazoClassAttribute RefClassAttribute
        {
            get { return mClassAttribute; }
        }

        public object RealValue
        {
            get
            {
                 object retObj = null;
                    // The lookup check comes first, so a lookup attribute is keyed by its lookup
                    // class ID even if ReferencedClass is also set.
                    if (RefClassAttribute.IsLookUp)
                    {
                        // The lookup key is the value's ID padded to 12 digits, followed by the
                        // lookup class ID padded to 12 digits. For example, ID 35 in class 7 gives
                        // "000000000035000000000007". This requires the stored value to be an
                        // IGalvazoLookUpValue; otherwise, such as when unset or set by a name the
                        // lookup does not resolve, the result is null.
                        IGalvazoLookUpValue lookupValue = mPropertyValue as IGalvazoLookUpValue;
                        if (lookupValue != null)
                            retObj = string.Format("{0}{1}", lookupValue.ID.ToString().PadLeft(12, '0'),
                                RefClassAttribute.LookupClass.ClassId.ToString().PadLeft(12, '0'));
                    }
                    else if (RefClassAttribute.ReferencedClass != null)
                    {
                        // The same 24-character layout is used for linked objects: the object ID
                        // followed by the referenced class ID, each padded to 12 digits. This
                        // reads the raw field rather than PropertyValue, so no default is filled
                        // in first, and a stored value that is not an IGalvazoObjectBase gives
                        // null.
                        IGalvazoObjectBase objectValue = mPropertyValue as IGalvazoObjectBase;
                        if (objectValue != null)
                            retObj = string.Format("{0}{1}", objectValue.ObjectId.ToString().PadLeft(12, '0'),
                                RefClassAttribute.ReferencedClass.ClassId.ToString().PadLeft(12, '0'));

                    }
                    else
                        retObj = PropertyValue;


                // For plain attributes the result comes through the PropertyValue getter, so
                // reading RealValue on an unset value returns the default and also stores it in
                // the field.
                return retObj;
            }

        }
        /// <summary>
        /// 调试方法
        /// </summary>
        /// <returns>对象属性信息</returns>
        public override string ToString()
        {
            // For display name "Length", name "LEN" and value 12.5, this gives "Length(LEN):12.5";
            // it reads PropertyValueToString, so an unset value shows empty text.
            return string.Format("{0}({1}):{2}", this.DisplayName, this.PropertyName, this.PropertyValueToString);
        }
    }
}
