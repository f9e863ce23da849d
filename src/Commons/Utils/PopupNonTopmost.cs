/*
 * WPF popup that sets the z-order of its own native window through Win32 SetWindowPos once it
 * opens. OnOpened runs after the base has opened the popup and finds the HwndSource hosting the
 * child. Only OnOpened reads IsTopmost, so changing it after opening has no effect.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace MileLio.Commons.Utils
{
    /// <summary>
    /// Popup que al abrirse queda por encima de las demás ventanas sólo si IsTopmost es true.
    /// </summary>
    public class PopupNonTopmost : Popup
    {
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOACTIVATE = 0x0010;

        public bool IsTopmost { get; set; }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            var ventanaPopup = PresentationSource.FromVisual(Child) as HwndSource;
            if (ventanaPopup != null)
            {
                // -1 and -2 are the Win32 insert-after values for topmost and non-topmost; the
                // flags leave position, size and activation unchanged.
                SetWindowPos(ventanaPopup.Handle, IsTopmost ? HWND_TOPMOST : HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}
