using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{

    #region IEAPDrawingEntity接口定义
    /// <summary>
    ///  抽象图纸类
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7801")]
    public interface IEAPDrawingEntity : IEAPEntityBase
    {
        /// <summary>
        ///  获取临时路径
        /// </summary>
        string TempFilePath
        {
            // Read-only. Per its comment it is a temporary path, and CheckOutPath is the separate
            // check-out location.
            get;
        }

        /// <summary>
        /// 获取/设置 图纸号 
        /// </summary> 
        string DrawNo
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 在文件仓库中存放的相对路径 
        /// </summary> 
        string Location
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 存储在文件仓库中的文件名 
        /// </summary> 
        string FileName
        {
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 图档类型 
        /// </summary> 
        string FileType
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 对象名 
        /// </summary> 	
        string Name
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 描述 
        /// </summary> 
        string Description
        {
            set;
            get;
        }

        /// <summary>
        /// 获取 当前被锁定的人员 
        /// </summary> 
        IEAPPersonEntity CurrentLockUser
        {
            // Read-only. It can be set only by the implementation, through CheckOut or
            // UnDoCheckOut.
            get;
        }

        /// <summary>
        /// 获取图档的check状态
        /// </summary>
        StateExtEnum CheckInOutState
        {
            // The value is one of the three StateExtEnum members: NewFile, CheckIn or CheckOut.
            get;
        }

        /// <summary>
        /// 获取 当前文档版本的迭代号
        /// </summary>
        string IteratorNo
        {
            get;
        }

        /// <summary>
        /// 获取 当前文档CheckOut后的路径，如不存在返回Null
        /// </summary>
        string CheckOutPath
        {
            // Per its comment this returns null when no check-out location exists, so callers must
            // test for null before using it as a path.
            get;
        }

        /// <summary>
        /// 当前文件Check In
        /// </summary>
        bool CheckIn();

        /// <summary>
        /// 当前文件Check Out
        /// </summary>
        string CheckOut();

        /// <summary>
        /// 当前文件Undo CheckOut
        /// </summary>
        bool UnDoCheckOut();

        /// <summary>
        /// 将当前文档对象版本提交升级
        /// </summary>
        bool Release();

        /// <summary>
        /// 升级新的图纸
        /// </summary>
        /// <returns></returns>
        bool NewRelease();

        /// <summary>
        /// 下载文件到指定的本地目录
        /// </summary>
        /// <param name="TargetDirectory">下载文件的目标目录</param>
        /// <param name="IsConvert">是否转换文件到非二进制格式</param>
        bool DownLoadFile(string TargetDirectory, bool IsConvert);

        /// <summary>
        /// 打开当前CheckOut路径下的文件
        /// </summary>
        void OpenCheckOutFile();

        /// <summary>
        /// 获取当前图纸对象所在所有历史版本的Drawing数组,正常情况下长度为当前版本号的V节点数+1
        /// </summary>
        /// <returns></returns>
        IEAPDrawingIteratorEntity[] GetHistoryDrawings();

        /// <summary>
        /// 判断文档是否是当前用户Check out
        /// </summary>
        bool IsCheckoutByCurrentUser
        {
            // This asks about the user, and IsCheckoutInCurrentComputer asks about the machine.
            // The two can differ, for example when the same user checked out on another computer.
            get;
        }

        /// <summary>
        /// 判断文档是否是本机Check out
        /// </summary>
        bool IsCheckoutInCurrentComputer
        {
            get;
        }

        /// <summary>
        /// 当前实体对象是否在指定的Parent父对象下有链接信息
        /// </summary>
        /// <param name="_OfParentEntity">指定的父对象实体引用</param>
        bool IsContainToParentLink(IEAPEntityBase _OfParentEntity);

        /// <summary>
        /// 删除当前实体对象与指定的父对象的Link链接记录
        /// </summary>
        /// <param name="_OfParentEntity">指定的父对象实体引用</param>
        bool DeleteToParentLink(IEAPEntityBase _OfParentEntity);

        /// <summary>
        /// 除文档外所有文件打印
        /// </summary>
        void Print();

        /// <summary>
        /// This overload takes the drawing-specific event interface. Because IEAPDrawingEntityEvent
        /// derives from IEAPEntityBaseEvent, a handler of that type binds here rather than to the
        /// base AddEventHandler.
        /// </summary>
        void AddEventHandler(IEAPDrawingEntityEvent handler);

        /// <summary>
        /// 取得已链接的零件和其关联对象
        /// </summary>
        List<CompositeEntity> GetLinkedParts();

        /// <summary>
        /// 取得已链接的文件夹和其关联对象
        /// </summary>
        List<CompositeEntity> GetLinkedFolders();

        /// <summary>
        /// 获取图纸的一个与某文件夹的链接
        /// </summary>
        IEAPFolder2DrawingEntity GetLink(IEAPFolderEntity parent);

        /// <summary>
        /// 获取图纸的一个与某零件的链接
        /// </summary>
        IEAPPart2DrawingEntity GetLink(IEAPPartEntity parent);

        /// <summary>
        /// 图纸数字签名
        /// </summary>
        /// <param name="filename"></param>
        void DrawingSignature(string filename);
    }
    #endregion

    #region IEAPDrawingEntityEvent接口定义
    /// <summary>
    /// 构件图纸事件接口
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5271B4D6-1B18-4D9D-9C2E-E6242F2E0958")]
    public interface IEAPDrawingEntityEvent : IEAPEntityBaseEvent
    {
        /// <summary>
        /// 图纸Check In之前触发
        /// </summary>
        void OnBeforeCheckIn(ref bool cancel);
        /// <summary>
        /// 图纸Check Out之前触发
        /// </summary>
        void OnBeforeCheckOut(ref bool cancel);
        /// <summary>
        /// 图纸Undo CheckOut之前触发
        /// </summary>
        void OnBeforeUndoCheckOut(ref bool cancel);
        /// <summary>
        /// 图纸Open之后触发
        /// </summary>
        void OnAfterOpen(string filepath);
        /// <summary>
        /// 图纸Check In之后触发
        /// </summary>
        void OnAfterCheckIn();
        /// <summary>
        /// 图纸Check Out之后触发
        /// </summary>
        void OnAfterCheckOut(string filepath);
        /// <summary>
        /// 图纸Undo CheckOut之后触发
        /// </summary>
        void OnAfterUndoCheckOut();
    }
    #endregion    
}
