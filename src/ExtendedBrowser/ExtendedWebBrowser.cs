using System;
using System.Runtime.InteropServices;

namespace ExtendedBrowser
{
    /// <summary>
    /// The browser of the sign-in dialog.
    /// </summary>
    public class ExtendedWebBrowser : System.Windows.Forms.WebBrowser
    {
        private const int INTERNET_OPTION_END_BROWSER_SESSION = 42;

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);

        /// <summary>
        /// Ends the browser session of this process, which drops its session cookies, so a new
        /// sign-in does not reuse the previous user's. The framework has no call for this, so it
        /// goes to WinINet, which exists only on Windows.
        /// </summary>
        public static void ClearSession()
        {
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);
        }
    }
}
