namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// ドライブの種類
    /// </summary>
    /// <remarks>値はWindowsのGetDriveTypeの戻り値と同じです。</remarks>
    public enum SSDriveType
    {
        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// ルートディレクトリがない(ドライブが存在しない)
        /// </summary>
        NoRootDirectory = 1,
        /// <summary>
        /// リムーバブルドライブ(フロッピーディスク、USBメモリなど)
        /// </summary>
        Removable = 2,
        /// <summary>
        /// 固定ドライブ
        /// </summary>
        Fixed = 3,
        /// <summary>
        /// ネットワークドライブ
        /// </summary>
        Remote = 4,
        /// <summary>
        /// CD-ROMドライブ
        /// </summary>
        CDROM = 5,
        /// <summary>
        /// RAMディスク
        /// </summary>
        RAMDisk = 6
    }
}
