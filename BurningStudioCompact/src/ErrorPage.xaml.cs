/*
 * Shows an error message and lets the user either finish or retry. Enter labels the buttons FINISH
 * and AGAIN and turns the display red, and Leave restores the normal background. Both buttons
 * forward to the BurningStudioSmart instance's next and previous steps.
 */
using System.Windows;
using BurningStudioSmart;
using Ash_Lang2.Interop;

namespace BurningStudioCompact
{
	/// <summary>
	/// Interaction logic for ErrorPage.xaml
	/// </summary>
	public partial class ErrorPage : System.Windows.Controls.UserControl, Interfaces.IEnterLeavable, Interfaces.IButtonListener
	{
		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected Display display;

		public ErrorPage(Display display, BurningStudioSmart.BurningStudioSmart smart)
		{
			this.InitializeComponent();
			smartInstance = smart;
			this.display = display;
		}

		public string Text
		{
			get
			{
				return this.ErrorText.Text;
			}
			set
			{
				this.ErrorText.Text = value;
			}
		}

		#region IEnterLeavable Members

		public void Enter()
		{
			display.ShowNextButton = true;
			display.ShowBackButton = true;
			display.NextButton.Content = Lang._("BurningStudioCompact.ErrorPage.Finish", "FINISH");
			display.BackButton.Content = Lang._("BurningStudioCompact.ErrorPage.TryAgain", "AGAIN");
			display.DisplayBackground = DisplayBackground.Red;
		}

		public void Leave()
		{
			// Resetting here keeps the red background from carrying over to whatever page follows.
			display.DisplayBackground = DisplayBackground.Normal;
		}

		#endregion

		#region IButtonListener Members

		public void NextButtonClick()
		{
			smartInstance.WorkNextStep();
		}

		public void BackButtonClick()
		{
			// AGAIN steps the workflow back rather than forward.
			smartInstance.WorkPrevStep();
		}

		#endregion
	}
}
