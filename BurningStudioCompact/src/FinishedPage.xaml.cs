/*
 * Final page after a burn ends or is aborted. MainWindow sets Aborted before showing the page, and
 * Enter uses that flag to pick the message. The two buttons hand control back to the shared
 * engine, whose next state the polling window then maps to a page.
 */
using System.Windows;
using System.Windows.Controls;
using Ash_Lang2;
using Ash_Lang2.Interop;
using BurningStudioCompact.Interfaces;
using BurningStudioSmart;

namespace BurningStudioCompact
{
    public partial class FinishedPage : UserControl, IButtonListener, IEnterLeavable
    {
        protected BurningStudioSmart.BurningStudioSmart smartInstance;
        protected Display display;

        /// <summary>
        /// Set by MainWindow from the engine state (STATE_ABORT versus STATE_FINISHED); read only
        /// in Enter.
        /// </summary>
        public bool Aborted
        {
            get;
            set;
        }

        public FinishedPage(Display display, BurningStudioSmart.BurningStudioSmart smart)
        {
            InitializeComponent();
            smartInstance = smart;
            this.display = display;
        }

        /// <summary>
        /// Both buttons are shown and relabelled here, because the Display is shared and the
        /// previous page may have hidden them or given them other captions.
        /// </summary>
        public void Enter()
        {
            display.ShowNextButton = true;
            display.ShowBackButton = true;
            display.NextButton.Content = Lang._("BurningStudioCompact.FinishedPage.Finish", "FINISH");
            display.BackButton.Content = Lang._("BurningStudioCompact.FinishedPage.TryAgain", "AGAIN"); 

            if (Aborted)
            {
                FinishedText.Text = Lang._("BurningStudioCompact.FinishedPage.Aborted", "User aborted the current process!");
            }
            else
            {
                FinishedText.Text = Lang._("BurningStudioCompact.FinishedPage.Finished", "Disc sucessfully burned!");
            }
        }

        public void Leave()
        {
        }

        #region IButtonListener Members

        /// <summary>
        /// Both handlers only move the engine a step forward or back; the page switch follows on
        /// the window's next poll.
        /// </summary>
        public void NextButtonClick()
        {
            smartInstance.WorkNextStep();
        }

        public void BackButtonClick()
        {
            smartInstance.WorkPrevStep();
        }

        #endregion
    }
}
