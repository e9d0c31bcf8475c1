/*
 * A wizard-style frame that hosts pages in PageGrid, switches between them with 300 ms fades, and
 * drives animated Next and Back buttons. Pages are added hidden and fully transparent through
 * AddPage, and they appear only when assigned to CurrentPage. That setter calls Leave on the old
 * page and Enter on the new one when they implement IEnterLeavable. Button clicks go to the
 * current page if it implements IButtonListener. Changing a button's shown state disables it while
 * its storyboard runs, and DisplayBackground switches between the normal and red orb images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ash_Lang2.Interop;
using BurningStudioCompact.Extensions;
using BurningStudioCompact.Interfaces;

namespace BurningStudioCompact 
{
	public partial class Display : UserControl 
	{
		
		protected Control currentPage;
		protected bool showNextButton;
		protected bool showBackButton;
		protected Storyboard showNextButtonStoryboard;
		protected Storyboard hideNextButtonStoryboard;
		protected Storyboard showBackButtonStoryboard;
		protected Storyboard hideBackButtonStoryboard;
		public DisplayBackground displayBackground;
		protected Duration FadeDuration = new Duration( new TimeSpan( 0, 0, 0, 0, 300 ) );

		public Button ButtonNext
		{
			get 
			{
				return this.NextButton;
			}
		}

		public Button ButtonPrev
		{
			get 
			{
				return this.BackButton;
			}
		}

		public DisplayBackground DisplayBackground 
		{
			get 
			{
				return this.displayBackground;
			}
			set
			{
				// At most one orb is visible; a value other than Normal or Red hides both.
				this.orb.Visibility = ( value == DisplayBackground.Normal ) ? Visibility.Visible : Visibility.Hidden;
				this.orb_red.Visibility = ( value == DisplayBackground.Red ) ? Visibility.Visible : Visibility.Hidden;
				this.displayBackground = value;
			}
		}

		public Display() 
		{
			
			InitializeComponent();
			
			showNextButtonStoryboard = (Storyboard) Resources["ShowNextButton"];
			showBackButtonStoryboard = (Storyboard) Resources["ShowBackButton"];
			hideNextButtonStoryboard = (Storyboard) Resources["HideNextButton"];
			hideBackButtonStoryboard = (Storyboard) Resources["HideBackButton"];
			
		}
			
		public void UpdateSkinnedImage( Classes.Settings settings ) 
		{
			ControlExtensions.UpdateSkinnedImage( orb, settings );
			ControlExtensions.UpdateSkinnedImage( orb_overlay, settings );
			ControlExtensions.UpdateSkinnedImage( orb_red, settings );
		}
		
		public Control CurrentPage 
		{
			get
			{
				return this.currentPage;
			}
			set
			{
				// Re-assigning the current page is a no-op, so Enter and Leave are not called
				// twice.
				if ( value == this.currentPage ) 
				{
					return;
				}
				
				// We reset the text label. It is possible that the label was changes from another page.
				NextButton.Content = Lang._( "BurningStudioCompact.Display.Next", "NEXT" );
				BackButton.Content = Lang._( "BurningStudioCompact.Display.Back", "BACK" );

				// The old page is left and faded out before the new one is entered.
				if ( this.currentPage != null )
				{
					IEnterLeavable leave = this.CurrentPage as IEnterLeavable;
					if ( leave != null )
					{
						leave.Leave();
					}
					this.CurrentPage.FadeOut( FadeDuration, 0D );
				}

				// The very first page appears at once without a fade; every later page fades in
				// over FadeDuration.
				bool wasNull = currentPage == null;
				this.currentPage = value;
				
				IEnterLeavable enter = this.CurrentPage as IEnterLeavable;
				if ( enter != null )
				{
					enter.Enter();
				}

				if ( !wasNull )
				{
					showCurrentPage(true);
				}
				else
				{
					this.CurrentPage.Opacity = 1.0d;
				  this.CurrentPage.Visibility = Visibility.Visible;
				}
			}
		}
		
		///<param name="allways">True if it should setted visibile even it is it not changed</param>
		protected void showCurrentPage( bool allways )
		{
			// With allways false, nothing happens when there is no page or it is already visible.
			if ( !allways ) 
			{
				if ( this.currentPage == null || this.CurrentPage.Visibility == Visibility.Visible  ) 
				{
					return;
				}
			}
			CurrentPage.FadeIn( FadeDuration, 1D );
		}

		public void AddPage( Control page )
		{
			// Hiding the page and setting its opacity to zero keeps every added page invisible
			// until CurrentPage selects it.
			page.Visibility = Visibility.Hidden;
			page.Opacity = 0;
			this.PageGrid.Children.Add( page );
		}
		
		///<returns>True while the next button is (going to be) shown</returns>
		public bool ShowNextButton 
		{
			get 
			{
				return this.showNextButton;
			}
			set 
			{
				// The storyboard starts only on a real change, so setting the same value twice
				// does not replay the animation.
				if ( this.ShowNextButton != value ) 
				{
					// The button stays disabled until ShowNextButton_Completed sets it enabled;
					// nothing in this class re-enables it after a hide.
					NextButton.IsEnabled = false;
					if ( value ) 
					{
						this.showNextButtonStoryboard.Begin();
					} 
					else 
					{
						this.hideNextButtonStoryboard.Begin();
					}
				}
				this.showNextButton = value;
			}
		}
		
		///<returns>True while the back button is (going to be) shown</returns>
		public bool ShowBackButton
		{
			get
			{
				return this.showBackButton;
			}
			set
			{
				if ( this.showBackButton != value )
				{
					// As with Next, only ShowBackButton_Completed sets this button enabled again.
					BackButton.IsEnabled = false;
					if ( value ) 
					{
						this.showBackButtonStoryboard.Begin();
					} 
					else 
					{
						this.hideBackButtonStoryboard.Begin();
					}
				}
				
				this.showBackButton = value;
				
			}
		}

		private void ButtonCanvas_Initialized(object sender, EventArgs e)
		{
			// Sets the buttons' starting Left positions on the canvas: 185 for Next and -47 for
			// Back.
			this.NextButton.SetValue( Canvas.LeftProperty, 185D );
			this.BackButton.SetValue( Canvas.LeftProperty, -47D );	
		}

		private void BackButton_Click(object sender, RoutedEventArgs e)
		{
			// Pages that do not implement IButtonListener simply ignore the click.
			IButtonListener bl = this.CurrentPage as IButtonListener;
			if ( bl != null )
			{
				bl.BackButtonClick();
			}
		}

		private void NextButton_Click(object sender, RoutedEventArgs e)
		{
			IButtonListener bl = this.CurrentPage as IButtonListener;
			if ( bl != null )
			{
				bl.NextButtonClick();
			}
		}

		private void ShowBackButton_Completed(object sender, EventArgs e)
		{
			BackButton.IsEnabled = true;
		}

		private void ShowNextButton_Completed(object sender, EventArgs e)
		{
			NextButton.IsEnabled = true;		
		}
	
	}
		
}
