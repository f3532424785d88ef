/*
 * Declares, for COM interop, an interface of notification-style methods that receive event data:
 * ICxDbDraft objects, BSTR names, flags, int activity codes and opaque 32-bit values. Its DispIds
 * fall into three ranges. 0x1fff holds Put, Get and Remove accessors for a single uint. 0x2fff
 * holds members that each take at least one ICxDbDraft. 0x3fff holds members taking mostly
 * strings, flags and activity codes. Every parameter is [In], so no argument carries data back to
 * the caller, and GetInnerReactor is the only member that returns a value.
 */
namespace SYDATO.EB.Interop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with Guid makes the runtime bind this type to the COM interface by that GUID.
    /// TypeIdentifier lets it stand as equivalent to any other same-GUID definition. With no
    /// InterfaceType attribute the interface is dual, so both declaration order and each DispId are
    /// part of the binary contract.
    /// </summary>
    [ComImport, Guid("8EF53D62-9B27-4AF5-9C3E-B79D19651331"), TypeIdentifier]
    public interface ICxEditorReactor : ICxEventReactor, ICxReactorBase
    {
        /// <summary>
        /// Takes the uint by value, unchanged by the marshaller. GetInnerReactor returns a uint and
        /// RemoveInnerReactor takes no arguments.
        /// </summary>
        [DispId(0x1fff0001)]
        void PutInnerReactor([In] uint i_pCrxReactor);
        /// <summary>
        /// The only member of the interface that returns a value.
        /// </summary>
        [DispId(0x1fff0002)]
        uint GetInnerReactor();
        [DispId(0x1fff0003)]
        void RemoveInnerReactor();
        /// <summary>
        /// Each ICxDbDraft argument arrives as a COM interface pointer wrapped by the runtime. The
        /// BSTR is converted to a managed string on entry.
        /// </summary>
        [DispId(0x2fff0001)]
        void dwgFileOpened([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);
        [DispId(0x2fff0002)]
        void initialDwgFileOpenComplete([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0003)]
        void databaseConstructed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0004)]
        void databaseToBeDestroyed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        /// <summary>
        /// beginSave and saveComplete both carry a file name alongside the database, while
        /// abortSave carries only the database.
        /// </summary>
        [DispId(0x2fff0005)]
        void beginSave([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase, [MarshalAs(UnmanagedType.BStr), In] string i_bsIntendedName);
        [DispId(0x2fff0006)]
        void saveComplete([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase, [MarshalAs(UnmanagedType.BStr), In] string i_bsActualName);
        [DispId(0x2fff0007)]
        void abortSave([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0008)]
        void beginDxfIn([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0009)]
        void abortDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff000a)]
        void dxfInComplete([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff000b)]
        void beginDxfOut([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff000c)]
        void abortDxfOut([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff000d)]
        void dxfOutComplete([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        /// <summary>
        /// beginInsert1 and beginInsert2 share the destination and source drafts and differ only in
        /// the middle argument. Here it is a BSTR; in beginInsert2 it is an untyped IUnknown.
        /// </summary>
        [DispId(0x2fff000e)]
        void beginInsert1([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pTo, [MarshalAs(UnmanagedType.BStr), In] string i_bsBlockName, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);
        /// <summary>
        /// The IUnknown argument arrives as a plain object, so an implementer must cast or query it
        /// to use it; its interface is not declared here.
        /// </summary>
        [DispId(0x2fff000f)]
        void beginInsert2([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGeMatrix3d, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);
        /// <summary>
        /// Like beginInsert2, the middle argument is an untyped IUnknown delivered as object.
        /// </summary>
        [DispId(0x2fff0010)]
        void otherInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcDbIdMapping, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);
        [DispId(0x2fff0011)]
        void abortInsert([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pTo);
        [DispId(0x2fff0012)]
        void endInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(0x2fff0013)]
        void wblockNotice([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        /// <summary>
        /// The three beginWblock overloads take three, one and two arguments respectively. Only
        /// this one carries an extra IUnknown after the destination and source drafts.
        /// </summary>
        [DispId(0x2fff0014)]
        void beginWblock1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pFrom, [MarshalAs(UnmanagedType.IUnknown), In] object i_pAcGePoint3d);
        [DispId(0x2fff0015)]
        void beginWblock2([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0016)]
        void beginWblock3([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pFrom);
        [DispId(0x2fff0017)]
        void otherWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0018)]
        void abortWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(0x2fff0019)]
        void endWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);
        [DispId(0x2fff001a)]
        void beginWblockObjects([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff001b)]
        void beginDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff001c)]
        void beginDeepCloneXlation([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff001d)]
        void abortDeepClone([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff001e)]
        void endDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff001f)]
        void partialOpenNotice([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        /// <summary>
        /// The BSTR sits between the destination and source drafts, mirroring the argument order of
        /// beginInsert1.
        /// </summary>
        [DispId(0x2fff0020)]
        void beginAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsChar, [MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pFrom);
        [DispId(0x2fff0021)]
        void otherAttach([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pTo, [MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pFrom);
        [DispId(0x2fff0022)]
        void abortAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);
        [DispId(0x2fff0023)]
        void endAttach([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft pTo);
        [DispId(0x2fff0024)]
        void redirected([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0025)]
        void comandeered([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0026)]
        void beginRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0027)]
        void abortRestore([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0028)]
        void endRestore([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff0029)]
        void xrefSubCommandStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        [DispId(0x2fff002a)]
        void xrefSubCommandAborted([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDataBase);
        [DispId(0x2fff002b)]
        void preXrefLockFile([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);
        /// <summary>
        /// The second argument is an opaque 32-bit value, not a marshalled object, so the runtime
        /// passes it through without conversion.
        /// </summary>
        [DispId(0x3fff0001)]
        void unknownCommand([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr, [In] uint i_pAcDbVoidPtrArray);
        /// <summary>
        /// From here on, most members take strings or value types rather than drafts. The
        /// exceptions are beginClose, endDwgOpen and the xref item members.
        /// </summary>
        [DispId(0x3fff0002)]
        void commandWillStart([MarshalAs(UnmanagedType.BStr), In] string i_cmdStr);
        [DispId(0x3fff0003)]
        void commandEnded([MarshalAs(UnmanagedType.BStr), In] string i_cmdStr);
        [DispId(0x3fff0004)]
        void commandCancelled([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(0x3fff0005)]
        void commandFailed([In, MarshalAs(UnmanagedType.BStr)] string i_cmdStr);
        [DispId(0x3fff0006)]
        void lispWillStart([MarshalAs(UnmanagedType.BStr), In] string i_firstLine);
        [DispId(0x3fff0007)]
        void lispEnded();
        [DispId(0x3fff0008)]
        void lispCancelled();
        [DispId(0x3fff0009)]
        void beginClose([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDwg);
        [DispId(0x3fff000a)]
        void beginDwgOpen([MarshalAs(UnmanagedType.BStr), In] string i_bsFileName);
        [DispId(0x3fff000b)]
        void endDwgOpen([MarshalAs(UnmanagedType.BStr), In] string i_bsFileName, [MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pDb);
        /// <summary>
        /// With no MarshalAs, a bool in a COM interop signature marshals as VARIANT_BOOL. This
        /// holds for every bool parameter in the interface.
        /// </summary>
        [DispId(0x3fff000c)]
        void sysVarChanged([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName, [In] bool i_vbsuccess);
        [DispId(0x3fff000d)]
        void sysVarWillChange([In, MarshalAs(UnmanagedType.BStr)] string i_bsvarName);
        /// <summary>
        /// Each xref item member pairs an int activity code with either an opaque uint or a BSTR
        /// path. xrefSubcommandPathItem is the only one that takes no host draft.
        /// </summary>
        [DispId(0x3fff000e)]
        void xrefSubcommandBindItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        [DispId(0x3fff000f)]
        void xrefSubcommandAttachItem([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pHost, [In] int i_iactivity, [MarshalAs(UnmanagedType.BStr), In] string i_bsPath);
        [DispId(0x3fff0010)]
        void xrefSubcommandOverlayItem([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pHost, [In] int i_iactivity, [MarshalAs(UnmanagedType.BStr), In] string i_bsPath);
        [DispId(0x3fff0011)]
        void xrefSubcommandDetachItem([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        /// <summary>
        /// This is the one xref item member that carries both an opaque uint and a BSTR.
        /// </summary>
        [DispId(0x3fff0012)]
        void xrefSubcommandPathItem([In] int i_iactivity, [In] uint i_pblockId, [MarshalAs(UnmanagedType.BStr), In] string i_bsNewPath);
        [DispId(0x3fff0013)]
        void xrefSubcommandReloadItem([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        [DispId(0x3fff0014)]
        void xrefSubcommandUnloadItem([MarshalAs(UnmanagedType.Interface), In] ICxDbDraft i_pHost, [In] int i_iactivity, [In] uint i_pblockId);
        /// <summary>
        /// Each undo member begins with the same int activity code. The Auto and Control members
        /// add a bool, and the Number member adds a second int.
        /// </summary>
        [DispId(0x3fff0015)]
        void undoSubcommandAuto([In] int i_iactivity, [In] bool i_vbstate);
        [DispId(0x3fff0016)]
        void undoSubcommandControl([In] int i_iactivity, [In] bool i_vboption);
        [DispId(0x3fff0017)]
        void undoSubcommandBegin([In] int i_iactivity);
        [DispId(0x3fff0018)]
        void undoSubcommandEnd([In] int i_iactivity);
        [DispId(0x3fff0019)]
        void undoSubcommandMark([In] int i_iactivity);
        [DispId(0x3fff001a)]
        void undoSubcommandBack([In] int i_iactivity);
        /// <summary>
        /// Takes two ints: the activity code and a count passed by value.
        /// </summary>
        [DispId(0x3fff001b)]
        void undoSubcommandNumber([In] int i_iactivity, [In] int i_iNum);
        [DispId(0x3fff001c)]
        void pickfirstModified();
        [DispId(0x3fff001d)]
        void layoutSwitched([In, MarshalAs(UnmanagedType.BStr)] string i_bsnewLayoutName);
        /// <summary>
        /// The frame argument is an opaque 32-bit value paired with a VARIANT_BOOL.
        /// mainFrameMovedOrResized has the same shape.
        /// </summary>
        [DispId(0x3fff001e)]
        void docFrameMovedOrResized([In] uint i_phwndDocFrame, [In] bool i_vbMoved);
        [DispId(0x3fff001f)]
        void mainFrameMovedOrResized([In] uint i_phwndMainFrame, [In] bool i_vbMoved);
        /// <summary>
        /// The click argument is an opaque uint, as in beginRightClick, so no point structure is
        /// marshalled.
        /// </summary>
        [DispId(0x3fff0020)]
        void beginDoubleClick([In] uint i_pclickPoint);
        [DispId(0x3fff0021)]
        void beginRightClick([In] uint i_pclickPoint);
        [DispId(0x3fff0022)]
        void toolbarBitmapSizeWillChange([In] bool i_vbLarge);
        [DispId(0x3fff0023)]
        void toolbarBitmapSizeChanged([In] bool i_vbLarge);
        /// <summary>
        /// Receives the array as an opaque uint rather than a marshalled collection.
        /// </summary>
        [DispId(0x3fff0024)]
        void objectsLazyLoaded([In] uint i_pidArray);
        /// <summary>
        /// beginQuit, quitAborted and quitWillStart take no arguments, so they carry no data beyond
        /// the call itself.
        /// </summary>
        [DispId(0x3fff0025)]
        void beginQuit();
        [DispId(0x3fff0026)]
        void quitAborted();
        [DispId(0x3fff0027)]
        void quitWillStart();
        /// <summary>
        /// modelessOperationWillStart and modelessOperationEnded take the same single BSTR.
        /// </summary>
        [DispId(0x3fff0028)]
        void modelessOperationWillStart([MarshalAs(UnmanagedType.BStr), In] string i_bscontextStr);
        [DispId(0x3fff0029)]
        void modelessOperationEnded([MarshalAs(UnmanagedType.BStr), In] string i_bscontextStr);
        [DispId(0x3fff002a)]
        void cmdIUnkModified([MarshalAs(UnmanagedType.BStr), In] string i_bsCommand);
        /// <summary>
        /// Holds the last declared slot and the highest DispId in its range. New members appended
        /// after it leave every existing slot and DispId unchanged.
        /// </summary>
        [DispId(0x3fff002b)]
        void viewChanged();
    }
}
