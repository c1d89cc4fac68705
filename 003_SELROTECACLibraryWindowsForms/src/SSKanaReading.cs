/*
 * Watches IME input on one control by attaching a NativeWindow subclass to its window handle, and
 * turns each committed conversion into a reading/result pair. The listener's Converted callback
 * feeds m_ImeListner_Converted, which appends the reading to the output control's Text and then
 * raises the public Converted event. Because the subclass is bound to one specific window handle,
 * the InputControl setter has to run again whenever the input control's handle is created, and a
 * HandleCreated handler does that. Plain characters typed while the IME is closed are reported
 * with the same character as both reading and result.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	public class SSKanaReading : System.ComponentModel.Component
	{

		public delegate void ConvertedEventHandler(object Sender, KanaConvertedEventArgs e);

		public event ConvertedEventHandler Converted;

		private Control m_InputControl;
		private Control m_OutputControl;
		private ImeListner m_ImeListner;

		[Description("文字列を入力するコントロール")]
		public Control InputControl
        {
			get
            {
				return this.m_InputControl;
			}
			set
            {
				// The listener is detached from the previous window and the HandleCreated handler
				// is removed before rebinding, so running the setter again for the same control
				// does not stack duplicate subscriptions.
				this.m_ImeListner.ReleaseHandle();
				
				if(this.m_InputControl != null)
                {
					this.m_InputControl.HandleCreated -= 
                        new EventHandler(InputControl_HandleCreated);
				}

				this.m_InputControl = value;

				if(this.m_InputControl == null)
                {
					return;
				}

				if(this.m_InputControl is ComboBox)
                {

					 // For a ComboBox the listener is attached to the child window whose class
					 // name is "Edit". If no such child is found, the combo box stays unwatched
					 // until its handle is created again and the setter reruns.
					 IntPtr hWnd = UnsafeNativeMethods.FindWindowEx(
                         m_InputControl.Handle, IntPtr.Zero, "Edit", null);
					
					if(hWnd != IntPtr.Zero)
                    {
						m_ImeListner.AssignHandle(hWnd);
					}

				}else
                {
					this.m_ImeListner.AssignHandle(
                        this.m_InputControl.Handle);
				}

				this.m_InputControl.HandleCreated +=   new 
                    EventHandler(InputControl_HandleCreated);
			}

		}

		private void InputControl_HandleCreated(object sender, EventArgs e)
		{
			// Assigning the same control again rebinds the listener to the newly created handle.
			this.InputControl = this.m_InputControl;
		}


		[Description("読み仮名を出力するコントロール")]
		public Control OutPutControl
        {
			get
            {
				return this.m_OutputControl;
			}
			set
            {
				this.m_OutputControl = value;
			}
		}

		public SSKanaReading()
		{
			this.m_ImeListner = new ImeListner();

			this.m_ImeListner.Converted += new 
                ImeListnerConvertedEventHandler(m_ImeListner_Converted);
		}

		/// <summary>
		/// When the component is finalized, the listener is detached from whatever window it is
		/// bound to.
		/// </summary>
		~SSKanaReading()
		{
			this.m_ImeListner.ReleaseHandle();
		}

        #region メソッド

        /// <summary>
        /// The output control is updated before subscribers are notified, so handlers of Converted
        /// already see the appended reading.
        /// </summary>
        private void m_ImeListner_Converted(string kana, string result)
		{
			this.SetKanaText(kana);
			if(this.Converted != null)
			{
				this.Converted(this, new KanaConvertedEventArgs(kana, result));
			}
		}

		private void SetKanaText(string kana)
		{
			if(this.OutPutControl == null)
			{
				return;
			}

			// SSKanaTextBoxの全角カナモードの場合、読みが短くなってしまうので
			// SSKanaTextBoxに入力されているものが全角カナモードの場合
			if(this.OutPutControl is SELROTEC.ACLibrary.Windows.Forms.SSKanaTextBox 
                && ((SELROTEC.ACLibrary.Windows.Forms.SSKanaTextBox)this.OutPutControl).KanaMode == SSKatakana.Full)
			{
				kana = SELROTEC.ACLibrary.Text.SSStringConverter.ConvHanToZen(kana);
			}

			// The reading is appended to the existing text, not substituted for it. With MaxLength
			// 5 and existing text "アイウ", a reading of "エオカ" gives "アイウエオ". Controls other than
			// TextBox and ComboBox keep maxLength at 0 and are never truncated.
			kana =  this.OutPutControl.Text + kana;

			int maxLength = 0;
			if(this.OutPutControl is TextBox)
			{
				maxLength = ((TextBox)this.OutPutControl).MaxLength;
			}else if(this.OutPutControl is ComboBox)
            {
				maxLength = ((ComboBox)this.OutPutControl).MaxLength;
			}

			// MaxLength以上の場合は切り取って入力
			if(maxLength > 0 && maxLength < kana.Length)
			{
				this.OutPutControl.Text = kana.Substring(0,maxLength);
				return;
			}
			
			// 無制約入力
			this.OutPutControl.Text = kana;
			
		}
        #endregion

        #region IMEリスナークラス

        internal delegate void ImeListnerConvertedEventHandler(string kana , string result);
		private class ImeListner : NativeWindow
        {
			/// <summary>
			/// Composition-string index that asks for the reading of the committed result, in
			/// contrast to GCS_RESULTSTR, which gives the result text itself.
			/// </summary>
			private const uint GCS_RESULTREADSTR = 0x0200;

			public event ImeListnerConvertedEventHandler Converted;

			protected override void WndProc(ref Message m)
			{
				IntPtr context;
				int lLength = 0;
				string openText;
				string closeText;

				switch(m.Msg)
				{
					case UnsafeNativeMethods.WM_CHAR:

						context = UnsafeNativeMethods.ImmGetContext(this.Handle);
						try
						{
							// A WM_CHAR is reported only while the IME is closed, and only for
							// codes of 32 and above, which leaves out control characters such as
							// backspace (8) and carriage return (13). The character then serves as
							// both reading and result.
							if(UnsafeNativeMethods.ImmGetOpenStatus(context) == 0)
							{
								if(m.WParam.ToInt32() >= 32)
								{
									if(this.Converted != null)
									{
										this.Converted(((char)m.WParam.ToInt32()).ToString(), ((char)m.WParam.ToInt32()).ToString());
									}
								}
							}
						}
						finally
						{
							UnsafeNativeMethods.ImmReleaseContext(this.Handle , context);
						}
						break;

					case UnsafeNativeMethods.WM_IME_COMPOSITION:

						openText = "";
						closeText = "";
						context = UnsafeNativeMethods.ImmGetContext(this.Handle);
						try
						{
							// Called with a zero buffer and zero size, this returns the byte
							// length of the result string. The buffer gets one extra byte for the
							// terminator that is written at offset lLength.
							lLength = UnsafeNativeMethods.ImmGetCompositionString(context,	UnsafeNativeMethods.GCS_RESULTSTR,	IntPtr.Zero,0) ;

							if(lLength > 0)
							{
								IntPtr bufferPtr = Marshal.AllocHGlobal(lLength + 1);
								try
								{
									UnsafeNativeMethods.ImmGetCompositionString(context , UnsafeNativeMethods.GCS_RESULTSTR , bufferPtr , (uint)lLength);
									Marshal.WriteByte(bufferPtr , lLength , 0);
									closeText = Marshal.PtrToStringAnsi(bufferPtr , lLength);
								}
								finally
								{
									Marshal.FreeHGlobal(bufferPtr);
								}
							}
						
							// The reading is fetched the same way. Converted fires only when a
							// reading exists, so a composition message with result text but no
							// reading raises nothing.
							lLength = UnsafeNativeMethods.ImmGetCompositionString(context , GCS_RESULTREADSTR , IntPtr.Zero , 0);

							if(lLength > 0)
							{
								IntPtr bufferPtr = Marshal.AllocHGlobal(lLength + 1);
								try
								{
									UnsafeNativeMethods.ImmGetCompositionString(context , GCS_RESULTREADSTR , bufferPtr , (uint)lLength );
									Marshal.WriteByte(bufferPtr , lLength , 0);

									openText = Marshal.PtrToStringAnsi(bufferPtr);
								}
								finally
								{
									Marshal.FreeHGlobal(bufferPtr);
								}

								if(this.Converted != null)
								{
									this.Converted(openText , closeText);
								}
							}
						}
						finally
						{
							UnsafeNativeMethods.ImmReleaseContext(this.Handle , context);
						}
						break;
				}

				// Every message still goes on to the default handling, so the control receives its
				// characters and composition messages as usual.
				base.WndProc (ref m);
			}
		}

		#endregion

	}
}
