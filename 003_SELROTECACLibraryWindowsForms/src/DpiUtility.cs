using System;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// 画面のDPIに応じたスケーリングを行うユーティリティ
    /// </summary>
    internal class DpiUtility
    {
        /// <summary>
        /// The DPI values are read once and cached until Invalidate is called.
        /// </summary>
        bool _initialized;
        int _dpiX;
        int _dpiY;

        /// <summary>
        /// DpiUtilityのコンストラクタ
        /// </summary>
        public DpiUtility()
        {
            _initialized = false;
            // 96 is the unscaled baseline; these values remain if the screen context cannot be
            // obtained.
            _dpiX = 96;
            _dpiY = 96;
        }

        private void Init()
        {
            // Lazy: the first call reads the desktop DPI, and after Invalidate the next call reads
            // it again.
            if (_initialized == false)
            {
                using (SafeDeviceContextHandle hdc = SafeDeviceContextHandle.GetDC(IntPtr.Zero))
                {
                    if (!hdc.IsInvalid)
                    {
                        _dpiX = UnsafeNativeMethods.GetDeviceCaps(hdc, (int)DeviceCap.LOGPIXELSX);
                        _dpiY = UnsafeNativeMethods.GetDeviceCaps(hdc, (int)DeviceCap.LOGPIXELSY);
                    }
                }
                _initialized = true;
            }
        }

        /// <summary>
        /// Invalidates this instance.
        /// </summary>
        public void Invalidate()
        {
            _initialized = false;
        }

        private int ScaledSystemMetricX(int nIndex)
        {
            Init();
            // Converts a device metric to 96-DPI units, e.g. 1920 at 120 DPI gives 1920*96/120 =
            // 1536.
            return UnsafeNativeMethods.MulDiv(UnsafeNativeMethods.GetSystemMetrics(nIndex), 96, _dpiX);
        }

        private int ScaledSystemMetricY(int nIndex)
        {
            Init();
            return UnsafeNativeMethods.MulDiv(UnsafeNativeMethods.GetSystemMetrics(nIndex), 96, _dpiY);
        }

        /// <summary>
        /// Gets the DPIX.
        /// </summary>
        public int GetDPIX()
        {
            Init();
            return _dpiX;
        }
        /// <summary>
        /// Gets the DPIY.
        /// </summary>
        public int GetDPIY()
        {
            Init();
            return _dpiY;
        }
        /// <summary>
        /// Scales the X.
        /// </summary>
        /// <param name="x">The x.</param>
        public int ScaleX(int x)
        {
            Init();
            // Logical to device pixels, e.g. 100 at 144 DPI gives 100*144/96 = 150.
            return UnsafeNativeMethods.MulDiv(x, _dpiX, 96);
        }
        /// <summary>
        /// Scales the Y.
        /// </summary>
        /// <param name="y">The y.</param>
        public int ScaleY(int y)
        {
            Init();
            return UnsafeNativeMethods.MulDiv(y, _dpiY, 96);
        }
        /// <summary>
        /// Unscales the X.
        /// </summary>
        /// <param name="x">The x.</param>
        public int UnscaleX(int x)
        {
            Init();
            // The inverse of ScaleX; MulDiv rounds, so a round trip can differ by one.
            return UnsafeNativeMethods.MulDiv(x, 96, _dpiX);
        }
        /// <summary>
        /// Unscales the Y.
        /// </summary>
        /// <param name="y">The y.</param>
        public int UnscaleY(int y)
        {
            Init();
            return UnsafeNativeMethods.MulDiv(y, 96, _dpiY);
        }
        /// <summary>
        /// Gets the scaled width of the screen.
        /// </summary>
        public int ScaledScreenWidth()
        {
            // Index 0 is SM_CXSCREEN, the primary screen width.
            return ScaledSystemMetricX(0);
        }
        /// <summary>
        /// Gets the scaled height of the screen.
        /// </summary>
        public int ScaledScreenHeight()
        {
            // Index 1 is SM_CYSCREEN, the primary screen height.
            return ScaledSystemMetricY(1);
        }
        /// <summary>
        /// Scales the rect.
        /// </summary>
        /// <param name="rect">The rect.</param>
        public Rectangle ScaleRect(Rectangle rect)
        {
            return new Rectangle(ScaleX(rect.X), ScaleY(rect.Y), ScaleX(rect.Width), ScaleY(rect.Height));
        }

        /// <summary>
        /// Points to pixels.
        /// </summary>
        /// <param name="pt">The pt.</param>
        public int PointsToPixels(int pt)
        {
            Init();
            // Points are 1/72 inch, e.g. 12pt at 96 DPI gives 12*96/72 = 16 pixels.
            return UnsafeNativeMethods.MulDiv(pt, _dpiY, 72);
        }
    }
}
