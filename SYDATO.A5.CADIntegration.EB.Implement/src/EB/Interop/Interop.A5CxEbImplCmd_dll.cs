/*
 * Declares the COM interfaces through which managed code reaches a drafting host. ICxServer is the
 * root: it hands out the profile, active document, document collection, licence, UI and reactor
 * managers, and those lead on to progress meters, UI targets and trigger proxies. Notifications
 * run the other way: an ICxEventReactor is an ICxReactorBase, so it can be passed to AddCxReactor
 * on the ICxTiggerBase that ICxReactorManager.GetReactorProxy returns for a CX_TRIGGER_TYPE.
 * RemoveCxReactor with the same object is the matching detach call. The declared member order and
 * the MarshalAs settings are part of the binary contract with the host.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{

    /// <summary>
    /// Database notifications, each carrying the ICxDbDraft involved, grouped into begin, abort and
    /// end or complete calls for save, DXF in and out, insert, wblock, deep clone, attach and
    /// restore. A COM import interface's vtable comes only from its own declared members and not
    /// from its base interface, so the three ICxReactorBase methods are repeated first. Removing or
    /// reordering them would shift every later slot.
    /// </summary>
    [ComImport]
    [Guid("6C2DD2A3-C7A9-4BF5-A725-AD908C6D2089")]
    [TypeIdentifier]
    public interface ICxEventReactor : ICxReactorBase
    {
        // ICxReactorBase methods
        [DispId(536805377)]
        void PutInnerReactor([In] uint i_pCrxReactor);

        /// <summary>
        /// The DispId matches ICxReactorBase.GetInnerReactor, so a late-bound call by id reaches
        /// the same member whichever of the two interfaces the caller holds.
        /// </summary>
        [DispId(536805378)]
        uint GetInnerReactor();

        [DispId(536805379)]
        void RemoveInnerReactor();
        
        // ICxEventReactor methods
        [DispId(805240833)]
        void dwgFileOpened([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);

        /// <summary>
        /// Unlike dwgFileOpened above, this call receives only the database and no file name.
        /// </summary>
        [DispId(805240834)]
        void initialDwgFileOpenComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240835)]
        void databaseConstructed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240836)]
        void databaseToBeDestroyed([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// beginSave receives the intended name and saveComplete the actual one, so the two strings
        /// need not match for the same database. abortSave carries no name.
        /// </summary>
        [DispId(805240837)]
        void beginSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsIntendedName);

        [DispId(805240838)]
        void saveComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase, [In, MarshalAs(UnmanagedType.BStr)] string i_bsActualName);

        [DispId(805240839)]
        void abortSave([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240840)]
        void beginDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240841)]
        void abortDxfIn([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240842)]
        void dxfInComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240843)]
        void beginDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240844)]
        void abortDxfOut([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240845)]
        void dxfOutComplete([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// beginInsert1 and beginInsert2 are separate vtable entries with distinct DispIds, not C#
        /// overloads. The first passes a block name as a BSTR and the second passes a matrix as a
        /// raw IUnknown object. Both take i_pTo first and i_pFrom last.
        /// </summary>
        [DispId(805240846)]
        void beginInsert1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsBlockName, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240847)]
        void beginInsert2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGeMatrix3d, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        /// <summary>
        /// The id mapping arrives as a plain IUnknown object, so using it means casting or querying
        /// it for a concrete interface.
        /// </summary>
        [DispId(805240848)]
        void otherInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcDbIdMapping, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240849)]
        void abortInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(805240850)]
        void endInsert([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(805240851)]
        void wblockNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The three beginWblock variants differ only in their arguments: a pair of databases plus
        /// a point passed as IUnknown, a single database, or a pair of databases alone.
        /// </summary>
        [DispId(805240852)]
        void beginWblock1([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom, [In, MarshalAs(UnmanagedType.IUnknown)] object i_pAcGePoint3d);

        [DispId(805240853)]
        void beginWblock2([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240854)]
        void beginWblock3([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240855)]
        void otherWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240856)]
        void abortWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(805240857)]
        void endWblock([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo);

        [DispId(805240858)]
        void beginWblockObjects([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The deep clone group takes a single database in every call, unlike insert and wblock,
        /// which pass both ends.
        /// </summary>
        [DispId(805240859)]
        void beginDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240860)]
        void beginDeepCloneXlation([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240861)]
        void abortDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240862)]
        void endDeepClone([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240863)]
        void partialOpenNotice([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// i_bsChar is the only string in the attach group, and it sits between the two databases.
        /// </summary>
        [DispId(805240864)]
        void beginAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.BStr)] string i_bsChar, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240865)]
        void otherAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pTo, [In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240866)]
        void abortAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pFrom);

        [DispId(805240867)]
        void endAttach([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft pTo);

        [DispId(805240868)]
        void redirected([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240869)]
        void comandeered([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240870)]
        void beginRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240871)]
        void abortRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240872)]
        void endRestore([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        /// <summary>
        /// The xref calls each receive only the database.
        /// </summary>
        [DispId(805240873)]
        void xrefSubCommandStart([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240874)]
        void xrefSubCommandAborted([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

        [DispId(805240875)]
        void preXrefLockFile([In, MarshalAs(UnmanagedType.Interface)] ICxDbDraft i_pDataBase);

    }

    /// <summary>
    /// Reached through ICxServer.GetLicenceManager. Its single member takes no arguments and
    /// returns nothing.
    /// </summary>
    [ComImport]
    [Guid("C0B1CE6D-423A-49F5-AEF3-1FD1AD6A8757")]
    [TypeIdentifier]
    public interface ICxLicenceManager
    {
        [DispId(2147418119)]
        void UpdateOuterLicence();
    }

    /// <summary>
    /// Message record passed to ICxTarget.RespondMessage. Each property's get and set share one
    /// DispId, as property accessors on a COM interface do. varParam is marshaled as a VARIANT, and
    /// hWnd travels as a 32-bit int.
    /// </summary>
    [ComImport]
    [Guid("E7A84C93-7821-4139-B50F-01B0A002BBAE")]
    [TypeIdentifier]
    public interface ICxMessage
    {
        uint Message { [DispId(1)]get;[DispId(1)][param: In]set; }

        uint wParam { [DispId(2)]get;[DispId(2)][param: In]set; }

        int lParam { [DispId(3)]get;[DispId(3)][param: In]set; }

        string sParam { [DispId(4)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(4)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        object varParam { [DispId(5)][return: MarshalAs(UnmanagedType.Struct)]get;[DispId(5)][param: In][param: MarshalAs(UnmanagedType.Struct)]set; }

        string SourceID { [DispId(6)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(6)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        int hWnd { [DispId(7)]get;[DispId(7)][param: In]set; }
    }

    /// <summary>
    /// The current frame and title relations are exposed as untyped IUnknown objects. The two
    /// attribute setters each take a tag and value pair as BSTRs.
    /// </summary>
    [ComImport]
    [Guid("527A43B4-D01F-4DB2-AB16-7D5717AE1862")]
    [TypeIdentifier]
    public interface ICxPaperInfo
    {
        object ReltnCurFrame { [DispId(3)][return: MarshalAs(UnmanagedType.IUnknown)]get;[DispId(3)][param: In][param: MarshalAs(UnmanagedType.IUnknown)]set; }

        object ReltnCurTitle { [DispId(4)][return: MarshalAs(UnmanagedType.IUnknown)]get;[DispId(4)][param: In][param: MarshalAs(UnmanagedType.IUnknown)]set; }

        [DispId(101)]
        void SetAttListValOfCurFrame([In, MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In, MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

        [DispId(106)]
        void SetAttListValOfCurTitle([In, MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In, MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

        [DispId(119)]
        void WriteAttListToEntity();
    }

    /// <summary>
    /// The two methods return a string differently: GetProductName through an out BSTR and
    /// GetProductPubBuild as a BSTR return value. Both arrive as managed strings.
    /// </summary>
    [ComImport]
    [Guid("DD90C5A7-8FD7-40B7-AEB7-41120A49ECAA")]
    [TypeIdentifier]
    public interface ICxProfile
    {
        [DispId(7)]
        void GetProductName([MarshalAs(UnmanagedType.BStr)] out string o_pbsProductName);

        [DispId(12)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProductPubBuild();
    }


    [ComImport]
    [Guid("91752A0E-F67E-4C00-B3C1-BB470354046A")]
    [TypeIdentifier]
    public interface ICxUIManager
    {
        /// <summary>
        /// Because the parameter is ref, callers must pass an assignable variable. Its current
        /// value, which may be null, is marshaled in, and the returned interface comes back through
        /// it.
        /// </summary>
        [DispId(6)]
        void GetCurrentUITargetRoot([MarshalAs(UnmanagedType.Interface)] ref ICxTarget o_ippTarget);

        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxProgressMeter GetProgressMeter();

        [DispId(12)]
        uint EnterDlgModel();

        [DispId(13)]
        void ExitDlgModel();

        [DispId(16)]
        void SetDocumentTitle([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_ipDoc, [In, MarshalAs(UnmanagedType.BStr)] string i_bsTitle);
    }

    /// <summary>
    /// Obtained from ICxUIManager.GetProgressMeter.
    /// </summary>
    [ComImport]
    [Guid("E7B574F1-A434-4628-A0C2-18279472EE35")]
    [TypeIdentifier]
    public interface ICxProgressMeter
    {
        /// <summary>
        /// C# optional values are fixed into each call site at compile time, so a call that omits
        /// the argument sends the string "0".
        /// </summary>
        [DispId(1)]
        void Start([In, MarshalAs(UnmanagedType.BStr)] string i_bsDisplayString = "0");

        /// <summary>
        /// On these COM interfaces, bool parameters and return values marshal as VARIANT_BOOL by
        /// default. A call that omits the argument passes false.
        /// </summary>
        [DispId(2)]
        void Stop([In] bool i_vbRedraw = false);

        [DispId(3)]
        void SetLimit([In] uint i_iLimit);

        /// <summary>
        /// Calling MeterProgress with no argument sends 1.
        /// </summary>
        [DispId(4)]
        void MeterProgress([In] uint i_iMeter = 1);
    }

    /// <summary>
    /// Base shape shared by reactors. AddCxReactor and RemoveCxReactor accept this type, so any
    /// derived reactor such as ICxEventReactor can be registered.
    /// </summary>
    [ComImport]
    [Guid("91725D41-6185-4B20-81E6-E0F4737C7F78")]
    [TypeIdentifier]
    public interface ICxReactorBase
    {
        /// <summary>
        /// The inner reactor is exchanged as a uint rather than as an interface pointer.
        /// </summary>
        [DispId(536805377)]
        void PutInnerReactor([In] uint i_pCrxReactor);

        [DispId(536805378)]
        uint GetInnerReactor();

        [DispId(536805379)]
        void RemoveInnerReactor();
    }

    [ComImport]
    [Guid("84BAF036-6971-4616-9AE4-4B103D38033E")]
    [TypeIdentifier]
    public interface ICxReactorManager
    {
        /// <summary>
        /// The enum value is marshaled as its underlying integer. The result is typed
        /// ICxTiggerBase, the object reactors are added to.
        /// </summary>
        [DispId(268435457)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxTiggerBase GetReactorProxy([In] CX_TRIGGER_TYPE i_eEnum);
    }

    [ComImport]
    [Guid("4E35FC5E-7273-4DE7-A271-A765E3B575F6")]
    [TypeIdentifier]
    public interface ICxServer
    {
        /// <summary>
        /// Entry point for the other services. Each getter below returns a distinct manager
        /// interface.
        /// </summary>
        [DispId(2147418113)]
        void Terminate();

        [DispId(2147418114)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxProfile GetProfile();

        /// <summary>
        /// Returned as an untyped IUnknown object. Callers must cast it to whatever interface they
        /// need.
        /// </summary>
        [DispId(2147418115)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetExternalApp();

        [DispId(2147418118)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxDocument GetActiveDocument();

        [DispId(2147418129)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxDocumentColl GetDocumentColl();

        [DispId(2147418130)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxLicenceManager GetLicenceManager();

        [DispId(2147418134)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxUIManager GetUIManager();

        [DispId(2147418136)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxReactorManager GetReactorMng();

        /// <summary>
        /// Returned as VARIANT_BOOL and surfaced as a C# bool.
        /// </summary>
        [DispId(2147418144)]
        bool IsServerAuthorized();
    }

    [ComImport]
    [Guid("4CEA5ABC-4A05-40A4-99B2-55E81E2E0EC4")]
    [TypeIdentifier]
    public interface ICxSession
    {
        /// <summary>
        /// Like GetCurrentUITargetRoot, this returns its result through a ref parameter rather than
        /// a return value.
        /// </summary>
        [DispId(2147418118)]
        void GetVisualManager([MarshalAs(UnmanagedType.Interface)] ref ICxVisualManager o_ppVisualManager);

        /// <summary>
        /// Commands are addressed by a string key. The same key is passed to EnableCommmand along
        /// with the new state.
        /// </summary>
        [DispId(2147418124)]
        bool IsCommandEnable([In, MarshalAs(UnmanagedType.BStr)] string i_bsCommandKey);

        [DispId(2147418125)]
        void EnableCommmand([In, MarshalAs(UnmanagedType.BStr)] string i_bsCommandKey, [In] bool i_vbEnable);

    }

    [ComImport]
    [Guid("78714576-FC2F-4873-B7F2-B7941AF6CEF2")]
    [TypeIdentifier]
    public interface ICxTarget
    {
        /// <summary>
        /// Together with RegisterChild and UnregisterChild, Parent links targets into a tree of
        /// ICxTarget nodes.
        /// </summary>
        ICxTarget Parent
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(2)]
        void RegisterChild([In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

        [DispId(3)]
        void UnregisterChild([In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

        [DispId(4)]
        void DisableTarget();

        [DispId(5)]
        void EnableTarget();

        /// <summary>
        /// The result is both marshaled in and written back, so the caller's CXMSGRET variable
        /// holds the updated value after the call.
        /// </summary>
        [DispId(6)]
        void RespondMessage([In, MarshalAs(UnmanagedType.Interface)] ICxMessage i_pMessage, [In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_pMessageSource, [In, Out] ref CXMSGRET o_peResult);
    }

    [ComImport]
    [Guid("6DDC6D2F-DC4A-4480-BC95-D42FB1C83901")]
    [TypeIdentifier]
    public interface ICxTemplate
    {
        /// <summary>
        /// Read-only: only a getter is declared, under DispId 2.
        /// </summary>
        string TemplateID
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [ComImport]
    [Guid("442E4563-B298-4F22-BFC3-5D3A391A473A")]
    [TypeIdentifier]
    public interface ICxTiggerBase
    {
        /// <summary>
        /// These DispIds reuse the values ICxReactorBase assigns to its own methods. Dispatch ids
        /// are scoped per interface, so they do not collide.
        /// </summary>
        [DispId(536805377)]
        void AddCxReactor([In, MarshalAs(UnmanagedType.Interface)] ICxReactorBase i_pCxReactor);

        [DispId(536805378)]
        void RemoveCxReactor([In, MarshalAs(UnmanagedType.Interface)] ICxReactorBase i_pCxReactor);
    }
}
