/*
 * Acts as the command target for a selected repository object. It opens the object for editing or
 * viewing, deletes it, refreshes it, puts it on the shared clipboard, moves it through lifecycle
 * states and records files for masters. Edit first walks the object's links upward through search
 * and Subsearch to collect the products that use it, and that list decides whether the object
 * opens for update or only for view. Delete, Paste and RefreshEntity all end by raising
 * RefreshContainer. The lifecycle commands stamp EAPEntry.Instance.Refreshkey with the current
 * ticks and then refresh whichever view content and pad are active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.ConfigurationBase;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension;
using Infragistics.Win.UltraWinToolbars;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;

namespace SYDATO.A5.CAD.Integration.GUI.Controls{
    public partial class EntityContainer:IEntityContainer, SYDATO.A5.CAD.Integration.GUI.Interface.IClipboardHandler, IEAPAuthoorityObjectHandler, SYDATO.A5.CAD.Integration.GUI.Interface.IEntityBaseBehavior, IFileHostContainer, IFileHost, IFileMasterContainer, SYDATO.A5.CAD.Integration.GUI.Interface.IFileLifecycleHandler
    {
        public event EventHandler SelectedObjectChanged;
        public event EventHandler SelectedObjectPropertiesChanged;

        /// <summary>
        /// 创建对象实例
        /// </summary>
        public static EntityContainer GetEntityContainer(object selectedObject)
        {
            // A null argument, or one that is not an IGalvazoObject, yields a container with no
            // selection instead of an error.
            if (selectedObject == null || !(selectedObject is IGalvazoObject))
            {
                return new EntityContainer();
            }
            // Otherwise the new container's SelectedObject is set through the property
            // initializer.
            return new EntityContainer { SelectedObject = selectedObject as IGalvazoObject };
        }
        /// <summary>
        /// Collects the products that use select_object. Each link in input whose ClassName is
        /// ProductPartLink contributes its RoleAObject directly. Any other link whose RoleAObject
        /// differs from select_object is followed upward: that object's own links are fetched and
        /// handed to Subsearch. Example: a part linked from an assembly, which a ProductPartLink
        /// ties to product P, yields [P]. The returned list never holds the same object twice.
        /// </summary>
        public List<IGalvazoObject> search(IGalvazoReadOnlyCollection<IGalvazoLinkObject> input, IGalvazoObject select_object)
        {
            IGalvazoObject item = select_object;
            // Visited list passed by ref to every Subsearch call. An object reached along two
            // paths, or through a cycle of links, is therefore expanded only once.
            List<IGalvazoObject> exist_objects = new List<IGalvazoObject>();

            List<IGalvazoObject> return_objects = new List<IGalvazoObject>();
            if (!exist_objects.Contains(item))
            {
                exist_objects.Add(item);
            }
            else
            {
                return return_objects;
            }
            foreach (IGalvazoLinkObject item_caxobject in input)
            {
                if (item_caxobject.ClassName == "ProductPartLink")
                {
                    if (!return_objects.Contains(item_caxobject.RoleAObject))
                    {
                        return_objects.Add(item_caxobject.RoleAObject);
                    }
                }
                else
                {
                    // Links where the current object is itself RoleAObject are skipped. The walk
                    // follows only the other end of each link and never re-enters the object it is
                    // expanding.
                    if (item_caxobject.RoleAObject != item)
                    {
                        // The next level is found by asking the linked object for all of its
                        // links.
                        IGalvazoReadOnlyCollection<IGalvazoLinkObject> sub_input = item_caxobject.RoleAObject.RetrieveAllLinks();
                        // An object with no links, or a null link collection, ends that branch
                        // without recursing.
                        if (sub_input != null && 0 < sub_input.Count())
                        {
                            foreach (IGalvazoObject it in this.Subsearch(sub_input, item_caxobject.RoleAObject, ref exist_objects))
                            {
                                // Results from a branch are merged one by one, skipping any
                                // product already collected.
                                if (!return_objects.Contains(it))
                                {
                                    return_objects.Add(it);
                                }
                            }
                        }
                    }
                }
            }
            return return_objects;
        }
        /// <summary>
        /// Performs the same walk as search for each deeper level, but first checks the shared
        /// _exist_objects list. If select_object was visited before, it returns an empty list. This
        /// is what stops cycles, such as A linked to B and B linked back to A, from recursing
        /// forever.
        /// </summary>
        public List<IGalvazoObject> Subsearch(IGalvazoReadOnlyCollection<IGalvazoLinkObject> input, IGalvazoObject select_object, ref List<IGalvazoObject> _exist_objects)
        {
            IGalvazoObject item = select_object;
            List<IGalvazoObject> return_objects = new List<IGalvazoObject>();
            if (!_exist_objects.Contains(item))
            {
                _exist_objects.Add(item);
            }
            else
            {
                return return_objects;
            }
            foreach (IGalvazoLinkObject item_caxobject in input)
            {
                if (item_caxobject.ClassName == "ProductPartLink")
                {
                    if (!return_objects.Contains(item_caxobject.RoleAObject))
                    {
                        return_objects.Add(item_caxobject.RoleAObject);
                    }
                }
                else
                {
                    if (item_caxobject.RoleAObject != item)
                    {
                        IGalvazoReadOnlyCollection<IGalvazoLinkObject> sub_input = item_caxobject.RoleAObject.RetrieveAllLinks();
                        if (sub_input != null && 0 < sub_input.Count())
                        {
                            foreach (IGalvazoObject it in this.Subsearch(sub_input, item_caxobject.RoleAObject, ref _exist_objects))
                            {
                                if (!return_objects.Contains(it))
                                {
                                    return_objects.Add(it);
                                }
                            }
                        }
                    }
                }
            }
            return return_objects;
        }
        //编辑对象
        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "Edit", "")]
        public bool Edit()
        {
            // search already returns distinct objects, and this loop copies them into objects
            // while guarding against duplicates again. objects then holds every product that uses
            // SelectedObject.
            List<IGalvazoObject> objects = new List<IGalvazoObject>();
            var galvazoObjects = search(SelectedObject.RetrieveAllLinks(), SelectedObject);
            foreach (var obj in galvazoObjects)
            {
                if (!objects.Contains(obj))
                {
                    objects.Add(obj);
                }
            }

            // Editing is refused only when all of these hold: the selection came through a link
            // whose RoleBObject has class Part, the session's IsChangeOriginal flag is off, and
            // more than one product uses the object. Example: a part used by products P1 and P2
            // shows a message naming both and then opens ForView. A part used by a single product
            // opens ForUpdate.
            if (SelectedLink != null && SelectedLink.RoleBObject != null && SelectedLink.RoleBObject.ClassName == "Part" && !EAPEntry.Instance.CurrentSession.IsChangeOriginal && objects.Count() > 1)
            {
                // The message starts with the object's name, then lists each product name on its
                // own line.
                string message = SelectedObject.Name + "已被下列产品使用：\n产品名称";
                foreach (IGalvazoObject obj in objects)
                {
                    message = message + "\n" + obj.Name;
                }
                SYDATO.A5.Collection.ExMessage.Information("无法编辑!\n" + message);
                // Even when editing is refused, the object is still opened, in ForView mode. The
                // result reports whether OpenItems returned anything.
                return EAPObjectService.OpenItems(new System.Collections.ArrayList() { "Object", "ForView", SelectedObject, SelectedLink, _isref_node }) != null;
            }

            // The argument list is positional: kind, open mode, object, link and the _isref_node
            // flag, in the same order as the view branch above.
            return EAPObjectService.OpenItems(new System.Collections.ArrayList() { "Object", "ForUpdate", SelectedObject, SelectedLink, _isref_node }) != null;
        }

        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "Delete", "")]
        public bool Delete()
        {
            try
            {
                // With no selected mappers there is nothing to delete, so false is returned before
                // the user is asked anything.
                if (SelectedMappers == null || SelectedMappers.Count() <= 0)
                {
                    return false;
                }

                // Any answer other than OK cancels the whole delete before anything is changed.
                if (ExMessage.Question("确定要删除所选对象吗？") != DialogResult.OK)
                {
                    return false;
                }

                foreach (var mapper in SelectedMappers)
                {
                    // Entity and link are reloaded with Retrieve, and the link also with Refresh,
                    // before the delete decision is made.
                    if (mapper.Entity != null)
                    {
                        mapper.Entity.Retrieve();
                    }
                    if (mapper.LinkEntity != null)
                    {
                        mapper.LinkEntity.Refresh();
                        mapper.LinkEntity.Retrieve();
                    }

                    if (mapper.LinkEntity != null)
                    {
                        // A reference link is removed on its own and the referenced object
                        // survives. For any other link, the RoleBObject itself is deleted.
                        if (mapper.LinkEntity.IsReferenceLink() > 0)
                        {
                            mapper.LinkEntity.Delete();
                        }
                        else
                        {
                            mapper.LinkEntity.RoleBObject.Delete();

                        }
                        // The parent node is captured before LinkDeleteAfter is raised, because
                        // after the event the selected node may no longer have a parent to reach
                        // it through.
                        TreeNodeBase _node = null;
                        if(select_node != null)
                        {
                            _node = (TreeNodeBase)select_node.Parent;
                        }

                        // LinkDeleteAfter is raised only for link deletions; deleting a mapper's
                        // bare entity raises nothing here.
                        mapper.LinkEntity.RaiseEvent(EnumObjectEventTypes.LinkDeleteAfter);
                        if (select_node != null)
                        {
                            
                            // When the selected node has no parent after the event, the captured
                            // parent is refreshed instead. Any exception from that refresh is
                            // swallowed, so the remaining mappers are still processed.
                            if (select_node.Parent == null)
                            {
                                try
                                {
                                    _node.Refresh();
                                }
                                catch
                                {
                                    
                                }
                               
                            }
                        }
                        
                    }
                    else
                    {
                        // A mapper without a link has its Entity deleted directly.
                        mapper.Entity.Delete();
                    }
                }

                // Runs only after every mapper has been processed. An exception part way through
                // skips both refreshes and goes straight to the catch below.
                if (ParentContainer != null)
                {
                    ParentContainer.RefreshEntity();
                }
                if (RefreshContainer != null)
                {
                    // Listeners receive this container as sender with empty arguments.
                    RefreshContainer(this, EventArgs.Empty);
                }
                return true;
            }
            catch (Exception e)
            {
                //提示内容中的%s去掉。
                string _error_message = e.Message.Replace("%s", "");
                // Known failures are recognised by codes inside the message text and replaced with
                // fixed Chinese messages. Anything else is shown with the %s markers removed.
                // Every failure returns false.
                if (_error_message .Contains("83060118"))
                {
                    ExMessage.Error("对象非设计状态不能删除");
                }
                else if (e.Message.Contains("0x84040004"))
                {
                    ExMessage.Error("产品大类包含子产品大类或者产品时不能删除");
                }
                else
                {
                    ExMessage.Error(_error_message);
                }
                return false;
            }



        }

       

        public bool RefreshEntity()
        {
            // Every refresh stores the current tick count as a new Refreshkey value.
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            // When a tree node is present, only the node is refreshed. Without one, SelectedObject
            // and SelectedLink are each refreshed if set.
            if (_select_node != null)
            {
                _select_node.Refresh();
            }
            else
            {
                if (SelectedObject != null)
                {
                    SelectedObject.Refresh();
                }
                if (SelectedLink != null)
                {
                    SelectedLink.Refresh();
                }
            }

            if (RefreshContainer != null)
            {
                RefreshContainer(this, EventArgs.Empty);
            }
            // Always reports true; a failing refresh call surfaces as an exception instead.
            return true;
        }

        /// <summary>
        /// Raised at the end of a successful Delete and of every RefreshEntity, which Paste also
        /// calls.
        /// </summary>
        public event EventHandler RefreshContainer;


        //Cliboard技术实现:剪切、复制、引用、粘贴

        #region Clipboard IObjectHandler

        private bool HasClipboardBehaviors
        {
            get
            {
                try
                {
                    // True only when the selected object's class lists ClipBoardBehavior among its
                    // behaviors. A null behavior collection counts as false.
                    IGalvazoClass _class = this.SelectedObject.RawClass;
                    bool _class_has_behavior = false;
                    IGalvazoReadOnlyCollection<IGalvazoBehavior> _behaviors = _class.RefClassBehaviors;
                    if (_behaviors != null && _behaviors.ContainsKey("ClipBoardBehavior"))
                    {
                        _class_has_behavior = true;
                    }

                    return _class_has_behavior;
                }
                catch (Exception _e)
                {
                    // Any failure, including a null SelectedObject, is rethrown as a plain
                    // Exception that keeps only the original message.
                    throw new Exception(_e.Message);
                }
            }
        }

        private bool HasClipboardMethod(string method)
        {
            // Asks whether the current user is authorized for the given method name under
            // ClipBoardBehavior on the selected object.
            return EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(this.SelectedObject, "ClipBoardBehavior", method);
        }

        //剪切功能是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableCut
        {
            // Like every Enable flag below, this is an auto-property with a private setter, so
            // only this class can change it.
            get;
            private set;
        }

        //复制功能是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableCopy
        {
            get;
            private set;
        }

        //引用功能是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableBorrow
        {
            get;
            private set;
        }
        //粘贴功能是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnablePaste
        {
            get;
            private set;
        }
        //全部选择
        [PreMethodAttribute("EnableJudge")]
        public bool EnableSelectAll
        {
            get;
            private set;
        }

        //剪切功能
        [EAPClassBehaviorAuthorityttribute("ClipBoardBehavior", "Cut", "")]
        public void Cut()
        {
            //先清除剪切板内容
            EAPEntry.Instance.ClipBorad.ClearAll();

            //选择项添加至剪切板
            foreach (ObjectMapper _mapper in SelectedMappers)
            {
                // Clearing first means Cut replaces whatever was on the clipboard instead of
                // adding to it. Each selected item goes on as its link when it has one, and as its
                // entity otherwise.
                if (_mapper.LinkEntity != null)
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumCut, _mapper.LinkEntity as IDisplayObject));
                }
                else
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumCut, _mapper.Entity as IDisplayObject));
                }
            }
        }

        //复制
        [EAPClassBehaviorAuthorityttribute("ClipBoardBehavior", "Copy", "")]
        public void Copy()
        {
            //先清除剪切板内容
            EAPEntry.Instance.ClipBorad.ClearAll();

            //选择项添加至剪切板
            foreach (ObjectMapper _mapper in SelectedMappers)
            {
                // Uses the same selection rule as Cut, preferring the link over the entity; only
                // the clip type EnumCopy differs.
                if (_mapper.LinkEntity != null)
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumCopy, _mapper.LinkEntity as IDisplayObject));
                }
                else
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumCopy, _mapper.Entity as IDisplayObject));
                }
            }
        }

        //引用
        [EAPClassBehaviorAuthorityttribute("ClipBoardBehavior", "Reference", "")]
        public void Borrow()
        {
            //先清除剪切板内容
            EAPEntry.Instance.ClipBorad.ClearAll();

            //选择项添加至剪切板
            foreach (ObjectMapper _mapper in SelectedMappers)
            {
                // Places the same items as Cut and Copy, tagged EnumReferenced.
                if (_mapper.LinkEntity != null)
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumReferenced, _mapper.LinkEntity as IDisplayObject));
                }
                else
                {
                    EAPEntry.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.EnumReferenced, _mapper.Entity as IDisplayObject));
                }
            }
        }

        //粘贴
        public void Paste()
        {
            // Whatever is on the clipboard is pasted under SelectedObject. RefreshEntity then
            // reloads the selection and raises RefreshContainer.
            EntityUtility.Instance.Clipboard.PasteToHost(this.SelectedObject);
            RefreshEntity();
        }

        //全部选择
        public void SelectAll()
        {
        }

        #endregion

        #region StateControl
        //版本发布可用性判断
        [PreMethodAttribute("EnableJudge")]
        public bool EnableRelease
        {
            get;
            private set;
        }


        //重新制定
        [PreMethodAttribute("EnableJudge")]
        public bool EnableNewRelease
        {
            get;
            private set;
        } //产品的版本发布可用性判断
        [PreMethodAttribute("EnableJudge")]
        public bool EnableReleasePro
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableNewReleasePro
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableStateLock
        {
            get;
            private set;
        }
        //报废
        [PreMethodAttribute("EnableJudge")]
        public bool EnableObsolete
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool HasLifeCycleBehavior
        {
            get;
            private set;
        }

        //版本发布功能
        [EAPClassBehaviorAuthorityttribute("StateControl", "Release", "")]
        public void ReleaseSelectedEntity()
        {
            // Without a selected object the command does nothing, and nothing is refreshed.
            if (SelectedObject == null)
                return;
            
            // The transition runs with EnumTransactionMode.None. Refreshkey then gets new ticks,
            // and the active view content and pad are refreshed according to their type.
            EAPEntry.Instance.CurrentSession.LifecycleControl.Release(this.SelectedObject, EnumTransactionMode.None);
            
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;

            // Each type check is independent, so one active view content and one active pad can
            // both be refreshed. Views and pads of other types are left as they are.
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is FileDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as FileDisplayWrapper).RefreshSelectedElement();
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is CheckoutListDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as CheckoutListDisplayWrapper).ReloadCheckedOutFiles();
            }
            // A search pad reruns its search so its results show the new state; a product browser
            // refreshes only its selected element.
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is UltraSearchPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as UltraSearchPad).Run();//搜索结果刷新
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is ProdcutBrowserPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as ProdcutBrowserPad).RefreshSelectedElement(); //产品树节点刷新
            }
        }

        //版本重新制定功能
        [EAPClassBehaviorAuthorityttribute("StateControl", "Unrelease", "")]
        public void ReReleaseSelectedEntity()
        {
            if (SelectedObject == null)
                return;
            
            // Follows the same flow as ReleaseSelectedEntity but calls NewRelease instead of
            // Release. The refresh steps below match it line for line.
            EAPEntry.Instance.CurrentSession.LifecycleControl.NewRelease(this.SelectedObject, EnumTransactionMode.None);

            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is FileDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as FileDisplayWrapper).RefreshSelectedElement();
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is CheckoutListDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as CheckoutListDisplayWrapper).ReloadCheckedOutFiles();
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is UltraSearchPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as UltraSearchPad).Run();//搜索结果刷新
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is ProdcutBrowserPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as ProdcutBrowserPad).RefreshSelectedElement(); //产品树节点刷新
            }
        }

        //version obsolete
        [EAPClassBehaviorAuthorityttribute("StateControl", "Obsolete", "")]
        public void ObsoleteSelectedEntity()
        {
            if (SelectedObject == null)
                return;

            // Follows the same flow again, with Obsolete as the lifecycle transition.
            EAPEntry.Instance.CurrentSession.LifecycleControl.Obsolete(this.SelectedObject, EnumTransactionMode.None);
            
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is FileDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as FileDisplayWrapper).RefreshSelectedElement();
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is CheckoutListDisplayWrapper)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as CheckoutListDisplayWrapper).ReloadCheckedOutFiles();
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is UltraSearchPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as UltraSearchPad).Run();//搜索结果刷新
            }
            if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is ProdcutBrowserPad)
            {
                (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as ProdcutBrowserPad).RefreshSelectedElement(); //产品树节点刷新
            }
            
        }

        //判断选择的对象是都是设计态
        [PreMethodAttribute("EnableJudge")]
        public bool IsDesignState
        {
            get;
            private set;
        }
        #endregion

        public IGalvazoObject AuthorityObject
        {
            // Authority checks always use the current selection, so this is null when nothing is
            // selected.
            get { return this.SelectedObject; }
        }


        public IGalvazoObject SelectedFileHost
        {
            get;
            private set;
        }

        /// <summary>
        /// A host must be non-null, accepted by the document manager for file attachment, and of a
        /// class whose direct superclass is not named Document. Example: an object whose class
        /// derives directly from Document returns false even if files could be attached to it. A
        /// class with no superclass needs only the document manager's approval.
        /// </summary>
        public static bool CanBeFileHost(IGalvazoObject obj)
        {
            if (obj == null)
                return false;

            return EAPEntry.Instance.CurrentSession.DocumentManager.CanAttachFile(obj) && (obj.RawClass.SuperClass == null || !obj.RawClass.SuperClass.ClassName.Equals("Document"));
        }

        #region FileLifecycleHandler
        //导入按钮是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImport
        {
            get;
            private set;
        }

        //添加按钮是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableAssociate
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool PartEnableRelease
        {
            get;
            private set;
        }


        [PreMethodAttribute("EnableJudge")]
        public bool PartEnableNewRelease
        {
            get;
            private set;
        }
        //替换按钮是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableReplace
        {
            get;
            private set;
        }


        //导入本地文件到零件节点下是否可用
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportAsChild
        {
            get;
            private set;
        }

        #region 批量导入文档
        //判断是否可以批量导入.
        [PreMethodAttribute("EnableJudge")]
        public bool EnableLotImport
        {
            get;
            private set;
        }
        #endregion

        //导入当前文件（到零件节点下）
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportCurrentFile
        {
            get;
            private set;
        }

        //导入本地文件（到零件节点下）
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportLocalFile
        {
            get;
            private set;
        }

        //导文档至本地文件
        [PreMethodAttribute("EnableJudge")]
        public bool EnableExportDocuments
        {
            get;
            private set;
        }

        //导入当前文件（到产品树节点下）
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportCurrentFileAsChild
        {
            get;
            private set;
        }

        //导入本地文件（到产品树节点下）
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportLocalFileAsChild
        {
            get;
            private set;
        }

        //导入本地文件夹
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportLocalFolder
        {
            get;
            private set;
        }

        //导出
        [PreMethodAttribute("EnableJudge")]
        public bool EnableExport
        {
            get;
            private set;
        }

        //出图
        [PreMethodAttribute("EnableJudge")]
        public bool EnablePrint
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool IsProduct
        {
            get;
            private set;
        }

        //导入本地文件为零件
        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportAsPart
        {
            get;
            private set;
        }

        //新建文件
        [PreMethodAttribute("EnableJudge")]
        public bool EnableCreateNewFile
        {
            get;
            private set;
        }

        //根据模板新建文件
        [PreMethodAttribute("EnableJudge")]
        public bool EnableCreateNewFileFromTemplate
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportOnPart
        {
            get;
            private set;
        }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableImportOnDoctree
        {
            get;
            private set;
        }
        #endregion

        #region
        /// <summary>
        /// Gives rootmaster a record file from the first path in files whose file name equals the
        /// master's name, ignoring case. A master with no matching path gets no record file. The
        /// walk then descends into every child link, passing newpath along unchanged.
        /// </summary>
        private void RecordFile(IGalvazoMaster rootmaster,List<string> files,string newpath)
        {
            // FileInfo.Name drops the directory but keeps the extension, so dir\Part1.prt matches
            // a master named part1.prt.
            var record_files=files.Where(e=>new System.IO.FileInfo(e).Name.Equals(rootmaster.Name,StringComparison.OrdinalIgnoreCase));
            if(record_files.Count()>0)
            {
                string source_file=record_files.First();
                rootmaster.CurrentIterator.CreateRecordFile(source_file);

            }

            foreach(var link in rootmaster.Children)
            {
                // Recurses into every child; a child that is not an IGalvazoMaster arrives as null.
                this.RecordFile(link.RoleBObject as IGalvazoMaster, files,newpath);
            }
        }

        /// <summary>
        /// Records the file at the master's location only when it exists on disk and lies inside
        /// the work directory. A missing file, or one outside the work directory, ends the walk for
        /// that master and all its children.
        /// </summary>
        private void RecordFile(IGalvazoMaster master,ICxCADFile rootFile)
        {
            string path=master.GetValueAsString("location");
            if(!System.IO.File.Exists(path))
            {
                return;
            }
            if(EAPEntry.Instance.EAPApplication.EAPPathUtility.IsFileInWorkDirecotry(path) )
            {
                master.CurrentIterator.CreateRecordFile(path);

                foreach(var link in master.Children)
                {
                    // Children that are not masters are skipped. Each other child is checked by
                    // its own location in the same way.
                    var child=link.RoleBObject as IGalvazoMaster;
                    if(child!=null)
                    {
                        RecordFile(child,null);
                    }

                }
            }
        }
        //对文件递归操作
        private void RecordFileItrerate(IGalvazoMaster master, ICxCADFile file)
        {
            // Creates a record file from file.FullName for master. Each related file is then
            // paired with the child link whose RoleBObject name equals the file's name, compared
            // case-sensitively, and the walk recurses into that pair.
            master.CurrentIterator.CreateRecordFile(file.FullName);
            foreach (var cadfile in file.RelatedFile)
            {
                var linkmaster = master.Children.Where(m => m.RoleBObject.Name.Equals(cadfile.Name));
                // A related file with no matching child is ignored. When several children share a
                // name, only the first is used.
                if (linkmaster.Count() > 0)
                {
                    this.RecordFileItrerate(linkmaster.First().RoleBObject as IGalvazoMaster, cadfile);
                }
            }
        }

        #endregion
    }
}
