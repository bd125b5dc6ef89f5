/*
 * Sets extended styles on a list view window through the Win32 SendMessage call.
 */
using System;
using System.Runtime.InteropServices;

namespace PELDEBEX.Library.WindowsAPI
{
    public static class DoubleBuffer
    {
        public enum LVS_EX
        {
            LVS_EX_DOUBLEBUFFER = 0x10000
        }

        private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static void setExStyles(IntPtr handle, LVS_EX styles)
        {
            // The styles go as both the mask (wParam) and the values (lParam), so only the given
            // bits are switched on and the other styles stay as they were.
            SendMessage(handle, LVM_SETEXTENDEDLISTVIEWSTYLE, (IntPtr)styles, (IntPtr)styles);
        }
    }
}
