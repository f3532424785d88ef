/*
 * Wraps a stored drawing-revision object under base class ID 3212 and exposes its attributes as
 * properties that are read and written through RawObject by attribute name. Insert moves the
 * instance in the factory cache to its store-assigned object ID, and SourceRevision turns an
 * unreadable stored value into -1. The CAPP revision subclass inherits all of this.
 */
using System;

namespace SYDATO.A5.EAP.Service
{
  /// <summary>
  /// 中文名：图号基类
  /// 英文名：BaseNum
  /// 父类：EAPEntityBase
  /// 类ID：3212
  /// </summary>
  public class EAPDrawingRevisionEntity : EAPEntityBase<EAP.Common.IEAPEntityBaseEvent>,EAP.Common.IEAPDrawingRevisionEntity
    {
        public EAPDrawingRevisionEntity():base()
        {}

      /// <summary>
      /// 类ID
      /// </summary>
      public override short ClassID
      {
        get{ return 3212;}
      }


      #region 属性

					/// <summary>
					/// 中文名：图号
					/// 英文名：drawNo
					/// 类型：String
					/// </summary>
					public string DrawNo
			{
				get
				{
					return RawObject.GetValueAsString("drawNo");
				}
				set 
				{
					RawObject.SetValue("drawNo", value);
				}
			}

					/// <summary>
					/// 中文名：文件块标志号
					/// 英文名：Location
					/// 类型：String
					/// </summary>
					public string Location
			{
				get
				{
					return RawObject.GetValueAsString("Location");
				}
				set 
				{
					RawObject.SetValue("Location", value);
				}
			}

					/// <summary>
					/// 中文名：文件名
					/// 英文名：Name
					/// 类型：String
					/// </summary>
					public string FileName
			{
				get
				{
					// Attribute "Name" with a capital N backs FileName; the separate "name"
					// attribute backs the Name property.
					return RawObject.GetValueAsString("Name");
				}
				set 
				{
					RawObject.SetValue("Name", value);
				}
			}

					/// <summary>
					/// 中文名：文件类型
					/// 英文名：filetype
					/// 类型：String
					/// </summary>
					public string FileType
			{
				get
				{
					return RawObject.GetValueAsString("filetype");
				}
				set 
				{
					RawObject.SetValue("filetype", value);
				}
			}

					/// <summary>
					/// 中文名：图纸名称
					/// 英文名：name
					/// 类型：String
					/// </summary>
					public string Name
			{
				get
				{
					return RawObject.GetValueAsString("name");
				}
				set 
				{
					RawObject.SetValue("name", value);
				}
			}

					/// <summary>
					/// 中文名：图纸简明描述信息
					/// 英文名：Description
					/// 类型：String
					/// </summary>
					public string Description
			{
				get
				{
					return RawObject.GetValueAsString("Description");
				}
				set 
				{
					RawObject.SetValue("Description", value);
				}
			}

      #endregion

        #region SystemMethod
        /// <summary>
        /// FillDefaults, Retrieve and Refresh only delegate to the base class; only Insert adds
        /// behavior.
        /// </summary>
        public override void FillDefaults()
        {
            base.FillDefaults();
        }

        public override void Retrieve()
        {
            base.Retrieve();
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public override bool Insert()
        {
            // A successful insert gives the object its store ID. UpdateEntity then swaps the
            // temporary key for ClassID|ObjectID, but only when ClassID is 3212, so subclass
            // instances such as the CAPP revision keep their old key.
            bool ret = base.Insert();
            if (ret)
            {
                EAPEntityFactory<EAPDrawingRevisionEntity>.UpdateEntity((EAPDrawingRevisionEntity)this);
            }
            return ret;
        }

      #endregion

      #region 图号接口属性
      public string RevisionNo
      {
        get
        {
          // Stored and returned as raw text under "REVISION_NO", with no parsing.
          return RawObject.GetValueAsString("REVISION_NO");
        }
        set
        {
          RawObject.SetValue("REVISION_NO", value);
        }
      }

      public long SourceRevision
      {
        get
        {
          try
          {
            string itr = RawObject.GetValueAsString("SOURCE_REVISION");
            // Parse throws on an empty, missing or non-numeric value, and the catch returns -1;
            // for example "12" gives 12, but "" gives -1.
            return Int64.Parse(itr);
          }
          catch
          {
            return -1;
          }
        }
        set
        {
          RawObject.SetValue("SOURCE_REVISION", value);
        }
      }
      #endregion
    }
}
