using System;
using System.Reflection;
using System.Resources;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>
    /// Process-wide service of the integration: the application (add-on) it runs for, its strings
    /// and its status line.
    /// </summary>
    public class ApplicationService
    {
        private static readonly ApplicationService instance = new ApplicationService();
        public static ApplicationService Instance { get { return instance; } }

        private ResourceManager strings;

        private ApplicationService() { }

        public string ApplicationName { get; private set; }

        /// <summary>Last text given to SetStatusMessage.</summary>
        public string StatusMessage { get; private set; }

        public event EventHandler StatusMessageChanged;

        public void Initialize(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public void SetStatusMessage(string message)
        {
            StatusMessage = message;
            if (StatusMessageChanged != null) StatusMessageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The session ended in the CAD program's own process: the shell, loaded there, was logged
        /// out from its workbench. The engine and the add-on forget their login.
        /// </summary>
        public event EventHandler LoggedOff;

        public void OnLoggedOff()
        {
            if (LoggedOff != null) LoggedOff(this, EventArgs.Empty);
        }

        /// <summary>
        /// The engine logged on when a call made before login asked for it ("您尚未登录..."); the add-on
        /// follows that login as its own.
        /// </summary>
        public event EventHandler LoggedOn;

        public void OnLoggedOn()
        {
            if (LoggedOn != null) LoggedOn(this, EventArgs.Empty);
        }

        /// <summary>
        /// Looks the name up in the integration's string table
        /// (assembly SYDATO.A5.CADIntegration.Resource, SYDATO.A5.CADIntegration.Resource.StringResources);
        /// a name it lacks, or a missing table, gives the name itself.
        /// </summary>
        public string GetString(string name)
        {
            try
            {
                if (strings == null)
                    strings = new ResourceManager("SYDATO.A5.CADIntegration.Resource.StringResources", Assembly.Load("SYDATO.A5.CADIntegration.Resource"));
                return strings.GetString(name) ?? name;
            }
            catch (Exception)
            {
                return name;
            }
        }
    }
}
