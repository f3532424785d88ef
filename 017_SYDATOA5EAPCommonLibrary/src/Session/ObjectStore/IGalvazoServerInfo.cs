/*
 * Holds a server's IP, name, unsigned 32-bit port and a short numeric state, all of them settable.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoServerInfo
    {
        String ServerIp
        {
            get;
            set;
        }

        String ServerName
        {
            get;
            set;
        }

        UInt32 ServerPort
        {
            get;
            set;
        }

        Int16 ServerState
        {
            get;
            set;
        }
    }
}
