/*
 * Represents one locally checked-out drawing on the first page, built either from a saved XML
 * element or from a live drawing entity. Element-backed items read each attribute on first access
 * and cache it, using -1, an empty string or DateTime.MinValue to mean "not yet read".
 * Entity-backed items fill those fields at construction through the private CheckOutEntity setter.
 * CheckOutEntity resolves the drawing once through the global controller's EAP service, and XRef
 * and ObjectKey both depend on that result.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    public class LocalCheckOutItem
    {
        private XmlElement mItemElement = null;

        public LocalCheckOutItem(XmlElement _ItemElement)
        {
            this.mItemElement = _ItemElement;
        }

        /// <summary>
        /// The entity must not be null, because the setter reads its properties. FileID and
        /// ClassName keep their defaults since no element is stored.
        /// </summary>
        public LocalCheckOutItem(IEAPDrawingEntity _CheckOutEntity)
        {
            this.CheckOutEntity = _CheckOutEntity;
        }

        private int mFileID = -1;

        public int FileID
        {
            get
            {
                if ((mFileID == -1) && (this.mItemElement != null))
                {
                    // int.Parse throws if the attribute is missing or not a number, because
                    // GetAttribute returns an empty string for a missing attribute.
                    mFileID = int.Parse(this.mItemElement.GetAttribute("file_id"));
                }
                return mFileID;
            }
        }

        private int mDocID = -1;

        public int DocID
        {
            get
            {
                if ((mDocID == -1) && (this.mItemElement != null))
                {
                    mDocID = int.Parse(this.mItemElement.GetAttribute("doc_id"));
                }
                return mDocID;
            }
        }

        private string mDocName = "";

        public string DocName
        {
            get
            {
                // If the attribute itself is empty, the marker stays in place and the attribute is
                // read again on every access.
                if ((mDocName == "") && (this.mItemElement != null))
                {
                    mDocName = this.mItemElement.GetAttribute("docname");
                }
                return mDocName;
            }
        }

        private string mClassName = "";

        public string ClassName
        {
            get
            {
                if ((mClassName == "") && (this.mItemElement != null))
                {
                    mClassName = this.mItemElement.GetAttribute("classname");
                }
                return mClassName;
            }
        }
        private string mFilePath = "";

        public string FilePath
        {
            get
            {
                if ((mFilePath == "") && (this.mItemElement != null))
                {
                    mFilePath = this.mItemElement.GetAttribute("filepath");
                }
                return mFilePath;
            }
        }

        public string FileType
        {
            get
            {
                return "";
            }
        }

        private DateTime mDate = DateTime.MinValue;

        public DateTime Date
        {
            get
            {
                if ((mDate == DateTime.MinValue) && (this.mItemElement != null))
                {
                    // DateTime.Parse follows the current culture and throws on an empty or
                    // unparsable value.
                    mDate = DateTime.Parse(this.mItemElement.GetAttribute("date"));
                }
                return mDate;
            }
        }

        private string mUserName = "";

        public string UserName
        {
            get
            {
                if ((mUserName == "") && (this.mItemElement != null))
                {
                    mUserName = this.mItemElement.GetAttribute("username");
                }
                return mUserName;
            }
        }

        private List<LocalCheckOutItem> mXRef = null;

        public List<LocalCheckOutItem> XRef
        {
            get
            {
                if (mXRef == null)
                {
                    this.mXRef = new List<LocalCheckOutItem>();
                    // An item built from an entity has no element, and then the list stays
                    // empty.
                    XmlNodeList list = (this.mItemElement != null) ? this.mItemElement.ChildNodes : null;
                    if ((list != null) &&
                        (list.Count > 0))
                    {
                        // Each child node becomes an item and triggers its own service lookup
                        // through CheckOutEntity. A non-element child becomes a null element
                        // through the as cast. Any child that does not resolve to a valid
                        // check-out is dropped.
                        foreach (object objXmlElement in list)
                        {
                            LocalCheckOutItem item = new LocalCheckOutItem(objXmlElement as XmlElement);
                            if (item.CheckOutEntity != null)
                            {
                                this.mXRef.Add(item);
                            }
                        }
                    }
                }
                return mXRef;
            }
        }

        private bool mCheckOutEntityTag = false;

        private IEAPDrawingEntity mCheckOutEntity = null;

        public IEAPDrawingEntity CheckOutEntity
        {
            get
            {
                // The flag makes the lookup run only once; a null result is cached as well and
                // never retried.
                if (!mCheckOutEntityTag)
                {
                    mCheckOutEntityTag = true;
                    mCheckOutEntity = GlobalController.CurDesktopController.EAPService.GetDrawingByCheckOutPath(this.FilePath);
                    if (mCheckOutEntity != null && mCheckOutEntity.Exists())
                    {
                        // The drawing is kept only when all three conditions hold: checked out by
                        // the current user, on this computer, and with ObjectID equal to DocID.
                        // For example, a drawing with ObjectID 42 found for an item whose doc_id
                        // is 41 is discarded.
                        if (!mCheckOutEntity.IsCheckoutByCurrentUser || !mCheckOutEntity.IsCheckoutInCurrentComputer || mCheckOutEntity.ObjectID != this.DocID)
                        {
                            mCheckOutEntity = null;
                        }
                    }
                    else
                    {
                        mCheckOutEntity = null;
                    }
                }

                return mCheckOutEntity;
            }

            // Setting the flag here makes the getter return this entity without the ownership
            // checks. The user name and date come from the current user and the current time, not
            // from the entity.
            private set
            {
                mCheckOutEntity = value;
                this.mCheckOutEntityTag = true;
                this.mUserName = GlobalController.CurDesktopController.EAPService.CurSysUser.UserName;
                this.mDate = DateTime.Now;
                this.mFilePath = mCheckOutEntity.CheckOutPath;
                this.mDocName = mCheckOutEntity.Name;
                this.mDocID = mCheckOutEntity.ObjectID;
            }
        }

        public string ObjectKey
        {
            get
            {
                string result;
                // On first use, reading CheckOutEntity here may trigger the service lookup.
                if (CheckOutEntity != null)
                {
                    result = this.CheckOutEntity.ObjectKey;
                }
                else
                {
                    // The fallback key joins name and ID with no separator. For example, DocName
                    // "Bracket" and DocID 42 give "Bracket42".
                    result = this.DocName + this.DocID;
                }

                return result;
            }
        }
    }
}
