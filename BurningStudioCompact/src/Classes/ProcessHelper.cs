/*
 * Finds the other running instances of the program by process name: App.Main ends them for the
 * "/exit" switch, and a second start brings the running one to the front.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BurningStudioCompact.Classes
{
    public static class ProcessHelper
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static void FindAndKillProcess(string name)
        {
            int ownId = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcessesByName(name))
            {
                if (process.Id != ownId)
                {
                    process.Kill();
                }
            }
        }

        public static void FindAndSetForegroundProcess(string name)
        {
            int ownId = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcessesByName(name))
            {
                if (process.Id != ownId && process.MainWindowHandle != IntPtr.Zero)
                {
                    SetForegroundWindow(process.MainWindowHandle);
                }
            }
        }
    }
}
