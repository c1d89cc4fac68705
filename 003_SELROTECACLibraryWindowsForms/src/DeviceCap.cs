namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// GetDeviceCaps で取得するデバイス情報の種類です。
    /// </summary>
    internal enum DeviceCap
    {
        /// <summary>論理インチあたりの水平方向のピクセル数。</summary>
        LOGPIXELSX = 88,
        /// <summary>論理インチあたりの垂直方向のピクセル数。</summary>
        LOGPIXELSY = 90,
    }
}
