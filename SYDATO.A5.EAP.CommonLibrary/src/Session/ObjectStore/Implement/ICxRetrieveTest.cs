/*
 * Implements the lot-input retriever interface by holding a configuration object for later reads,
 * while retrieve ignores the file name and returns null with a null error.
 */
using Interop.PLMComApiLib;
using Interop.EAPLib;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    public class ICxRetrieveTest: ICxToolLotinputRetriever
    {

        public CxProcedureBody customized_retrieve_method { get; set; }

        public CxToolLotinputEngine engine { get; set; }

        /// <summary>
        /// Stays null until set_configuration is called.
        /// </summary>
        private object Configuration { get; set; }

        public object  get_configuration()
        {
 	        return Configuration;
        }

        public object  retrieve(string _file_name, out object _error)
        {
            _error = null;
            return null;
        }

        /// <summary>
        /// The argument is passed by ref but only read, so the caller's variable is left unchanged.
        /// </summary>
        public void  set_configuration(ref object _configuration)
        {
            this.Configuration = _configuration;
        }
    }
}
