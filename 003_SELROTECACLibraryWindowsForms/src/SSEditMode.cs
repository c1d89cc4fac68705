/*
 * Static insert-mode flag, true by default. Setting a new value raises the static EditModeChange
 * event with a null sender, and the private constructor prevents instances.
 */
using System;
using System.Runtime.CompilerServices;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	public class SSEditMode
	{
		private SSEditMode()
		{
		}

		public static event EventHandler EditModeChange;

		public static bool EnableInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _enableInsert; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_enableInsert != value)
				{
					_enableInsert = value;
					if (EditModeChange != null) EditModeChange(null, new EventArgs());
				}
			}
		}
		static bool _enableInsert = true;
	}
}
