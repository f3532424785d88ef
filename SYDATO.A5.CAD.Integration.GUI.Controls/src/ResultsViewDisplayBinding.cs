/*
 * Registers the search results view for item lists whose first entry is "SearchResults".
 */
using System;

using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using System.Collections;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class ResultsViewDisplayBinding : IDisplayBinding
    {
        #region IDisplayBinding 成员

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
            // Only the first entry of the list decides the match.
            return items[0].Equals("SearchResults");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            // A new, empty wrapper is created on each call.
            return new ResultsViewDisplayWrapper();
        }

        #endregion
    }
}
