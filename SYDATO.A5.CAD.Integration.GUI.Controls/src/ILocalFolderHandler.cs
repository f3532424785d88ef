/*
 * Searches local files by name and returns a list of EAPLocalFile.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    interface ILocalFolderHandler
    {
        List<EAPLocalFile> SearchFile(string filename);
    }
}
