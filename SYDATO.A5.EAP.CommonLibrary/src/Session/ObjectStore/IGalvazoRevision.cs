/*
 * A revision of a master, holding its iterations and the current one. CreateNextRevision derives
 * the next revision under a master, and Lock and UnLock take a user.
 */
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 版本类定义
    /// </summary>
	public interface IGalvazoRevision:IGalvazoObject
	{
        string RevisionNo { get; }

		IGalvazoIterator CurrentIterator{ get; set;}

		bool IsLock{ get; }

		IGalvazoMaster Master{ get; }

		IGalvazoReadOnlyCollection<IGalvazoIterator> Iterators{ get; }

		IGalvazoRevision CreateNextRevision(ref object properties, IGalvazoMaster master);

		void Lock(IGalvazoUserInfo user, string reason, ref object nproperties);

		void UnLock(IGalvazoUserInfo person);
	}
}
