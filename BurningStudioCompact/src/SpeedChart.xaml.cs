/*
 * Draws a scrolling line graph of speed samples. AddSpeed appends a sample, raises the running
 * maximum and drops the oldest samples so that about one sample per 3 pixels of width remains. It
 * then marks the chart dirty. A per-frame rendering handler, hooked only while the control is
 * loaded, rebuilds the path geometry only when dirty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BurningStudioCompact
{
	
	public partial class SpeedChart : UserControl 
	{
		protected double maxSpeed;

		protected List<double> data = new List<double>();
		protected bool dirty = true;
		protected int widthPixels = 3;
		
		public SpeedChart()
		{
			InitializeComponent();
			Loaded += delegate { CompositionTarget.Rendering += new EventHandler( CompositionTarget_Rendering ); };
			Unloaded += delegate { CompositionTarget.Rendering -= new EventHandler( CompositionTarget_Rendering ); };
		}

		public void AddSpeed( double speed )
		{
			data.Add( speed );
			// maxSpeed only ever grows, even after the sample that set it has been dropped.
			if ( maxSpeed < speed )
			{
				maxSpeed = speed;
			}
			// With a width of 300, at most 100 samples are kept; while the width is still 0,
			// nothing is trimmed.
			while ( ActualWidth > 0 && data.Count > ( ActualWidth / widthPixels ) ) 
			{
				data.RemoveAt( 0 );
			}
			dirty = true;
		}
		
		void CompositionTarget_Rendering(object sender, EventArgs e) 
		{
			if ( !dirty || ActualHeight <= 0.01 || data.Count == 0 ) 
			{
				return;
			}
			
			dirty = false;

			StreamGeometry geometry = new StreamGeometry();
			
			using ( StreamGeometryContext ctx = geometry.Open() ) 
			{
				// Y is inverted so higher speeds are drawn higher. With height 100, max 50 and a
				// sample of 25, y = 100 - 100/50*25 = 50.
				double y = ActualHeight - ( ActualHeight / maxSpeed * data[0] );
				ctx.BeginFigure( new Point( 0, y ), false, false );
				
				int x = 0;
				// x advances 3 pixels per sample, so the last point lands near the right edge when
				// the list is full.
				for ( int index = 0; index < Math.Min( ( ActualWidth / widthPixels ), data.Count ); index++ ) 
				{
					y = ActualHeight - ( ActualHeight / maxSpeed * data[index] );
					ctx.LineTo( new Point( x, y ), true /* is stroked */, true /* is smooth join */ );
					x += widthPixels;
				}
			}
			
			// Freezing makes the geometry read-only before it is handed to the path.
			geometry.Freeze();
			path.Data = geometry;
		}

	}
	
}
