/*
 * Win32 message numbers of the mouse and keyboard messages that MainForm.MessageForwarder copies
 * from an owner window to a child window, and the SendMessage import it copies them with.
 */
using System;
using System.Runtime.InteropServices;

namespace DevToolEx
{
    public static class FastButton
    {
        public const uint WM_KEYDOWN        = 0x0100;
        public const uint WM_KEYUP          = 0x0101;
        public const uint WM_CHAR           = 0x0102;
        public const uint WM_SYSKEYDOWN     = 0x0104;
        public const uint WM_SYSKEYUP       = 0x0105;
        public const uint WM_NCLBUTTONDOWN  = 0x00A1;
        public const uint WM_NCRBUTTONDOWN  = 0x00A4;
        public const uint WM_LBUTTONDOWN    = 0x0201;
        public const uint WM_LBUTTONUP      = 0x0202;
        public const uint WM_LBUTTONDBLCLK  = 0x0203;
        public const uint WM_RBUTTONDOWN    = 0x0204;
        public const uint WM_RBUTTONUP      = 0x0205;
        public const uint WM_RBUTTONDBLCLK  = 0x0206;
        public const uint WM_MBUTTONDOWN    = 0x0207;
        public const uint WM_MBUTTONUP      = 0x0208;
        public const uint WM_MBUTTONDBLCLK  = 0x0209;
        public const uint WM_MOUSEWHEEL     = 0x020A;
        public const uint WM_MOUSEHWHEEL    = 0x020E;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
