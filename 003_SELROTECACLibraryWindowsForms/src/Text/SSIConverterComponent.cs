namespace SELROTEC.ACLibrary.Windows.Forms.Text {
    /// <summary>
    /// 文字列を変換するメソッドに対してのインターフェイスです
    /// </summary>
    public interface SSIConverterComponent {
        /// <summary>
        /// 文字列変換に対してのインターフェイスです
        /// </summary>
        /// <param name="str">変換対象文字列</param>
        /// <returns>変換後文字列</returns>
        string Convert(string str);
    }
}
