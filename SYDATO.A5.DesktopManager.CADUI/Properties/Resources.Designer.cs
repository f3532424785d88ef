namespace SYDATO.A5.DesktopManager.CADUI.Properties {
    using System;

    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SYDATO.A5.DesktopManager.CADUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap NoPreview {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NoPreview")));
            }
        }

        internal static System.Drawing.Icon SLDASM {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("SLDASM")));
            }
        }

        internal static System.Drawing.Icon SLDPRT {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("SLDPRT")));
            }
        }

        internal static System.Drawing.Icon SLDDWG {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("SLDDWG")));
            }
        }
    }
}
