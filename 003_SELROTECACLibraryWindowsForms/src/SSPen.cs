/*
 * Stores outline settings and builds a System.Drawing Pen from them: color, width, dash style and
 * a nested SSBrush. Each property setter invalidates the owning control, and all but Brush do so
 * only when the value changes. Assigning Owner also passes it to the nested brush, so a change to
 * the brush repaints the same control. GetPen starts from the color and width and maps the dash
 * style. When the style is not None and the nested brush has a gradient style, it replaces the
 * pen's fill with that gradient. ToString and Equals go through the type converter named in the
 * TypeConverter attribute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SELROTEC.ACLibrary.Windows.Forms {
	/// <summary>
	/// SSPen の概要の説明です。
	/// </summary>
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter(typeof(SSPenConverter))]
	public class SSPen {
		private Control FOwner;

		private Color FColor = Color.Black;
		private int FWidth = 1;

		private SSPenStyle FStyle;

		/// <summary>
		/// Both constructors create this brush, and the Owner and Brush setters rely on it being
		/// non-null.
		/// </summary>
		private SSBrush FBrush;

		/// <summary>
		/// ペン更新用コントロールInvalidateメソッド
		/// </summary>
		private void InvalidateOwner() {
			if (this.FOwner != null) {
				this.FOwner.Invalidate();
			}
		}

		/// <summary>
		/// ペン更新用コントロール
		/// </summary>
		internal Control Owner
		{
			get
			{
				return this.FOwner;
			}
			set
			{
				this.FOwner = value;
				// Passes the owner down, so a change to the brush's gradient colors invalidates
				// the same control.
				this.FBrush.Owner = this.FOwner;
			}
		}

		#region コンストラクター
		/// <summary>
		/// ペンプロパティ作成
		/// </summary>
		public SSPen() {
			this.FBrush = new SSBrush();
		}
		/// <summary>
		/// ペンプロパティ作成
		/// </summary>
		public SSPen(Color _color, int _width, SSPenStyle _penstyle, Color _SolidColor, Color _StartColor, Color _EndColor, SSBrushStyle _brushstyle) {
			this.FColor = _color;
			this.FWidth = _width;
			this.FStyle = _penstyle;
			// Only the nested brush's gradient settings affect GetPen; its solid color is never
			// read there.
			this.FBrush = new SSBrush(Color.White, _StartColor, _EndColor, _brushstyle);
		}
		#endregion

		/// <summary>
		/// ペン色
		/// </summary>
		public Color Color
		{
			get
			{
				return this.FColor;
			}
			set
			{
				if(this.FColor != value)
				{
					this.FColor = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// 外線サイズ
		/// </summary>
		public int Width
		{
			get
			{
				return this.FWidth;
			}
			set
			{
				if(this.FWidth != value)
				{
					this.FWidth = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// ペン形状
		/// </summary>
		public SSPenStyle Style
		{
			get
			{
				return this.FStyle;
			}
			set
			{
				if(this.FStyle != value)
				{
					this.FStyle = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// ブラシ
		/// </summary>
		public SSBrush Brush {
			get {
				return this.FBrush;
			}
			set {
				this.FBrush = value;
				// The newly assigned brush takes over this pen's owner, and the control is always
				// repainted, even when the same brush is assigned again.
				this.FBrush.Owner = this.Owner;
				this.InvalidateOwner();
			}
		}

		/// <summary>
		/// ペン取得
		/// </summary>
		/// <param name="rect">矩形</param>
		/// <returns>System.Drawing.Pen</returns>
		public Pen GetPen(Rectangle rect) {
			// The int width becomes the Pen's float width; every call returns a new Pen that the
			// caller must dispose.
			Pen pen = new Pen(this.Color, this.Width);

			if (this.Style == SSPenStyle.None) {
				// Color.Empty has zero alpha, so a None pen draws nothing visible and also skips
				// the gradient step below.
				pen.Color = Color.Empty;
			}

			// Any style not listed here keeps the Pen's default solid dash.
			switch (this.Style){
				case SSPenStyle.Dash:
					pen.DashStyle = DashStyle.Dash;
					break;
				case SSPenStyle.DashDot:
					pen.DashStyle = DashStyle.DashDot;
					break;
				case SSPenStyle.DashDotDot:
					pen.DashStyle = DashStyle.DashDotDot;
					break;
				case SSPenStyle.Dot:
					pen.DashStyle = DashStyle.Dot;
					break;
				case SSPenStyle.Solid:
					pen.DashStyle = DashStyle.Solid;
					break;
			}


			// A gradient brush takes the place of the pen color; for example, a Dash style with a
			// GradientHorizontal brush draws dashes that shade from StartColor to EndColor across
			// the rectangle.
			if (this.Style != SSPenStyle.None && Array.IndexOf(SSBrush.Gradients, this.Brush.Style) != -1) {
				pen.Brush = this.Brush.GetBrush(rect);
			}

			return pen;
		}

		#region ToString
		/// <returns>string</returns>
		public override String ToString() {
			// The text comes from the converter registered for SSPen, so its format is defined
			// there.
			return TypeDescriptor.GetConverter(this).ConvertToString(this);
		}
		#endregion

		#region Equals
		/// <param name="obj">object</param>
		/// <returns>Boolean</returns>
		public override Boolean Equals(Object obj) {
			// Two pens count as equal when the converter produces the same text for both.
			if(!(obj is SSPen))return false;
			return ((SSPen)obj).ToString() == this.ToString();
		}
		#endregion

		#region GetHashCode
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		#endregion

	}
}
