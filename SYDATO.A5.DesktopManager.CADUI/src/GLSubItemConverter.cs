/*
 * Gives the designer's code serializer a way to rebuild each GLSubItem: the item becomes an
 * InstanceDescriptor that points at GLSubItem's public parameterless constructor. Every other
 * conversion is left to the TypeConverter base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// GLSubItem[] 类型转换器。
    /// </summary>
    public class GLSubItemConverter : TypeConverter
    {
        /// <summary>
        /// 用于 CollectionEditor 将集合的每个项序列化的、新的默认构造函数。
        /// </summary>
        /// <param name="context">可选的格式上下文</param>
        /// <param name="destinationType">要转换到的类型</param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Claims InstanceDescriptor support for any value, even one that ConvertTo later hands
            // to the base.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// 用于 CollectionEditor 将集合的每个项序列化的、新的默认构造函数。
        /// </summary>
        /// <param name="context">可选的格式上下文</param>
        /// <param name="culture">表示要转换到的“区域性”的对象</param>
        /// <param name="value">要转换为的对象</param>
        /// <param name="destinationType">要转换到的类型</param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // 如果这是需要转换的公共属性
            if ((destinationType == typeof(InstanceDescriptor)) && (value is GLSubItem))
            {
                // Looks up the public constructor that takes no arguments; null means GLSubItem
                // has no such constructor.
                ConstructorInfo MyConstructor
                    = typeof(GLSubItem).GetConstructor(new Type[0]);

                // Passing false for isComplete makes the serializer emit property assignments
                // after constructing the sub-item.
                if (MyConstructor != null)
                {
                    // 创建一个构造函数，以便重新创建此值。
                    return new InstanceDescriptor(
                        MyConstructor, null, false);
                }
            }

            // Reached for non-descriptor targets, non-GLSubItem values or a null constructor; the
            // base handles string and throws NotSupportedException otherwise.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
