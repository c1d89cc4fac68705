namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// シェイプタイプ定義
    /// </summary>
    public enum SSShapeType {
        /// <summary>
        /// There are no explicit values, so declaration order sets each number; add new shapes only
        /// at the end.
        /// </summary>
        HorLine, // -
        VerLine, // |
        RightUpLine, // /
        RightDownLine, // \
        Circle, // ○
        Ellipse, // 楕円
        Rectangle, // 長方形
        Square, // 正方形
        RoundRect, // 長方形(丸み付き)
        RoundSquare, // 正方形(丸み付き)
        TopTriangle, // top ▲
        LeftTriangle, // left ◀
        RightTriangle, // right ▶
        BottomTriangle, // bottom ▼
        HLine = HorLine }; // - (HorLineと同じ)
}
