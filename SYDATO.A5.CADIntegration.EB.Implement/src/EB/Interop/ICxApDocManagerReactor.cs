/*
 * Callback interface, extending ICxReactorBase, through which the host reports document creation,
 * destruction, lock mode and activation events. Most events arrive as a call carrying the affected
 * ICxDocument, and an inner reactor value is stored, read and cleared through the Put, Get and
 * Remove methods.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// ComImport with a Guid binds this declaration to an existing COM interface, so member order and
/// DispId values must match the host's definition.
/// </summary>
[ComImport]
[TypeIdentifier]
[Guid("2EDB22E5-75E9-4E8C-8308-0E03B694F300")]
public interface ICxApDocManagerReactor : ICxReactorBase
{
	[DispId(536805377)]
	void PutInnerReactor([In] uint i_pCrxReactor);
	[DispId(536805378)]
	uint GetInnerReactor();
	[DispId(536805379)]
	void RemoveInnerReactor();
	[DispId(805240833)]
	void documentCreateStarted([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocCreating);
	[DispId(805240834)]
	void documentCreated([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocCreating);
	[DispId(805240835)]
	void documentToBeDestroyed([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocToDestroy);
	[DispId(805240836)]
	void documentDestroyed([In, MarshalAs(UnmanagedType.BStr)] string i_bsFileName);
	[DispId(805240837)]
	void documentCreateCanceled([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocCreateCancelled);
	[DispId(805240838)]
	void documentLockModeWillChange([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocWillChange, [In] int i_imyCurrentMode, [In] int i_imyNewMode, [In] int i_icurrentMode, [In, MarshalAs(UnmanagedType.BStr)] string i_bsGlobalCmdName);
	[DispId(805240839)]
	void documentLockModeChangeVetoed([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocVetoed, [In, MarshalAs(UnmanagedType.BStr)] string i_bsGlobalCmdName);
	[DispId(805240840)]
	void documentLockModeChanged([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocChanged, [In] int i_imyCurrentMode, [In] int i_imyNewMode, [In] int i_icurrentMode, [In, MarshalAs(UnmanagedType.BStr)] string i_bsGlobalCmdName);
	[DispId(805240841)]
	void documentBecameCurrent([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDocBecameCurrent);
	[DispId(805240842)]
	void documentToBeActivated([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pActivatingDoc);
	[DispId(805240843)]
	void documentToBeDeactivated([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pDeActivatedDoc);
	[DispId(805240844)]
	void documentActivationModified([In] bool i_vbActivation);
	[DispId(805240845)]
	void documentActivated([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_pActivatedDoc);
}
