/*
 * Exposes a template's ID as a read-only string; the property has no setter.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("6DDC6D2F-DC4A-4480-BC95-D42FB1C83901")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxTemplate
	{
		string TemplateID
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
