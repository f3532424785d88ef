/*
 * Declares a COM-imported callback interface that adds to ICxEditorReactor2 three members for an
 * inner reactor value and a long run of void notifications, each taking only [In] arguments. Most
 * notifications carry the affected drawing database as an ICxDbDraft interface pointer and text as
 * BSTR strings. Some values arrive as raw 32-bit unsigned integers or untyped IUnknown objects,
 * which the marshaler passes through without conversion. The interface holds no state and enforces
 * no call order or pairing between begin, abort and end notifications; any such tracking belongs
 * to the implementing class.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    /// <summary>
    /// With ComImport and TypeIdentifier, the runtime treats this type as equivalent to any other
    /// declaration carrying the same Guid, so the Guid must not change. Slots are assigned in
    /// declaration order after the base interface's members, so adding, removing or reordering a
    /// member shifts every later slot and breaks the binding.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("8A296B58-F393-4998-87DB-DCE6F47CBF59")]
    public interface ICxEditorReactor3 : SYDATO.EB.Interop.ICxEditorReactor2
    {
        /// <summary>
        /// The argument is a plain uint, not a managed reference, so the marshaler does no
        /// reference counting or conversion on it; what the number refers to, and keeping it valid,
        /// are left to both sides.
        /// </summary>
        [DispId(0x1FFF0001)]
        void PutInnerReactor([In] uint i_pCrxReactor);

        /// <summary>
        /// Returns the same 32-bit form that PutInnerReactor takes; nothing in this declaration
        /// ties the result to the last value put.
        /// </summary>
        [DispId(0x1FFF0002)]
        uint GetInnerReactor();

        /// <summary>
        /// Takes no argument, so it acts on whatever inner reactor the implementation currently
        /// holds.
        /// </summary>
        [DispId(0x1FFF0003)]
        void RemoveInnerReactor();

        /// <summary>
        /// Every member in the 0x2FFF block takes at least one ICxDbDraft, marshaled as a COM
        /// interface pointer. Each DispId is what a late-bound IDispatch caller uses to reach a
        /// member, so each must stay unique and unchanged. A null BSTR file name arrives as a null
        /// string.
        /// </summary>
        [DispId(0x2FFF0001)]
        void dwgFileOpened([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);

        [DispId(0x2FFF0002)]
        void initialDwgFileOpenComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0003)]
        void databaseConstructed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0004)]
        void databaseToBeDestroyed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The intended name here and the actual name in saveComplete are separate arguments, so
        /// code tracking a save should take the final name from saveComplete; abortSave passes no
        /// name at all.
        /// </summary>
        [DispId(0x2FFF0005)]
        void beginSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsIntendedName);

        [DispId(0x2FFF0006)]
        void saveComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsActualName);

        [DispId(0x2FFF0007)]
        void abortSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0008)]
        void beginDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0009)]
        void abortDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF000A)]
        void dxfInComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF000B)]
        void beginDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF000C)]
        void abortDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF000D)]
        void dxfOutComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// Destination database first, source last; the middle argument is a block name here,
        /// whereas beginInsert2 passes a COM object in that position.
        /// </summary>
        [DispId(0x2FFF000E)]
        void beginInsert1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsBlockName, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        /// <summary>
        /// An argument marshaled as IUnknown arrives typed as object with no managed type
        /// information, so it must be cast to a COM interface or passed on unchanged.
        /// </summary>
        [DispId(0x2FFF000F)]
        void beginInsert2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGeMatrix3d, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        /// <summary>
        /// The mapping argument is likewise an untyped IUnknown object, placed between the
        /// destination and source databases.
        /// </summary>
        [DispId(0x2FFF0010)]
        void otherInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcDbIdMapping, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(0x2FFF0011)]
        void abortInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(0x2FFF0012)]
        void endInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(0x2FFF0013)]
        void wblockNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// Unlike beginInsert1, the source database comes second and the untyped point object comes
        /// last.
        /// </summary>
        [DispId(0x2FFF0014)]
        void beginWblock1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGePoint3d);

        [DispId(0x2FFF0015)]
        void beginWblock2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// Same destination-then-source order as beginWblock1, but without the point argument.
        /// </summary>
        [DispId(0x2FFF0016)]
        void beginWblock3([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(0x2FFF0017)]
        void otherWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0018)]
        void abortWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(0x2FFF0019)]
        void endWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(0x2FFF001A)]
        void beginWblockObjects([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF001B)]
        void beginDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF001C)]
        void beginDeepCloneXlation([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF001D)]
        void abortDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF001E)]
        void endDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF001F)]
        void partialOpenNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The string sits between the destination and source databases, matching beginInsert1's
        /// layout.
        /// </summary>
        [DispId(0x2FFF0020)]
        void beginAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsChar, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(0x2FFF0021)]
        void otherAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(0x2FFF0022)]
        void abortAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(0x2FFF0023)]
        void endAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft pTo);

        [DispId(0x2FFF0024)]
        void redirected([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0025)]
        void comandeered([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0026)]
        void beginRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0027)]
        void abortRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0028)]
        void endRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF0029)]
        void xrefSubCommandStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF002A)]
        void xrefSubCommandAborted([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(0x2FFF002B)]
        void preXrefLockFile([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The 0x3FFF block carries command and editor events; most of them pass names or flags
        /// rather than a database. The second argument here is a raw uint, not a marshaled array.
        /// </summary>
        [DispId(0x3FFF0001)]
        void unknownCommand([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr, [In] uint i_pAcDbVoidPtrArray);

        [DispId(0x3FFF0002)]
        void commandWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);

        [DispId(0x3FFF0003)]
        void commandEnded([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);

        [DispId(0x3FFF0004)]
        void commandCancelled([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);

        [DispId(0x3FFF0005)]
        void commandFailed([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);

        /// <summary>
        /// lispEnded and lispCancelled take no arguments, so an implementation that needs this
        /// first line later has to keep it itself.
        /// </summary>
        [DispId(0x3FFF0006)]
        void lispWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_firstLine);

        [DispId(0x3FFF0007)]
        void lispEnded();

        [DispId(0x3FFF0008)]
        void lispCancelled();

        [DispId(0x3FFF0009)]
        void beginClose([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);

        [DispId(0x3FFF000A)]
        void beginDwgOpen([In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);

        [DispId(0x3FFF000B)]
        void endDwgOpen([In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDb);

        /// <summary>
        /// A bool in a COM interface method marshals by default as VARIANT_BOOL, so the native true
        /// value -1 arrives as true.
        /// </summary>
        [DispId(0x3FFF000C)]
        void sysVarChanged([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName, [In] bool i_vbsuccess);

        [DispId(0x3FFF000D)]
        void sysVarWillChange([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName);

        /// <summary>
        /// In the xref item members, the integer activity code is passed through as given. The
        /// block is sometimes a raw uint id and sometimes a BSTR path.
        /// </summary>
        [DispId(0x3FFF000E)]
        void xrefSubcommandBindItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);

        [DispId(0x3FFF000F)]
        void xrefSubcommandAttachItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In, MarshalAs(UnmanagedType.BStr)] string i_bsPath);

        [DispId(0x3FFF0010)]
        void xrefSubcommandOverlayItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In, MarshalAs(UnmanagedType.BStr)] string i_bsPath);

        [DispId(0x3FFF0011)]
        void xrefSubcommandDetachItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);

        /// <summary>
        /// Unlike its sibling xref members, this one has no host database argument.
        /// </summary>
        [DispId(0x3FFF0012)]
        void xrefSubcommandPathItem([In] int i_iactivity, [In] uint i_pblockId, [In, MarshalAs(UnmanagedType.BStr)] string i_bsNewPath);

        [DispId(0x3FFF0013)]
        void xrefSubcommandReloadItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);

        [DispId(0x3FFF0014)]
        void xrefSubcommandUnloadItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);

        /// <summary>
        /// The undo members all start with the same integer activity code. undoSubcommandAuto and
        /// undoSubcommandControl add a flag, and undoSubcommandNumber adds a count.
        /// </summary>
        [DispId(0x3FFF0015)]
        void undoSubcommandAuto([In] int i_iactivity, [In] bool i_vbstate);

        [DispId(0x3FFF0016)]
        void undoSubcommandControl([In] int i_iactivity, [In] bool i_vboption);

        [DispId(0x3FFF0017)]
        void undoSubcommandBegin([In] int i_iactivity);

        [DispId(0x3FFF0018)]
        void undoSubcommandEnd([In] int i_iactivity);

        [DispId(0x3FFF0019)]
        void undoSubcommandMark([In] int i_iactivity);

        [DispId(0x3FFF001A)]
        void undoSubcommandBack([In] int i_iactivity);

        [DispId(0x3FFF001B)]
        void undoSubcommandNumber([In] int i_iactivity, [In] int i_iNum);

        [DispId(0x3FFF001C)]
        void pickfirstModified();

        [DispId(0x3FFF001D)]
        void layoutSwitched([In, MarshalAs(UnmanagedType.BStr)] string i_bsnewLayoutName);

        /// <summary>
        /// The frame handle comes as a 32-bit unsigned integer rather than an IntPtr, so it is not
        /// widened to pointer size.
        /// </summary>
        [DispId(0x3FFF001E)]
        void docFrameMovedOrResized([In] uint i_phwndDocFrame, [In] bool i_vbMoved);

        [DispId(0x3FFF001F)]
        void mainFrameMovedOrResized([In] uint i_phwndMainFrame, [In] bool i_vbMoved);

        /// <summary>
        /// The click point is a raw uint, not a marshaled point structure.
        /// </summary>
        [DispId(0x3FFF0020)]
        void beginDoubleClick([In] uint i_pclickPoint);

        [DispId(0x3FFF0021)]
        void beginRightClick([In] uint i_pclickPoint);

        [DispId(0x3FFF0022)]
        void toolbarBitmapSizeWillChange([In] bool i_vbLarge);

        [DispId(0x3FFF0023)]
        void toolbarBitmapSizeChanged([In] bool i_vbLarge);

        /// <summary>
        /// The id array is a raw uint that the marshaler does not dereference.
        /// </summary>
        [DispId(0x3FFF0024)]
        void objectsLazyLoaded([In] uint i_pidArray);

        /// <summary>
        /// beginQuit, quitAborted and quitWillStart take no arguments; any link between them has to
        /// be kept by the implementation.
        /// </summary>
        [DispId(0x3FFF0025)]
        void beginQuit();

        [DispId(0x3FFF0026)]
        void quitAborted();

        [DispId(0x3FFF0027)]
        void quitWillStart();

        [DispId(0x3FFF0028)]
        void modelessOperationWillStart([In, MarshalAs(UnmanagedType.BStr)] string i_bscontextStr);

        [DispId(0x3FFF0029)]
        void modelessOperationEnded([In, MarshalAs(UnmanagedType.BStr)] string i_bscontextStr);

        [DispId(0x3FFF002A)]
        void cmdIUnkModified([In, MarshalAs(UnmanagedType.BStr)] string i_bsCommand);

        [DispId(0x3FFF002B)]
        void viewChanged();

        /// <summary>
        /// The 0x4FFF block covers document closing, layout switching and view resizing. The three
        /// close members each receive the document's database.
        /// </summary>
        [DispId(0x4FFF0001)]
        void beginDocClose([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);

        [DispId(0x4FFF0002)]
        void docCloseAborted([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);

        [DispId(0x4FFF0003)]
        void docCloseWillStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDwg);

        /// <summary>
        /// Both the old and new layout names are passed, whereas layoutSwitched receives only the
        /// new one.
        /// </summary>
        [DispId(0x4FFF0004)]
        void layoutToBeSwitched([In, MarshalAs(UnmanagedType.BStr)] string i_bsoldLayoutName, [In, MarshalAs(UnmanagedType.BStr)] string i_bsnewLayoutName);

        /// <summary>
        /// The view handle is a signed int, unlike the uint handles taken by the frame
        /// notifications.
        /// </summary>
        [DispId(0x4FFF0005)]
        void dwgViewResized([In] int i_hwndDwgView);

        /// <summary>
        /// The 0x5FFF block pairs a database with a raw uint; here that uint is the int array,
        /// which is passed through unread.
        /// </summary>
        [DispId(0x5FFF0001)]
        void fullRegenEnded([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDb, [In] uint i_pAcDbIntArray);

        /// <summary>
        /// The pathname argument is a raw uint in both this member and curDocOpenDowngraded, so
        /// neither receives a managed string.
        /// </summary>
        [DispId(0x5FFF0002)]
        void curDocOpenUpgraded([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDb, [In] uint i_pCAdUiPathname);

        [DispId(0x5FFF0003)]
        void curDocOpenDowngraded([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDb, [In] uint i_pCAdUiPathname);
    }
}
