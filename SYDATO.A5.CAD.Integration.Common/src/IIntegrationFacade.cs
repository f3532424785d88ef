using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>
    /// The integration controller that a CAD add-on's engine drives: login, save and lifecycle
    /// commands, the platform's views, and the retrieve engine through which it reads the CAD files.
    /// </summary>
    [ComVisible(true)]
    public interface IIntegrationFacade
    {
        ICxCADRetrieveEngine RetrieveEngine { get; set; }

        bool Login();
        bool Logout();
        bool ReLogin();

        string Save();
        string SaveAs();
        bool CheckIn(string fullName);
        string CheckOut(string fullName);
        bool CancelCheckout(string fullName);
        string[] ReplaceLastestFiles();
        bool UpdateDrawingByObject(string fullName);
        bool UpdateObjectByDrawing(string fullName);
        bool RenameFile(string oldFullName, string newName);
        string TempPath { get; }
        void DragDrop(object Data);

        bool ShowOption();
        bool ShowAbout();
        bool ShowSearch();
        bool ShowFullTextSearch();
        bool ShowSeesion();
        bool ShowTree();
        bool ShowDocumentTree();
        bool ShowCheckoutList();
        bool ShowDesktop();

        string[] OpenFromSearch();
        string[] OpenFromFullTextSearch();
        string[] OpenFromDesktop();
        string[] OpenFromTree();
        string[] QueryObjectFromTree();
        bool CheckoutObjectFromTree();
        string[] CheckoutPath();
        string[] OpenFromCheckoutList();
    }

    /// <summary>
    /// Registered by the add-on in the running-object table so that a shell started as its own
    /// process can find the add-on, take its retrieve engine and hand back its facade.
    /// </summary>
    [ComVisible(true)]
    public interface IAsynAddOnCommunicator
    {
        string ApplicationName { get; }
        bool IsAsyn { get; }
        /// <summary>Id of the CAD process that registered this communicator.</summary>
        int CADProcess { get; }
        Guid GUID { get; set; }
        ICxCADRetrieveEngine RetrieveEngine { get; set; }
        /// <summary>Set by the shell; FacadeChanged tells the add-on.</summary>
        IIntegrationFacade Facade { get; set; }
        event EventHandler FacadeChanged;
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AsynAddOnCommunicator : IAsynAddOnCommunicator
    {
        private IIntegrationFacade facade;

        public AsynAddOnCommunicator(string applicationName, bool isAsyn)
        {
            ApplicationName = applicationName;
            IsAsyn = isAsyn;
            CADProcess = System.Diagnostics.Process.GetCurrentProcess().Id;
        }

        public string ApplicationName { get; private set; }
        public bool IsAsyn { get; private set; }
        public int CADProcess { get; private set; }
        public Guid GUID { get; set; }
        public ICxCADRetrieveEngine RetrieveEngine { get; set; }

        public IIntegrationFacade Facade
        {
            get { return facade; }
            set
            {
                facade = value;
                if (FacadeChanged != null) FacadeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler FacadeChanged;
    }
}
