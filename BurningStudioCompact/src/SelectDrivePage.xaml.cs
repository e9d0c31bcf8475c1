/*
 * A wizard page where the user picks a drive from the smart instance's drive list and moves on.
 * Enter fills the combo box, selects the first drive, shows both buttons and creates a
 * CancelAutoplay object that lives until Leave disposes it. Next stores the chosen drive URI and
 * asks the smart instance to work the next step. An empty drive, a non-empty disc or a disc that
 * is too small turns the background red and shows a message; any other result restores the normal
 * background. Back asks for the previous step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ash_Lang2.Interop;
using CancelAutoplay;
using BurningStudioCompact.Interfaces;

namespace BurningStudioCompact
{
	public partial class SelectDrivePage : UserControl, IEnterLeavable, IStateListener, IButtonListener 
	{
		
		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected CancelAutoplay.CancelAutoplay cancelAutoplay;
		protected Display display;
		
		public SelectDrivePage( Display display, BurningStudioSmart.BurningStudioSmart smart )
		{
			InitializeComponent();
			this.display = display;
			this.smartInstance = smart;
			this.PleaseSelectLabel.Text = Lang._( "BurningStudioCompact.SelectDrivePage.PleaseInsertDisc", "Please insert a disc:" );
		}
				
		public void Enter() {
			
			// The combo box is bound directly to the drive list; selecting index 0 raises
			// SelectionChanged, which already sets the current drive URI.
			DrivesComboBox.ItemsSource = this.smartInstance.Drives;
			if ( this.smartInstance.Drives.Count > 0 )
			{
				DrivesComboBox.SelectedIndex = 0;
			}
			
			this.display.ShowBackButton = true;
			this.display.ShowNextButton = true;
			this.display.DisplayBackground = DisplayBackground.Normal;
			// A new object is created on every Enter, and Leave disposes it. Display calls Leave
			// only on a page it entered before, so each Enter is matched by one Leave.
			this.cancelAutoplay = new CancelAutoplay.CancelAutoplay( Classes.Pathes.ApplicationPath );

		}

		public void Leave() 
		{
			this.cancelAutoplay.Dispose();
			this.display.DisplayBackground = DisplayBackground.Normal;
			this.cancelAutoplay = null;
		}
		
	    private void DrivesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
	    {

	    	// A cleared selection, for example while the list is rebound, is ignored.
	    	if ( this.DrivesComboBox.SelectedItem == null ) 
	    	{
	    		return;
	    	}
	    	
	    	BurningStudioSmart.Drive selectedDrive = this.DrivesComboBox.SelectedItem as BurningStudioSmart.Drive;
	    	this.DrivesComboBox.IsEnabled = true;
	    	this.smartInstance.SetCurrentDriveURI( selectedDrive.URI );
		}

	    /// <summary>
	    /// This page does nothing with state updates.
	    /// </summary>
	    public void UpdateState( BurningStudioSmart.BurningStudioSmart.StateInfo info ) 
		{
	    }
		
		public void NextButtonClick() {
			
			// With nothing selected, only a message is shown and no step is worked.
			if ( this.DrivesComboBox.SelectedItem == null ) {
				MessageBox.Show( Lang._( "BurningStudioCompact.SelectDrivePage.PleaseSelectADrive", "Please select a drive before continue." ) );
				return;
			}
			
			BurningStudioSmart.Drive selectedDrive = this.DrivesComboBox.SelectedItem as BurningStudioSmart.Drive;
			// The URI is set again here so the step always uses the current selection, even if no
			// SelectionChanged event fired.
			this.smartInstance.SetCurrentDriveURI( selectedDrive.URI );
			
			BurningStudioSmart.BurningStudioSmart.Result res = this.smartInstance.WorkNextStep();
			switch ( res )
			{
				case BurningStudioSmart.BurningStudioSmart.Result.DeviceIsEmpty:
					display.DisplayBackground = DisplayBackground.Red;
					MessageBox.Show( Lang._( "BurningStudioCompact.SelectDrivePage.InsertDisc", "Please insert a disc into the selected drive." ) );
					break;
				case BurningStudioSmart.BurningStudioSmart.Result.MediumNotEmpty:
					display.DisplayBackground = DisplayBackground.Red;
					MessageBox.Show( Lang._( "BurningStudioCompact.SelectDrivePage.DiscNotEmpty", "The inserted disc is not empty. Please enter an empty one." ) );
					break;
				case BurningStudioSmart.BurningStudioSmart.Result.MediumTooSmall:
					display.DisplayBackground = DisplayBackground.Red;
					MessageBox.Show( Lang._( "BurningStudioCompact.SelectDrivePage.DiscTooSmall", "The inserted disc is too small. Please enter one with a larger capacity." ) );
					break;
				// Every other result, including success, resets the background that an earlier
				// error turned red.
				default:
					display.DisplayBackground = DisplayBackground.Normal;
					break;
			}
		}

		public void BackButtonClick()
		{
			this.smartInstance.WorkPrevStep();
		}

		 
	}
}
