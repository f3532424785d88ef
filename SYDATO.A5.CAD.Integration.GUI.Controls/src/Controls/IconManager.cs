/*
 * Supplies images from three sources. Embedded .ICO resources are converted to bitmaps and cached
 * in a group-by-size array. A strip bitmap is cut into 16-pixel-wide images, and per-class PNG
 * files are cached by class name. Dispose releases the bitmaps in the resource cache.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    using SYDATO.A5.EAP.CommonLibrary;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolbars;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public class IconManager : IDisposable
    {
        /// <summary>
        /// Rows are IconGroup values and columns are size slots; GetBitmap fills it lazily.
        /// </summary>
        private Bitmap[,] bitmaps = new Bitmap[iconGroupCount, iconSizeCount];
        public const int baseSize = 0x10;
        private static readonly int iconGroupCount = 9;
        private static readonly int iconSizeCount = 3;
        private static readonly string iconFolderName = "Icons";
        /// <summary>
        /// 图标列表
        /// </summary>
        private Dictionary<string ,Image> Images = new Dictionary<string ,Image>();
        
        public IconManager(System.Windows.Forms.Form form)
        {
        }

        /// <summary>
        /// Builds a resource name of the form Icons.&lt;group name&gt;&lt;size&gt;.ICO, such as
        /// Icons.X32.ICO for a group named X and a size of value 32. Returns null when no such
        /// resource is embedded.
        /// </summary>
        private Icon GetIcon(IconGroup iconGroup, IconSize iconSize)
        {
            Icon icon = null;
            Stream stream = new MemoryStream();
            int num2 = (int)iconSize;
            string str = string.Format("{0}.ICO", num2);
            string str2 = string.Format("{0}.{1}{2}", iconFolderName, iconGroup.ToString(), str);
            Type type = typeof(IconManager);
            // This overload scopes the name by IconManager's namespace.
            stream = type.Module.Assembly.GetManifestResourceStream(type, str2);
            if (stream != null)
            {
                icon = new Icon(stream);
                stream.Close();
            }
            return icon;
        }

        /// <summary>
        /// Follows the same naming scheme as GetIcon, but with a .bmp extension.
        /// </summary>
        private Bitmap GetImage(IconGroup iconGroup, IconSize iconSize)
        {
            Bitmap bitmap = null;
            Stream stream = new MemoryStream();
            int num2 = (int)iconSize;
            string str = string.Format("{0}.bmp", num2);
            string str2 = string.Format("{0}.{1}{2}", iconFolderName, iconGroup.ToString(), str);
            Type type = typeof(IconManager);
            stream = type.Module.Assembly.GetManifestResourceStream(type, str2);
            if (stream != null)
            {
                bitmap = new Bitmap(stream);
                stream.Close();
            }
            return bitmap;
        }

        public Bitmap GetBitmap(IconGroup iconGroup, IconSize iconSize)
        {
            int index = (int)iconGroup;
            // Maps sizes 16, 32 and 48 to columns 0, 1 and 2; only those fit the three columns.
            int num2 = (((int)iconSize) / 0x10) - 1;
            // If the resource is missing, the slot stays null, so every later call retries the
            // load.
            if (this.bitmaps[index, num2] == null)
            {
                Icon icon = this.GetIcon(iconGroup, iconSize);
                if (icon != null)
                {
                    this.bitmaps[index, num2] = DrawUtility.IconToBitmap(icon);
                    // The bitmap stays owned by this cache and is freed in Dispose, so callers
                    // should not dispose it.
                    icon.Dispose();
                }
            }
            return this.bitmaps[index, num2];
        }

        public Dictionary<int, Image> GetImages(string filename)
        {
            // The argument is replaced, so the strip is always PdemImages.bmp under the EAP
            // configuration path.
            filename = Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, "template\\image\\PdemImages.bmp");
            Dictionary<int, Image> dictionary = new Dictionary<int, Image>();
            if (!File.Exists(filename))
            {
                return dictionary;
            }
            Bitmap bitmap = new Bitmap(filename);
            // A width of 100 gives 6 full-height slices keyed 0 to 5, and the last 4 pixel columns
            // are dropped.
            int num = bitmap.Width / 0x10;
            int height = bitmap.Height;
            for (int i = 0; i < num; i++)
            {
                RectangleF ef = new RectangleF((float)(i * 0x10), 0f, (float)0x10, (float)height);
                Bitmap bitmap2 = bitmap.Clone(ef, PixelFormat.DontCare);
                dictionary.Add(i, bitmap2);
            }
            return dictionary;
        }

        /// <summary>
        /// A missing PNG returns null and is not cached, so the file check repeats on every call
        /// for that name.
        /// </summary>
        public Image GetImage(string classname) 
        {
            if(!Images.ContainsKey(classname))
            {
                string filename = Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.CurrentAppImagePath,
                                               string.Format("{0}.png", classname));
                if(File.Exists(filename))
                {
                    // Image.FromFile keeps the file open while the image lives.
                    Image image = Image.FromFile(filename);
                    Images.Add(classname, image);
                }
                else
                    return null;
            }
            return Images[classname];
        }

        void IDisposable.Dispose()
        {
            // Nulling each slot makes a second Dispose call do nothing.
            for (int i = 0; i < iconGroupCount; i++)
            {
                for (int j = 0; j < iconSizeCount; j++)
                {
                    if (this.bitmaps[i, j] != null)
                    {
                        this.bitmaps[i, j].Dispose();
                        this.bitmaps[i, j] = null;
                    }
                }
            }
        }
    }
}
