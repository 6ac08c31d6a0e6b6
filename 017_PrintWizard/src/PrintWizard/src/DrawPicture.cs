/*
 * Loads one image file and draws it into a layout slot on a print graphics surface. CellImage
 * supplies the source rectangle, the target rectangle and the rotation for the slot. The image is
 * disposed at the end, whether or not drawing succeeds.
 */
using System.Drawing;

using System.Threading;

using CommonUIManaged.Utility;
using System.IO;
using PrintWizard.Controls;


namespace PrintWizard
{ 
     public class DrawPicture
     {
        Image currentImage = null;
        bool bLargeImage = false;
        public DrawPicture()
        {  
        }
        public void Draw(string filename, RectangleF rect,bool crop,bool rotate,Graphics graphics,GraphicsUnit unit,int metricFactor)
        {
			 try
			 {
				 currentImage = Image.FromFile(filename);
				 if(currentImage!=null)
				 {
					// Width times height times three above 60×1024×1024 (62,914,560) marks the
					// image as large. For example, 5000×4200×3 is 63,000,000, so that image counts
					// as large.
					if(currentImage.Width*currentImage.Height*3>60*1024*1024)
					{
						bLargeImage = true;
					}
					else
					{
						bLargeImage = false;
					}

				 }
 
				 CellImage theItem = new CellImage(rect,crop,rotate);
				 theItem.ImageSize = currentImage.Size;
				 RectangleF portRect = theItem.imagePortRect;
				 RectangleF drawRect = theItem.DrawImageRect;
 
				 currentImage.RotateFlip(theItem.RotateType);
				 graphics.PageUnit = unit;
			 
		 			  
			      // The slot rectangle is scaled by metricFactor into the page unit set above; the
			      // print thread passes 72 together with points.
			      drawRect.X *= metricFactor;
			 	  drawRect.Y *= metricFactor;
			 	  drawRect.Width *= metricFactor;
			 	  drawRect.Height *= metricFactor;

				   // Large images are drawn as ten horizontal strips, each a tenth of the source
				   // and target height, but only when metricFactor is 1. Any other factor draws
				   // the whole image in one call.
				   if(bLargeImage && metricFactor==1)
				  {
					  RectangleF temp1 = new RectangleF(portRect.X,portRect.Y,portRect.Width,portRect.Height/10);
				 	  RectangleF temp2 = new RectangleF(drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height/10);
					  
					  for(int i=0;i<10;i++)
					  {
					  graphics.DrawImage(currentImage,temp2,temp1, GraphicsUnit.Pixel);
					  temp1.Y += temp1.Height;
					  temp2.Y += temp2.Height;
					  Thread.Sleep(1);
					  }

					 
				  }
				  else
				{
					   graphics.DrawImage(currentImage,drawRect,portRect, GraphicsUnit.Pixel);
 				}


			 }
			 catch( FileNotFoundException exception)
			 {
				 ErrorMessageBox.ShowError(exception);
			 }
			 finally
			 {
			   // The image is released here because each Draw call loads a fresh copy from disk.
			   if(currentImage != null)
				  currentImage.Dispose();
			 }
 
		}
    }
 }
