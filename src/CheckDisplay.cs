/*
 * Reports display facts for the form: the monitor count as text, the primary desktop size read
 * through GDI device capabilities, and the pixel bounds of one monitor chosen by index.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Unsplash4Win
{
    class CheckDisplay
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        public static string MonitorNum()
        {
            return Screen.AllScreens.Length.ToString();
        }

        public static Size Resolution()
        {
            // GetDC with a null window handle returns the whole screen's device context; it is
            // released once both sizes are read.
            IntPtr hdc = GetDC(IntPtr.Zero);
            Size size = new Size();
            size.Width = GetDeviceCaps(hdc, 118); // 横向逻辑分辨率
            size.Height = GetDeviceCaps(hdc, 117); // 纵向逻辑分辨率
            ReleaseDC(IntPtr.Zero, hdc);
            return size;
        }

        public static Size MultiResolution(int num)
        {
            Screen[] screens = Screen.AllScreens;
            Size size = new Size();
            // num indexes Screen.AllScreens from zero; a value at or past the monitor count
            // throws.
            size.Width = screens[num].Bounds.Width;
            size.Height = screens[num].Bounds.Height;
            return size;
        }
    }
}
