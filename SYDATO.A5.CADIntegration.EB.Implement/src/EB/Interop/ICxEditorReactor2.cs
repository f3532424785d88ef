/*
 * Declares the managed view of a native dual COM callback interface that the editor host calls to
 * report file, database, command, undo, xref, layout and window events. Because the interface is
 * ComImport, no managed implementation lives here: the runtime maps each method to a native vtable
 * slot by declaration order and, for late-bound callers, to its DispId. Every inherited member is
 * redeclared with new so that the whole slot sequence of the base interfaces appears in this one
 * declaration, which a ComImport interface needs because its base interfaces' slots are not laid
 * out for it.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    #region COM Interface Define
    /// <summary>
    /// The Guid is the identity used by QueryInterface. TypeIdentifierAttribute with no arguments
    /// marks this as an embeddable type whose equivalence to other declarations is decided by that
    /// Guid, so the Guid must keep matching the native interface. InterfaceIsDual places the
    /// members below after the IUnknown and IDispatch slots, in the order written, so inserting or
    /// reordering a member moves every later slot and sends calls to the wrong native method.
    /// </summary>
    [ComImport, Guid("68F9186C-FC37-4F4F-B44F-031597D58E02"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifierAttribute()]
    public interface ICxEditorReactor2 : ICxEditorReactor, ICxEventReactor, ICxReactorBase
    {
        /// <summary>
        /// DispIds fall into four blocks, each counting up by one per member: the inner-reactor
        /// members here, the database notifications from dwgFileOpened, the editor notifications
        /// from unknownCommand, and the close and layout group from beginDocClose. Adding a member
        /// at the end of a block leaves every other DispId as it is, but it still shifts the vtable
        /// slots of everything declared after it.
        /// </summary>
        [DispId(536805377)]
        new void PutInnerReactor([In] uint i_pCrxReactor);
        [DispId(536805378)]
        new uint GetInnerReactor();
        [DispId(536805379)]
        new void RemoveInnerReactor();
        /// <summary>
        /// Database arguments are marshaled as COM interface pointers, which the runtime wraps in a
        /// runtime callable wrapper for managed code. File names arrive as BSTR, and a null BSTR
        /// becomes a null string.
        /// </summary>
        [DispId(805240833)]
        new void dwgFileOpened([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);
        [DispId(805240834)]
        new void initialDwgFileOpenComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240835)]
        new void databaseConstructed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240836)]
        new void databaseToBeDestroyed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240837)]
        new void beginSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsIntendedName);
        [DispId(805240838)]
        new void saveComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsActualName);
        [DispId(805240839)]
        new void abortSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240840)]
        new void beginDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240841)]
        new void abortDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240842)]
        new void dxfInComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240843)]
        new void beginDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240844)]
        new void abortDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240845)]
        new void dxfOutComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        /// <summary>
        /// beginInsert1 and beginInsert2 differ only in their middle argument. One takes a block
        /// name string, the other an object received as a raw IUnknown, which managed code sees as
        /// a plain object with no typed interface and must query itself.
        /// </summary>
        [DispId(805240846)]
        new void beginInsert1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsBlockName, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240847)]
        new void beginInsert2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGeMatrix3d, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240848)]
        new void otherInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcDbIdMapping, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240849)]
        new void abortInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(805240850)]
        new void endInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(805240851)]
        new void wblockNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        /// <summary>
        /// In these two-database calls the destination comes first and the source second, and
        /// beginWblock1 takes its point object last. Swapping the database arguments still compiles
        /// but delivers each database to the wrong native parameter.
        /// </summary>
        [DispId(805240852)]
        new void beginWblock1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGePoint3d);
        [DispId(805240853)]
        new void beginWblock2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240854)]
        new void beginWblock3([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240855)]
        new void otherWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240856)]
        new void abortWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(805240857)]
        new void endWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(805240858)]
        new void beginWblockObjects([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240859)]
        new void beginDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240860)]
        new void beginDeepCloneXlation([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240861)]
        new void abortDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240862)]
        new void endDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240863)]
        new void partialOpenNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240864)]
        new void beginAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsChar, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240865)]
        new void otherAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)]  ICxDbDraft i_pFrom);
        [DispId(805240866)]
        new void abortAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);
        [DispId(805240867)]
        new void endAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft pTo);
        [DispId(805240868)]
        new void redirected([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240869)]
        new void comandeered([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240870)]
        new void beginRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240871)]
        new void abortRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240872)]
        new void endRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240873)]
        new void xrefSubCommandStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240874)]
        new void xrefSubCommandAborted([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(805240875)]
        new void preXrefLockFile([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        /// <summary>
        /// The array argument is an unsigned 32-bit value and not a marshaled array, so managed
        /// code receives only the number itself.
        /// </summary>
        [DispId(1073676289)]
        new void unknownCommand([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr, [In] uint i_pAcDbVoidPtrArray);
        [DispId(1073676290)]
        new void commandWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(1073676291)]
        new void commandEnded([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(1073676292)]
        new void commandCancelled([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(1073676293)]
        new void commandFailed([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(1073676294)]
        new void lispWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_firstLine);
        [DispId(1073676295)]
        new void lispEnded();
        [DispId(1073676296)]
        new void lispCancelled();
        [DispId(1073676297)]
        new void beginClose([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);
        [DispId(1073676298)]
        new void beginDwgOpen([In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);
        [DispId(1073676299)]
        new void endDwgOpen([In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDb);
        /// <summary>
        /// A bool parameter on a COM interop interface marshals by default as VARIANT_BOOL, where
        /// true is -1 and false is 0. Adding a MarshalAs for a 4-byte bool would change the
        /// argument layout the native caller uses.
        /// </summary>
        [DispId(1073676300)]
        new void sysVarChanged([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName, [In] bool i_vbsuccess);
        [DispId(1073676301)]
        new void sysVarWillChange([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName);
        /// <summary>
        /// The xref item callbacks share a pattern: the host database, an integer activity code,
        /// then either a block id as an unsigned 32-bit value or a path as BSTR.
        /// xrefSubcommandPathItem is the only member of this group without a host database
        /// argument.
        /// </summary>
        [DispId(1073676302)]
        new void xrefSubcommandBindItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        [DispId(1073676303)]
        new void xrefSubcommandAttachItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In, MarshalAs(UnmanagedType.BStr)] string i_bsPath);
        [DispId(1073676304)]
        new void xrefSubcommandOverlayItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In, MarshalAs(UnmanagedType.BStr)] string i_bsPath);
        [DispId(1073676305)]
        new void xrefSubcommandDetachItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        [DispId(1073676306)]
        new void xrefSubcommandPathItem([In] int i_iactivity, [In] uint i_pblockId, [In, MarshalAs(UnmanagedType.BStr)] string i_bsNewPath);
        [DispId(1073676307)]
        new void xrefSubcommandReloadItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        [DispId(1073676308)]
        new void xrefSubcommandUnloadItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        /// <summary>
        /// The undo callbacks carry the integer activity code. Auto and control add a flag, and
        /// undoSubcommandNumber adds a count.
        /// </summary>
        [DispId(1073676309)]
        new void undoSubcommandAuto([In] int i_iactivity, [In] bool i_vbstate);
        [DispId(1073676310)]
        new void undoSubcommandControl([In] int i_iactivity, [In] bool i_vboption);
        [DispId(1073676311)]
        new void undoSubcommandBegin([In] int i_iactivity);
        [DispId(1073676312)]
        new void undoSubcommandEnd([In] int i_iactivity);
        [DispId(1073676313)]
        new void undoSubcommandMark([In] int i_iactivity);
        [DispId(1073676314)]
        new void undoSubcommandBack([In] int i_iactivity);
        [DispId(1073676315)]
        new void undoSubcommandNumber([In] int i_iactivity, [In] int i_iNum);
        [DispId(1073676316)]
        new void pickfirstModified();
        [DispId(1073676317)]
        new void layoutSwitched([In, MarshalAs(UnmanagedType.BStr)] string i_bsnewLayoutName);
        /// <summary>
        /// Window handles and click points are passed as plain unsigned 32-bit values with no
        /// marshaling. Managed code receives the number exactly as the native side supplied it.
        /// </summary>
        [DispId(1073676318)]
        new void docFrameMovedOrResized([In] uint i_phwndDocFrame, [In] bool i_vbMoved);
        [DispId(1073676319)]
        new void mainFrameMovedOrResized([In] uint i_phwndMainFrame, [In] bool i_vbMoved);
        [DispId(1073676320)]
        new void beginDoubleClick([In] uint i_pclickPoint);
        [DispId(1073676321)]
        new void beginRightClick([In] uint i_pclickPoint);
        [DispId(1073676322)]
        new void toolbarBitmapSizeWillChange([In] bool i_vbLarge);
        [DispId(1073676323)]
        new void toolbarBitmapSizeChanged([In] bool i_vbLarge);
        /// <summary>
        /// As with the other id and pointer arguments, the id array comes through as a single
        /// unsigned 32-bit value and not as a managed collection.
        /// </summary>
        [DispId(1073676324)]
        new void objectsLazyLoaded([In] uint i_pidArray);
        [DispId(1073676325)]
        new void beginQuit();
        [DispId(1073676326)]
        new void quitAborted();
        [DispId(1073676327)]
        new void quitWillStart();
        [DispId(1073676328)]
        new void modelessOperationWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_bscontextStr);
        [DispId(1073676329)]
        new void modelessOperationEnded([In, MarshalAs(UnmanagedType.BStr)] string i_bscontextStr);
        [DispId(1073676330)]
        new void cmdIUnkModified([In, MarshalAs(UnmanagedType.BStr)] string i_bsCommand);
        [DispId(1073676331)]
        new void viewChanged();
        /// <summary>
        /// This last block adds document-close and layout notifications. layoutToBeSwitched takes
        /// both the old and the new layout name, while layoutSwitched above takes only the new one.
        /// </summary>
        [DispId(1342111745)]
        new void beginDocClose([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);
        [DispId(1342111746)]
        new void docCloseAborted([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);
        [DispId(1342111747)]
        new void docCloseWillStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);
        [DispId(1342111748)]
        new void layoutToBeSwitched([In, MarshalAs(UnmanagedType.BStr)] string i_bsoldLayoutName, [In, MarshalAs(UnmanagedType.BStr)] string i_bsnewLayoutName);
        /// <summary>
        /// Unlike the frame handles above, this view handle is declared as a signed int. The value
        /// marshals bit for bit, so comparing it with one of the uint handles needs an explicit
        /// cast.
        /// </summary>
        [DispId(1342111749)]
        new void dwgViewResized([In] int i_hwndDwgView);
    }
    #endregion
}
