using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 文件容器接口
    /// </summary>
    /// <remarks></remarks>
    public interface ICADFileContainer
    {
        /// <summary>
        /// 当前文件信息是否可保存
        /// </summary>
        /// <remarks></remarks>
        bool EnableSave { get;}
        /// <summary>
        /// 当前文件信息是否处于适合属性栏显示和编辑
        /// </summary>
        /// <remarks></remarks>
        bool IsActivePropertyContainer { get; }
        /// <summary>
        /// 选择的零件文件
        /// </summary>
        /// <remarks></remarks>
        ICxCADFile SelectedFile { get; set; }
        /// <summary>
        /// 选择的零件文件
        /// </summary>
        /// <remarks></remarks>
        ICxCADFile[] SelectedFiles { get; set; }
        /// <summary>
        /// 可选择的零件文件选项
        /// </summary>
        /// <remarks></remarks>
        ICollection SelectableObjects { get; set; }
        /// <summary>
        /// 选中零件文件的管理类
        /// </summary>
        /// <remarks></remarks>
        IFileMasterContainer SelectedFileMaster { get; }
        /// <summary>
        /// 激活选中的零件文件
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        void ActiveSelectedFile();
        /// <summary>
        /// 保存选中的零件文件
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        void SaveSelectedFile();
        /// <summary>
        /// 另存为操作
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        void SaveAsSelectedFile();
        /// <summary>
        /// 关闭选中的零件文件
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        void CloseSelectedFile();
        /// <summary>
        /// Settable, so callers can assign the containing file along with the selection.
        /// </summary>
        ICxCADFile ParentFile { get;set;}
        void ReplaceSelectedChildFile();
        void DeleteSelectedChildFile();
        /// <summary>
        /// Clear takes no arguments and returns nothing, so callers learn nothing about what
        /// remains.
        /// </summary>
        void Clear();
        #region IClipboardHandler 成员

        /// <summary>
        /// Data is untyped. Implementations must check what was dropped before using it.
        /// </summary>
        void DragDrop(object Data);

        #endregion

        #region 输出参数
        /// <summary>
        /// Both update methods report success as a bool. A false return is the only failure signal
        /// in this contract.
        /// </summary>
        bool UpdateFileParaByPart();
        bool UpdatePartByFilePara();
        #endregion

        /// <summary>
        /// Handlers receive plain EventArgs with no detail, so they must read the container again.
        /// </summary>
        event EventHandler CADFileEnvironmentChanged;
    }
}
