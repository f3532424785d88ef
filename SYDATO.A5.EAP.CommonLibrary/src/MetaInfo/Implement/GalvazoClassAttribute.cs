/*
 * Wraps one metadata property from the EAPLib interop layer and exposes its data type, names,
 * flags, default value, enumeration values and related classes. Most getters read the raw meta
 * property on first access and cache the result in a backing field, often paired with a "Tag"
 * boolean that marks the value as loaded. Referenced and lookup classes are resolved by name
 * through the current session's metadata reached from EAPLibEngine.Instance. The Ex* properties
 * instead read the owning class's extended attribute configuration, and ExIndex sets the sort
 * order used by CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.EAPLib;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>
    /// 产品类的属性类
    /// </summary>
    class GalvazoClassAttribute : IGalvazoClassAttribute, IComparable
    {
        /// <summary>
        /// 类的属性
        /// </summary>
        private ICxMetaProperty mMetaProperty = null;
        /// <summary>
        /// 类的元属性
        /// </summary>
        private ICxMetaElement mMetaElement = null;
        /// <summary>
        /// 类的属性默认缺省
        /// </summary>
        private object mDefaultValue = null;
        /// <summary>
        /// 类的属性的别名
        /// </summary>
        private string mByname = string.Empty;
        /// <summary>
        /// 类的属性的描述
        /// </summary>
        private string mDesc = string.Empty;
        /// <summary>
        /// 类的属性的名字
        /// </summary>
        private string mName = string.Empty;
        /// <summary>
        /// 类的属性是否是强制属性
        /// </summary>
        private bool mIsMandatory = false;
        /// <summary>
        /// 类的属性是否是强制属性的标记
        /// </summary>
        private bool mIsMandatoryTag = false;
        /// <summary>
        /// 类的属性是否是法定属性
        /// </summary>
        private bool mIsObligatory = false;
        /// <summary>
        /// 类的属性是否是法定属性的标记
        /// </summary>
        private bool mIsObligatoryTag = false;
        /// <summary>
        /// 类的属性是否是只读属性
        /// </summary>
        private bool mIsReadonly = false;
        /// <summary>
        /// 类的属性是否是只读属性的标记
        /// </summary>
        private bool mIsReadonlyTag = false;
        /// <summary>
        /// 类的属性的长度
        /// </summary>
        private Int16 mSize = -1;
        /// <summary>
        /// 类的属性是否是查表属性
        /// </summary>
        private bool mIsLookup = false;
        /// <summary>
        /// 类的属性是否是查表属性的标记
        /// </summary>
        private bool mIsLookupTag = false;
        /// <summary>
        /// 类的属性数数据类型
        /// </summary>
        private EnumMetaDataTypes mDataType = EnumMetaDataTypes.PROPERTY_STRING;
        /// <summary>
        /// 类的属性数数据类型的标记
        /// </summary>
        private bool mDataTypeTag = false;
        /// <summary>
        /// 类的属性相关类
        /// </summary>
        private IGalvazoClass mRefCls = null;
        /// <summary>
        /// 类的属性相关的查表类
        /// </summary>
        private IGalvazoLookUpClass mLookupClass = null;
        /// <summary>
        /// 类的属性是否被隐藏
        /// </summary>
        private bool mIsHide = false;
        /// <summary>
        /// 类的属性是否被隐藏的标记
        /// </summary>
        private bool mIsHideTag = false;
        /// <summary>
        /// 类的属性是否在主键
        /// </summary>
        private bool mIsInPrimaryIdentifierTag = false;
        /// <summary>
        /// Cached answer of IsInPrimaryIdentifier, meaningful only once mIsInPrimaryIdentifierTag
        /// above is true.
        /// </summary>
        private bool mIsInPrimaryIdentifier = false;
        /// <summary>
        /// The element is kept as given, and mMetaProperty is the same object cast with "as", so it
        /// is null when the element is not an ICxMetaProperty; getters guarded on mMetaProperty
        /// then fall back to their field defaults.
        /// </summary>
        public GalvazoClassAttribute(ICxMetaElement _meteElement,IGalvazoClassBase owner)
        {
            this.mMetaElement = _meteElement;
            this.mMetaProperty = mMetaElement as ICxMetaProperty;
            this.OwnerClass  = owner;
        }
        #region IGalvazoClassAttribute 成员

        /// <summary>
        /// 类的属性的数据类型
        /// </summary>
        public EnumMetaDataTypes AttributeType
        {
            get
            {
                // The mapping runs once; after the tag is set, later calls return the cached enum
                // even if the raw property changes. With no meta property the initial
                // PROPERTY_STRING is returned.
                if (!this.mDataTypeTag && null != mMetaProperty)
                {
                    switch (mMetaProperty.type)
                    {
                        case METAPROPERTYTYPE.PROPERTY_BLOB:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_BLOB;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_BOOL:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_BOOL;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_BYTE:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_BYTE;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_DATE:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_DATE;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_DATETIME:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_DATETIME;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_DOUBLE:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_DOUBLE;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_FLOAT:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_FLOAT;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_LONG:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_LONG;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_MONEY:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_MONEY;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_REFCLASS:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_REFCLASS;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_SHORT:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_SHORT;

                                break;
                            }
                        case METAPROPERTYTYPE.PROPERTY_STRING:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_STRING;

                                break;
                            }
                        // Any raw type kind not listed above is reported as a string attribute.
                        default:
                            {
                                this.mDataType = EnumMetaDataTypes.PROPERTY_STRING;

                                break;
                            }
                    }
                    this.mDataTypeTag = true;
                }
                return mDataType;
            }
        }
        /// <summary>
        /// 类的属性默认缺省值
        /// </summary>
        public object DefaultValue
        {
            get
            {
                // Only a non-null result is cached, so a property whose default_value is null is
                // read again on every call.
                if (null == mDefaultValue && null != mMetaProperty)
                {
                    this.mDefaultValue = mMetaProperty.default_value;
                    // For lookup attributes the raw default is passed as text to
                    // LookupClass.GetValue, and that result replaces the raw value in the cache.
                    if (null != mDefaultValue && this.IsLookUp)
                    {
                        this.mDefaultValue = LookupClass.GetValue(this.mDefaultValue.ToString());
                    }
                }
                return mDefaultValue;
            }
        }
        /// <summary>
        /// 类的属性的外部名
        /// </summary>
        public string ExternalName
        {
            get
            {
                // The cache test compares with string.Empty, so an empty display name is fetched
                // again on every call.
                if (string.Empty == mByname && null != mMetaElement)
                {
                    this.mByname = mMetaElement.display_name;
                }
                return mByname;
            }
        }
        /// <summary>
        /// 类的属性的描述
        /// </summary>
        public string Description
        {
            get
            {
                if (string.Empty == mDesc && null != mMetaElement)
                {
                    this.mDesc = mMetaElement.description;
                }
                return mDesc;
            }
        }
        /// <summary>
        /// 类的属性是否是强制属性
        /// </summary>
        public bool Mandatory
        {
            get
            {
                // The flag is never read from the meta property: once the element is present it is
                // fixed to false and marked as loaded.
                if (!this.mIsMandatoryTag && null != mMetaElement)
                {
                    this.mIsMandatoryTag = true;
                    this.mIsMandatory = false;
                }
                return mIsMandatory;
            }
        }
        /// <summary>
        /// 类的属性名
        /// </summary>
        public string Name
        {
            get
            {
                if (string.Empty == mName && null != mMetaElement)
                {
                    this.mName = mMetaElement.internal_name;
                }
                return mName;
            }
        }
        /// <summary>
        /// 类的属性是否是法定属性
        /// </summary>
        public bool Obligatory
        {
            get
            {
                if (!this.mIsObligatoryTag && null != mMetaElement)
                {
                    this.mIsObligatoryTag = true;
                    // Exact equality with PROPERTY_NOEMPTY, unlike the bit test in IsHide, so a
                    // mandatory_type that combines NOEMPTY with any other bit yields false.
                    this.mIsObligatory = (mMetaProperty.mandatory_type == METAPROPERTYMASK.PROPERTY_NOEMPTY);
                }
                return mIsObligatory;
            }
        }
        /// <summary>
        /// 类的属性是否是只读属性
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (!this.mIsReadonlyTag && null != mMetaElement)
                {
                    this.mIsReadonlyTag = true;
                    // Same exact comparison as Obligatory, against PROPERTY_READONLY; a combined
                    // mask value does not count as read-only.
                    this.mIsReadonly = (mMetaProperty.mandatory_type == METAPROPERTYMASK.PROPERTY_READONLY);
                }
                return mIsReadonly;
            }
        }
        /// <summary>
        /// 类的属性对应的类ID
        /// </summary>
        public short ReferencedClassId
        {
            get
            {
                // Returns 0 whenever ReferencedClass is null, for example for by-value references
                // or properties without a reference descriptor.
                if (null != this.ReferencedClass)
                {
                    return this.ReferencedClass.ClassId;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 类的属性对应的类是否是数据服务
        /// </summary>
        public bool Service
        {
            // Always false; no attribute of this type reports itself as a data service.
            get { return false; }
        }
        /// <summary>
        /// 类的属性的长度
        /// </summary>
        public short Size
        {
            get
            {
                // -1 acts as the "not loaded" sentinel; a stored length of -1 is therefore re-read
                // on every call, and a length outside the Int16 range makes Convert.ToInt16 throw
                // OverflowException.
                if (-1 == this.mSize && null != mMetaProperty)
                {
                    this.mSize = Convert.ToInt16(mMetaProperty.length);
                }
                return mSize;
            }
        }
        /// <summary>
        /// 类的属性是否是查表属性
        /// </summary>
        public bool IsLookUp
        {
            get
            {
                // An attribute is a lookup only when a reference descriptor exists and its
                // refclass_lookup_flag is set; both outcomes are cached.
                if (!this.mIsLookupTag && null != mMetaElement)
                {
                    this.mIsLookupTag = true;
                    ICxMetaReferenceClassDescriptor pDescriptor = mMetaProperty.get_refclass_descriptor();
                    if (null != pDescriptor && pDescriptor.refclass_lookup_flag)
                    {
                        this.mIsLookup = true;
                    }
                    else
                    {
                        this.mIsLookup = false;
                    }
                }
                return mIsLookup;
            }
        }
        /// <summary>
        /// Backing list for EnumValues, built on first access and reused afterwards.
        /// </summary>
        private List<string> values = null;
        public string[] EnumValues
        {
            get
            {
                // The list is filled once; without a meta property or with an empty enum array it
                // stays empty, so callers get a zero-length array rather than null.
                if(values == null)
                {
                    values =new List<string>();
                    if (null != mMetaProperty)
                    {
                        CxStringArray pArray = mMetaProperty.get_enum_value();
                        if (null != pArray && 0 != pArray.size())
                        {
                            // Elements are read by unsigned index from 0 to size()-1, keeping the
                            // order of the raw enum array.
                            for (uint i = 0; i < pArray.size(); ++i)
                            {
                                values.Add(pArray.get_element(i));
                            }
                        }
                    }
                }
                // ToArray returns a new array on each call, so callers can change the result
                // without touching the cached list.
                return values.ToArray();
            }
        }
        /// <summary>
        /// 类的属性关联的类
        /// </summary>
        public IGalvazoClass ReferencedClass
        {
            get
            {
                // Only references that are not by value are resolved to a class, by refclass_name
                // through the session metadata; a null result, including one where the found class
                // is not an IGalvazoClass, is not cached and the lookup repeats on later calls.
                if (null == this.mRefCls && null != mMetaElement)
                {
                    ICxMetaReferenceClassDescriptor pDescriptor = mMetaProperty.get_refclass_descriptor();
                    if (null != pDescriptor && !pDescriptor.ref_by_value_flag)
                    {
                        string WhoName = pDescriptor.refclass_name;
                        this.mRefCls = SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByName(WhoName) as IGalvazoClass;
                    }
                }
                return mRefCls;
            }
        }
        /// <summary>
        /// 类的属性数拥有的类
        /// </summary>
        public IGalvazoClass ParentMetaClass
        {
            // Null when the owner implements only IGalvazoClassBase and not IGalvazoClass.
            get { return OwnerClass as IGalvazoClass; }
        }

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        public IGalvazoClassBase OwnerClass
        {
            get;
            private set;
        }
        /// <summary>
        /// 类的属性是否是被隐藏
        /// </summary>
        public bool IsHide
        {
            get
            {
                if (!this.mIsHideTag && null != mMetaElement)
                {
                    this.mIsHideTag = true;
                    // Bit test against PROPERTY_HIDE, so the attribute counts as hidden even when
                    // other mask bits are set too.
                    this.mIsHide = (mMetaProperty.mandatory_type & METAPROPERTYMASK.PROPERTY_HIDE) == METAPROPERTYMASK.PROPERTY_HIDE;
                }
                return mIsHide;
            }
        }
        /// <summary>
        /// 类的属性是否是在主键中
        /// </summary>
        public bool IsInPrimaryIdentifier
        {
            get
            {
                // Looks up Name as a key of the owner's PrimaryIdentifier; the answer is cached,
                // so later changes to the owner's primary identifier are not seen, and a null
                // OwnerClass throws here.
                if (!this.mIsInPrimaryIdentifierTag)
                {
                    this.mIsInPrimaryIdentifier = this.OwnerClass.PrimaryIdentifier.ContainsKey(this.Name);
                    this.mIsInPrimaryIdentifierTag = true;
                }
                return mIsInPrimaryIdentifier;
            }
        }
        #endregion
        /// <summary>
        /// Same object as RawMetaProperty, exposed only inside the assembly.
        /// </summary>
        internal ICxMetaProperty RawClassAttribute
        {
            get { return mMetaProperty; }
        }
        public IGalvazoLookUpClass LookupClass
        {
            get
            {
                // Resolved only for lookup attributes, by refclass_name through
                // GetLookUpClassByName; non-lookup attributes return null, and a null result is
                // not cached, so resolution is retried on later calls.
                if (null == mLookupClass)
                {
                    if (this.IsLookUp)
                    {
                        ICxMetaReferenceClassDescriptor pDescriptor = mMetaProperty.get_refclass_descriptor();
                        if (null != pDescriptor && pDescriptor.refclass_lookup_flag)
                        {
                            string WhoName = pDescriptor.refclass_name;
                            this.mLookupClass = SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.MetaInfo.GetLookUpClassByName(WhoName);

                        }
                        else
                        {
                            this.mLookupClass = null;
                        }
                    }
                }
                return mLookupClass;
            }
        }
        /// <summary>
        /// Gives callers the underlying interop property; null when the wrapped element was not a
        /// property.
        /// </summary>
        public ICxMetaProperty RawMetaProperty
        {
            get { return this.mMetaProperty; }
        }



        private SYDATO.A5.EAP.CommonLibrary.Config.MetaAttributeConfig ExtentConfig
        {
            get
            {
                // The configuration is fetched again on every access, with no caching; the Ex*
                // getters may fetch it twice. The owner must be a GalvazoClassBase, because the "as"
                // cast gives null otherwise and the member access then throws.
                return (OwnerClass as GalvazoClassBase).ExtendConfig.GetAttributeConfig(this.Name);
            }
        }
       
        #region IGalvazoClassAttribute 成员

        public int ExIndex
        {
            get
            {
                // Without a configuration entry the index is 0, so all unconfigured attributes tie
                // at that position.
                if (null != ExtentConfig)
                    return ExtentConfig.Index;
                else
                    return 0;
            }
        }
        public string ExLookUpString
        {
            get
            {
                // Missing configuration gives an empty string rather than null.
                return null == ExtentConfig ? string.Empty : ExtentConfig.LookUpString;
            }
        }
        public bool ExReadOnly
        {
            get
            {
                // Defaults to false: without a configuration entry the attribute is not made
                // read-only by configuration.
                return (null != ExtentConfig && ExtentConfig.ReadOnly);
            }
        }
        public bool ExVisible
        {
            get
            {
                // Defaults to true: an attribute with no configuration entry is treated as
                // visible.
                return (null == ExtentConfig || ExtentConfig.Visible);
            }
        }
        #endregion

        #region IComparable 成员

        public int CompareTo(object obj)
        {
            // Attributes are ordered by their configured ExIndex, and equal indexes compare as 0.
            // An argument that is not an IGalvazoClassAttribute becomes null through "as" and then
            // throws NullReferenceException.
            return ExIndex.CompareTo((obj as IGalvazoClassAttribute).ExIndex);
        }

        #endregion

        /// <summary>
        /// Shows the display name from ExternalName rather than the internal Name, for example when
        /// an attribute is rendered as text.
        /// </summary>
        public override string ToString()
        {
            return ExternalName;
        }
    }
}
