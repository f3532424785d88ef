using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	public interface IGalvazoVault
	{
		/// <summary>
		/// 传入索引参数，返回一个下载文件的 *.txt类型的结构
		/// </summary>
		/// <param name="index">rel://FileName=...&</param>
		/// <returns>returns *.txt struct file</returns>
		object IndexSearch(string index);

		/// <summary>
		/// The server that hosts this vault; files reach it through IGalvazoFile.Vault.
		/// </summary>
		IGalvazoServerInfo ServerInfo { get; set;}
	}
}
