/*
 * Declares an empty SearchConifg class and SearchClassItem, a holder for a single Name string.
 */
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.UI.CustomDialog;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.DAO.ModelFactory;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Config
{
    public class SearchConifg
    {
    }

    public class SearchClassItem
    {
        public string Name { get; set; }
    }
}
