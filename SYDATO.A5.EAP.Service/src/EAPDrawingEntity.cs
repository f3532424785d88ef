/*
 * Wraps a stored document object (RawObject, used as an IGalvazoMaster) as a drawing entity. Its
 * properties read and write named attributes, and its check-in, check-out, undo, release, print
 * and download delegate to the current session's document manager, lifecycle control and a
 * check-out controller. Check-in, check-out and undo follow one order: a cancellable before-event,
 * the master call, an update of the controller's check-out list, Refresh, then an after-event.
 * Refresh clears the cached lock user and iteration number, so those properties query the master
 * again. Static GetEntity overloads pick the concrete entity class from the class id, and for 3D
 * drawings also from the file type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Service.Implement;
namespace SYDATO.A5.EAP.Service
{
#line 2 "Entity\\Document\\Drawing\\EAPDrawingEntity.cs"
/// <summary>
/// Drawing document entity; wraps RawObject as an IGalvazoMaster and caches the lock holder and
/// iteration number until Refresh clears them.
/// </summary>
public class EAPDrawingEntity
#line 223
: EAPEntityBase<IEAPDrawingEntityEvent>,IEAPDrawingEntity
#line 225
{
/// <summary>
/// Cached iteration number. The empty value means not loaded yet, and Refresh resets it to that.
/// </summary>
private string mIteratorNo = "";
/// <summary>
/// Cached check-out holder, filled on first lookup by CurrentLockUser and reset by Refresh.
/// </summary>
private IEAPPersonEntity lockUser = null;
/// <summary>
/// Link objects to parents, keyed by the parent's raw object. GetEntity assigns this dictionary
/// reference from the generic 3D instance to the specialised one, so both share one dictionary.
/// </summary>
private Dictionary<IGalvazoObject, IGalvazoLinkObject> mLinkObjectOfToParents = new Dictionary<IGalvazoObject, IGalvazoLinkObject>();
#line 227
public EAPDrawingEntity()
#line 229
{
		
}
public static string[] GetTemplateFiles(bool isSystem)
{
// Any exception from the session or the document manager yields an empty array instead of
// propagating.
try
		{
        
           List<string> mbufs = new List<string>();
           mbufs = EAPLibEngine.Instance.CurSession.DocumentManager.GetTemplateFile(null, isSystem);
           // A null result from the manager would throw here and also end in the catch.
           return mbufs.ToArray();
		}
		catch
		{
        return new string[]{};
		}
}

public static bool AddTemplateFile(bool isSystem, string TemplateFileName)
{
       // Unlike the lookup above, nothing is caught here, and the manager's result is returned
       // unchanged.
       return EAPLibEngine.Instance.CurSession.DocumentManager.AddTemplateFile(null, isSystem, TemplateFileName);
}

public static void RemoveTemplateFile(bool isSystem, string TemplateFileName)
{
        EAPLibEngine.Instance.CurSession.DocumentManager.RemoveTemplateFile(null, isSystem, TemplateFileName);
}
public override short ClassID{get
{
#line 261 "Entity\\Document\\Drawing\\EAPDrawingEntity.cs"
// Fixed class id for the base drawing; the 3D subclass overrides it with 1004.
return 1001;
#line 263
}}
#line 10
#line 279
/// <summary>
		/// 由CAPP开编制的文件副本路径
		/// </summary>
		public virtual string TempFilePath
		{
			get
			{
				//必须根据文件类型选择对应的文件后缀名
				string filename = Name;
				if (!Path.HasExtension(filename))
				{
					filename += "." + FileType;
				}
				//element of folder
				IGalvazoIterator _Iterator = this.CurrentMaster.CurrentIterator;
				String _DirPath = "{0}\\temp~~\\{1}-{2}\\{3}";
				// The string array is passed as the argument array and fills the four placeholders
				// in order.
				string _Con = String.Format(_DirPath,
					   new string[] { EAPLibEngine.Instance.CurSession.GetEAPConfigPath(),_Iterator.ClassId.ToString(), _Iterator.ObjectId.ToString(), filename });
				//返回编制副本全路径
				return _Con;
			}
		}

		
		#line 8 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#line 14 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#region  ===============[DrawNo]===============
public string DrawNo
{
get
{
var value = RawObject.GetValueAsString( "drawNo" );
return value; 
}
set
{
RawObject.SetValue( "drawNo" , value ); 
}
}
#endregion
#line 8 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#line 14 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#region  ===============[Location]===============
public string Location
{
get
{
var value = RawObject.GetValueAsString( "Location" );
return value; 
}
set
{
RawObject.SetValue( "Location" , value ); 
}
}
#endregion
#line 8 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#line 14 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#region  ===============[FileName]===============
public string FileName
{
get
{
var value = RawObject.GetValueAsString( "Name" );
return value; 
}
set
{
RawObject.SetValue( "Name" , value ); 
}
}
#endregion
#line 10
#line 16
/// <summary>
		///附件类型
		/// </summary>
		public virtual string FileType
		{
			get
			{
				// FileType sets the temp file extension and also selects the 3D subclass in
				// GetEntity.
				return RawObject.GetValueAsString("filetype");
			}
			set
			{
				RawObject.SetValue("filetype", value);
			}
		}
#line 8
#line 14
#region  ===============[Name]===============
public string Name
{
get
{
var value = RawObject.GetValueAsString( "name" );
return value; 
}
set
{
RawObject.SetValue( "name" , value ); 
}
}
#endregion
#line 8 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#line 14 "Entity\\Document\\Drawing\\EAPDrawingEntity.property"
#region  ===============[Description]===============
public string Description
{
get
{
var value = RawObject.GetValueAsString( "Description" );
return value; 
}
set
{
RawObject.SetValue( "Description" , value ); 
}
}
#endregion

#line 10
#line 107
		/// <summary>
		/// 得到本地编制副本路径
		/// </summary>
		public virtual string CheckOutPath
		{
			get
			{
				// The manager receives null when RawObject is not a master. An empty result makes
				// IsCheckoutInCurrentComputer false.
				IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
				return EAPLibEngine.Instance.CurSession.DocumentManager.GetLocalPathOfCheckOutDocument(_Master);
			}
		}
#line 10
#line 243
        /// <summary>
        /// 将编制的副本导入到积德库
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckIn()
        {
            // Any exception, including the NullReferenceException when RawObject is not a master,
            // is caught and reported as false.
            try
            {
                bool bCancel = false;
                

                // Handlers may set bCancel to true to stop before the master is touched. No
                // after-event is raised in that case.
                EventSender.OnBeforeCheckIn(ref bCancel);
                if (bCancel) return false;
                IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
                if (_Master.CheckIn(EnumTransactionMode.SINGLE))
                {
                    // After a successful check-in, the entity leaves the controller's check-out
                    // list and Refresh clears both caches before the after-event runs. Handlers
                    // that read CurrentLockUser or IteratorNo therefore query the master again.
                    EAP3DSLDCommonController.RemoveCheckOutItem(this);
                    this.Refresh();
                    EventSender.OnAfterCheckIn();
                    return true;
                }
                // A failed master check-in returns false with no refresh and no after-event.
                return false;
            }
            catch
            {
                return false;
            }
        }
#line 10
#line 297
		/// <summary>
		/// 获得文档的当前小版本号
		/// </summary>
		public string IteratorNo
		{
			get
			{
				// The cache loads only while empty. If the master or its current iterator is null,
				// the field stays empty and the lookup repeats on every read.
				if (this.mIteratorNo == "")
				{
					try
					{
						IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
						if (null != _Master)
						{
							if (_Master.CurrentIterator != null)
							{
								this.mIteratorNo = _Master.CurrentIterator.IteratorNo;
							}
						}
					}
					catch
					{
						// Any failure is rethrown as a plain Exception with a fixed message, and
						// the caught exception is discarded.
						throw new Exception("获取版本号失败.");
					}
				}
				return this.mIteratorNo;
			}
		}
#line 10
#line 40
/// <summary>
		/// 检出文档.返回编制副本TEMP文件路径
		/// </summary>
		/// <returns></returns>
		public virtual string CheckOut()
		{
			// Unlike CheckIn, nothing is caught here, so exceptions from handlers, the controller
			// or the master reach the caller.
			bool bCancel = false;
			EventSender.OnBeforeCheckOut(ref bCancel);
			if (bCancel) return string.Empty;
			IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
			// The master checks out into the folder the controller supplies for this entity.
			if (_Master.CheckOut(EAP3DSLDCommonController.CheckOutFolder(this), false, EnumTransactionMode.DOUBLE))
			{
				// The local path is read after the check-out succeeds and before Refresh. The
				// controller records the current iterator's object id together with the entity.
				string path = this.CheckOutPath;
				EAP3DSLDCommonController.AddCheckOutItem(this, _Master.CurrentIterator.ObjectId);
				this.Refresh();
				EventSender.OnAfterCheckOut(path);
				return path;
			}
			return string.Empty;
		}
#line 10
#line 70
		/// <summary>
		/// 打开检出到本地的文件
		/// </summary>
		public void OpenCheckOutFile()
		{
			// Raises the after-check-out event with the current local path without checking
			// anything out, so the same handlers run as after a real check-out.
			EventSender.OnAfterCheckOut(this.CheckOutPath);
		
		}
#line 10
#line 85
        /// <summary>
        /// 撤销检出。（如果文档被检出到本地,会将本地副本删除）
        /// </summary>
        /// <returns></returns>
        public virtual bool UnDoCheckOut()
        {
            // Same order as CheckIn: cancellable before-event, master call, removal from the
            // controller list, Refresh, after-event. Exceptions are not caught here.
            bool cancel = false;
            EventSender.OnBeforeUndoCheckOut(ref cancel);
            if (cancel) return false;
            IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
            if (_Master.CancelCheckOut(EnumTransactionMode.DOUBLE))
            {
                EAP3DSLDCommonController.RemoveCheckOutItem(this);
                this.Refresh();
                EventSender.OnAfterUndoCheckOut();
                return true;
            }
            return false;
        }
#line 10
#line 258
/// <summary>
		/// 发布
		/// </summary>
		/// <returns></returns>
		public virtual bool Release()
		{
			try
			{

				// Runs without a transaction. Returns true whenever the lifecycle call does not
				// throw, and false on any exception.
				EAPLibEngine.Instance.CurSession.LifecycleControl.Release(this.RawObject as IGalvazoObject, EnumTransactionMode.NO_TRANSACTION);
				return true;
			}
			catch
			{
				return false;
			}
		}
#line 10
#line 276
/// <summary>
		/// 修订
		/// </summary>
		/// <returns></returns>
		public virtual bool NewRelease()
		{
			try
			{

				// Same pattern as Release, using the lifecycle NewRelease call.
				EAPLibEngine.Instance.CurSession.LifecycleControl.NewRelease(this.RawObject as IGalvazoObject, EnumTransactionMode.NO_TRANSACTION);
				return true;
			}
			catch
			{
				return false;
			}
		}
#line 12
#line 204
        /// <summary>
        /// 下载单个文件.
        /// </summary>
        /// <param name="filepath">完整的全路径名</param>
        /// <param name="IsConvert">是否转换</param>
        /// <returns></returns>
        public virtual bool DownLoadFile(string filepath, bool IsConvert)
        {
            // The outer catch turns any failure of the copy or the download below into false.
            try
            {
                IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
                //如果是已存在的文件进行了文件签名比较
                try
                {
                    if (File.Exists(filepath))
                    {
                        IGalvazoFile cdmian = EAPLibEngine.Instance.CurSession.DocumentManager.GetLastestFileOfMaster(_Master);
                        //检查CRC32
                        ulong lc = Convert.ToUInt64((Convert.ToString(Convert.ToInt32(cdmian.GetValue("CRC")), 2)), 2);
                        ulong rc = EapBaseCrc32.GetFileCRC32(filepath);
                        // An existing file with the same checksum counts as downloaded and returns
                        // true at once.
                        if (lc == rc) return true;
                        try
                        {
                            // Attributes are reset to Normal first so a read-only file can be
                            // deleted. A failed delete is ignored.
                            FileInfo _info = new FileInfo(filepath);
                            _info.Attributes = FileAttributes.Normal;
                            File.Delete(filepath);
                        }
                        catch { }
                    }
                    string mCurrenmtDirectory = Path.GetDirectoryName(filepath);
                    if (!Directory.Exists(mCurrenmtDirectory))
                    {
                        Directory.CreateDirectory(mCurrenmtDirectory);
                    }
                }
                catch (Exception)
                {
                }
                //编制的文件更新当前设置的目录
                string _NewTempFilePath = Path.Combine(Directory.GetParent(filepath).FullName, new FileInfo(this.TempFilePath).Name);
                // The target keeps filepath's folder but takes its file name from TempFilePath:
                // D:\out\x.dwg with TempFilePath ending in a.dwg gives D:\out\a.dwg. If a local
                // check-out copy exists at a different path, it is copied over the target instead
                // of downloading, and true is returned even if that copy fails.
                if (File.Exists(this.CheckOutPath) && this.CheckOutPath != _NewTempFilePath)
                {
                    try
                    {
                        File.Copy(this.CheckOutPath, _NewTempFilePath, true);
                    }
                    catch { }
                    return true;
                }
                // Otherwise the current iteration is downloaded to the target, with IsConvert
                // passed through.
                return EAPLibEngine.Instance.CurSession.DocumentManager.DownloadIterationFile(_Master.CurrentIterator, _NewTempFilePath, IsConvert);
            }
            catch
            {
                return false;
            }
        }
#line 10
#line 313
        /// <summary>
        ///  获取当前文档的所有版本
        /// </summary>
        /// <returns></returns>
        public IEAPDrawingIteratorEntity[] GetHistoryDrawings()
        {
            // Iterators are copied into a list first, and each one is then wrapped as an iterator
            // entity.
            List<IEAPDrawingIteratorEntity> _Iterators = new List<IEAPDrawingIteratorEntity>();
            IGalvazoMaster _Master = this.RawObject as IGalvazoMaster;
            //获取所有历史版本
            IGalvazoReadOnlyCollection<IGalvazoIterator> _OlderIterators = _Master.Iterators;
            List<IGalvazoIterator> iterators = new List<IGalvazoIterator>();
            foreach (IGalvazoIterator iterator in _OlderIterators)
            {
                iterators.Add(iterator);
            }
            foreach (IGalvazoIterator mIterator in iterators)
            {
                IEAPDrawingIteratorEntity _Iterator = EAPDrawingIteratorEntity.GetEntity(mIterator.ClassId, mIterator.ObjectId);
                // Each wrapper gets its master drawing from the static class-id lookup. The lookup
                // repeats for every iterator and yields null for a class id it does not recognise.
                _Iterator.MasterDrawing = GetEntity(this.RawObject.ClassId, this.ObjectID);
                _Iterators.Add(_Iterator);
            }
            return _Iterators.ToArray();
        }
#line 10
#line 53
		/// <summary>
		/// 判断制定文档是否有版本（IMAN_master）
		/// </summary>
		public bool IsMaterDrawing
		{
			get
			{
				try
				{
					// The as-cast yields null rather than throwing, so this is true when RawObject
					// implements IGalvazoMaster.
					IGalvazoMaster mMaster = this.RawObject as IGalvazoMaster;
					if (mMaster != null)
					{
						return true;
					}
					return false;
				}
				catch
				{
					return false;
				}
			}
		}
#line 10
#line 116
/// <summary>
		/// 获取CAXA_Object
		/// </summary>
		private IGalvazoMaster CurrentMaster
		{
			get
			{
				try
				{
					// Null when RawObject is not a master.
					return this.RawObject as IGalvazoMaster;
				}
				catch
				{
					return null;
				}
			}
		}
#line 10
#line 130
/// <summary>
		/// 返回文档被哪个用户检出。
		/// </summary>
		public IEAPPersonEntity CurrentLockUser
		{
			get
			{
				// Returns the cached holder when set. Otherwise only a LOCK state triggers a
				// lookup, and the result stays cached until Refresh.
				if (this.lockUser != null)
				{
					return lockUser;
				}
				else if (this.CheckInOutState == StateExtEnum.LOCK)
				{
					Dictionary<string, object> mCheckOutInfo = CurrentMaster.CheckOutInfo;
					// The holder's user id comes from the 'roleb_id' entry via Int32.Parse, which
					// throws on non-numeric text. Without that entry, null is returned and nothing
					// is cached.
					if (mCheckOutInfo.ContainsKey("roleb_id"))
					{
						IGalvazoUserInfo mUserInfo = EAPLibEngine.Instance.CurSession.GetUserInfoByUserID(Int32.Parse(mCheckOutInfo["roleb_id"].ToString()));
						this.lockUser = new EAPPersonEntity(mUserInfo);
						return lockUser;
					}
					else return null;
				}
				return null;
			}
		}
#line 10
#line 155
/// <summary>
		/// 返回文档是否当前用户检出。
		/// </summary>
		public bool IsCheckoutByCurrentUser
		{
			get
			{
				// A null current session user gives false. User names are compared with ordinal,
				// case-sensitive string equality.
				if (this.CurrentLockUser != null)
				{
					if (EAPLibEngine.Instance.CurSession.CurUser == null)
					{
						return false;
					}
					if (this.CurrentLockUser.UserName == EAPLibEngine.Instance.CurSession.CurUser.UserName)
					{
						return true;
					}
				}
				return false;
			}
		}
#line 10
#line 172
/// <summary>
		/// 返回文档是否检出到本机。
		/// </summary>
		public bool IsCheckoutInCurrentComputer
		{
			get
			{
				// True when the document manager reports a non-empty local check-out path for the
				// master.
				return !string.IsNullOrEmpty(this.CheckOutPath);
			}
		}
#line 10
#line 183
		public override void FillDefaults()
		{
			base.FillDefaults();
		}
#line 10
#line 188
		public override void Retrieve()
		{
			base.Retrieve();
		}
#line 10
#line 193
		public override void Refresh()
		{
			// The base refresh runs first. Both caches are then cleared, so IteratorNo and
			// CurrentLockUser query the master on their next read. CheckIn, CheckOut and
			// UnDoCheckOut call this after each successful change.
			base.Refresh();
			this.lockUser = null;
			this.mIteratorNo = "";
		}
#line 10
#line 200
		public override bool Insert()
		{
			// The factory entry is updated only when the base insert reports success.
			bool ret = base.Insert();
			if (ret)
			{
				EAPEntityFactory<EAPDrawingEntity>.UpdateEntity(this);
			}
			return ret;
		}
#line 10
#line 28
/// <summary>
		/// 获取当前对象的检出状态
		/// </summary>
		public StateExtEnum CheckInOutState
		{
			get
			{
				try
				{
					// A check-out takes precedence over existence: LOCK if checked out, WRITE if
					// the object exists, else ERROR. Any exception, including the
					// NullReferenceException when RawObject is not a master, yields WRITE.
					IGalvazoMaster mMaster = this.RawObject as IGalvazoMaster;
					if (mMaster.IsCheckOut)
					{
						return StateExtEnum.LOCK;
					}
					if (this.RawObject.Exists())
					{
						return StateExtEnum.WRITE;
					}
					return StateExtEnum.ERROR;
				}
				catch
				{
					return StateExtEnum.WRITE;
				}
			}
		}
#line 7
#line 221
internal static IEAPDrawingEntity GetEntity(IGalvazoObject obj)
{
// Dispatches by comparing the class id with each factory's id. Object id 0 returns null, and so
// does an id matching none of the four classes.
short id=obj.ClassId;
int oid=obj.ObjectId;
if(oid == 0)
				return null;
else
#line 225
if(id==EAPEntityFactory<EAPDrawingEntity>.ClassID)
#line 227
{
#line 229
return EAPEntityFactory<EAPDrawingEntity>.GetEntity(obj);
#line 231
}
#line 233
if(id==EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
#line 235
{
#line 237
return EAPEntityFactory<EAP2DDrawingEntity>.GetEntity(obj);
#line 239
}
#line 241
if(id==EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
#line 243
{
#line 245
return EAPEntityFactory<EAPCAPPDrawingEntity>.GetEntity(obj);
#line 247
}
#line 249
if(id==EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
#line 251
{
#line 253
// A 3D drawing is first loaded through the generic 3D factory to read FileType. It is then
// reloaded through a specialised factory when the lowercased type is SLDASM, SLDPRT or SLDDRW:
// 'sldprt' yields EAP3DSLDPRT, while any other type keeps the generic entity.
EAP3DDrawingEntity entity= EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(obj);
EAP3DDrawingEntity templatedef = entity;
#line 2 "Entity\\Document\\Drawing\\EAP3DDrawingEntity.cs"
if (entity.FileType.ToLower() == "SLDASM".ToLower())
#line 255
{
#line 257
entity = EAPEntityFactory<EAP3DSLDASM>.GetEntity(obj);
#line 259
}
else
#line 261
if (entity.FileType.ToLower() == "SLDPRT".ToLower())
#line 263
{
#line 265
entity = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(obj);
#line 267
}
else
#line 269
if (entity.FileType.ToLower() == "SLDDRW".ToLower())
#line 271
{
#line 273
entity = EAPEntityFactory<EAP3DSLDDRW>.GetEntity(obj);;
#line 275
}
// The link cache of the first-loaded instance passes to the returned one. When no specialised type
// matched, both are the same object.
entity.mLinkObjectOfToParents = templatedef.mLinkObjectOfToParents;
#line 253 "Entity\\Document\\Drawing\\EAPDrawingEntity.cs"
return entity;
#line 255
}
#line 257
return null;
#line 259
}
#line 7
#line 277
/// <summary>
/// Same dispatch as the overload above, but keyed by class id and object id instead of a stored
/// object.
/// </summary>
internal static IEAPDrawingEntity GetEntity(short classid, int objectid)
{
if(objectid == 0)
				return null;
else
#line 279
if(classid==EAPEntityFactory<EAPDrawingEntity>.ClassID)
#line 281
{
#line 283
return EAPEntityFactory<EAPDrawingEntity>.GetEntity(objectid);
#line 285
}
#line 287
if(classid==EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
#line 289
{
#line 291
return EAPEntityFactory<EAP2DDrawingEntity>.GetEntity(objectid);
#line 293
}
#line 295
if(classid==EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
#line 297
{
#line 299
return EAPEntityFactory<EAPCAPPDrawingEntity>.GetEntity(objectid);
#line 301
}
#line 303
if(classid==EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
#line 305
{
#line 307
EAP3DDrawingEntity entity= EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(objectid);
EAP3DDrawingEntity templatedef = entity;
// This overload checks for a null entity; the IGalvazoObject overload does not.
if(entity==null)return null;
#line 2 "Entity\\Document\\Drawing\\EAP3DDrawingEntity.cs"
if (entity.FileType.ToLower() == "SLDASM".ToLower())
#line 311
{
#line 313
entity = EAPEntityFactory<EAP3DSLDASM>.GetEntity(objectid);
#line 315
}
else
#line 317
if (entity.FileType.ToLower() == "SLDPRT".ToLower())
#line 319
{
#line 321
entity = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(objectid);
#line 323
}
else
#line 325
if (entity.FileType.ToLower() == "SLDDRW".ToLower())
#line 327
{
#line 329
entity = EAPEntityFactory<EAP3DSLDDRW>.GetEntity(objectid); ;
#line 331
}
// As above, the specialised entity takes over the generic instance's link dictionary.
entity.mLinkObjectOfToParents = templatedef.mLinkObjectOfToParents;
return entity;
#line 309 "Entity\\Document\\Drawing\\EAPDrawingEntity.cs"
}
#line 311
return null;
#line 313
}
#line 15
#line 26
internal IGalvazoLinkObject LinkObjectOfToParent(IGalvazoObject ParentObject)
{
// Returns the link cached for this parent, or null when none has been stored.
if(this.mLinkObjectOfToParents.ContainsKey(ParentObject))
{
return this.mLinkObjectOfToParents[ParentObject];
}
else
{
return null;
}
}
#line 17
#line 8
internal void LinkObjectOfToParent(IGalvazoObject ParentObject,IGalvazoLinkObject _LinkObject)
{
// Adds the link or replaces an existing one, so each parent has at most one cached link.
if(this.mLinkObjectOfToParents.ContainsKey(ParentObject))
{
this.mLinkObjectOfToParents[ParentObject]=_LinkObject;
}
else
{
this.mLinkObjectOfToParents.Add(ParentObject,_LinkObject);;
}
}
#line 20
#line 122
public Boolean IsContainToParentLink(IEAPEntityBase _OfParentEntity)
{
// The parent must be an EAPEntityBase whose RawObject is an IGalvazoObject, or the casts throw.
// The answer comes only from the local dictionary.
if (this.mLinkObjectOfToParents.ContainsKey((IGalvazoObject)((EAPEntityBase)_OfParentEntity).RawObject))
{
return true;
}
else
{
return false;
}
}
#line 131
/// <summary>
		/// 如果是父件是文件的情况下，删除和父件之间的链接关系
		/// </summary>
		/// <param name="_OfParentEntity"></param>
		/// <returns></returns>
		public Boolean DeleteToParentLink(IEAPEntityBase _OfParentEntity)
		{
			// A cast failure or an exception from Delete is caught and reported as false. If
			// Delete throws, the entry stays in the dictionary.
			try
			{
				if (this.mLinkObjectOfToParents.ContainsKey((IGalvazoObject)((EAPEntityBase)_OfParentEntity).RawObject))
				{
					// Deletes the stored link object and removes its entry from the cache.
					this.mLinkObjectOfToParents[(IGalvazoObject)((EAPEntityBase)_OfParentEntity).RawObject].Delete();
					this.mLinkObjectOfToParents.Remove((IGalvazoObject)((EAPEntityBase)_OfParentEntity).RawObject);
					return true;
				}
				return false;
			}
			catch 
			{
				return false;
			}
		}
		#line 10
#line 78
		/// <summary>
		/// 打印最新requzierfile...
		/// </summary>
		public void Print()
		{
			// Hands the master to the document manager's print call, or null when RawObject is not
			// a master.
			EAPLibEngine.Instance.CurSession.DocumentManager.PrintDocument(this.RawObject as IGalvazoMaster);
		}
#line 10
#line 331
/// <summary>
		/// 获得文档匹配的所有零件
		/// </summary>
		public List<CompositeEntity> GetLinkedParts()
		{
			List<CompositeEntity> composites = new List<CompositeEntity>();
			// Reads objects and links through the 'DrawingInPart' association, passing an empty
			// second argument. Each result becomes a pair of part entity and part-to-drawing link
			// entity. A null or empty result gives an empty list.
			IGalvazoReadOnlyCollection<IGalvazoCompositeObject> linkedParts = (RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("DrawingInPart", String.Empty);
			if (linkedParts != null && linkedParts.Count > 0)
			{
				foreach (IGalvazoCompositeObject mDrawingComposite in linkedParts)
				{
					composites.Add(new CompositeEntity(EAPEntityFactory<EAPPartEntity>.GetEntity(mDrawingComposite.RelatedOject), EAPEntityFactory<EAPPart2DrawingEntity>.GetEntity(mDrawingComposite.LinkObject)));
				}
			}
			return composites;
		}
#line 10
#line 351
/// <summary>
		/// 获得文档匹配的所有文件夹
		/// </summary>
		/// <returns></returns>
		public List<CompositeEntity> GetLinkedFolders()
		{
			List<CompositeEntity> list = new List<CompositeEntity>();
			// Same pattern through 'DocumentInFolder', but only the three listed folder classes
			// are wrapped. Composites of any other related class are skipped.
			IGalvazoReadOnlyCollection<IGalvazoCompositeObject> _Composites = (RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("DocumentInFolder", string.Empty);
			if (_Composites != null && _Composites.Count > 0)
			{
				foreach (IGalvazoCompositeObject mDrawingComposite in _Composites)
				{
					IEAPFolderEntity _Folder;
					if (mDrawingComposite.RelatedClassID ==EAPEntityFactory<EAPFolderEntity>.ClassID)
					{
						_Folder = EAPEntityFactory<EAPFolderEntity>.GetEntity(mDrawingComposite.RelatedOject);
					}
					else if (mDrawingComposite.RelatedClassID ==EAPEntityFactory<EAP3DFolderEntity>.ClassID)
					{
						_Folder = EAPEntityFactory<EAP3DFolderEntity>.GetEntity(mDrawingComposite.RelatedOject);
					}
					else if (mDrawingComposite.RelatedClassID ==EAPEntityFactory<EAPFolderOfProductEntity>.ClassID)
					{
						_Folder = EAPEntityFactory<EAPFolderOfProductEntity>.GetEntity(mDrawingComposite.RelatedOject);
					}
					else continue;
					list.Add(new CompositeEntity(_Folder, EAPEntityFactory<EAPFolder2DrawingEntity>.GetEntity(mDrawingComposite.LinkObject)));
				}
			}
			return list;
		}
#line 10
#line 385
/// <summary>
		/// 获得当前文件和父件之间的链接对象
		/// </summary>
		public IEAPFolder2DrawingEntity GetLink(IEAPFolderEntity parent)
		{
			IEAPFolder2DrawingEntity _Link = null;
			// Asks the session's object store for the link from the parent's raw object to this
			// one, and returns null when there is none. A parent that is not an EAPEntityBase
			// makes the as-cast null, so the RawObject access throws.
			IGalvazoLinkObject link = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(((parent as EAPEntityBase).RawObject as IGalvazoObject), (RawObject as IGalvazoObject));
			if (link != null)
			{
				_Link = EAPEntityFactory<EAPFolder2DrawingEntity>.GetEntity(link);
			}
			return _Link;
		}
#line 10
#line 401
/// <summary>
		/// 获得当前文件和父件之间的链接对象
		/// </summary>
		public IEAPPart2DrawingEntity GetLink(IEAPPartEntity parent)
		{
			IEAPPart2DrawingEntity _Link = null;
			// Same lookup as the folder overload, wrapped as a part-to-drawing link.
			IGalvazoLinkObject link = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(((parent as EAPEntityBase).RawObject as IGalvazoObject), (RawObject as IGalvazoObject));
			if (link != null)
			{
				_Link = EAPEntityFactory<EAPPart2DrawingEntity>.GetEntity(link);
			}
			return _Link;
		}
#line 7
#line 418
/// <summary>
/// Passes the file name to the raw object's signature call.
/// </summary>
public void DrawingSignature(string filename)
{
    (this.RawObject as IGalvazoObject).DrawingSignature(filename);
}
#line 15
public virtual bool CopyLastestChildFiles(string directory)
{
    // Copies the local check-out file into directory under the same name, overwriting any existing
    // file, when the file exists and directory differs from its parent folder. Example:
    // C:\co\a.sldprt and D:\w give D:\w\a.sldprt. The folder test is exact, case-sensitive string
    // equality.
    if (!String.IsNullOrEmpty(this.CheckOutPath) &&
        File.Exists(this.CheckOutPath) &&
        !Directory.GetParent(this.CheckOutPath).FullName.Equals(directory))
    {
        File.Copy(this.CheckOutPath, Path.Combine(directory, new FileInfo(this.CheckOutPath).Name), true);
    }
    // Returns true whenever no exception is thrown, whether or not a copy was made.
    return true;
}

}
}
