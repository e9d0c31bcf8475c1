/*
 * Flyout shown during burning with disc type, project type, write speed and elapsed and remaining
 * seconds. MainWindow calls UpdateState on every poll whenever this is the flyout's current page,
 * so all labels are rewritten from each snapshot. Only the two caption labels are fixed, set once
 * in the constructor in the language active at that time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BurningStudioCompact.Interfaces;
using Ash_Lang2;
using Ash_Lang2.Interop;
using System.Windows.Controls.Primitives;
using BurningStudioSmart;

namespace BurningStudioCompact
{
    public partial class BurnFlyoutPage : UserControl, IStateListener, IEnterLeavable
    {
        protected BurningStudioSmart.BurningStudioSmart smartInstance;
        protected Display display;
        protected FlyOut flyOut;

        public BurnFlyoutPage(Display display, FlyOut flyOut, BurningStudioSmart.BurningStudioSmart smart)
        {
            InitializeComponent();
            this.display = display;
            this.flyOut = flyOut;

            RemainingTextLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.Remaining.Label", "REMAINING");
            ElapsedTextLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.Elapsed.Label", "ELAPSED");
        }

        #region IStateListener Members

        public void UpdateState(BurningStudioSmart.BurningStudioSmart.StateInfo info)
        {
            // DISC_BDROM is labelled BD; any value not listed, including no disc, shows "--".
            switch ((BurningStudioSmart.BurningStudioSmart.Disc)info.nDiscInDrive)
            {
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_BDROM:
                    DiscTypeLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.DiscType.BD", "CD: BD");
                    break;
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_CDROM:
                    DiscTypeLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.DiscType.CDR", "CD: CDR");
                    break;
                case BurningStudioSmart.BurningStudioSmart.Disc.DISC_DVDROM:
                    DiscTypeLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.DiscType.DVD", "CD: DVD");
                    break;
                default:
                    DiscTypeLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.DiscType.NoDisc", "CD: --");
                    break;
            }

            // Only data projects set a label; for other project types TypeLabel keeps its previous
            // text.
            switch ((BurningStudioSmart.BurningStudioSmart.Project)info.nProject)
            {
                case BurningStudioSmart.BurningStudioSmart.Project.PRJ_DATA:
                    TypeLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.ProjectType.Data", "TYPE: DATA");
                    break;
            }

            // The "#" format rounds to whole numbers and prints nothing for 0: a speed of 15.6
            // shows "16x", while 0 shows just "x".
            MaxSpeedLabel.Content = Lang._("BurningStudioCompact.BurnFlyoutPage.MaxSpeed", "MAX SPEED: %MAXSPEED%x").Replace("%MAXSPEED%", info.fWriteSpeed.ToString("#"));

            // Seconds appear as raw counts; zero or negative values show "--".
            ElapsedLabel.Content = info.nSecondsElapsed > 0 ? info.nSecondsElapsed.ToString() : "--";
            RemainingLabel.Content = info.nSecondsRemaining > 0 ? info.nSecondsRemaining.ToString() : "--";
        }

        #endregion

        #region IEnterLeavable Members

        /// <summary>
        /// Both members are empty; the page holds no state that needs setting up or releasing.
        /// </summary>
        public void Enter()
        {
        }

        public void Leave()
        {
        }
        #endregion
    }
}
