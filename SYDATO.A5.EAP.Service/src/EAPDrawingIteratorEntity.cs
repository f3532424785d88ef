/*
 * Wraps a stored drawing-iteration object and exposes its attributes as properties that are read
 * and written through RawObject by attribute name. It also downloads the drawing file, looks up
 * the master drawing and signs drawings. After the store assigns an object ID, Insert moves the
 * entity in the factory cache to that ID so later lookups find the same instance. GetEntity picks
 * the subclass factory that matches a class ID. MasterDrawing caches the master it resolves from
 * the underlying iterator object, and DrawingSignature works through that master.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary;
using System.IO;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 图纸迭代实体
    /// </summary>
    public class EAPDrawingIteratorEntity : EAPEntityBase<EAP.Common.IEAPEntityBaseEvent>, EAP.Common.IEAPDrawingIteratorEntity
    {
        #region 构造函数
        public EAPDrawingIteratorEntity()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// 类ID
        /// </summary>
        public override short ClassID
        {
            // Base class ID, used as the first part of factory cache keys; subclasses override it,
            // for example with 3221 for the 2D iteration.
            get { return 3213; }
        }

        /// <summary>
        /// 图纸临时存放路径
        /// </summary>
        public string TempFilePath
        {
            get
            {
                // Uses the drawing name (attribute "name"), not FileName, and appends FileType
                // only when the name has no extension: "A100" with type "dwg" becomes "A100.dwg",
                // while "A100.dxf" stays as it is.
                string Name = this.Name;
                if (!System.IO.Path.HasExtension(Name))
                {
                    Name += "." + this.FileType;
                }
                // Builds <config path>\temp~~\<ClassID>-<ObjectID>\<name>, for example
                // ...\temp~~\3213-57\A100.dwg, so each class and object pair gets its own folder
                // and same-named drawings of different objects do not collide.
                return string.Format("{0}\\temp~~\\{1}-{2}\\{3}", EAPLibEngine.Instance.CurSession.GetEAPConfigPath(), this.ClassID.ToString(), this.ObjectID.ToString(), Name);
            }
        }

        #region 图号基类属性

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
                // FileName maps to attribute "Name" with a capital N, which is a different
                // attribute from the "name" behind the Name property.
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
                // Name is also the base of TempFilePath, so changing it changes the temporary file
                // location.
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

        #region 图纸基类属性
        public string IteratorNo
        {
            get
            {
                // Kept as raw text under "ITERATION_NO"; unlike SourceIterator, no parsing is
                // done.
                return RawObject.GetValueAsString("ITERATION_NO");
            }
            set
            {
                RawObject.SetValue("ITERATION_NO", value);
            }
        }

        public long SourceIterator
        {
            get
            {
                try
                {
                    string itr = RawObject.GetValueAsString("SOURCE_ITERATION");
                    // An empty, missing or non-numeric value makes Parse throw, and the catch
                    // turns that into -1, so -1 means there is no readable source iteration; for
                    // example "12" gives 12.
                    return Int64.Parse(itr);
                }
                catch
                {
                    return -1;
                }
            }
            set
            {
                // The long is stored as given, and the getter reads it back as a string, so the
                // attribute's text form must parse as Int64 to round-trip.
                RawObject.SetValue("SOURCE_ITERATION", value);
            }
        }
        #endregion

        #region 系统方法

        /// <summary>
        /// FillDefaults, Retrieve and Refresh only delegate to the base class; Insert is the
        /// override that adds behavior.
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
            // The object has its store-assigned ID only after a successful insert. UpdateEntity
            // then moves this instance from its temporary GUID key to ClassID|ObjectID. Because
            // the factory is fixed to class 3213, subclass instances with another ClassID fail its
            // class check and keep their old key.
            bool ret = base.Insert();
            if (ret)
            {
                EAPEntityFactory<EAPDrawingIteratorEntity>.UpdateEntity((EAPDrawingIteratorEntity)this);
            }
            return ret;
        }

        #endregion

        #region IEAPDrawingIteratorEntity Members

        /// <summary>   
        /// 下载图纸文件
        /// </summary>
        /// <param name="filepath">下载文件路径</param>
        /// <param name="IsConvert">是否转换</param>
        /// <returns>是否成功</returns>
        public bool DownLoadFile(string filepath, bool IsConvert)
        {
            try
            {
                IGalvazoIterator itr = this.RawObject as IGalvazoIterator;

                try
                {
                    // Creates the target folder first, so a path such as C:\out\x\a.dwg works even
                    // when C:\out\x does not exist; errors here are ignored and left to the
                    // download call.
                    string Dir = System.IO.Path.GetDirectoryName(filepath);
                    if (!Directory.Exists(Dir))
                    {
                        Directory.CreateDirectory(Dir);
                    }
                }
                catch (Exception ) { }

                // Any exception, including a RawObject that is not an IGalvazoIterator, is caught
                // below and reported as false.
                return EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.DocumentManager.DownloadIterationFile(itr, filepath, IsConvert);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Backing cache for MasterDrawing, filled on first read or through the setter.
        /// </summary>
        EAP.Common.IEAPDrawingEntity mMasterDrawing = null;
        /// <summary>
        /// 获取图纸主实体
        /// </summary>
        public IEAPDrawingEntity MasterDrawing
        {
            get
            {
                // Resolved lazily. Once set, the value is not looked up again, even if the
                // underlying iterator changes.
                if (null == mMasterDrawing)
                {
                    // The master's class and object IDs, taken from the iterator object, drive
                    // EAPDrawingEntity.GetEntity; a RawObject that is not an IGalvazoIterator
                    // throws here.
                    IGalvazoMaster mstr = (this.RawObject as IGalvazoIterator).Master;
                    mMasterDrawing = EAPDrawingEntity.GetEntity(mstr.ClassId, mstr.ObjectId);
                }
                return mMasterDrawing;
            }
            set
            {
                // Assigning null makes the next read resolve the master again from the iterator
                // object.
                mMasterDrawing = value;
            }
        }

        /// <summary>
        /// 根据ClassID和ObjectID得到Entity
        /// </summary>
        /// <param name="classid"></param>
        /// <param name="objectid"></param>
        /// <returns></returns>
        internal static IEAPDrawingIteratorEntity GetEntity(short classid, int objectid)
        {
            // Each factory's ClassID comes from a throwaway instance of its type. The first branch
            // that matches loads the entity by object ID or reuses the cached one.
            if (classid == EAPEntityFactory<EAPDrawingIteratorEntity>.ClassID)
            {
                return EAPEntityFactory<EAPDrawingIteratorEntity>.GetEntity(objectid);
            }
            else if (classid == EAPEntityFactory<EAP2DDrawingIteratorEntity>.ClassID)
            {
                return EAPEntityFactory<EAP2DDrawingIteratorEntity>.GetEntity(objectid);
            }
            else if (classid == EAPEntityFactory<EAPCAPPDrawingIteratorEntity>.ClassID)
            {
                return EAPEntityFactory<EAPCAPPDrawingIteratorEntity>.GetEntity(objectid);
            }
            else if (classid == EAPEntityFactory<EAP3DDrawingIteratorEntity>.ClassID)
            {
                return EAPEntityFactory<EAP3DDrawingIteratorEntity>.GetEntity(objectid);
            }
            // Any other class ID, such as a revision's 3212, gives null.
            return null;
        }

        #endregion
        /// <summary>
        /// 设计数字签名
        /// </summary>
        /// <param name="filename">源文件名</param>
        public void DrawingSignature(string filename)
        {
            ((this.MasterDrawing as EAPDrawingEntity).RawObject as IGalvazoObject).DrawingSignature(filename);
        }
    }
}
