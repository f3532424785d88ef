using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Core.Common
{
    /// <summary>Entity operations shared by the views and pads.</summary>
    public class EntityUtility
    {
        private static readonly EntityUtility instance = new EntityUtility();

        private EntityUtility()
        {
            Clipboard = new ClipboardUtility();
        }

        public static EntityUtility Instance { get { return instance; } }

        public ClipboardUtility Clipboard { get; private set; }

        /// <summary>The add-on clipboard (EAPEntry.ClipBorad) put to work on the server.</summary>
        public class ClipboardUtility
        {
            /// <summary>
            /// Pastes the clipboard's item under the host: a cut object moves there (and leaves the
            /// clipboard), a copied one is copied there, a borrowed one is referenced there.
            /// </summary>
            public void PasteToHost(IGalvazoObject host)
            {
                GalvazoClipItem item = EAPEntry.Instance.ClipBorad.Current;
                if (host == null || item == null) return;
                IGalvazoLinkObject link = item.Data as IGalvazoLinkObject;
                IGalvazoObject source = link != null ? link.RoleBObject : item.Data as IGalvazoObject;
                if (source == null) return;
                ILifecycleControl lifecycle = EAPEntry.Instance.CurrentSession.LifecycleControl;
                switch (item.ClipType)
                {
                    case EnumClipType.EnumCut:
                        lifecycle.Move(host, null, source, link, EnumTransactionMode.None);
                        EAPEntry.Instance.ClipBorad.ClearAll();
                        break;
                    case EnumClipType.EnumCopy:
                        lifecycle.Copy(host, null, source, EnumTransactionMode.None);
                        break;
                    case EnumClipType.EnumReferenced:
                        lifecycle.Reference(host, null, source, EnumTransactionMode.None);
                        break;
                }
            }
        }
    }
}
