/*
 * Drives the animated disc picture: showing and hiding it, swapping its images for DVD or BD
 * media, moving the laser with progress, and running the spin effects. Every storyboard is looked
 * up once from the control's resources in the constructor. Setting Rotate to true starts the
 * effect storyboards. Turning it off starts the shine-stop storyboard, while Storyboard_Completed
 * stops the rest and hides the inner shine.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BurningStudioCompact
{
	/// <summary>
	/// Interaction logic for Disc.xaml
	/// </summary>
	public partial class Disc : UserControl
	{
		protected Storyboard bouncerStoryboard;
		protected Storyboard flaresStoryboard;
		protected Storyboard shineStoryboard;
		protected Storyboard shineStopStoryboard;
		protected Storyboard smokeStoryboard;
		protected Storyboard slowBackwardSpinStoryboard;

		protected double percent;
		protected DiscType discType;
		protected bool shown;
		protected bool rotate;

		public Disc()
			: base()
		{
			this.InitializeComponent();
			
			bouncerStoryboard = (Storyboard)this.Resources["Bouncer"];
			flaresStoryboard = (Storyboard)this.Resources["Flares"];
			shineStoryboard = (Storyboard)this.Resources["Shine1"];
			shineStopStoryboard = (Storyboard)this.Resources["Shine1_Stop"];
			slowBackwardSpinStoryboard = (Storyboard)this.Resources["SlowBackwardSpin"];
			smokeStoryboard = (Storyboard)this.Resources["Smoke"];

			// Starts invisible: the flares and laser are transparent, the image is scaled to
			// nothing and the inner shine is hidden.
			Flares1.Opacity = 0.0;
			Flares2.Opacity = 0.0;
			LaserAndSmoke.Opacity = 0.0;
			ImageScaleTransform.ScaleX = 0.0;
			ImageScaleTransform.ScaleY = 0.0;
			TheInnerShine.Visibility = Visibility.Hidden;

			// DVD images are loaded up front, the same pictures the DVD case of DiscType sets.
			disc.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/disc1.png") as ImageSource;
			LaserImage.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/laserdot.png") as ImageSource;
		}

		public bool Shown
		{
			get
			{
				return shown;
			}
			set
			{
				// The show or hide storyboard runs only on a real change, so setting the same
				// value again starts nothing.
				if (shown != value)
				{
					if (value)
					{
						this.BeginStoryboard((Storyboard)this.Resources["ShowDisc"]);
					}
					else
					{
						this.BeginStoryboard((Storyboard)this.Resources["HideDisc"]);
					}
				}
				shown = value;
			}
		}

		public DiscType DiscType
		{
			get
			{
				return discType;
			}
			set
			{
				if (discType != value)
				{
					// Only DVD and BD swap the images; any other value is stored but keeps the
					// current pictures.
					switch (value)
					{
						case DiscType.DVD:
							disc.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/disc1.png") as ImageSource;
							LaserImage.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/laserdot.png") as ImageSource;
							break;
						case DiscType.BD:
							disc.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/discBD.png") as ImageSource;
							LaserImage.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/BurningStudioCompact;component/Images/laserdotb.png") as ImageSource;
							break;
					}
				}
				discType = value;
			}
		}

		public double Percent
		{
			get
			{
				return percent;
			}
			set
			{
				percent = value;
				// Moves the laser left as progress grows: 0 percent puts it at 86, 50 at 52 and
				// 100 at 18.
				LaserAndSmoke.SetValue(Canvas.LeftProperty, 86.0 - 0.68 * percent);
			}
		}

		public bool Rotate
		{
			get
			{
				return rotate;
			}
			set
			{
				if (rotate != value)
				{
					// The effects start only when rotate goes from false to true, so repeated true
					// assignments do not restart them.
					if (value)
					{
						bouncerStoryboard.Begin();
						flaresStoryboard.Begin();
						shineStoryboard.Begin();
						slowBackwardSpinStoryboard.Begin();
						smokeStoryboard.Begin();
						TheInnerShine.Visibility = Visibility.Visible;
					}
					else
					{
						// Turning off stops only the shine directly; the bouncer, flares, spin and
						// smoke keep running until Storyboard_Completed stops them.
						shineStopStoryboard.Begin();
						shineStoryboard.Stop();
					}
				}
				rotate = value;
			}
		}

		private void Storyboard_Completed(object sender, EventArgs e)
		{
			bouncerStoryboard.Stop();
			flaresStoryboard.Stop();
			slowBackwardSpinStoryboard.Stop();
			smokeStoryboard.Stop();
			TheInnerShine.Visibility = Visibility.Hidden;
		}
	}
}
