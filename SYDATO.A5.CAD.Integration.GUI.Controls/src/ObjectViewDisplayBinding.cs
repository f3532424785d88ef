using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>The "Object" view: the attribute editor of one object (items: "Object", scene, object, link or class, isRef).</summary>
    public class ObjectViewDisplayBinding : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(ArrayList items)
        {
            return items[0].Equals("Object");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            return new ObjectViewDisplayWrapper();
        }
    }
}
