namespace SELROTEC.ACLibrary.Windows.Forms.Text {
    /// <summary>
    /// IsCharText等のメソッドに対してのインターフェイスです
    /// </summary>
    public interface SSIValidationComponent {
        /// <summary>
        /// IsCharTextに対してのインターフェイスです
        /// </summary>
        /// <param name="c">検証対象の一文字</param>
        /// <returns>成否</returns>
        bool Validate(char c);
    }
}
