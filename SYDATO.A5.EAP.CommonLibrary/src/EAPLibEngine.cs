using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>Holds the library's one session; every object, query and metadata lookup goes through it.</summary>
    public class EAPLibEngine
    {
        private static readonly EAPLibEngine mInstance = new EAPLibEngine();
        private IGalvazoSession mCurSession = null;

        private EAPLibEngine() { }

        public static EAPLibEngine Instance { get { return mInstance; } }

        public IGalvazoSession CurSession
        {
            get { return mCurSession ?? (mCurSession = new GalvazoSession()); }
            set { mCurSession = value; }
        }
    }
}
