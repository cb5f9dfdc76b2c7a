using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace HVSC_Manager.Classes
{
    public class FancyText
    {
        /// <summary>
        /// Margin in pixels added to each side of the final image, and the largest shadow offset;
        /// the loops run 0 to 9 inclusive, so 10 × 10 = 100 copies are stacked.
        /// </summary>
        private const int blurAmount = 9;
        /// <summary>
        /// The returned bitmap is not disposed here, so the caller owns it.
        /// </summary>
        public static Image ImageFromText(string strText, Font fnt, Color clrFore, Color clrBack)
        {
            Bitmap objImage = null;
            // A screen graphics object, used only to measure the text before any bitmap exists.
            using (Graphics objGraphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // find out how big the image needs to be
                SizeF objSize = objGraphics.MeasureString(strText, fnt);
                // Mono's libgdiplus can measure a private font's line thousands of pixels tall, and
                // the bitmaps below would take gigabytes; no line is taller than twice the font.
                objSize.Height = Math.Min(objSize.Height, 2 * fnt.SizeInPoints * objGraphics.DpiY / 72);

                // The measured size is truncated to whole pixels.
                using (Bitmap objBitmap = new Bitmap((int)objSize.Width, (int)objSize.Height))
                {
                    using (Graphics objTempGraphics = Graphics.FromImage(objBitmap))
                    {
                        // Each copy is only alpha 16, so the shadow darkens only where many offset
                        // copies overlap.
                        using (SolidBrush objBlurBrush = new SolidBrush(Color.FromArgb(16, clrBack.R, clrBack.G, clrBack.B)))
                        {
                            using (SolidBrush objBrush = new SolidBrush(clrFore))
                            {
                                objTempGraphics.SmoothingMode = SmoothingMode.HighQuality;
                                objTempGraphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                                objTempGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                                // The text is drawn once at very low alpha; the blur comes from
                                // repeating this bitmap, not from redrawing the text.
                                objTempGraphics.DrawString(strText, fnt, objBlurBrush, 0, 0);

                                // now create another bitmap with room around the outside 
                                // as we're going to blur the text into it
                                objImage = new Bitmap(objBitmap.Width + blurAmount, objBitmap.Height + blurAmount);
                                using (Graphics objFinalGraphics = Graphics.FromImage(objImage))
                                {
                                    objFinalGraphics.SmoothingMode = SmoothingMode.HighQuality;
                                    objFinalGraphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                                    objFinalGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                                    // build up a blur by copying the faint image 
                                    // repeatedly with a small offset
                                    for (int i = 0; i <= blurAmount; i++)
                                        for (int j = 0; j <= blurAmount; j++)
                                            objFinalGraphics.DrawImageUnscaled(objBitmap, i, j);

                                    // finally we need to write the text on top of this blur
                                    objFinalGraphics.DrawString(strText, fnt, objBrush, 4, 4);
                                }
                            }
                        }
                    }
                }
            }
            // The image is 9 pixels wider and taller than the measured text, and the sharp text
            // sits at offset 4 inside it.
            return objImage;
        }
    }
}
