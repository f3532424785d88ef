/*
 * Declares an image contract in Bitmap and Icon forms, and a byte-backed three-level status.
 */
#region usings

using System.Windows.Forms;
using ICSharpCode.Core;
using System.Drawing;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI
{
	public interface IImage
	{
		Bitmap     Bitmap { get; }
		Icon       Icon   { get; }
	}
	
	public enum OperationStatus : byte
	{
		Normal		= 0,
        Warning     = 1,
        Error		= 2
	}
}
