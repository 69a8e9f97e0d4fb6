/*
 * Tells whether a process runs elevated (as administrator) by reading the elevation flag of its
 * access token. RsInstance compares the game client's answer with this program's own.
 */
using System;
using System.Diagnostics;

namespace Velrorel.Alt1
{
    static class DetectAdmin
    {
        const uint PROCESS_QUERY_LIMITED_INFORMATION = 0x1000, TOKEN_QUERY = 0x0008;
        const int TokenElevation = 20;

        public static bool IsAdministrator()
        {
            return IsProcessOwnerAdmin(Process.GetCurrentProcess().Id);
        }

        /// <summary>
        /// False when the process can't be opened; a process whose token may not be read from here
        /// runs with more rights than this one and counts as elevated.
        /// </summary>
        public static bool IsProcessOwnerAdmin(int pid)
        {
            var process = WinApiPlug.OpenProcess(PROCESS_QUERY_LIMITED_INFORMATION, false, pid);
            if (process == IntPtr.Zero) return false;
            try
            {
                IntPtr token;
                if (!WinApiPlug.OpenProcessToken(process, TOKEN_QUERY, out token)) return true;
                int elevated, length;
                var ok = WinApiPlug.GetTokenInformation(token, TokenElevation, out elevated, sizeof(int), out length);
                WinApiPlug.CloseHandle(token);
                return ok && elevated != 0;
            }
            finally
            {
                WinApiPlug.CloseHandle(process);
            }
        }
    }
}
