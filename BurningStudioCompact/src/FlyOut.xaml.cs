/*
 * A collapsible panel that hosts its own pages and switches them with the same 300 ms fade,
 * calling Leave and Enter on pages that implement IEnterLeavable. Unlike Display, every new page,
 * including the first, is forced hidden and then faded in. Assigning null only leaves the old
 * page. Clicking the collapse button toggles Collapsed, copies it to CollapseButton.IsCollapsed
 * and raises ExpandOrCollapsed.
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
	public partial class FlyOut : UserControl {
		
		protected Control currentPage;
		protected Duration FadeDuration = new Duration( new TimeSpan( 0, 0, 0, 0, 300 ) );

		public event CollapsedExpandedHandler ExpandOrCollapsed;

		public bool Collapsed
		{
			get;
			set;
		}
		
		public FlyOut() {
			
			InitializeComponent();

			// The panel starts collapsed, so the first button click expands it.
			this.Collapsed = true;
			this.CollapseButton.Tag = null;

		}
		
		public bool IsCollapsed 
		{
			get 
			{
				return this.Collapsed;
			}
		}
		
		public void AddPage( Control page ) {
			
			page.Visibility = Visibility.Hidden;
			page.Opacity = 0;
			this.PageGrid.Children.Add( page );
			
		}
		
		public Control CurrentPage 
		{
			get
			{
				return this.currentPage;
			}
			set
			{
				if ( value == this.currentPage ) 
				{
					return;
				}
				if ( this.currentPage != null )
				{
					IEnterLeavable leave = this.currentPage as IEnterLeavable;
					if ( leave != null )
					{
						leave.Leave();
					}
					currentPage.FadeOut( FadeDuration, 0D );
				}
				
				this.currentPage = value;
				if ( this.currentPage != null ) 
				{
					// Forcing the page hidden before Enter and the fade means it starts from the
					// same state whatever it was before.
					this.currentPage.Visibility = Visibility.Hidden;
					IEnterLeavable enter = this.currentPage as IEnterLeavable;
					if ( enter != null )
					{
						enter.Enter();
					}
					showCurrentPage(true);
				}
			}
		}
		
		protected void showCurrentPage( bool allways )
		{
			if ( !allways ) 
			{
				if ( this.currentPage == null || this.currentPage.Visibility == Visibility.Visible  ) 
				{
					return;
				}
			}
			currentPage.FadeIn( FadeDuration, 1D );		
		}	    

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

	    private void HideCollapseButton_Click( object sender, RoutedEventArgs e )
		{
			this.Collapsed = !this.Collapsed;
			this.CollapseButton.IsCollapsed = this.Collapsed;
			// The null check covers the case where nobody has subscribed.
			if ( this.ExpandOrCollapsed != null )
			{
				this.ExpandOrCollapsed( this, e );
			}
		}

   	}
	
}
