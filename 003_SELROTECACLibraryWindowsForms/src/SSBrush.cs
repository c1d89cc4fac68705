/*
 * Stores the fill settings for a drawn shape: a style, a solid color, and gradient start and end
 * colors. GetBrush turns these into a System.Drawing Brush for a given rectangle. The None style
 * gives a brush of Color.Empty, any style outside Gradients gives a solid brush of SolidColor, and
 * a gradient style gives a linear gradient brush. Each property setter stores a new value only
 * when it differs from the old one, and then invalidates the owning control if one has been
 * assigned. ToString and Equals both go through the type converter named in the TypeConverter
 * attribute.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms  {
	/// <summary>
	/// ブラシクラス
	/// </summary>
	[TypeConverter(typeof(SSBrushConverter))]
	public class SSBrush {
		/// <summary>
		/// Array.IndexOf against these four styles decides whether a style is a gradient, both here
		/// in GetBrush and in SSPen.GetPen.
		/// </summary>
		internal static SSBrushStyle[] Gradients = new SSBrushStyle[] { 
			SSBrushStyle.GradientBackwardDiagonal,
			SSBrushStyle.GradientForwardDiagonal,
			SSBrushStyle.GradientHorizontal,
			SSBrushStyle.GradientVertical };

		/// <summary>
		/// Control that is repainted when a property changes; while it is null, property changes
		/// only update the fields.
		/// </summary>
		private Control FOwner;

		private Color FStartColor = Color.White;

		private Color FEndColor = Color.White;
		private SSBrushStyle FStyle;

		private Color FSolidColor = Color.White;

		/// <summary>
		/// ブラシの作成
		/// </summary>
		/// <param name="rect">矩形</param>
		private Brush CreateLinearGradientBrush(Rectangle rect) {
			// The mode starts as BackwardDiagonal so that the GradientBackwardDiagonal style and
			// any unmapped style both fall through to it.
			LinearGradientMode mode = LinearGradientMode.BackwardDiagonal;
			switch (this.Style) {
				case SSBrushStyle.GradientForwardDiagonal:
					mode = LinearGradientMode.ForwardDiagonal;
					break;
				case SSBrushStyle.GradientHorizontal:
					mode = LinearGradientMode.Horizontal;
					break;
				case SSBrushStyle.GradientVertical:
					mode = LinearGradientMode.Vertical;
					break;
				default:
					mode = LinearGradientMode.BackwardDiagonal;
					break;
			}

			// LinearGradientBrush rejects a rectangle with zero width or height, so such a
			// rectangle gets a solid StartColor brush instead; for example, a 0x20 rectangle
			// paints in plain StartColor.
			if (rect.Width < 1 || rect.Height < 1) {
				return new SolidBrush(this.StartColor);
			}
			return new LinearGradientBrush(
				rect,
				this.StartColor,
				this.EndColor,
				mode);
		}

		/// <summary>
		/// ブラシ更新用コントロールInvalidateメソッド
		/// </summary>
		private void InvalidateOwner() {
			if (this.FOwner != null) {
				this.FOwner.Invalidate();
			}
		}

		/// <summary>
		/// ブラシ更新用コントロール
		/// </summary>
		internal Control Owner {
			get {
				return this.FOwner;
			}
			set {
				this.FOwner = value;
			}
		}

		/// <summary>
		/// ブラシタイプ
		/// </summary>
		public SSBrushStyle Style {
			get {
				return this.FStyle;
			}
			set {
				// Comparing before assigning means that setting the same style again does not
				// trigger a repaint.
				if (this.FStyle != value) {
					this.FStyle = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// ソリットカラー
		/// </summary>
		public Color SolidColor {
			get {
				return this.FSolidColor;
			}
			set {
				if (this.FSolidColor != value) {
					this.FSolidColor = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// グラデーション開始カラー
		/// </summary>
		public Color StartColor {
			get {
				return this.FStartColor;
			}
			set {
				if (this.FStartColor != value) {
					this.FStartColor = value;
					this.InvalidateOwner();
				}
			}
		}

		/// <summary>
		/// グラデーション終了カラー
		/// </summary>
		public Color EndColor {
			get {
				return this.FEndColor;
			}
			set {
				if (this.FEndColor != value) {
					this.FEndColor = value;
					this.InvalidateOwner();
				}
			}
		}

		#region Constructor
		/// <summary>
		/// コンストラクター
		/// </summary>
		public SSBrush()
		{
		}

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="_SolidColor">ソリットカラー</param>
		/// <param name="_StartColor">グラデーション開始カラー</param>
		/// <param name="_EndColor">グラデーション終了カラー</param>
		/// <param name="_style">ブラシタイプ</param>
		public SSBrush(Color _SolidColor, Color _StartColor, Color _EndColor, SSBrushStyle _style)
		{
			// Fields are assigned directly, so no invalidation happens here; the owner is still
			// null at this point anyway.
			this.FSolidColor = _SolidColor;
			this.FStartColor = _StartColor;
			this.FEndColor = _EndColor;
			this.FStyle = _style;
		}
		#endregion

		#region 封書
		/// <summary>
		/// ブラシ取得
		/// </summary>
		/// <param name="rect">矩形</param>
		/// <returns>System.Drawing.HatchBrush</returns>
		public Brush GetBrush(Rectangle rect) {
			// Color.Empty has zero alpha, so a None brush paints nothing visible. Every call
			// returns a new Brush that the caller must dispose.
			if (this.Style == SSBrushStyle.None) {
				return new SolidBrush(Color.Empty);
			} else if (Array.IndexOf(Gradients, this.Style) == -1) {
				return new SolidBrush(this.SolidColor);
			} else {
				return this.CreateLinearGradientBrush(rect);
			}
		}
		#endregion

		#region ToString
		/// <summary>
		/// The text comes from the converter registered for SSBrush, so its format is defined
		/// there.
		/// </summary>
		public override String ToString() {
			return TypeDescriptor.GetConverter(this).ConvertToString(this);
		}
		#endregion

		#region Equals
		public override Boolean Equals(Object obj) {
			// Two brushes count as equal when the converter produces the same text for both.
			if(!(obj is SSBrush))return false;
			return ((SSBrush)obj).ToString() == this.ToString();
		}
		#endregion

		#region GetHashCode
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		#endregion

	}
}
