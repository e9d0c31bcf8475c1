using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class CancelAutoplayTests
    {
        // reaches the helper process that CancelAutoplay holds
        private class Probe : CancelAutoplay.CancelAutoplay
        {
            public Probe() : base(AppContext.BaseDirectory) { }

            public Process Helper { get { return cancelAutoplayProcess; } }
        }

        [Fact]
        public void HelperRunsForThisProcessUntilDisposed()
        {
            var probe = new Probe();
            string[] arguments = File.ReadAllText("/proc/" + probe.Helper.Id + "/cmdline").Split('\0');
            Assert.Contains(Environment.ProcessId.ToString(), arguments);
            Assert.False(probe.Helper.HasExited);

            // Dispose also disposes the helper's Process: watch the helper through one of our own
            Process helper = Process.GetProcessById(probe.Helper.Id);
            probe.Dispose();
            Assert.True(helper.WaitForExit(5000));
        }
    }
}
