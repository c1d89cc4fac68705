/*
 * Two TypeConverter classes let SSBrush and SSPen values be shown as text, stored by designer
 * serialization and edited as expandable objects. Each converter writes its value as a
 * comma-separated string or as an InstanceDescriptor naming a constructor, and parses that string
 * back. Each lists its sub-properties in a fixed order and builds a new instance from a dictionary
 * of sub-property values. The pen converter reuses the brush side twice: ParseColor reads the pen
 * colour, and the converter TypeDescriptor returns for SSBrush parses the trailing brush segment
 * of a pen string. Colours are written as Color.Name and read back by ParseColor, which accepts
 * both known colour names and the hex ARGB text Name gives unnamed colours.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>ブラシ用にTypeConverterクラスを継承して、カスタマイズしたTypeConverterクラスを作ります。</summary>
    public class SSBrushConverter : TypeConverter
    {
        /// <summary>オブジェクトを指定した型から別の型に変換できるかどうかを返します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="destinationType">変換するオブジェクトの Type 。</param>
        /// <returns>true 型を変更することができる場合は、それ以外の場合は false。</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is reported as supported so designer serialization can ask
            // ConvertTo for a constructor call; any other target type is decided by the base
            // converter.
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>値を変更できるかどうかを返します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="sourceType">Type 取得するコンバーターで使用されます。</param>
        /// <returns>値を変更することができる場合は true、それ以外の場合は false。</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only string sources are handled here; ConvertFrom parses the same comma form that
            // ConvertTo writes.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>を変更したい別の型に指定し、取得できる値のオブジェクトを指定したオブジェクトに値を変更します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="culture">CultureInfo 。</param>
        /// <param name="value">変換するオブジェクト。</param>
        /// <param name="destinationType">共通言語ランタイム型で返されます。</param>
        /// <returns>変換されたオブジェクト。</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is SSBrush)
            {
                SSBrush brush = (SSBrush)value;
                if (destinationType == typeof(string))
                {
                    // Writes four fields in the order ConvertFrom reads them: SolidColor Red,
                    // StartColor FromArgb(0xFF336699) and EndColor White give
                    // "Red,ff336699,White," followed by the Style enum name, since unnamed colours
                    // come out of Color.Name as eight hex digits.
                    return brush.SolidColor.Name + "," + brush.StartColor.Name + "," + brush.EndColor.Name + "," + brush.Style.ToString();
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // Looks up the public constructor by its exact parameter types; the argument
                    // array passed to InstanceDescriptor below must follow the same order.
                    ConstructorInfo ci = typeof(SSBrush).GetConstructor(new Type[] { typeof(Color), typeof(Color), typeof(Color), typeof(SSBrushStyle) });
                    // When no such constructor exists, no descriptor is built and control falls
                    // through to the base converter.
                    if (ci != null)
                    {
                        return new InstanceDescriptor(ci, new object[] { brush.SolidColor, brush.StartColor, brush.EndColor, brush.Style });
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>から特定の値に変換するのに使用されるオブジェクト。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="culture">CultureInfo 取得します。</param>
        /// <param name="value">コンバーターで使用される値を変換するオブジェクト。</param>
        /// <returns>指定した値から変換されたオブジェクト。</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The split has no limit, so text with fewer than four fields throws
                // IndexOutOfRangeException, and fields after the fourth are ignored; a Style text
                // that Enum.Parse cannot read as SSBrushStyle throws.
                string[] strArray = ((string)value).Split(new char[] { ',' });
                return new SSBrush
                {
                    SolidColor = ParseColor(strArray[0]),
                    StartColor = ParseColor(strArray[1]),
                    EndColor = ParseColor(strArray[2]),
                    Style = (SSBrushStyle)Enum.Parse(typeof(SSBrushStyle), strArray[3])
                };
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>色の名前から色を返します。名前のない色は ARGB の16進表記 (Color.Name) から戻します。</summary>
        /// <param name="name">色の名前、または ARGB の16進表記。</param>
        /// <returns>色。</returns>
        internal static Color ParseColor(string name)
        {
            // Color.FromName does not fail on an unrecognised name; it returns a colour whose
            // IsKnownColor is false, which lets the hex fallback below run.
            Color color = Color.FromName(name);
            int argb;
            // The hex text is parsed with the invariant culture: "ff336699" becomes the int
            // 0xFF336699, and FromArgb(int) splits it back into alpha 255, red 0x33, green 0x66
            // and blue 0x99, which reverses what Color.Name wrote.
            if (!color.IsKnownColor && int.TryParse(name, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
            {
                return Color.FromArgb(argb);
            }
            // Known colours, and names that are neither known nor valid hex, are returned exactly
            // as FromName produced them.
            return color;
        }

        /// <summary>プロパティがこの転換器に対してサポートされているかどうかを返します。</summary>
        /// <param name="context">ITypeDescriptorContext 。</param>
        /// <returns>ITypeDescriptorContext この転 GetProperties メソッドを呼び出す、コンバータが、データ型の変換に対して true を返す場合は、それ以外の場合は false</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true lets a property grid expand the brush into the sub-properties that
            // GetProperties lists.
            return true;
        }

        /// <summary>オブジェクト、属性のユーザー、プロパティ記述子の配列の状態を含む、特定のオブジェクトのプロパティの一覧を取得します。</summary>
        /// <param name="context">Type descriptor オブジェクト。</param>
        /// <param name="value">ITypeDescriptorContext オブジェクトのプロパティが含まれています。</param>
        /// <param name="attributes">プロパティ記述子の属性を表す Attribute オブジェクトの配列。</param>
        /// <returns>プロパティのコレクション。</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection collection = TypeDescriptor.GetProperties(value, attributes);
            // Sort puts the four named properties first, in this order, and any other properties
            // after them in the collection's default order.
            return collection.Sort(new string[] { "SolidColor", "StartColor", "EndColor", "Style" });
        }

        /// <summary>新しいオブジェクトのインスタンスを生成できるかどうかを示す値を返します。</summary>
        /// <param name="context">指定したコンテキストのオブジェクトを作成できる ITypeDescriptorContext どうかを決定できます。</param>
        /// <returns>true このオブジェクトのインスタンスを作成します。それ以外の場合は false します。</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // With true, a property grid applies an edit to one sub-property by building a whole
            // new brush through CreateInstance from the current sub-property values.
            return true;
        }

        /// <summary>ITypeDescriptorContext オブジェクトは、ビューの警告のオブジェクトのプロパティを含む指定したオブジェクトを作成するために使用されます。</summary>
        /// <param name="context">ITypeDescriptorContext 。</param>
        /// <param name="propertyValues">IDictionary オブジェクト。</param>
        /// <returns>オブジェクト。</returns>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            SSBrush brush = new SSBrush();
            // A null dictionary returns the brush as the parameterless constructor leaves it;
            // otherwise all four keys must be present with values of these exact types, or the
            // unboxing casts throw.
            if (propertyValues != null)
            {
                brush.SolidColor = (Color)propertyValues["SolidColor"];
                brush.StartColor = (Color)propertyValues["StartColor"];
                brush.EndColor = (Color)propertyValues["EndColor"];
                brush.Style = (SSBrushStyle)propertyValues["Style"];
            }
            return brush;
        }
    }
    /// <summary>ペン用にTypeConverterクラスを継承して、カスタマイズしたTypeConverterクラスを作ります。</summary>
    public class SSPenConverter : TypeConverter
    {
        /// <summary>オブジェクトを指定した型から別の型に変換できるかどうかを返します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="destinationType">変換するオブジェクトの Type 。</param>
        /// <returns>true 型を変更することができる場合は、それ以外の場合は false。</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>値を変更できるかどうかを返します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="sourceType">Type 取得するコンバーターで使用されます。</param>
        /// <returns>値を変更することができる場合は true、それ以外の場合は false。</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>を変更したい別の型に指定し、取得できる値のオブジェクトを指定したオブジェクトに値を変更します。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="culture">CultureInfo 。</param>
        /// <param name="value">変換するオブジェクト。</param>
        /// <param name="destinationType">共通言語ランタイム型で返されます。</param>
        /// <returns>変換されたオブジェクト。</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The descriptor flattens the brush into its three colours and its style, so the
            // seven-argument SSPen constructor receives plain values in the same order as the Type
            // array.
            if (value is SSPen && destinationType == typeof(InstanceDescriptor))
            {
                SSPen pen = (SSPen)value;
                ConstructorInfo constructorInfo = typeof(SSPen).GetConstructor(new Type[] { typeof(Color), typeof(int), typeof(SSPenStyle), typeof(Color), typeof(Color), typeof(Color), typeof(SSBrushStyle) });
                if (constructorInfo != null)
                {
                    return new InstanceDescriptor(constructorInfo, new object[] { pen.Color, pen.Width, pen.Style, pen.Brush.SolidColor, pen.Brush.StartColor, pen.Brush.EndColor, pen.Brush.Style });
                }
            }
            else if ((destinationType == typeof(string)) && ((value as SSPen) != null))
            {
                SSPen pen = (SSPen)value;
                // The brush part comes from pen.Brush.ToString(), so ConvertFrom can read it back
                // only when that text has the four-field comma form the SSBrush converter parses.
                return pen.Color.Name + "," + pen.Width.ToString() + "," + pen.Style.ToString() + "," + pen.Brush.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>から特定の値に変換するのに使用されるオブジェクト。</summary>
        /// <param name="context">区切り文字形式の文脈情報へのアクセスを提供する ITypeDescriptorContext。</param>
        /// <param name="culture">CultureInfo 取得します。</param>
        /// <param name="value">コンバーターで使用される値を変換するオブジェクト。</param>
        /// <returns>指定した値から変換されたオブジェクト。</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The limit of four keeps the brush's own commas inside the last element: seven
                // comma-separated fields split into the pen's colour, width and style plus one
                // string holding the four brush fields unchanged.
                string[] strArray = ((string)value).Split(new char[] { ',' }, 4);
                // Width goes through Int32.Parse, which throws on non-numeric text; the brush
                // string is handed whole to whichever converter TypeDescriptor returns for
                // SSBrush.
                return new SSPen
                {
                    Color = SSBrushConverter.ParseColor(strArray[0]),
                    Width = Int32.Parse(strArray[1]),
                    Style = (SSPenStyle)Enum.Parse(typeof(SSPenStyle), strArray[2]),
                    Brush = (SSBrush)TypeDescriptor.GetConverter(typeof(SSBrush)).ConvertFromString(strArray[3])
                };
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>プロパティがこの転換器に対してサポートされているかどうかを返します。</summary>
        /// <param name="context">ITypeDescriptorContext 。</param>
        /// <returns>ITypeDescriptorContext この転 GetProperties メソッドを呼び出す、コンバータが、データ型の変換に対して true を返す場合は、それ以外の場合は false</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>オブジェクト、属性のユーザー、プロパティ記述子の配列の状態を含む、特定のオブジェクトのプロパティの一覧を取得します。</summary>
        /// <param name="context">Type descriptor オブジェクト。</param>
        /// <param name="value">ITypeDescriptorContext オブジェクトのプロパティが含まれています。</param>
        /// <param name="attributes">プロパティ記述子の属性を表す Attribute オブジェクトの配列。</param>
        /// <returns>プロパティのコレクション。</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection collection = TypeDescriptor.GetProperties(value, attributes);
            // As for brushes, the four named properties come first in this order, followed by any
            // others.
            return collection.Sort(new string[] { "Color", "Width", "Style", "Brush" });
        }

        /// <summary>新しいオブジェクトのインスタンスを生成できるかどうかを示す値を返します。</summary>
        /// <param name="context">指定したコンテキストのオブジェクトを作成できる ITypeDescriptorContext どうかを決定できます。</param>
        /// <returns>true このオブジェクトのインスタンスを作成します。それ以外の場合は false します。</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>ITypeDescriptorContext オブジェクトは、ビューの警告のオブジェクトのプロパティを含む指定したオブジェクトを作成するために使用されます。</summary>
        /// <param name="context">ITypeDescriptorContext 。</param>
        /// <param name="propertyValues">IDictionary オブジェクト。</param>
        /// <returns>オブジェクト。</returns>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            SSPen pen = new SSPen();
            // A null dictionary yields a default pen; otherwise each key must hold a value of the
            // exact cast type (Width a boxed int), or the cast throws.
            if (propertyValues != null)
            {
                pen.Color = (Color)propertyValues["Color"];
                pen.Width = (int)propertyValues["Width"];
                pen.Style = (SSPenStyle)propertyValues["Style"];
                pen.Brush = (SSBrush)propertyValues["Brush"];
            }
            return pen;
        }
    }
}
