/*
 * Declares a single method mapping a file extension to a string.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IFileTypeTranslator
	{
		string Tranlate(string fileExtension);
	}
}
