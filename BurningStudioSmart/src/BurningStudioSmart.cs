/*
 * Wraps one native context handle in a disposable class. The constructor creates the handle, each
 * public method passes it to the matching native function, and Dispose frees it once. Strings come
 * back from the native side as pointers, and one helper copies each into a managed string and then
 * returns the pointer to be freed. Drive entries are read on the first access of Drives and then
 * cached in a field. The nested struct and enums mirror the native integer codes for state,
 * results, disc, project and progress.
 */
namespace BurningStudioSmart
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    // wrapper class
    public class BurningStudioSmart : IDisposable
    {
        // interface to the DLL
        private const string DllName = "bssmart.dll";

        // individual functions
        [DllImport(DllName)]
        private static extern IntPtr bssmart_CreateContextObject();

        [DllImport(DllName)]
        private static extern IntPtr bssmart_FreeObject(IntPtr pObject);

        /// <summary>
        /// Both strings are marshalled as UTF-16 wide strings, and AddFile reads a nonzero int
        /// result as success.
        /// </summary>
        [DllImport(DllName)]
        private static extern int bssmart_AddFile(IntPtr pContext, [MarshalAs(UnmanagedType.LPWStr)] string sFile, Int64 nSize, [MarshalAs(UnmanagedType.LPWStr)] string sSourceFile);

        [DllImport(DllName)]
        private static extern int bssmart_AddFolder(IntPtr pContext, [MarshalAs(UnmanagedType.LPWStr)] string sID);

        [DllImport(DllName)]
        private static extern void bssmart_RemoveFilesAndFolders(IntPtr pContext);

        [DllImport(DllName)]
        private static extern int bssmart_GetFileCount(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_GetFolderCount(IntPtr pObject);

        /// <summary>
        /// The getters that return IntPtr here and below hand out native wide-string buffers, which
        /// must be released with bssmart_FreeString after copying.
        /// </summary>
        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetFile(IntPtr pObject, int index);

        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetFolder(IntPtr pObject, int index);

        [DllImport(DllName)]
        private static extern void bssmart_FreeString(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_GetState(IntPtr pObject);

        /// <summary>
        /// The struct is passed by ref so the native call fills the sequential layout in place, and
        /// a return of 1 is treated as filled.
        /// </summary>
        [DllImport(DllName)]
        private static extern int bssmart_GetStateInfo(IntPtr pObject, ref StateInfo pInfo);

        [DllImport(DllName)]
        private static extern void bssmart_EnumDrives(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_GetDriveCount(IntPtr pObject);

        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetDriveName(IntPtr pObject, int nIndex);

        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetDriveURI(IntPtr pObject, int nIndex);

        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetDrivePath(IntPtr pObject, int nIndex);

        [DllImport(DllName)]
        private static extern IntPtr bssmart_GetError(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_WorkNextStep(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_WorkPrevStep(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_WorkAbortStep(IntPtr pObject);

        [DllImport(DllName)]
        private static extern int bssmart_Work(IntPtr pObject);

        [DllImport(DllName)]
        private static extern void bssmart_SetCurrentDriveURI(IntPtr pObject, [MarshalAs(UnmanagedType.LPWStr)] string sURI);

        // internal object
        private IntPtr instance = IntPtr.Zero;

        public BurningStudioSmart()
        {
            // The handle is stored as returned, and every later call forwards it unchanged.
            this.instance = bssmart_CreateContextObject();
        }

        public void Dispose()
        {
            // The zero check stops the free call running on an empty handle, and resetting to zero
            // afterwards means a second Dispose call frees nothing.
            if (this.instance != IntPtr.Zero) bssmart_FreeObject(this.instance);
            this.instance = IntPtr.Zero;
        }

        // This two methods are hardly affected due of performance
	    // You should bulk up, to avoid repeated calls 
        // in order to add large amounts of files
        public bool AddFile(string file, Int64 size, string sourcefile)
        {
            // Any nonzero native result maps to true; for example, 0 becomes false and 1 or 7
            // become true.
            return (bssmart_AddFile(this.instance, file, size, sourcefile) != 0);
        }

        public bool AddFolder(string filename)
        {
            return (bssmart_AddFolder(this.instance, filename) != 0);
        }

        public void RemoveFilesAndFolders()
        {
            bssmart_RemoveFilesAndFolders(this.instance);
        }

        public int GetFileCount()
        {
            return bssmart_GetFileCount(this.instance);
        }

        public string GetFile(int index)
        {
            // The index goes to the native side unchecked, and the string is copied and freed in
            // one step by the helper.
            return getStringFromIntPtrWString(bssmart_GetFile(this.instance, index));
        }

        public int GetFolderCount()
        {
            return bssmart_GetFolderCount(this.instance);
        }

        public string GetFolder(int index)
        {
            return getStringFromIntPtrWString(bssmart_GetFolder(this.instance, index));
        }

        protected string getStringFromIntPtrWString(IntPtr p)
        {
            // PtrToStringUni reads UTF-16 up to the null terminator and yields null for a zero
            // pointer; the copy must come before the free, because the buffer is released right
            // after.
            string retval = Marshal.PtrToStringUni(p); // copy the string

            // always call "Free" after GetFile, GetFolder, GetError
            bssmart_FreeString(p);

            return retval;
        }

        public State GetState()
        {
            // The native int is cast straight to State, so codes outside the declared members pass
            // through without an error.
            return (State)bssmart_GetState(this.instance);
        }

        public StateInfo GetStateInfo()
        {
            StateInfo info = new StateInfo();

            // Only a return of exactly 1 counts as filled; anything else gives an all-zero struct,
            // so nState reads 0, which casts to STATE_IDLE.
            if (bssmart_GetStateInfo(this.instance, ref info) == 1)
            {
                return info;
            }
            else
            {
                return new StateInfo();
            }
        }

        public string GetError()
        {
            return getStringFromIntPtrWString(bssmart_GetError(this.instance));
        }

        public Result WorkNextStep()
        {
            // The native code maps to Result, where 0 is OK and the other values name the reason
            // the step did not go ahead.
            return (Result)bssmart_WorkNextStep(this.instance);
        }

        public Result WorkPrevStep()
        {
            return (Result)bssmart_WorkPrevStep(this.instance);
        }

        public Result WorkAbortStep()
        {
            return (Result)bssmart_WorkAbortStep(this.instance);
        }

        public Result Work()
        {
            return (Result)bssmart_Work(this.instance);
        }

        public void SetCurrentDriveURI(string uri)
        {
            bssmart_SetCurrentDriveURI(this.instance, uri);
        }

        // the results after initial enumeration of the drives (ScsiCam devices, like CD, DVD, BD ROM)
        public IList<Drive> Drives
        {
            get
            {
                // The list is built once and reused on every later access, so drives attached
                // afterwards appear only if enumDrives runs again.
                if (this.drives == null) enumDrives();
                return this.drives;
            }
        }

        // holds a temp list of drives
        protected IList<Drive> drives;

        // gets the drives from the DLL, cache them between method invocations
        protected void enumDrives()
        {
            // Entries are collected in a local list and assigned at the end, so the cached field
            // becomes non-null only once every drive has been read.
            var tempResult = new List<Drive>();

            for (int i = 0; i < bssmart_GetDriveCount(this.instance); i++)
            {
                // Each drive costs three native string calls, each copied and freed through the
                // helper before the next.
                tempResult.Add(new Drive()
                {
                    Name = getStringFromIntPtrWString(bssmart_GetDriveName(this.instance, i)),
                    URI = getStringFromIntPtrWString(bssmart_GetDriveURI(this.instance, i)),
                    Path = getStringFromIntPtrWString(bssmart_GetDrivePath(this.instance, i))
                });
            }

            this.drives = tempResult;
        }

        // internal structure
        [StructLayout(LayoutKind.Sequential)]
        public struct StateInfo
        {
            /// <summary>
            /// Field order and sizes must match the native layout, because Sequential marshals by
            /// position: ints take 4 bytes, while doubles and Int64 take 8.
            /// </summary>
            public int nSize;			// sizeof(TStateInfo)
            /// <summary>
            /// This holds a State code as an int; cast it with (State)nState to compare against the
            /// enum.
            /// </summary>
            public int nState;			// TState
            public int nPercent;			// which percent currently worked on

            public int nStepCount;			// how many steps are there
            public int nCurrentStep;			// currently which step are we on

            public int nDiscInDrive;			// DiscType contained in the drive
            public int nProject;			// choosen project type

            public double fCurrentWriteSpeed;		// the kb/s currently spinned to
            public double fCurrentReadSpeed;
            public double fWriteSpeed;		// maximal possible speed

            // Disc Status Informations
            public Int64 nDiscCapacity; 	// can be 0
            public Int64 nDiscFree;		// can be 0

            // Recordering Progress Informations
            public int nSecondsElapsed;
            /// <summary>
            /// Since a negative value means no estimate, check for less than zero before showing a
            /// time.
            /// </summary>
            public int nSecondsRemaining;		// negative, if no messure point is available

            /// <summary>
            /// Read it together with GetState, because the value supplements the last state rather
            /// than standing alone.
            /// </summary>
            public int nStatus;			// supplemental status info to last state (always call GetState, to verify what you gotto, for)
            public int nProgressType;		// type of progress currently reported in nPercent/Remain
        }

        // internal enums
        public enum State : short
        {
            /// <summary>
            /// The underlying type is short while the native side returns int, so the casts in
            /// GetState and the Work methods keep codes like 0xfe (254) and 0xff (255) intact.
            /// </summary>
            STATE_IDLE = 0,
            STATE_BURNING = 1,
            STATE_ENUMMEDIA = 2,
            STATE_SELECTMEDIA = 3,
            STATE_ABORT = 4,
            STATE_INTERNALERROR = 0xfe,
            STATE_FINISHED = 0xff,
        }

        public enum Result : short
        {
            /// <summary>
            /// Work, WorkNextStep, WorkPrevStep and WorkAbortStep all return these codes after the
            /// cast from the native int.
            /// </summary>
            OK = 0,
            NoFilesOrFolders = 1,
            NoDrivesEnumerated = 2,
            DeviceIsEmpty = 3,
            NoDrive = 4,
            MediumNotEmpty = 5,
            MediumTooSmall = 6,
        }

        public enum Disc : short
        {
            /// <summary>
            /// These codes match the values expected in nDiscInDrive according to its field
            /// comment.
            /// </summary>
            DISC_NONE = 0,
            DISC_DVDROM = 1,
            DISC_BDROM = 2,
            DISC_CDROM = 3,
        }

        public enum Project : short
        {
            /// <summary>
            /// This is the only project code declared, so nProject of 0 reads as a data project.
            /// </summary>
            PRJ_DATA = 0, // CD/DVD/BD Data
        }

        public enum ProgressType : short
        {
            /// <summary>
            /// These codes describe what nPercent and the remaining time currently refer to,
            /// through nProgressType.
            /// </summary>
            Unknown = 0,
            Prepare = 1,
            BSSPT_WRITING_CDDVD = 2,
            BSSPT_SIMULATION = 3,
            BSSPT_VERIFICATION = 4,
            InputAnalysis = 5,
            StoreDiscImage = 6,
            BSSPT_BUFFERING_DATA = 7,	// DVD/BD Player needs some seconds before playback of DVD-Video can be started
            StreamPrepare = 8,
            StreamOpen = 9,
            BSSPT_CACHING_DATA = 10,	// Logical Block/Cluster writing
        }
    }
}
