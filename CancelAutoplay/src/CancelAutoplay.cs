/*
 * Runs a helper executable from a given folder for as long as this object lives, passing it the
 * current process id, and shuts it down on Dispose by posting a quit message, then killing it if
 * it is still running after one second.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;


namespace CancelAutoplay
{
    public class CancelAutoplay : IDisposable
    {
        private const int WM_QUIT = 0x0012;

        protected Process cancelAutoplayProcess;

        [DllImport("user32.dll", EntryPoint = "PostThreadMessage")]
        public static extern int PostThreadMessage(int idThread, int msg, int wParam, int lParam);

        public CancelAutoplay(string path)
        {
            string exe = Path.Combine(path, "CancelAutoplay2.exe");
            // Process.Start returns null when no new process is started, which the check below
            // turns into an exception.
            cancelAutoplayProcess = Process.Start(exe, Process.GetCurrentProcess().Id.ToString() + " dummy");
            if (cancelAutoplayProcess == null)
            {
                throw new Exception("Error starting CancelAutoplay");
            }
        }

        public void Dispose()
        {
            if (cancelAutoplayProcess != null)
            {
                if (!cancelAutoplayProcess.HasExited)
                {
                    // Only the helper's first listed thread receives WM_QUIT.
                    PostThreadMessage(cancelAutoplayProcess.Threads[0].Id, WM_QUIT, 0, 0);
                    if (!cancelAutoplayProcess.WaitForExit(1000))
                    {
                        cancelAutoplayProcess.Kill();
                    }
                }
                cancelAutoplayProcess.Dispose();
                // Clearing the field makes a second Dispose call do nothing.
                cancelAutoplayProcess = null;
            }
        }
    }
}
