/*
 * A point of two 32-bit integers, laid out in declared order with 4-byte packing, so eight bytes
 * in all.
 */
namespace SYDATO.CAPP.Interop
{
	using System.Runtime.InteropServices;
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	[TypeIdentifier("C2842BE6-8EEC-40EA-A25E-85C0604AC69A", "SYDATO.CAPP.Interop._POINTL")]
	public struct _POINTL
	{
		public int x;
		public int y;
	}
}
