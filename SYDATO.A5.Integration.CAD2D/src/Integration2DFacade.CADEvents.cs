/*
 * Turns CAD events into notifications for the host window and performs the upload step of saving a
 * drawing to the server. Most handlers only post a numeric custom message through
 * SendCustomMessage; OnSaveAs and OnLogout change state first (the mNeedSaveAs flag, the event
 * registration). UploadLastSavedFile(string) is called by SaveFileToTarget in the core part of
 * this class. It reads mNeedSaveAs and CADInterface.CurrentFile, asks listeners for a target
 * through EventSender.OnSaveFile, saves a local copy, attaches it through SaveFile, and reopens
 * the result with OpenFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.Collection;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.Integration.CAD2D
{
    /// <summary>
    /// 2D应用集成类Integration2DFacade下部分代码集中存放地
    /// </summary>
    public partial class Integration2DFacade
    {
        #region CAD二次开发接口事件监听
        #region 登录|退出|保存|打开|激活事件响应

        /// <summary>
        /// Each handler posts a fixed number to WindowHandler. Some events share a number: module
        /// change and document activation both send 9, and save and save-as both send 6.
        /// </summary>
        public void OnCADModuleChanged()
        {
            SendCustomMessage(9);
        }

        public void OnCheckIn()
        {
            SendCustomMessage(3);
        }

        public void OnCheckOut()
        {
            SendCustomMessage(4);
        }

        public void OnCancelCheckOut()
        {
            SendCustomMessage(5);
        }

        public void OnDragDrop()
        {
            SendCustomMessage(10);
        }

        public void OnHelp()
        {
            SendCustomMessage(11);
        }

        public void OnLogin()
        {
            SendCustomMessage(7);
        }

        public void OnLogout()
        {
            // Unregistering before the message is posted means no further CAD events reach this
            // instance once logout has been announced.
            CADInterface.RemoveEventHandler(this);
            SendCustomMessage(1);
        }

        public void OnOption()
        {
            SendCustomMessage(2);
        }

        public void OnSave()
        {
            SendCustomMessage(6);
        }

        public void OnSaveAs()
        {
            // This handler posts the same number as OnSave, so save-as is told apart only by this
            // flag, which UploadLastSavedFile reads and resets.
            mNeedSaveAs = true;
            SendCustomMessage(6);
        }

        public void OnAbout()
        {
            MessageBox.Show("Get about.");
        }
        #endregion

        #region CAD接口其他事件
        public void OnCreateNewFile(ICADFile file)
        {
            try
            {
                // The NewFileTo* methods set SaveTarget; when none is pending, the created file is
                // left untouched.
                if (null == SaveTarget) return;

                file.SaveTarget = SaveTarget;
                IEAPPartEntity part = file.SaveTarget as IEAPPartEntity;
                if (null != part)
                {
                    IDictionary dicAll = null;
                    // Only part targets have their properties copied into the new file's title
                    // block and frame; folder and product targets are only assigned.
                    UpdateFileByPart(file, part, ref dicAll);
                }
                // Clearing the target makes it apply to one created file only; an exception thrown
                // before this line leaves it set for the next file.
                SaveTarget = null;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("OnCreateNewFile Error:" + ex.ToString());
            }
        }

        public void OnOpenExistFile(ICADFile file)
        {

        }
        #endregion
        #endregion
        #region 应用集成门户接口
        public void OnDocumentSaved(SYDATO.A5.CAD.Common.ICADFile cadFile)
        {
           
        }

        public void OnDocumentActive(SYDATO.A5.CAD.Common.ICADFile cadFile)
        {
            // Clears the guard that OpenFile sets around file.Active() before notifying the host.
            mIsDoingActive = false;
            SendCustomMessage(9);
        }

        /// <summary>
        /// 最后保存的文件
        /// </summary>
        private ICADFile LastSavedFile
        {
            get { return mLastSavedFile; }
            set { mLastSavedFile = value; }
        }

        public void UploadLastSavedFile()
        {
        }

        /// <summary>
        /// 将当前文件保存到集成门户
        /// </summary>
        /// <param name="filepath">文件保存路径</param>
        private void UploadLastSavedFile(string filepath)
        {
            // The method works on the CAD's current file rather than on a file passed in, so that
            // file must be the active one.
            ICADFile currentFile = CADInterface.CurrentFile;
            if (null == currentFile) return;

            IEAPDrawingEntity drawing = null;
            try
            {
                drawing = EAPService.GetDrawingByCheckOutPath(currentFile.FilePath);
            }
            catch
            {
                drawing = null;
            }

            // A drawing found by its checkout path is saved in place to filepath and nothing is
            // uploaded, unless a save-as was requested.
            if (null != drawing && !mNeedSaveAs)
            {
                //已出库图纸，直接保存到出库路径
                currentFile.SaveAs(filepath);
                return;
            }

            IEAPEntityBase target = currentFile.SaveTarget as IEAPEntityBase;
            bool cancel = false;
            bool asChild = false;
            // A file that is neither new nor being saved-as has nothing to upload here.
            if (!currentFile.IsNew && !mNeedSaveAs) return;

            string newFileName = Path.GetFileName(filepath);
            if (mNeedSaveAs)
            {
                // Save-as drops the previous target so the OnSaveFile listeners pick a fresh one;
                // the flag is reset before the dialog, so cancelling does not leave it pending.
                target = null;
            }
            mNeedSaveAs = false;

            CADInterface.EnableApplication(false);
            int fileType = currentFile.FileType;
            int oldDrawType = m_DefaultDrawType;
            // Listeners may change every ref argument (target, name, child flag, cancel, file type
            // and the default drawing type that SaveFile will use) while the CAD window is
            // disabled.
            EventSender.OnSaveFile(ref target, ref newFileName, ref asChild, ref cancel, ref fileType, ref m_DefaultDrawType);
            if (cancel || null == target)
            {
                CADInterface.EnableApplication(true);
                RefreshMenus(currentFile);
                return;
            }
            CADInterface.EnableApplication(true);

            string newExt = "";
            if (newFileName.LastIndexOf(".") != -1)
            {
                newExt = newFileName.Substring(newFileName.LastIndexOf("."));
            }
            string oldExt = filepath.Substring(filepath.LastIndexOf("."));
            // Example: filepath C:\T\g\A.dwg with the chosen name B gives C:\T\g\B.dwg, because a
            // name without an extension takes the old one; a name of B.dxf keeps .dxf.
            string newFilePath = Path.GetDirectoryName(filepath) + "\\" + newFileName;
            if ((null == newExt || newExt.Trim().Length <= 0) && newExt != oldExt)
            {
                newFilePath += oldExt;
            }

            currentFile.SaveAs(newFilePath, fileType);
            IEAPDrawingEntity newDrawing = SaveFile(target, newFilePath, asChild);
            // Restores the drawing type from before the dialog, so the listener's choice applies
            // to this attachment only.
            m_DefaultDrawType = oldDrawType;
            if (null != newDrawing)
            {
                currentFile.IsDirty = false;
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "UploadLastSavedFile", "上传成功后关闭文件.."));
                // After a successful attach, the local copy is closed with its dirty flag cleared
                // and the server drawing is reopened under OpenFile's rules.
                currentFile.Close();
                OpenFile(newDrawing);
            }
            else
            {
                Debug.WriteLine(LangHelper.GetString("SaveNotSucceed"));
            }
        }
        #endregion 应用集成门户密封方法

    }
}
