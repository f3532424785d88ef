/*
 * Asks an entity to generate itself through one call with no arguments or result.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 生成零件应用层生成引擎的图元类型封装
/// </summary>
[ComImport, Guid("6540AF3C-BDD4-46D5-954F-2C0DC3590465"), TypeIdentifier]
public interface ICxDbEntity
{
	[DispId(117395463)]
	void Generate();
}
