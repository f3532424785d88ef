/*
 * Holds previously opened files as a flat display folder with no subfolders. Entities are its only
 * children: LoadChildFolders returns null, and deserialization sets Children to null.
 * Serialization writes name, type, creation time, children and entities. The deserializing
 * constructor reads back all of these except the children, then drops local files whose Exist flag
 * is false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.DAO.ModelFactory;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Config
{
    [Serializable]
    public sealed class OpenHistoryFolder : AbstractDisplayFolder, ISerializable
    {
        public OpenHistoryFolder(IDisplayFolder parent)
            : base(parent, FolderType.OpenedFilesFolder)
        {
        }

        public override string DefaultName
        {
            get
            {
                return FolderType.ToString();
            }
        }

        public override List<IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            // Returns null rather than an empty list, so callers must handle null.
            return null;
        }

        public override List<IDisplayObject> LoadChildObjects(bool reload = false)
        {
            return this.Entities;
        }

        #region ISerializable 成员

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("FolderType", this.FolderType);
            info.AddValue("CreateTime", this.CreateTime);

            // Children is written here but is not read back by the deserializing constructor.
            info.AddValue("Children", this.GetChildFolders(), typeof(List<IDisplayFolder>));
            info.AddValue("Entities", this.GetChildObjects(), typeof(List<IDisplayObject>));
        }

        public OpenHistoryFolder(SerializationInfo info, StreamingContext context)
        {
            this.Name = info.GetString("Name");
            this.FolderType = info.GetValue("FolderType", typeof(FolderType)) as FolderType;
            this.CreateTime = info.GetDateTime("CreateTime");

            this.Entities = info.GetValue("Entities", typeof(List<IDisplayObject>)) as List<IDisplayObject>;
            this.Children = null;
            // Drops EAPLocalFile entries whose Exist is false, so the restored history lists only
            // files reported as present; other entity types are kept.
            foreach (IDisplayObject e in this.GetChildObjects())
            {
                if (e is EAPLocalFile && (e as EAPLocalFile).Exist == false)
                    this.Entities.Remove(e);
            }
        }

        #endregion

        #region 系统缺省的和用户添加目录的区分
        public override bool ReadOnly
        {
            get
            {
                // Negative FolderType IDs mark the history folder read-only.
                return FolderType.ID < 0;
            }
        }
        #endregion
    }
}
