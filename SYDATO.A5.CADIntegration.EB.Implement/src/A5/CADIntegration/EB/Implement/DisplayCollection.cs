/*
 * Exposes LinkedListBase's list behaviour as the EB display collection interface, adding no
 * members.
 */
namespace SYDATO.A5.CADIntegration.EB.Implement
{
    public  class DisplayCollection : LinkedListBase<SYDATO.EB.Interop.ICxDisplay, SYDATO.EB.Interop.ICxDisplayColl>, SYDATO.EB.Interop.ICxDisplayColl
    {

    }
}
