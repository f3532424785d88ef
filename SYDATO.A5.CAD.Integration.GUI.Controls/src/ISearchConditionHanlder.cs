/*
 * Internal contract for search-condition editors. They initialize from a class, from saved
 * metadata, from the default class or from a favorite condition, then edit, save or run the
 * search.
 */
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    interface ISearchConditionHanlder
    {
        void InitUI(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassBase cls);
        void InitCondition(SYDATO.A5.EAP.CommonLibrary.MetaData setting);
        void InitByDefaultClass();
        void InitByFavoriteCondition();
        void Edit();
        void SaveCondition();
        void Run();
    }
}
