/*
 * Exposes a total Count, plus GottenCount and GottenObjectBases for the objects fetched so far.
 * GetNextObjectBases fetches a batch of a given size, and GetAllObjectBases fetches them all.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoQueryResult
    {
        int Count
        {
            get;
        }

        int GottenCount
        {
            get;
        }

        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GottenObjectBases
        {
            get;
        }

        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetNextObjectBases(int GetCount);

        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectBases();
    }
}
