/*
 * Test contract with a string SelectedObject and a change event.
 */
using System;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface ITestEvent
    {
        event EventHandler SelectedObjectChanged;
        string SelectedObject { get; }
    }
}
