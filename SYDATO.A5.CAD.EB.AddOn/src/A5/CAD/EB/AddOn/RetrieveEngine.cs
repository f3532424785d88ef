namespace SYDATO.A5.CAD.EB.AddOn
{
    public partial class RetrieveEngine
    {
        /// <summary>
        /// Whether the file is one of the drawings open in the CAD program (paths compared without
        /// case, as GetFile does).
        /// </summary>
        public bool IsFileOpened(string fullName)
        {
            return AddOnHelper.Instance.GetCADFile(fullName, false) != null;
        }

        /// <summary>
        /// The CAD client version the loaded add-on module names (AddonModule: "EB 2015R1").
        /// </summary>
        public string Version
        {
            get { return AddOnHelper.Instance.CADClientVersion; }
        }
    }
}
