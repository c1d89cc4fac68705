/*
 * Lets the designer show an SSShapeDrawMargin as one "Left,Top,Right,Bottom" string, edit its four
 * parts as sub-properties and persist it. ConvertFrom splits and parses strings. ConvertTo
 * produces the string or an InstanceDescriptor for the four-int constructor. When a sub-property
 * changes, the designer rebuilds the whole value through CreateInstance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// SSShapeDrawMargin のデザイナ用コンバータです。プロパティグリッドにはカンマ区切り「Left,Top,Right,Bottom」で表示し、
    /// 生成コードには4引数のコンストラクタ呼び出しを書き出します。
    /// </summary>
    public class SSShapeDrawMarginConverter : TypeConverter
    {
        public SSShapeDrawMarginConverter()
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            SSShapeDrawMargin margin = value as SSShapeDrawMargin;
            if (destinationType == typeof(string) && margin != null)
            {
                // Left 1, Top 2, Right 3 and Bottom 4 give "1,2,3,4".
                return margin.Left.ToString() + "," + margin.Top.ToString() + "," + margin.Right.ToString() + "," + margin.Bottom.ToString();
            }

            if (destinationType == typeof(InstanceDescriptor) && margin != null)
            {
                // The descriptor lets designer-generated code recreate the value with one
                // constructor call; if no four-int constructor exists, conversion falls through to
                // the base class.
                ConstructorInfo constructorInfo = typeof(SSShapeDrawMargin).GetConstructor(new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) });
                if (constructorInfo != null)
                {
                    return new InstanceDescriptor(constructorInfo, new object[] { margin.Left, margin.Top, margin.Right, margin.Bottom });
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Fewer than four parts throw IndexOutOfRangeException and a part that is not an
                // int throws FormatException; parts beyond the fourth are ignored.
                string[] vals = ((string)value).Split(new char[] { ',' });
                return new SSShapeDrawMargin(int.Parse(vals[0]), int.Parse(vals[1]), int.Parse(vals[2]), int.Parse(vals[3]));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            // Sorting fixes the grid order to Left, Top, Right, Bottom instead of alphabetical
            // order.
            return pdc.Sort(new string[] { "Left", "Top", "Right", "Bottom" });
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            // The dictionary holds boxed values keyed by property name, and each must unbox as an
            // int.
            return new SSShapeDrawMargin((int)propertyValues["Left"], (int)propertyValues["Top"], (int)propertyValues["Right"], (int)propertyValues["Bottom"]);
        }
    }
}
