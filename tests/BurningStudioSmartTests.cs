/*
 * Drives the engine through its page steps. Each test gets a fresh temporary root holding a
 * "drive" folder, BSSMART_DRIVES pointing at that folder, and a new engine instance. Dispose
 * releases the engine and deletes the root. Helpers queue a file, step to the drive page, and run
 * Work while burning. The facts cover the queue rules, a full burn into the drive folder, and the
 * drive page's results, abort and error.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using Smart = BurningStudioSmart.BurningStudioSmart;

namespace Tests
{
    // The engine stand-in reads its drives from BSSMART_DRIVES; the tests of one class run one at a time.
    public class BurningStudioSmartTests : IDisposable
    {
        /// <summary>
        /// The libc setenv writes the variable into this process's environment. An overwrite of 1
        /// replaces the value set by an earlier test.
        /// </summary>
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        /// <summary>
        /// The field initializers run before the constructor body, so the engine is created before
        /// BSSMART_DRIVES names this test's drive.
        /// </summary>
        private readonly string root = Directory.CreateTempSubdirectory().FullName;
        private readonly string drive;
        private readonly Smart smart = new Smart();

        public BurningStudioSmartTests()
        {
            drive = Path.Combine(root, "drive");
            Directory.CreateDirectory(drive);
            setenv("BSSMART_DRIVES", drive, 1);
        }

        public void Dispose()
        {
            smart.Dispose();
            // The recursive delete removes the drive's burned content and the source files
            // together.
            Directory.Delete(root, true);
        }

        // queues a new file at the root of the disc, as the files page does for a dropped file
        private string QueueFile(string name, string content)
        {
            string source = Path.Combine(root, name);
            File.WriteAllText(source, content);
            // content.Length serves as the size, which matches the byte count only for ASCII text
            // such as the contents used here.
            Assert.True(smart.AddFile(@"\" + name, content.Length, source));
            return source;
        }

        // NEXT on the files page, then the window's Work enumerates the drives
        private void StepToDrivePage()
        {
            Assert.Equal(Smart.Result.OK, smart.WorkNextStep());
            Assert.Equal(Smart.State.STATE_ENUMMEDIA, smart.GetState());
            smart.Work();
            Assert.Equal(Smart.State.STATE_SELECTMEDIA, smart.GetState());
        }

        private void BurnToEnd()
        {
            // At most 100 Work calls are made, so a burn that never leaves BURNING ends the loop,
            // and the following asserts report it.
            for (int i = 0; i < 100 && smart.GetState() == Smart.State.STATE_BURNING; i++)
            {
                smart.Work();
            }
        }

        [Fact]
        public void QueueCountsListsRefusesDuplicatesAndClears()
        {
            Assert.True(smart.AddFolder(@"\docs"));
            Assert.True(smart.AddFile(@"\docs\a.txt", 1, "a.txt"));
            Assert.True(smart.AddFile(@"\b.txt", 1, "b.txt"));
            // The duplicate disc path is refused even with a different source. The same holds for
            // the folder that follows.
            Assert.False(smart.AddFile(@"\b.txt", 1, "other.txt"));
            Assert.False(smart.AddFolder(@"\docs"));

            Assert.Equal(2, smart.GetFileCount());
            Assert.Equal(1, smart.GetFolderCount());
            // Files are listed in the order they were added, not sorted by path.
            Assert.Equal(@"\docs\a.txt", smart.GetFile(0));
            Assert.Equal(@"\b.txt", smart.GetFile(1));
            Assert.Equal(@"\docs", smart.GetFolder(0));

            smart.RemoveFilesAndFolders();
            Assert.Equal(0, smart.GetFileCount());
            Assert.Equal(0, smart.GetFolderCount());
        }

        [Fact]
        public void BurnWritesTheQueueIntoTheChosenDrive()
        {
            smart.AddFolder(@"\docs");
            // A non-ASCII file name inside a subfolder checks that both the name and the folder
            // structure arrive in the drive folder.
            string source = Path.Combine(root, "ü.txt");
            File.WriteAllText(source, "inner");
            smart.AddFile(@"\docs\ü.txt", 5, source);
            QueueFile("b.txt", "burned");
            StepToDrivePage();

            Assert.Single(smart.Drives);
            Assert.Equal("drive", smart.Drives[0].Name);
            Assert.Equal(drive, smart.Drives[0].Path);
            smart.SetCurrentDriveURI(smart.Drives[0].URI);
            Assert.Equal(Smart.Result.OK, smart.WorkNextStep());
            Smart.StateInfo info = smart.GetStateInfo();
            Assert.Equal((int)Smart.State.STATE_BURNING, info.nState);
            Assert.Equal((int)Smart.ProgressType.BSSPT_WRITING_CDDVD, info.nProgressType);
            Assert.Equal((int)Smart.Disc.DISC_DVDROM, info.nDiscInDrive);
            // The burn has just started, so no time estimate is available and -1 is reported.
            Assert.Equal(-1, info.nSecondsRemaining);

            BurnToEnd();
            info = smart.GetStateInfo();
            Assert.Equal((int)Smart.State.STATE_FINISHED, info.nState);
            Assert.Equal(100, info.nPercent);
            Assert.Equal("", smart.GetError());
            Assert.Equal("inner", File.ReadAllText(Path.Combine(drive, "docs", "ü.txt")));
            Assert.Equal("burned", File.ReadAllText(Path.Combine(drive, "b.txt")));

            // FINISH on the finished page starts anew with an empty queue
            smart.WorkNextStep();
            Assert.Equal(Smart.State.STATE_IDLE, smart.GetState());
            Assert.Equal(0, smart.GetFileCount());
        }

        [Fact]
        public void DrivePageResultsAbortAndError()
        {
            // NEXT on an empty queue returns NoFilesOrFolders before any drive is involved.
            Assert.Equal(Smart.Result.NoFilesOrFolders, smart.WorkNextStep());
            string source = QueueFile("a.txt", "a");
            StepToDrivePage();

            // The drive page's checks in turn: with no drive chosen the result is NoDrive, a
            // missing path gives DeviceIsEmpty with no disc, and a drive folder holding a file
            // gives MediumNotEmpty.
            Assert.Equal(Smart.Result.NoDrive, smart.WorkNextStep());
            smart.SetCurrentDriveURI(Path.Combine(root, "missing"));
            Assert.Equal(Smart.Result.DeviceIsEmpty, smart.WorkNextStep());
            Assert.Equal((int)Smart.Disc.DISC_NONE, smart.GetStateInfo().nDiscInDrive);

            smart.SetCurrentDriveURI(drive);
            File.WriteAllText(Path.Combine(drive, "old.txt"), "old");
            Assert.Equal(Smart.Result.MediumNotEmpty, smart.WorkNextStep());
            File.Delete(Path.Combine(drive, "old.txt"));

            // ABORT while burning
            Assert.Equal(Smart.Result.OK, smart.WorkNextStep());
            smart.WorkAbortStep();
            Assert.Equal(Smart.State.STATE_ABORT, smart.GetState());

            // AGAIN goes back to the drive page; a source that went away ends in the error page
            smart.WorkPrevStep();
            Assert.Equal(Smart.State.STATE_SELECTMEDIA, smart.GetState());
            File.Delete(source);
            // Starting the burn still succeeds after the source is deleted. The failure appears
            // only during Work, as INTERNALERROR with the source path in the error text.
            Assert.Equal(Smart.Result.OK, smart.WorkNextStep());
            BurnToEnd();
            Assert.Equal(Smart.State.STATE_INTERNALERROR, smart.GetState());
            Assert.Contains(source, smart.GetError());
        }
    }
}
