/*
 * Declares a read-only string a pad exposes as its title tail.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Pad
{
	public interface IMutativePad
	{
		string TitleTail {
			get;
		}
	}
}
