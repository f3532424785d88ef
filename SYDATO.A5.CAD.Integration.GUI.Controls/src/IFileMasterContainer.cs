/*
 * Contract for the selected file master. On top of IFileLifecycleHandler it adds design copy,
 * shortcut creation, printing, a save-as flag, and replacing files with the latest versions.
 */
using System;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IFileMasterContainer : IFileLifecycleHandler
    {
        IGalvazoMaster SelectedMaster { get;}

        /// <summary>
        /// 是否可以插入到当前装配中
        /// </summary>
        bool EnableInsetToCurrentAsm { get; }

        /// <summary>
        /// 是否可以设计复制
        /// </summary>
        bool EnableDesignCopy { get; }
        /// <summary>
        /// The only settable member of this interface.
        /// </summary>
        bool FileSaveAsed { get; set; }

        bool DesignCopy();
        void CreateShortcut();

        void Print();
        event EventHandler SelectedMasterChanged;
        /// <summary>
        ///检出文件，包括关联文件
        /// </summary>
        /// <returns>替换文件列表的文件名（文件绝对路径））</returns>
        string[] ReplaceLastestFiles();
    }
}
