namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("5DC1CDCC-0AD6-4580-A87E-1001B93CD907")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDataBase
	{
		bool ModifyFlag
		{
			[DispId(1878786069)]
			get;
			[DispId(1878786069)]
			[param: In]
			set;
		}
	}
}
