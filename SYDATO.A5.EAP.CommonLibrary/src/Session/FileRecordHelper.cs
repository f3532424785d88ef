/*
 * An empty class marked obsolete, with no members or behavior.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    [Obsolete]
    public class FileRecordHelper
    {
    }

}
