/*
 * Internal contract for switching a list view's style, named by a string.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    interface IListViewContainer
    {
        void SetViewStyle(string style);
    }
}
