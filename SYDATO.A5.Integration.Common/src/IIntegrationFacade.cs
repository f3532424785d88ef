using System;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.Collection;

namespace SYDATO.A5.Integration.Common
{
    /// <summary>
    /// 应用集成门户：CAD二次开发接口与EAP服务之间的集成
    /// </summary>
    public interface IIntegrationFacade
    {
        void AddEventHandler(IIntegrationEvent handler);

        void RemoveEventHandler(IIntegrationEvent handler);

        /// <summary>
        /// CAD二次开发接口
        /// </summary>
        ICADInterface CADInterface { get; set; }

        /// <summary>
        /// EAP服务
        /// </summary>
        IEAPService EAPService { get; }

        /// <summary>
        /// 集成类型
        /// </summary>
        EnumCADIntegrationType CADIntegrationType { get; }

        bool IsLogin { get; }

        bool IsConnect { get; set; }

        /// <summary>
        /// 协同管理应用窗口句柄
        /// </summary>
        IntPtr WindowHandler { get; set; }

        /// <summary>
        /// CAD窗体句柄
        /// </summary>
        IntPtr WindowHandlerOfCAD { get; set; }

        int DefaultDrawType { get; set; }

        string NewFileLocationFullPath { get; set; }

        void RefreshMenus(ICADFile mCurrentFile = null);

        IEAPDrawingEntity GetDrawingByFilePath(string filepath);

        bool OpenFile(IEAPDrawingEntity entity);

        bool OpenIteratorFile(IEAPDrawingIteratorEntity entity);

        bool DeleteFile(IEAPDrawingEntity entity);

        bool Checkout(IEAPDrawingEntity entity);

        bool Checkin(IEAPDrawingEntity entity);

        bool CancelCheckout(IEAPDrawingEntity entity);

        bool SaveCurrentFile();

        bool AttachFileToTargetEntity(ICADFile file, IEAPEntityBase targetentity, bool aschild);

        IEAPDrawingEntity SaveToPart(string filepath, IEAPPartEntity part);

        IEAPDrawingEntity SaveToPartChild(string filepath, IEAPPartEntity part);

        IEAPDrawingEntity SaveToProductChild(string filepath, IEAPProductEntity product);

        IEAPDrawingEntity SaveToFolder(string filepath, IEAPFolderEntity folder);

        void NewFileToFolder(string templatefilepath, IEAPFolderEntity folder);

        void NewFileToPart(string templatefilepath, IEAPPartEntity part);

        void NewFileToPartChild(string templatefilepath, IEAPPartEntity part);

        void NewFileToProduct(string templatefilepath, IEAPProductEntity product);
    }
}
