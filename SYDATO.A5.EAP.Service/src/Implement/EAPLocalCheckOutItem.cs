/*
 * Describes one local checked-out file, built either from an Item element of checkout.xml or from
 * a drawing entity. In the XML form, each property reads its attribute on first access and caches
 * it. The not-yet-read marker is -1, the empty string or DateTime.MinValue. In the entity form,
 * the private CheckOutEntity setter fills the cache fields directly, so no XML is consulted.
 * CheckOutEntity resolves the server document for FileFullPath once. It keeps the document only
 * when it is checked out by this user on this computer and its ID equals DocID.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SYDATO.A5.EAP.Common;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.EAP.Service.Implement
{
/// <summary>
/// 本地切出文件类
/// </summary>
public class EAPLocalCheckOutItem
{
    /// <summary>
    /// Null for items built from an entity; each XML-backed getter checks it before reading.
    /// </summary>
    XmlElement mItemElement;
    int mFileID = -1;
    int mDocID = -1;
    string mDocName = "";
    string mClassName = "";
    string mFileFullPath = "";
    DateTime mDate = DateTime.MinValue;
    string mUserName = "";
    List<EAPLocalCheckOutItem> mXRef = null;
    public EAPLocalCheckOutItem(XmlElement _ItemElement)
    {
        mItemElement = _ItemElement;
    }
    public EAPLocalCheckOutItem(IEAPDrawingEntity _CheckOutEntity)
    {
        CheckOutEntity = _CheckOutEntity;
    }
    /// <summary>
    /// 文件ID
    /// </summary>
    public int FileID
    {
        get
        {
            if (mFileID == -1 && mItemElement != null)
            {
                // GetAttribute returns an empty string for a missing attribute, so int.Parse
                // throws when file_id is absent or not an integer; DocID behaves the same way.
                mFileID = int.Parse(mItemElement.GetAttribute("file_id"));
            }
            return mFileID;
        }
    }

    /// <summary>
    /// 文档ID
    /// </summary>
    public int DocID
    {
        get
        {
            if (mDocID == -1 && mItemElement != null)
            {
                mDocID = int.Parse(mItemElement.GetAttribute("doc_id"));
            }
            return mDocID;
        }
    }

    /// <summary>
    /// 文档名
    /// </summary>
    public string DocName
    {
        get
        {
            // An attribute that is itself empty is reread on every access, because empty is also
            // the not-read marker.
            if (mDocName == "" && mItemElement != null)
            {
                mDocName = mItemElement.GetAttribute("docname");
            }
            return mDocName;
        }
    }

    /// <summary>
    /// 类名
    /// </summary>
    public string ClassName
    {
        get
        {
            if (mClassName == "" && mItemElement != null)
            {
                mClassName = mItemElement.GetAttribute("classname");
            }
            return mClassName;
        }
    }

    /// <summary>
    /// 切出本文件路径
    /// </summary>
    public string FileFullPath
    {
        get
        {
            if (mFileFullPath == "" && mItemElement != null)
            {
                mFileFullPath = mItemElement.GetAttribute("filepath");
            }
            return mFileFullPath;
        }
        set
        {
            // An empty value, or an item without an element, leaves the path unchanged.
            if (value != "" && mItemElement != null)
            {
                mFileFullPath = value;
                mItemElement.SetAttribute("filepath", mFileFullPath);
            }
        }
    }


    /// <summary>
    /// 文件目录路径
    /// </summary>
    public string FilePath
    {
        get
        {
            if (FileFullPath != "")
            {
                // Removes the document name from the full path: C:\w\a.SLDPRT with DocName
                // a.SLDPRT gives C:\w\. Every occurrence of the name is removed, not only the
                // trailing one.
                return FileFullPath.Replace(DocName, "");
            }
            else
            {
                return "";
            }

        }
        set
        {
            // The directory must end with a separator, because DocName is appended to it directly.
            mFileFullPath = value + DocName;
            // An item built from an entity has no XML element to update.
            if (mItemElement != null)
            {
                mItemElement.SetAttribute("filepath", mFileFullPath);
            }
        }
    }

    /// <summary>
    /// 文件类型
    /// </summary>
    public string FileType
    {
        get
        {
            if (File.Exists(FileFullPath))
            {
                FileInfo info = new FileInfo(FileFullPath);
                // Returns the extension with its dot in upper case, e.g. ".SLDPRT", and an empty
                // string when the file is not on disk.
                return info.Extension.ToUpper();
            }
            else
            {
                return "";
            }
        }
    }


    public DateTime Date
    {
        get
        {
            if (mDate == DateTime.MinValue && mItemElement != null)
            {
                // Throws when the date attribute is missing or cannot be parsed as a date.
                mDate = DateTime.Parse(mItemElement.GetAttribute("date"));
            }
            return mDate;
        }
    }


    public string UserName
    {
        get
        {
            if (mUserName == "" && mItemElement != null)
            {
                mUserName = mItemElement.GetAttribute("username");
            }
            return mUserName;
        }
    }

    /// <summary>
    /// 根节点下属切出文件
    /// </summary>
    public List<EAPLocalCheckOutItem> XRef
    {
        get
        {
            if (mXRef == null)
            {
                mXRef = new List<EAPLocalCheckOutItem>();
                // Nested child elements of the Item describe referenced files, and those not on
                // disk are dropped. A text or comment node gives an item with no element and an
                // empty path, so File.Exists drops it too. This getter needs the XML form.
                XmlNodeList childList = mItemElement.ChildNodes;
                if (childList != null && childList.Count > 0)
                {
                    EAPLocalCheckOutItem item;
                    foreach (var child in childList)
                    {
                        item = new EAPLocalCheckOutItem(child as XmlElement);
                        if (File.Exists(item.FileFullPath))
                        {
                            mXRef.Add(item);
                        }
                    }
                }

            }
            return mXRef;
        }
    }

    bool mCheckOutEntityTag = false;
    IEAPDrawingEntity mCheckOutEntity = null;
    public IEAPDrawingEntity CheckOutEntity
    {
        get
        {
            // The lookup runs only once; the tag marks it as done, so a null result is cached too.
            if (!mCheckOutEntityTag)
            {
                mCheckOutEntityTag = true;
                SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoMaster master = EAPLibEngine.Instance.CurSession.DocumentManager.GetDocumentByCheckOutFile(this.FileFullPath);
                if (master != null)
                {
                    mCheckOutEntity = EAPDrawingEntity.GetEntity(master.ClassId, master.ObjectId);
                }
                if (mCheckOutEntity != null)
                {
                    // A document checked out by another user, checked out on another computer, or
                    // carrying an ID other than DocID counts as no match.
                    if (mCheckOutEntity.IsCheckoutByCurrentUser == false || mCheckOutEntity.IsCheckoutInCurrentComputer == false || mCheckOutEntity.ObjectID != this.DocID)
                    {
                        mCheckOutEntity = null;
                    }
                }
            }
            return mCheckOutEntity;

        }
        private set
        {
            mCheckOutEntity = value;
            mCheckOutEntityTag = true;
            mUserName = EAP3DSLDCommonController.CurSysUser.UserName;
            mDate = DateTime.Now;
            // Copies the identifying values from the entity, so the getters return them even
            // though no element exists.
            mFileFullPath = mCheckOutEntity.CheckOutPath;
            mDocName = mCheckOutEntity.Name;
            mDocID = mCheckOutEntity.ObjectID;
        }
    }

    public string ObjectKey
    {
        get
        {
            if (CheckOutEntity != null)
            {
                return CheckOutEntity.ObjectKey;
            }
            // Without a matching entity the key is DocName followed by DocID, e.g. "a.SLDPRT" and
            // 12 give "a.SLDPRT12".
            return this.DocName + this.DocID;
        }
    }
}
}
