/*
 * Declares file actions that each return a bool, with Enable flags a caller can check beforehand.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IFileHandler
	{
		bool EnableActive   { get; }
		bool EnableSave     { get; }
		bool EnableSaveAs   { get; }
		bool EnableClose    { get; }
		bool EnableRefresh  { get; }
        bool EnableImportToVault { get; }

		bool Active();
		bool Save();
		bool SaveAs();
		bool Close();
		bool Refresh();
        bool ImportToVault();
        /// <summary>
        /// The only action here without a matching Enable flag.
        /// </summary>
        bool ShowParas();
	}
}
