/*
 * Pairs a vault's server information with a string index search that returns an untyped object.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoVault
    {
        object IndexSearch(String index);

        IGalvazoServerInfo ServerInfo
        {
            get;
            set;
        }
    }
}
