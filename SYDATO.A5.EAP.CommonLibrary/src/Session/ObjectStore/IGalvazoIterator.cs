using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 迭代类定义
    /// </summary>
	public interface IGalvazoIterator:IGalvazoObject
	{
		string IteratorNo { get; }

		/// <summary>The size in bytes of the iteration's stored file.</summary>
		long Size { get; }

		IGalvazoRevision Revision{ get; }

		IGalvazoMaster Master{ get; }

		/// <summary>
		/// properties is passed by ref, and the new iterator is attached to the revision given
		/// here.
		/// </summary>
		IGalvazoIterator CreateNextIterator(ref object properties, IGalvazoRevision revision);
	}
}
