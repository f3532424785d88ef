/*
 * Declares the COM interfaces the host and the add-on call each other through; their GUIDs and
 * dispatch IDs bind these declarations to the host's own interfaces.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    // The host's module interfaces, as the newer add-on's copy declares them: the host creates the
    // add-on's module class and calls it through ICxAddonModule, handing it ICxDraftModuleAPI.

    [Guid("87A75A1A-ADA8-4020-81E5-59FEC32EB09F"), ComImport, TypeIdentifier]
    public interface ICxAddonModule
    {
        /// <summary>
        /// Initialize must come before Load, because AddonModule.Load reads the template ID through
        /// the API object that Initialize keeps.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] ICxDraftModuleAPI i_pAPI);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void UnInitialize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void UnLoad();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnFireInitDB();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void OnFireInitPaper([MarshalAs(UnmanagedType.Interface)] ICxDbPaper i_pCxDbPaper);
        /// <summary>
        /// AddonModule leaves all three database and paper notifications empty.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void OnFireInitDBEx([MarshalAs(UnmanagedType.Interface)] ICxDbObjColl i_pCxDbObjColl);
    }

    /// <summary>
    /// With TypeIdentifier, any interface carrying this same GUID is treated as the same type by
    /// the runtime.
    /// </summary>
    [Guid("ED02C059-23EC-47EC-B49D-67875FDE3794")]
    [TypeIdentifier]
    [ComImport]
    public interface ICxDraftModuleAPI
    {
        /// <summary>
        /// AddonModule.Load passes a menu XML path here only after File.Exists confirms the file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void ApiUIInsertByXML([MarshalAs(UnmanagedType.BStr)] [In] string i_XMLPath);

        /// <summary>
        /// The server returned here is stored in AddOnHelper.Instance.CADServer during Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICxServer ApiGetCxServer();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ApiEnableCommand([MarshalAs(UnmanagedType.BStr)] [In] string i_bsCommandKey, [In] bool i_vbEnable);

        /// <summary>
        /// AddonModule.Load uses this ID as the menu file's name, "&lt;ID&gt;.xml".
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ApiGetDefautTmpID();
    }
}
