/*
 * Shows progress as a ring by clipping the foreground image to a pie slice. The slice runs from
 * the centre (90,90) up to the top (90,0) and then clockwise along an arc whose end point follows
 * Value, while the background image stays fully visible beneath it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace BurningStudioCompact
{
    public partial class Progress : UserControl
    {
        /// <summary>
        /// Starts at 100, so the ring appears full until the first update arrives.
        /// </summary>
        protected double value = 100;

        public Progress()
        {
            InitializeComponent();
        }

        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                // An unchanged value skips the geometry work, which matters because the window
                // sets Value on every 500 ms tick.
                if (this.value == value)
                {
                    return;
                }

                if (value < 0)
                {
                    this.value = 0;
                }
                else
                {
                    this.value = value;
                }

                updateClipping();
            }
        }

        private void updateClipping()
        {
            // Example: value 40 gives toRun ≈ 2.50, below π, so the arc is small; value 60 gives ≈
            // 3.75, above π, so IsLargeArc is set. Subtracting π/2 makes angle 0 land on the top
            // point (90,0).
            double toRun = 0.062482787221397 * value;

            percentageArc.Point = new Point(
                Math.Cos(toRun - Math.PI / 2.0) * 90.0 + 90,
                Math.Sin(toRun - Math.PI / 2.0) * 90.0 + 90
            );
            percentageArc.IsLargeArc = (toRun > Math.PI);

            // At 0 the arc would collapse onto its start, so the image is hidden instead.
            progress.Visibility = value > 0 ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Reapplies the clip after layout; skipped in the designer.
        /// </summary>
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                updateClipping();
            }
        }
    }
}
