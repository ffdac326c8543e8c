/*
 * The Win32 (user32) part of SafeNativeMethods: the window messages, scroll bar and caret calls
 * that the editors, the trace and waveform windows and the single-instance hand-over use. The
 * simulator library's entry points are the other part of this class
 * (SafeNativeMethods.Simulator.cs).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DevTool
{
    internal static partial class SafeNativeMethods
    {
        public const int WM_SETREDRAW = 0x000B;
        public const int WM_COPYDATA = 0x004A;
        public const int EM_EXSETSEL = 0x0437;
        public const int EM_SETEVENTMASK = 0x0445;
        public const int EM_GETSCROLLPOS = 0x04DD;
        public const int EM_SETSCROLLPOS = 0x04DE;

        /// <summary>
        /// WM_COPYDATA payload. Program sends a file name tagged 46463 in dwData to the running
        /// instance, whose WndProc reads it back from the message's lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public Point ptMinPosition;
            public Point ptMaxPosition;
            public Rectangle rcNormalPosition;
        }

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int SendMessage(int hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CHARRANGE lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref Point lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, bool wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll")]
        public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);
    }

    /// <summary>
    /// Window message numbers used by name in the editors.
    /// </summary>
    internal enum WM
    {
        SETREDRAW = SafeNativeMethods.WM_SETREDRAW,
    }

    /// <summary>
    /// Rich edit event-mask messages.
    /// </summary>
    internal enum EmMisc
    {
        EM_GETEVENTMASK = 0x043B,
        EM_SETEVENTMASK = SafeNativeMethods.EM_SETEVENTMASK,
    }
}
