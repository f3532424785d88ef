/*
 * Wraps a link object between a parent part and a child part and holds the link's attributes:
 * location, quantity, backup ratio, serial number and a reference flag. Each scalar attribute is
 * read once from RawObject and kept in a field, where a sentinel value (empty string,
 * int.MinValue, float.MinValue or a false tag) means "not yet loaded". Setters update the field
 * and write through to RawObject. Refresh reloads the raw object and resets every sentinel. Delete
 * removes reference links directly but asks the user before removing other links through lifecycle
 * control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 节点实体
    /// </summary>
    class EAPPart2PartEntity : EAPEntityBase<EAP.Common.IEAPEntityBaseEvent>, EAP.Common.IEAPPart2PartEntity
    {
        private string mAssemblyLocation = string.Empty;
        /// <summary>
        /// int.MinValue marks the quantity as unloaded, so a stored value equal to int.MinValue
        /// would be read again on every access.
        /// </summary>
        private int mAssemblyQuantity = int.MinValue;
        private float mBackupRatio = float.MinValue;
        private int mSerialNo = int.MinValue;
        private bool mReference = false;
        /// <summary>
        /// Set to true only by the Reference setter; until then every read of Reference goes back
        /// to RawObject.
        /// </summary>
        private bool mReferenceTag = false;

        private IEAPPartEntity mRefParentPart = null;
        private IEAPPartEntity mRefSubPart = null;

        #region 构造函数
        public EAPPart2PartEntity()
          : base()
        { }
        #endregion

        /// <summary>
        /// 类ID
        /// </summary>		
        public override short ClassID
        {
            get
            {
                return 1037;
            }
        }

        /// <summary>
        /// 中文名：位置坐标
        /// 英文名：AssemblyLocation
        /// 类型：String
        /// </summary>
        public string AssemblyLocation
        {
            get
            {
                // An empty stored location is read again on each access, because empty also serves
                // as the unloaded marker.
                if (mAssemblyLocation == string.Empty)
                {
                    mAssemblyLocation = RawObject.GetValueAsString("AssemblyLocation");
                }
                return mAssemblyLocation;
            }
            set
            {
                mAssemblyLocation = value;
                RawObject.SetValue("AssemblyLocation", mAssemblyLocation);
            }
        }
        /// <summary>
        /// 中文名：零部件数量
        /// 英文名：AssemblyQuantity
        /// 类型：Integer
        /// </summary>
        public int AssemblyQuantity
        {
            get
            {
                if (mAssemblyQuantity == int.MinValue)
                {
                    // TryParse writes 0 into the field when parsing fails, so a blank or
                    // non-numeric quantity reads as 0 and is then cached.
                    int.TryParse(RawObject.GetValueAsString("AssemblyQuantity"), out mAssemblyQuantity);
                }
                return mAssemblyQuantity;
            }
            set
            {
                mAssemblyQuantity = value;
                RawObject.SetValue("AssemblyQuantity", mAssemblyQuantity);
            }
        }
        /// <summary>
        /// 中文名：余量比率
        /// 英文名：BackupRatio
        /// 类型：Float
        /// </summary>
        public float BackupRatio
        {
            get 
            {
                if (mBackupRatio == float.MinValue)
                {
                    // As with quantity, a failed parse leaves 0, which is then cached.
                    float.TryParse(RawObject.GetValueAsString("BackupRatio"), out mBackupRatio);
                }
                return mBackupRatio;
            }
            set 
            {
                mBackupRatio = value;
                RawObject.SetValue("BackupRatio", mBackupRatio);
            }
        }
        /// <summary>
        /// 中文名：序号
        /// 英文名：serialNo
        /// 类型：Integer
        /// </summary>
        public int SerialNo
        {
            get 
            {
                if (mSerialNo == int.MinValue)
                {
                    // A failed parse stores 0, so an unreadable serial number reads as 0 from then
                    // on.
                    int.TryParse(RawObject.GetValueAsString("serialNo"), out mSerialNo);
                }
                return mSerialNo;
            }
            set 
            {
                mSerialNo = value;
                RawObject.SetValue("serialNo", mSerialNo);
            }
        }
        /// <summary>
        /// 中文名：是否为参考
        /// 英文名：reference
        /// 类型：Boolean
        /// </summary>
        public bool Reference
        {
            get
            {
                if (!mReferenceTag)
                {
                    // TryParse below always overwrites this value and gives false when the stored
                    // text is not "True" or "False", ignoring case. The tag stays false, so the
                    // attribute is read again on every access.
                    mReference = true;
                    bool.TryParse(RawObject.GetValueAsString("reference"), out mReference);
                }
                return mReference;
            }
            set 
            {
                mReferenceTag = true;
                mReference = value;
                RawObject.SetValue("reference", mReference);
            }
        }

        public int QulificationID
        {
            get
            {
                // The value goes through ToString and int.Parse, so a missing or non-numeric
                // QUALIFICATION_ID throws instead of giving a default.
                return int.Parse(RawObject.GetValue("QUALIFICATION_ID").ToString());
            }
            set { RawObject.SetValue("QUALIFICATION_ID", value); }
        }

        /// <summary>
        /// 中文名：父节点
        /// 英文名：RefParentPart
        /// 类型：IEAPPartEntity
        /// </summary>
        public IEAPPartEntity RefParentPart
        {
            get
            {
                if (null == mRefParentPart)
                {
                    // The parent part is role A of the link and the child part (below) is role B;
                    // the RawObject must be an IGalvazoLinkObject or this throws.
                    mRefParentPart = EAPEntityFactory<EAPPartEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleAObjectID);
                }
                return mRefParentPart;
            }
            set
            {
                mRefParentPart = value;
            }
        }

        /// <summary>
        /// 中文名：子节点
        /// 英文名：RefSubPart
        /// 类型：IEAPPartEntity
        /// </summary>
        public IEAPPartEntity RefSubPart
        {
            get 
            {
                if (mRefSubPart == null)
                {
                                        Debug.WriteLine("RefSubPart" + System.DateTime.Now.ToString());
                    // Role B of the link is the child part; the lookup goes through the part
                    // factory cache, and the Debug lines around it record timestamps.
                    mRefSubPart = EAPEntityFactory<EAPPartEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleBObjectID);
                    Debug.WriteLine("RefSubPart2" + System.DateTime.Now.ToString());
                }
                return mRefSubPart;
            }
            set 
            {
                mRefSubPart = value;
            }
        }

        #region 系统方法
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
            // Resetting the sentinels after base.Refresh makes each property read its attribute
            // again from the refreshed RawObject; the cached part entities are dropped as well.
            mReferenceTag = false;
            mAssemblyQuantity = int.MinValue;
            mAssemblyLocation = string.Empty;
            mBackupRatio = float.MinValue;
            mRefParentPart = null;
            mRefSubPart = null;
            mSerialNo = int.MinValue;
        }
        public override void Delete()
        {
            // Reading Reference may load it from RawObject; reference links are deleted at once
            // without asking the user.
            if (this.Reference)
            {
                RawObject.Delete();
            }
            else
            {
                // A non-reference link is removed through the session's lifecycle control only
                // when the user answers Yes; any other answer leaves the link in place.
                if (MessageBox.Show(LangHelper.GetString("EAPServiceComfirmDel"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Remove(RawObject, EnumTransactionMode.StayConnect);
                }
            }
        }

        #endregion
    }
}
