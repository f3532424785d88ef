namespace SYDATO.A5.CAD.Integration.GUI.ViewContent
{
    /// <summary>The window (tab) of the workbench that hosts one view content.</summary>
    public interface IWorkbenchWindow
    {
        IViewContent ViewContent { get; }

        /// <summary>Closes the window and disposes its view; force is passed by callers that skip any question.</summary>
        void CloseWindow(bool force);
    }
}
