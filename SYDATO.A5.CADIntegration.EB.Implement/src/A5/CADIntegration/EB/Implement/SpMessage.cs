/*
 * Implements the EB message interface as a plain property bag. Each property reads and writes its
 * own backing field with no checks or conversion. Until set, numbers are zero and SourceID, sParam
 * and varParam are null.
 */
namespace SYDATO.A5.CADIntegration.EB.Implement
{
    public class SpMessage : SYDATO.EB.Interop.ICxMessage
    {
        private uint m_Message;
        public uint Message
        {
          get{ return m_Message;}
          set { m_Message = value; }
        }


        private string m_SourceID;
        public string SourceID
        {
          get{ return m_SourceID;}
          set { m_SourceID = value; }
        }

        private int m_hWnd;
        public int hWnd
        {
          get{ return m_hWnd;}
          set { m_hWnd = value; }
        }

        private int m_lParam;
        public int lParam
        {
          get{ return m_lParam;}
          set { m_lParam = value; }
        }

        private string m_sParam;
        public string sParam
        {
          get{ return m_sParam;}
          set { m_sParam = value; }
        }

        /// <summary>
        /// varParam is typed as object, so a value type stored here is boxed.
        /// </summary>
        private object m_varParam;
        public object varParam
        {
          get{ return m_varParam;}
          set { m_varParam = value; }
        }

        private uint m_wParam;
        public uint wParam
        {
          get{ return m_wParam;}
          set { m_wParam = value; }
        }

    }


}
