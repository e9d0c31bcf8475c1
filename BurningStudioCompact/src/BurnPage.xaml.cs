/*
 * Shows the progress of a disc burn and lets the user abort it. The constructor builds a
 * BurnFlyoutPage and registers it with the shared fly-out. Enter makes that page the fly-out's
 * current page, and Leave clears it again. UpdateState turns each state report from the
 * BurningStudioSmart instance into a percentage and a localized step label. The back button is
 * relabelled ABORT and sends an abort step to that same instance.
 */
using System;
using System.Windows;
using BurningStudioSmart;
using BurningStudioCompact.Classes;
using BurningStudioCompact.Interfaces;

namespace BurningStudioCompact
{
	/// <summary>
	/// Interaction logic for BurnPage.xaml
	/// </summary>
	public partial class BurnPage : System.Windows.Controls.UserControl, IStateListener, IEnterLeavable, IButtonListener
	{
		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected Display display;
		protected FlyOut flyOut;
		protected BurnFlyoutPage flyoutPage;

		public BurnPage(Display display, FlyOut flyOut, BurningStudioSmart.BurningStudioSmart smart)
		{
			this.InitializeComponent();
			this.display = display;
			this.flyOut = flyOut;
			smartInstance = smart;
			// The page is registered with the fly-out once, here; Enter only switches the fly-out
			// to it.
			this.flyoutPage = new BurnFlyoutPage(this.display, this.flyOut, smart);
			this.flyOut.AddPage(this.flyoutPage);
		}

		/// <summary>
		/// Writes straight to WaitingText, so the next report from UpdateState whose label differs
		/// replaces it.
		/// </summary>
		public string Text
		{
			get
			{
				return this.WaitingText.Text;
			}
			set
			{
				this.WaitingText.Text = value;
			}
		}

		#region IStateListener Members

		public void UpdateState(BurningStudioSmart.BurningStudioSmart.StateInfo info)
		{
			this.PercentTextblock.Text = info.nPercent.ToString() + "%";

			// Default label, kept for any progress type that the switch does not list.
			var text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.Burn", "Burn disc");

			switch ((BurningStudioSmart.BurningStudioSmart.ProgressType)info.nProgressType)
			{
				case BurningStudioSmart.BurningStudioSmart.ProgressType.BSSPT_WRITING_CDDVD:
					text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.WriteDisc", "Write disc");
					break;
				case BurningStudioSmart.BurningStudioSmart.ProgressType.BSSPT_BUFFERING_DATA:
					text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.BufferData", "Buffer data");
					break;
				case BurningStudioSmart.BurningStudioSmart.ProgressType.BSSPT_CACHING_DATA:
					text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.PrepareDate", "Prepare data");
					break;
				case BurningStudioSmart.BurningStudioSmart.ProgressType.BSSPT_SIMULATION:
					text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.SimulateWrite", "Simulate write");
					break;
				case BurningStudioSmart.BurningStudioSmart.ProgressType.BSSPT_VERIFICATION:
					text = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.VerifyWrite", "Verify write");
					break;
			}

			// Assigns only when the label changes, so repeated reports of the same step leave the
			// text block untouched.
			if (WaitingText.Text != text)
				WaitingText.Text = text;
		}

		#endregion

		#region IEnterLeavable Members

		public void Enter()
		{
			// Only the back button stays, relabelled as abort; NextButtonClick does nothing on
			// this page.
			display.ShowNextButton = false;
			display.ShowBackButton = true;
			display.BackButton.Content = Ash_Lang2.Interop.Lang._("BurningStudioCompact.BurningStudioCompact.BurnPage.Abort", "ABORT");
			this.flyOut.CurrentPage = this.flyoutPage;
			Ash_Inet.AshInetManager.AnalyticsManagerStartFeature(BurningStudioCompact14.Codeman.Features.BS_COMPACT_DATA);
		}

		public void Leave()
		{
			this.flyOut.CurrentPage = null;
		}

		#endregion

		#region IButtonListener Members

		public void NextButtonClick()
		{
		}

		public void BackButtonClick()
		{
			smartInstance.WorkAbortStep();
		}

		#endregion
	}
}
