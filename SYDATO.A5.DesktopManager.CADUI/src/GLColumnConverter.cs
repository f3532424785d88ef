/*
 * Lets the Windows Forms designer generate code for a GLColumn. It reports that a column can
 * become an InstanceDescriptor and builds one that recreates the column through its parameterless
 * constructor. Any other conversion goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;

using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI
{
    public class GLColumnConverter : TypeConverter
    {
        /// <summary>
        /// Declaring InstanceDescriptor support is what makes the designer serializer call
        /// ConvertTo below instead of skipping the object.
        /// </summary>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is GLColumn))
            {
                GLColumn lvColumn = (GLColumn)value;
                // An empty Type array looks up the public parameterless constructor; if none
                // exists this is null and the base conversion is used.
                System.Reflection.ConstructorInfo lvConstructor = typeof(GLColumn).GetConstructor(new Type[] { });

                if (lvConstructor != null)
                {
                    // No constructor arguments are passed, and isComplete is false, so the
                    // serializer still writes the column's properties as separate assignments.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(lvConstructor, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
