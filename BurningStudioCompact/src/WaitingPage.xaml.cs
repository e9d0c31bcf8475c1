/*
 * A page that shows a settable waiting message; entering it hides both of the Display's buttons,
 * and leaving it does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BurningStudioCompact.Interfaces;

namespace BurningStudioCompact
{
	public partial class WaitingPage : UserControl, IEnterLeavable 
	{
		
		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected Display display;
		
		public WaitingPage( Display display, BurningStudioSmart.BurningStudioSmart smart )
		{
			InitializeComponent();
			this.display = display;
		}
		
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
		
		public void Enter()
		{
			this.display.ShowNextButton = false;
			this.display.ShowBackButton = false;
		}
		
		public void Leave()
		{
		}
	}
}
