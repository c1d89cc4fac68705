namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System.Drawing;

    /// <summary>
    /// 付箋のフォント (<see cref="ACInputFusen.Font"/>) をプロパティ グリッドで編集するための型コンバーターです。
    /// 未設定 (null) のフォントも扱えます。
    /// </summary>
    public class ExFontConverter : FontConverter
    {
    }
}
