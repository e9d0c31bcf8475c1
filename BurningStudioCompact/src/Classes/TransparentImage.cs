/*
 * Limits hits on an image to its visible pixels. A point hit test maps the hit point into bitmap
 * pixels, reads that pixel and counts a hit only when its fourth byte is above 10. Geometry hit
 * tests keep the default behaviour.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;

namespace BurningStudioCompact.Classes
{
    public class TransparentImage : Image 
    {
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            //get the pixel to check
            BitmapSource bmpSource = ((BitmapSource)this.Source);
            //how far is the pixel from the image margins?
            int hitX = (int)(hitTestParameters.HitPoint.X / this.ActualWidth * bmpSource.PixelWidth);
            // Scales from displayed size to pixel size: for example, an image shown 180 wide with
            // PixelWidth 360 turns X 45 into pixel 90.
            int hitY = (int)((hitTestParameters.HitPoint.Y / this.ActualHeight) * bmpSource.PixelHeight);

            //we need a size-4 (i.e.,32 bits) byte array to store the pixel data
            //though we need only the 4th byte (i.e,, alpha channel), we retrieve all
            byte[] pixelData = new byte[4];
            //adjust the hit point if it is outside the image margins
            if (hitX > bmpSource.PixelWidth - 1) hitX = bmpSource.PixelWidth - 1;
            // Clamps the position to the last row or column, since a hit on the far edge can scale
            // to exactly PixelWidth or PixelHeight.
            if (hitY > bmpSource.PixelHeight - 1) hitY = bmpSource.PixelHeight - 1;
            // Copies one pixel into the 4-byte buffer, using a stride of 4.
            bmpSource.CopyPixels(new Int32Rect(hitX, hitY, 1, 1), pixelData, 4, 0);

            if (pixelData[3] > 10) //if alpha channel > 10 show hit 
                return new PointHitTestResult(this, hitTestParameters.HitPoint);
            else //else, don't show the hit
                return null;
        }

        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
        {
            return base.HitTestCore(hitTestParameters);
        }
    }
}
