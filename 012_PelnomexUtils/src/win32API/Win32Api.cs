/*
 * Exposes user32.dll's SendMessage, with the handle, message and both parameters as ints.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnomex.Utils.win32API
{
    public static class Win32Api
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);
    }
}
