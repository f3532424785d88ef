/*
 * Declares a single method that returns a file name string.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IFileNameGetter
	{
		string GetFileName();
	}
}
