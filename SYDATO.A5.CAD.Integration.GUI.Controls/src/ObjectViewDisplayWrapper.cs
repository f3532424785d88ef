/*
 * Hosts an ObjectEditor control as a workbench view and decides from its Arguments list whether to
 * show, update or create an object. The constructor wires the editor's context menu and mode
 * change to the workbench and subscribes to ArgumentsChanged. When arguments arrive, the optional
 * reference flag is pushed to the editor first, then PopulateDataWhenLoad dispatches on the
 * scenario string. Edit, Save and Cancel forward to the editor, retitle the tab and refresh the
 * workbench tool menus. The isadd flag, set only by the add scenario, makes the next Save close
 * the tab.
 */
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.Data;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.SystemMan;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using System;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.Common.PropertyGrid;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Controls.PropertyGrid;
using SYDATO.A5.CAD.Integration.GUI.Core.PermissionService;
using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;


namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 对象显示与修改Wrapper
    /// </summary>
    public class ObjectViewDisplayWrapper : AbstractViewContent, IEntityEditable, IEAPAuthoorityObjectHandler, IHasEntityContainer
    {
        /// <summary>
        /// The hosted control that every property and command forwards to; Dispose sets it to null.
        /// </summary>
        ObjectEditor editor;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ObjectViewDisplayWrapper()
        {
            editor = new ObjectEditor();
            // Hands the editor the base class's menu getter, so it can ask for the workbench's
            // main context menu when needed.
            editor.GetMainContextMenu = new Func<ContextMenuStrip>(base.GetMainContextMenu);
            editor.ModeChanged += new EventHandler(ModeChanged);
            // Data is loaded from ArgumentsChanged rather than here, because PopulateDataWhenLoad
            // reads Arguments, which are set after construction.
            HockEvent(true);
        }

        TreeNodeBase select_node;

        bool m_isref;

        public bool isRef
        {
            get { return m_isref; }
            set { m_isref = value; }
        }

        private void HockEvent(bool flag)
        {
            if (flag)
            {
                this.ArgumentsChanged += new EventHandler(ObjectViewDisplayWrapper_ArgumentsChanged);
            }
            else
            {
                this.ArgumentsChanged -= new EventHandler(ObjectViewDisplayWrapper_ArgumentsChanged);
            }
        }

        private void ObjectViewDisplayWrapper_ArgumentsChanged(object sender, EventArgs e)
        {
            // Arguments[4] is optional; with only four items isRef keeps its previous value, which
            // is false on a new instance. For example, five items ending in true set it to true
            // before population.
            if (Arguments.Count > 4)
                isRef = Convert.ToBoolean(Arguments[4]);
            editor.SetIsRef(isRef);
            PopulateDataWhenLoad();
        }

        #region IWorkbenchWindowManipulatable Members

        public void ModeChanged(object sender, EventArgs e)
        {            
            // The cast assumes the sender is an ObjectEditor; each ToolStrip directly inside it is
            // refreshed, so command states follow the new mode.
            foreach (Control c in (sender as ObjectEditor).Controls)
            {
                if (c is ToolStrip)
                {
                    ICSharpCode.Core.ToolbarService.UpdateToolbar(c as ToolStrip);
                }
            }
        }

        public EnumMode CurrentMode
        {
            get
            {
                return this.editor.CurrentMode;
            }
        }

        #endregion

        #region IViewContent Members

        public override string Category
        {
            get
            {
                return "ObjectEditor";
            }
        }

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return editor;
            }
        }

        public override void InitializeUIAfterCreated()
        {

        }

        public override void PopulateDataWhenLoad()
        {
            // Arguments layout: [1] is the scenario string, [2] the owning IGalvazoObject, and [3]
            // either a link object or a class, or null.
            if (Arguments[1].Equals("ForView")) //查看单个对像
            {
                if (Arguments[3] != null)
                    editor.ShowObject(Arguments[3] as IGalvazoLinkObject);
                else
                    editor.ShowObject(Arguments[2] as IGalvazoObject);
                // The title always comes from Arguments[2], even when a link object was shown.
                this.TitleName = (Arguments[2] as IGalvazoObject).Name;
                if (string.IsNullOrEmpty(TitleName))
                    TitleName = "无名称的文件";
            }
            else if (Arguments[1].Equals("ForUpdate")) //修改单个对像
            {
                if (Arguments[3] != null)
                    editor.UpdateObject(Arguments[3] as IGalvazoLinkObject);
                else
                    editor.UpdateObjectOnly(Arguments[2] as IGalvazoObject);
                this.TitleName = "修改" + (Arguments[2] as IGalvazoObject).Name;
            }
            else if (Arguments[1].Equals("ForAdd")) //添加单个对像，只能为单个对像创建关联对像
            {
                //根据关联对像获取关联关系，然后显示属性修改界面
                IGalvazoClassBase otherClass = Arguments[3] as IGalvazoClassBase;
                IGalvazoLinkClass linkClass;
                IGalvazoClass galvazoClass;
                // If [3] is a link class, the new object's class is that link's ClassB; otherwise
                // [3] is taken as the target class and the link is looked up between the owner's
                // class and it.
                if (otherClass is IGalvazoLinkClass)
                {
                    linkClass = otherClass as IGalvazoLinkClass;
                    galvazoClass = linkClass.ClassB;
                }
                else//不为关联对像，则新建的为普通对像
                {
                    linkClass = EAPEntry.Instance.CurrentSession.MetaInfo.GetLinkClass((Arguments[2] as IGalvazoObject).ClassId, otherClass.ClassId);
                    galvazoClass = otherClass as IGalvazoClass;
                }

                // A null link, whether from a failed lookup or a wrong argument type, aborts
                // creation with an exception.
                if (linkClass == null)
                    throw new Exception("传入的参数错误，无法获取关联关系！");
                editor.CreateObject(Arguments[2] as IGalvazoObject, galvazoClass);
                this.TitleName = "新建" + linkClass.RoleBExtName;
                /*添加时负责的对象删除后，编目界面的确定按钮也不可用*/
                (editor.CurrentObject as IDisplayObject).Deleted += (sender, e) =>
                {
                    Control.Enabled = false;
                };
                isadd = true;
            }
            else
            {
                ExMessage.Information("未知的场景参数");//出错返回
            }
        }

        bool isadd = false;
        public override void Dispose()
        {
            editor.Dispose();
            editor = null;
        }

        public override string ContentContextMenu
        {
            get
            {
                return "/CM/Workbench/Contents/ObjectEditor/ContextMenu";
            }
        }

        public override bool Equals(System.Collections.ArrayList items)
        {
            return items.Count > 0 && items[0].Equals("Object");
        }

        #endregion

        #region IEntityEditable Members

        public bool EnableEdit
        {
            // Editing can only start from View mode and only when the editor's entity container
            // allows edits.
            get { return !ValueChanged && editor.EntityContainer.Editable; }
        }

        public bool ValueChanged
        {
            // Any mode other than View counts as having pending changes.
            get { return editor.CurrentMode != EnumMode.View; }
        }

        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "View", "")]
        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "Edit", "")]
        public void Edit()
        {
            editor.Edit();
            this.TitleName = "编辑属性 " + editor.CurrentObject.Name;
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();           
        }

        public void Save()
        {
            editor.Save();
            this.TitleName = "查看属性 " + editor.CurrentObject.Name;
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();

            //编辑点保存时关闭当前页签
            if (isadd)
            {
                WorkbenchWindow.CloseWindow(true);
                isadd = false;
            }
        }

        public void Cancel()
        {
            // Outside Update mode, Cancel closes the window before the editor cancels. In Update
            // mode the window stays open and the editor falls back to viewing.
            if (this.editor.CurrentMode != EnumMode.Update)
                this.WorkbenchWindow.CloseWindow(false);
            editor.Cancel();
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
            isadd = false;
        }

        #endregion

        #region IAuthoorityObjectHandler Members

        public IGalvazoObject AuthorityObject
        {
            get { return editor.CurrentObject; }
        }

        #endregion

        #region IHasEntityContainer Members

        public EntityContainer EntityContainer
        {
            get { return editor.EntityContainer; }
        }
        #endregion
    }

    
}
