/*
 * A text box for full-width input: it opens the IME in Hiragana mode, rejects characters that
 * SSNonAnkChecker rejects, and converts input with SSZenConverter.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    using System.Windows.Forms;
    using System.ComponentModel;


	public class SSZenkakuTextBox : SSTextBox
	{
		public SSZenkakuTextBox() : base()
		{
			this.ImeMode = ImeMode.Hiragana;
			this.DocumentComponent.SetValidationChecker(new Text.SSNonAnkChecker());
			this.DocumentComponent.SetConvertComponent(new Text.SSZenConverter());
		}

		/// <summary>
		/// DefaultValue matches the constructor, so the designer does not serialize Hiragana.
		/// </summary>
		[DefaultValue(ImeMode.Hiragana)]
		public new ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override int MaxDispLimit
		{
			get { return base.MaxDispLimit; }
		}
	}
}
