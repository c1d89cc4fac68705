/*
 * Holds the five flags that decide which drive kinds SSDriveComboBox lists, all true by default.
 * It raises Changed whenever a flag's value actually changes, so the combo box can refilter.
 * SSDriveVisibleTypeConverter lets the designer edit it as an expandable property. The converter
 * stores it either as a comma-separated string in the order removable, fixed, CD-ROM, remote,
 * floppy, or as a call to the five-argument constructor in generated code. ToString and Equals
 * both go through that string form.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Collections;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// 表示させるドライブの情報
	/// </summary>
	[TypeConverter(typeof(SSDriveVisibleTypeConverter))]
	public class SSDriveVisibleType
	{
		#region 変更通知イベント
		public event EventHandler Changed;

		/// <summary>
		/// 変更通知イベントの発生
		/// </summary>
		private void Invoke()
		{
			if(Changed != null)
			{
				Changed(this,new EventArgs());
			}
		}
		#endregion
		#region フィールド
		private bool _isShowFixed = true;
		private bool _isShowRemovable = true;
		private bool _isShowCDROM = true;
		private bool _isShowRemote = true;
		private bool _isShowFloppy = true;
		#endregion

		#region コンストラクタ
		public SSDriveVisibleType()
		{
		}

		/// <summary>
		/// With this overload, floppy stays at its default of true.
		/// </summary>
		public SSDriveVisibleType(bool isShowRemovable,bool isShowFixed,bool isShowCDROM,bool isShowRemote)
		{
			this._isShowRemovable = isShowRemovable;
			this._isShowFixed = isShowFixed;
			this._isShowCDROM = isShowCDROM;
			this._isShowRemote = isShowRemote;
		}

		public SSDriveVisibleType(bool isShowRemovable, bool isShowFixed, bool isShowCDROM, bool isShowRemote, bool isShowFloppy)
		{
			this._isShowRemovable = isShowRemovable;
			this._isShowFixed = isShowFixed;
			this._isShowCDROM = isShowCDROM;
			this._isShowRemote = isShowRemote;
			this._isShowFloppy = isShowFloppy;
		}
		#endregion

		#region プロパティ
		public bool IsShowFixed
		{
			get { return this._isShowFixed; }
			set
			{
				// Each setter raises Changed only on a real change, so reassigning the current
				// value does not refilter the combo box.
				if (this._isShowFixed != value)
				{
					this._isShowFixed = value;
					this.Invoke();
				}
			}
		}

		public bool IsShowRemovable
		{
			get { return this._isShowRemovable; }
			set
			{
				if (this._isShowRemovable != value)
				{
					this._isShowRemovable = value;
					this.Invoke();
				}
			}
		}


		public bool IsShowCDROM
		{
			get { return this._isShowCDROM; }
			set
			{
				if (this._isShowCDROM != value)
				{
					this._isShowCDROM = value;
					this.Invoke();
				}
			}
		}
		public bool IsShowRemote
		{
			get { return this._isShowRemote; }
			set
			{
				if (this._isShowRemote != value)
				{
					this._isShowRemote = value;
					this.Invoke();
				}
			}
		}

		public bool IsShowFloppy
		{
			get { return this._isShowFloppy; }
			set
			{
				if (this._isShowFloppy != value)
				{
					this._isShowFloppy = value;
					this.Invoke();
				}
			}
		}
		#endregion

		/// <summary>
		/// Produces the converter's string; a default instance gives True,True,True,True,True.
		/// </summary>
		public override string ToString()
		{
			TypeConverter tc = TypeDescriptor.GetConverter(this);
			return tc.ConvertToString(this);
		}

		public override bool Equals(object obj)
		{
			// Two instances are equal when all five flags match, since the string covers every
			// flag.
			if (!(obj is SSDriveVisibleType)) return false;

			return ((SSDriveVisibleType)obj).ToString() == this.ToString();
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// TypeConverter for DriveVisibleType.
	/// </summary>
	public class SSDriveVisibleTypeConverter : TypeConverter
	{
		public SSDriveVisibleTypeConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is SSDriveVisibleType)
			{
				SSDriveVisibleType target = (SSDriveVisibleType)value;

				//string
				if (destinationType == typeof(string))
				{
					// The order here must match the indexes read in ConvertFrom and the property
					// sort below.
					return target.IsShowRemovable.ToString() + "," + target.IsShowFixed.ToString() + "," + target.IsShowCDROM.ToString() + "," + target.IsShowRemote.ToString() + "," + target.IsShowFloppy;
				}
				// (new InstanceDescriptor
				if (destinationType == typeof(InstanceDescriptor))
				{
					// Designer code serialization emits a call to the five-argument constructor
					// with the current flags; if that constructor is not found, the base converter
					// is used.
					ConstructorInfo info =
						typeof(SSDriveVisibleType).GetConstructor(new Type[] { typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool) });//使うコンストラクタの指定
					if (info != null)
					{
						return new InstanceDescriptor(info, new object[] { target.IsShowRemovable, target.IsShowFixed, target.IsShowCDROM, target.IsShowRemote, target.IsShowFloppy });//コンストラクタ引数に対応する値の指定
					}
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Splits on commas and parses each part with bool.Parse, which accepts true or
				// false in any case and throws on other text; fewer than four parts throws on
				// indexing. Example: true,false,true,true gives removable on, fixed off, CD-ROM
				// and remote on, and floppy true because the fifth part is missing.
				string[] v = ((string)value).Split(new char[] { ',' });
				// Setting properties in the initializer raises Changed, but the new instance has
				// no subscribers yet.
				return new SSDriveVisibleType
				{
					IsShowRemovable = bool.Parse(v[0]),
					IsShowFixed = bool.Parse(v[1]),
					IsShowCDROM = bool.Parse(v[2]),
					IsShowRemote = bool.Parse(v[3]),
					IsShowFloppy = (v.Length > 4) ? bool.Parse(v[4]): true
				};
			}	
			return base.ConvertFrom(context, culture, value);
		}

		//プロパティペイン上でメンバを字下げする
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the property grid show the flags as expandable child rows.
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);

			//Sortメソッドでソート(2つめ以降の引数はpropertyDescriptorCollection型)
			return pdc.Sort(new string[] { "IsShowRemovable", "IsShowFixed", "IsShowCDROM", "IsShowRemote", "IsShowFloppy" });//表示させたいプロパティ名の指定
		}

	

		#region CreateInstance
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			// Together with CreateInstance, this lets the grid build a new object whenever a child
			// flag is edited.
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{

			SSDriveVisibleType newValue = new SSDriveVisibleType();

			newValue.IsShowRemovable = (bool)propertyValues["IsShowRemovable"];
			newValue.IsShowFixed = (bool)propertyValues["IsShowFixed"];
			newValue.IsShowCDROM = (bool)propertyValues["IsShowCDROM"];
			newValue.IsShowRemote = (bool)propertyValues["IsShowRemote"];

			// Only IsShowFloppy is optional; it defaults to true, matching the string parser.
			if (propertyValues.Contains("IsShowFloppy"))
			{
				newValue.IsShowFloppy = (bool)propertyValues["IsShowFloppy"];
			}
			else
			{
				newValue.IsShowFloppy = true;
			}

			return newValue;  
		}
		#endregion
	}
}
