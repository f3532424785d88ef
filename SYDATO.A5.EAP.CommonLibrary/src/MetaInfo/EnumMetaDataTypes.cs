using System;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	///	WISEGlobals.h    属性数据类型
	/// </summary>
	public enum EnumMetaDataTypes
	{
		/// <summary>
		/// The numeric values are kept fixed, since each name is tied to its number.
		/// </summary>
		PROPERTY_BOOL = 0,    // Boolean
		PROPERTY_BYTE = 1,    // Byte
		PROPERTY_SHORT = 2,	  // short
		PROPERTY_LONG = 3,    // Long
		PROPERTY_FLOAT = 4,	// float
		PROPERTY_DOUBLE = 5,  //double
		PROPERTY_MONEY = 6,   //money
		PROPERTY_DATE = 7,	  //Date
		PROPERTY_DATETIME = 8,//Date时间
		PROPERTY_STRING = 9,  //String
		PROPERTY_BLOB = 10,   //Blob
		PROPERTY_REFCLASS = 11, //参考类
		PROPERTY_ENUM = 12   //枚举
	}

}
