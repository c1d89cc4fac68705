namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// 伝送中ダイアログに表示する画像の種類です。
    /// </summary>
    public enum ACSelrotecNetPictureType
    {
        /// <summary>
        /// 送信
        /// </summary>
        Send = 0,
        /// <summary>
        /// 受信
        /// </summary>
        Receive
    }
}
