namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 文件仓库的服务器信息
    /// </summary>
	public interface IGalvazoServerInfo
	{
		string ServerIp{ get; set; }

		string ServerName{ get; set; }

		/// <summary>
		/// This port is a uint, while IGalvazoSession.UserLogin takes an int port.
		/// </summary>
		uint ServerPort{ get; set; }

		short ServerState{ get; set; }
	}
}
