/*
 * Start page shown inside Display. The constructor keeps the Display and the smart instance, sets
 * the localized drag and drop prompt and applies the skinned title image from settings. Enter
 * restores the initial look: the navigation buttons are hidden, the title is fully opaque and the
 * prompt is hidden and transparent. When the mouse first moves over the layout, the prompt fades
 * in while the title fades out.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BurningStudioCompact.Interfaces;
using BurningStudioCompact.Extensions;
using Lang = Ash_Lang2.Interop.Lang;
using System.Windows.Media.Animation;

namespace BurningStudioCompact {
	/// <summary>
	/// Interaktionslogik für StartPage.xaml
	/// </summary>
	public partial class StartPage : UserControl, IEnterLeavable {

		/// <summary>
		/// 300 ms, the length of each fade.
		/// </summary>
		protected Duration FadeDuration = new Duration(new TimeSpan(0, 0, 0, 0, 300));

		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected Display display;

		public StartPage(Display display, BurningStudioSmart.BurningStudioSmart smart, Classes.Settings settings) {
			InitializeComponent();
			this.smartInstance = smart;
			this.display = display;

			this.DragDropLabelText.Text = Lang._("BurningStudioCompact.StartPage.DragDropFiles", "Drag&Drop files to burn here!");
			title.UpdateSkinnedImage(settings);
		}

		public void Enter() {
			display.ShowNextButton = false;
			display.ShowBackButton = false;

			// Passing null removes any running opacity animation, which would otherwise keep
			// overriding the local Opacity set below.
			title.BeginAnimation(UIElement.OpacityProperty, null);
			DragDropLabel.Opacity = 0;
			DragDropLabel.Visibility = Visibility.Hidden;
			title.Opacity = 1;
			Trace.Assert(title.Opacity == 1);
			title.Visibility = Visibility.Visible;
		}
		
		public void Leave() {
		}

		private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e) {
			// The fades run only while the prompt is still Hidden as Enter left it.
			if (DragDropLabel.Visibility == Visibility.Hidden) {
				DragDropLabel.FadeIn(FadeDuration, 1);
				title.FadeOut(FadeDuration, 0);
			}
		}
	}
}
