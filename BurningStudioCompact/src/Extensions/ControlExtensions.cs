/*
 * Helpers for WPF elements: replacing an image with a same-named file from a skin folder, and
 * fading opacity. FadeIn and FadeOut use Visibility to decide whether to act, and both go through
 * Fade.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace BurningStudioCompact.Extensions
{
	public static class ControlExtensions
	{
		public class ControlDoubleAnimation : DoubleAnimation
		{
			public FrameworkElement Control { get; internal set; }

			public ControlDoubleAnimation(FrameworkElement control)
				: base()
			{
				Control = control;
			}
		}

		public static void UpdateSkinnedImage(this System.Windows.Controls.Image image, BurningStudioCompact.Classes.Settings settings)
		{
			if (string.IsNullOrEmpty(settings.SkinPath))
				return;

			// Takes the file name from the image's current source, so a source ending in
			// Images/disc1.png gives disc1.png, and looks for it in SkinPath. The image changes
			// only if that file exists.
			Uri myURI = new Uri(image.Source.ToString());
			string filename = Path.Combine(settings.SkinPath, myURI.Segments.Last());

			if (File.Exists(filename))
				image.Source = new BitmapImage(new Uri(filename, UriKind.Absolute));
		}

		public static void Fade(this FrameworkElement control, Duration duration, double toOpacity, bool hideAfterwards = false)
		{
			// Clearing first drops any opacity animation still running, so the new fade replaces
			// it.
			control.BeginAnimation(UIElement.OpacityProperty, null);

			var anim = new DoubleAnimation();

			anim.Duration = duration;
			anim.To = toOpacity;

			anim.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("Opacity"));

			if(hideAfterwards)
				anim.Completed += (sender, eventArgs) => control.Visibility = Visibility.Hidden;

			control.BeginAnimation(UIElement.OpacityProperty, anim);
		}

		public static void FadeIn(this FrameworkElement control, Duration duration, double maxOpacity = 1.0)
		{
			if (control.Visibility == Visibility.Visible)
				return;

			// Zero opacity before showing makes the fade rise from transparent.
			control.Opacity = 0;
			control.Visibility = Visibility.Visible;

			control.Fade(duration, maxOpacity);
		}

		public static void FadeOut(this FrameworkElement control, Duration duration, double minOpacity = 0.0)
		{
			if (control.Visibility != Visibility.Visible)
				return;

			// Hiding at the end makes Visibility not Visible again, so a later FadeIn runs.
			control.Fade(duration, minOpacity, true);
		}
	}
}
