/*
 * A stored file that moves whole through GetFile and PutFile, or in chunks through paired
 * Begin/End buffer calls, and knows the vault holding it.
 */
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	public interface IGalvazoFile:IGalvazoObject
	{
		uint BeginGetBuffer(uint bufsize,string _type, int fileType, bool isConvert);

		void BeginPutBuffer(uint bufSize,uint fileSize, string fileType);

		void EndGetBuffer();

		void EndPutBuffer();

		void GetBuffer(out object bufsize,out object buf);

		void GetFile(string fileName, int fileType, bool isConvert);
		
		void PutBuffer(uint bufSize,ref byte buf);

        void PutFile(string fileName);

        IGalvazoVault Vault { get; set; }
	}
}
