/*
 * Converts SSShapeArrow values to and from a comma-separated string of five fields, and to an
 * InstanceDescriptor naming its five-argument constructor. With these, a designer can show, edit
 * and serialize the arrow. ConvertTo and ConvertFrom use the same field order, so a string round
 * trip restores each value. GetProperties and CreateInstance let a property grid expand the arrow
 * into sub-properties and build a new instance when one of them changes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    public class SSShapeArrowConverter : TypeConverter
    {
        public SSShapeArrowConverter()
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
            if (destinationType == typeof(string) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SSShapeArrow)
            {
                SSShapeArrow arrow = (SSShapeArrow)value;
                // Fields are joined in the order Height, Width, Filled, IsDrawStart, IsDrawEnd,
                // for example "10,8,True,False,True"; ConvertFrom reads them back by position, so
                // both methods must keep this order.
                return arrow.Height.ToString() + "," + arrow.Width.ToString() + "," + arrow.Filled.ToString() + ","
                            + arrow.IsDrawStart.ToString() + "," + arrow.IsDrawEnd.ToString();
            }

            if (destinationType == typeof(InstanceDescriptor) && value is SSShapeArrow)
            {
                SSShapeArrow arrow = (SSShapeArrow)value;
                // The constructor is looked up by its (int, int, bool, bool, bool) signature; if
                // it is not found, control falls through to the base conversion.
                ConstructorInfo constructorInfo = typeof(SSShapeArrow).GetConstructor(new Type[]{typeof(int), typeof(int), typeof(bool),
                                                                                                typeof(bool), typeof(bool) });
                if (constructorInfo != null)
                {
                    return new InstanceDescriptor(constructorInfo, new object[] {arrow.Height, arrow.Width, arrow.Filled, 
                                                                    arrow.IsDrawStart, arrow.IsDrawEnd});
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Fewer than five parts throws IndexOutOfRangeException, and a part that does not
                // parse as int or bool throws FormatException.
                string[] vals = ((string)value).Split(new char[] { ',' });
                return new SSShapeArrow()
                {
                    Height = int.Parse(vals[0]),
                    Width = int.Parse(vals[1]),
                    Filled = bool.Parse(vals[2]),
                    IsDrawStart = bool.Parse(vals[3]),
                    IsDrawEnd = bool.Parse(vals[4])
                };
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true lets the property grid expand the arrow into its sub-properties.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            // The sort puts sub-properties in this fixed order rather than alphabetically,
            // matching the string field order.
            return pdc.Sort(new string[] { "Height", "Width", "Filled", "IsDrawStart", "IsDrawEnd" });
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The casts expect all five keys, each holding a boxed int or bool; a new arrow is built
        /// rather than the old one being changed.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return new SSShapeArrow()
            {
                Height = (int)propertyValues["Height"],
                Width = (int)propertyValues["Width"],
                Filled = (bool)propertyValues["Filled"],
                IsDrawStart = (bool)propertyValues["IsDrawStart"],
                IsDrawEnd = (bool)propertyValues["IsDrawEnd"]
            };
        }
    }
}
