/*
 * Single-method contract implemented by ContentLevelCommand to refresh the selected element.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    interface IContentLevelCommand
    {
        void RefreshSelectedElement();
    }
}
