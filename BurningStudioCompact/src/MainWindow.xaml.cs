/*
 * Hosts the compact burner and drives it by polling. A 500 ms timer calls UpdatePage, which lets
 * the shared engine run, reads one state snapshot and uses it to choose which of the seven pages
 * the Display shows. The same snapshot sets the disc animation and the progress ring, and it is
 * forwarded to the current page and the flyout page when they listen for state. Dropped paths feed
 * the files page. On the first activation the window configures product registration checks and
 * shuts the application down if they fail. The window position is saved on every move and restored
 * at startup.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Ash_Lang2;
using Ash_Lang2.Interop;
using BurningStudioSmart;
using BurningStudioCompact.Classes;
using System.Diagnostics;
using Peru;
using BurningStudioCompact.Extensions;
using Ash_Inet;
using System.ComponentModel;
using BurningStudioCompact14;

namespace BurningStudioCompact
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The single engine instance handed to every page, so all pages act on the same burn
        /// session; it is disposed when the window closes.
        /// </summary>
        protected BurningStudioSmart.BurningStudioSmart smartInstance;
        protected FilesFoldersPage filesFoldersPage;
        protected SelectDrivePage selectDrivePage;
        protected WaitingPage waitingPage;
        protected StartPage startPage;
        protected ErrorPage errorPage;
        protected FinishedPage finishedPage;
        protected BurnPage burnPage;

        protected Settings settings;

        /// <summary>
        /// Activated fires every time the window gains focus, so this flag keeps the registration
        /// setup in Window_Activated to a single run.
        /// </summary>
        protected bool inited = false;

        public MainWindow()
        {
            InitializeComponent();

            // The timer is skipped in the designer. Ticks run on the UI dispatcher, so the first
            // one cannot fire before this constructor finishes, even though the timer starts
            // before the pages exist.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer.Tick += dispatcherTimer_Tick;
                dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                dispatcherTimer.Start();
            }

            settings = new Settings();

            smartInstance = new BurningStudioSmart.BurningStudioSmart();

            // Language files are registered and the saved language selected before the pages are
            // built, so strings looked up afterwards come from that language.
            AshLangManager.Add(Pathes.LangPath, "BurningStudioCompact-", "BurningStudioCompact");
            AshLangManager.CurrentLanguage = settings.LanguageID;

            startPage = new StartPage(MainDisplay, smartInstance, settings);
            filesFoldersPage = new FilesFoldersPage(MainDisplay, smartInstance);
            selectDrivePage = new SelectDrivePage(MainDisplay, smartInstance);
            errorPage = new ErrorPage(MainDisplay, smartInstance);
            waitingPage = new WaitingPage(MainDisplay, smartInstance);
            finishedPage = new FinishedPage(MainDisplay, smartInstance);
            burnPage = new BurnPage(MainDisplay, Flyout, smartInstance);

            MainDisplay.AddPage(startPage);
            MainDisplay.AddPage(filesFoldersPage);
            MainDisplay.AddPage(selectDrivePage);
            MainDisplay.AddPage(errorPage);
            MainDisplay.AddPage(waitingPage);
            MainDisplay.AddPage(finishedPage);
            MainDisplay.AddPage(burnPage);

            // Runs one update now, so a page is shown at once instead of after the first 500 ms
            // tick.
            UpdatePage();

            AshInetManager.Init();

            //Reload last position
            if (settings.Left > 0.5 || settings.Left < -0.5)
            {
                this.Left = settings.Left;
            }
            else
            {
                // A saved coordinate within 0.5 of zero counts as "never saved". In that case the
                // window goes 4 px from the right edge of the primary screen: for example, screen
                // 1920 and window 300 give Left 1616.
                this.Left = SystemParameters.PrimaryScreenWidth - this.Width - 4;
            }

            if (settings.Top > 0.5 || settings.Top < -0.5)
            {
                this.Top = settings.Top;
            }
            else
            {
                this.Top = 4;
            }

            //Load skinned images
            Flyout.slide_out_overlay.UpdateSkinnedImage(settings);

            MainDisplay.UpdateSkinnedImage(settings);
        }


        private void Window_Activated(object sender, EventArgs e)
        {
            if (inited)
                return;
            inited = true;

            // Everything from here to the checks runs once, guarded by inited.
            Title = BurningStudioCompact14.Codeman.ApplicationName;

            AshInetManager.SetBaseFolder(System.Windows.Forms.Application.StartupPath);

            AshInetManager.SetProductID(BurningStudioCompact14.Codeman.ProductNumber);
            AshInetManager.SetProductVersion(BurningStudioCompact14.Codeman.VersionShort);
            AshInetManager.SetProductName(BurningStudioCompact14.Codeman.ApplicationName);
            AshInetManager.SetProductLang(AshLangManager.CurrentLanguage.FullID);

            // Registration data lives in an "ash_inet" subkey of the settings key, both under the
            // machine hive and under the user hive.
            AshInetManager.SetRegistryKey(Ash_Inet2.HKEY_LOCAL_MACHINE, String.Format("{0}\\ash_inet", Settings.WindowsRegistryKey));
            AshInetManager.SetUserRegistryKey(Ash_Inet2.HKEY_CURRENT_USER, String.Format("{0}\\ash_inet", Settings.WindowsRegistryKey));
            AshInetManager.SetRegisterRegistryKey(Ash_Inet2.HKEY_CURRENT_USER, @"Software\Microsoft");
            AshInetManager.SetSystemRegistryKey(Ash_Inet2.HKEY_CURRENT_USER, String.Format("{0}\\ash_inet", Settings.WindowsRegistryKey));
            AshInetManager.InitRegistrationManager(RegistryAccess.Secret, RegistryAccess.KeyVersion, RegistryAccess.KeyID, RegistryAccess.Val1, RegistryAccess.Val2, RegistryAccess.Val3);

            AshInetManager.InitAnalyticsManager();

            // If the registration checks fail, the application shuts down and no further setup
            // runs.
            if (!AshInetManager.StartAllChecks(IntPtr.Zero))
            {
                //Will be closed soon
                Application.Current.Shutdown();
                return;
            }
        }

        /// <summary>
        /// Each call lets the engine run Work first, then takes one StateInfo snapshot. The page
        /// choice, disc, ring and listeners all use that snapshot, so they never disagree about the
        /// state.
        /// </summary>
        public void UpdatePage()
        {
            smartInstance.Work();

            var state = smartInstance.GetStateInfo();

            switch ((BurningStudioSmart.BurningStudioSmart.State)state.nState)
            {
                    //None
                case BurningStudioSmart.BurningStudioSmart.State.STATE_IDLE:
                    // When idle, the files page is shown as long as at least one file or folder is
                    // queued; otherwise the start page is shown.
                    if (smartInstance.GetFileCount() > 0 || smartInstance.GetFolderCount() > 0)
                    {
                        MainDisplay.CurrentPage = filesFoldersPage;
                    }
                    else
                    {
                        MainDisplay.CurrentPage = startPage;
                    }
                    break;
                //Enum Disc
                case BurningStudioSmart.BurningStudioSmart.State.STATE_ENUMMEDIA:
                    // The text is set only when switching to the waiting page, so repeated ticks
                    // in this state do not overwrite it.
                    if (MainDisplay.CurrentPage != waitingPage)
                    {
                        waitingPage.Text = Lang._("BurningStudioCompact.BurningStudioCompact.MainWindow.EnumDrives", "Enumerate Drives..");
                    }
                    MainDisplay.CurrentPage = waitingPage;
                    break;
                    //Select Disc
                case BurningStudioSmart.BurningStudioSmart.State.STATE_SELECTMEDIA:
                    MainDisplay.CurrentPage = selectDrivePage;
                    break;
                    // Finished or aborted
                case BurningStudioSmart.BurningStudioSmart.State.STATE_FINISHED:
                case BurningStudioSmart.BurningStudioSmart.State.STATE_ABORT:
                    // One page serves both outcomes; the Aborted flag tells it which message to
                    // show.
                    finishedPage.Aborted = state.nState == (Int16)BurningStudioSmart.BurningStudioSmart.State.STATE_ABORT;
                    MainDisplay.CurrentPage = finishedPage;
                    break;
                case BurningStudioSmart.BurningStudioSmart.State.STATE_INTERNALERROR:
                    // The error is fetched only on entering the error page. An empty message falls
                    // back to a generic text, and later ticks leave the text alone.
                    if (MainDisplay.CurrentPage != errorPage)
                    {
                        errorPage.Text = smartInstance.GetError();
                        if (String.IsNullOrEmpty(errorPage.Text))
                        {
                            errorPage.Text = Lang._("BurningStudioCompact.MainWindow.ErrorPage.Text", "An unknown error occured.");
                        }
                    }
                    MainDisplay.CurrentPage = errorPage;
                    break;
                case BurningStudioSmart.BurningStudioSmart.State.STATE_BURNING:
                    MainDisplay.CurrentPage = burnPage;
                    break;
            }

            // The disc spins only while burning and is hidden when no disc is in the drive.
            mainDisc.Rotate = state.nState == (Int16)BurningStudioSmart.BurningStudioSmart.State.STATE_BURNING;
            mainDisc.Shown = !(state.nDiscInDrive == (Int16)BurningStudioSmart.BurningStudioSmart.Disc.DISC_NONE);

            // DISC_BDROM shows the BD image, and both DVD-ROM and CD-ROM show the DVD image. Any
            // other value keeps the previous DiscType.
            switch ((BurningStudioSmart.BurningStudioSmart.Disc)state.nDiscInDrive)
            {
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_BDROM:
                    mainDisc.DiscType = DiscType.BD;
                    break;
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_DVDROM:
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_CDROM:
                    mainDisc.DiscType = DiscType.DVD;
                    break;
            }

            // The percent is passed straight to the ring, which clamps negative values to 0, and
            // to the disc, whose laser follows it.
            ProgressRing.Value = state.nPercent;
            mainDisc.Percent = state.nPercent;

            if (MainDisplay.CurrentPage is Interfaces.IStateListener)
            {
                ((Interfaces.IStateListener)MainDisplay.CurrentPage).UpdateState(state);
            }

            if (Flyout.CurrentPage is Interfaces.IStateListener)
            {
                ((Interfaces.IStateListener)Flyout.CurrentPage).UpdateState(state);
            }
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            UpdatePage();
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Only file-drop lists are handled. Paths that exist as files are added as files, and
            // every other path, such as a directory, goes to AddFolder.
            if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList())
            {
                int error = 0;
                foreach (string path in ((DataObject)e.Data).GetFileDropList())
                {
                    if (File.Exists(path))
                    {
                        if (filesFoldersPage.AddFile(path) == false)
                        {
                            error++;
                            // AddFile returns false for a file already queued. Only the first such
                            // duplicate in one drop raises a message box, so dropping many
                            // duplicates does not open a box for each.
                            if (error == 1)
                            {
                                MessageBox.Show(Lang._("BurningStudioCompact.MainWindow.FileExist", "File %FILE% already added.").Replace("%FILE%", path));
                            }

                        }
                    }
                    else
                    {
                        filesFoldersPage.AddFolder(path);
                    }
                }
                // Refreshes at once so the files page appears without waiting for the next tick.
                UpdatePage();
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left-button press on any part of the window not handled by a child control drags
            // the borderless window.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
                e.Handled = true;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The current page gets its Leave call while the engine is still alive; the engine is
            // disposed only afterwards.
            if (MainDisplay.CurrentPage != null)
            {
                if (MainDisplay.CurrentPage is Interfaces.IEnterLeavable)
                {
                    ((Interfaces.IEnterLeavable)MainDisplay.CurrentPage).Leave();
                }
            }
            smartInstance.Dispose();

        }

        private void switchButton_Click(object sender, RoutedEventArgs e)
        {
            // Switching is refused unless the engine is idle, so an active disc session is never
            // left behind.
            if (smartInstance.GetState() != BurningStudioSmart.BurningStudioSmart.State.STATE_IDLE)
            {
                MessageBox.Show(Lang._("BurningStudioCompact.MainWindow.CantStartBS",
                    "You can't start the full mode while working on a disc. Please go back to the mainmenu and try again."));
                return;
            }


            // Starts the full suite from the application folder, saves Mode 0 and then closes this
            // window's application.
            Process.Start(System.IO.Path.Combine(Pathes.ApplicationPath, Settings.BurningStudioExeName));

            settings.Mode = 0;
            settings.Save();

            Application.Current.Shutdown();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            // Appends a trailing separator and turns backslashes into forward slashes, giving a
            // path usable in a "file" URI. FindLocalizedFile then looks for a .chm whose name
            // starts with the help file name followed by "-".
            string langPath = Pathes.LangPath + @"\";
            langPath = langPath.Replace("\\", "/");

            Help help = HelpManager.CreateHelp(AshLangManager.FindLocalizedFile(new Peru.Uri("file", langPath, null, null, null, null, null), RegistryAccess.HelpFileName + "-", String.Empty, ".chm"));
            help.ShowTopic("bscompact.index");
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Only coordinates within ±5000 are stored. Off-screen positions, such as the -32000
            // that Windows reports for a minimized window, are not saved as the restore point.
            if (Math.Abs(this.Left) < 5000)
            {
                settings.Left = (int)this.Left;
            }
            if (Math.Abs(this.Top) < 5000)
            {
                settings.Top = (int)this.Top;
            }
            // Settings are saved on every LocationChanged event, so a drag writes many times.
            settings.Save();
        }
    }
}
