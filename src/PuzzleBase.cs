/*
 * Base class for puzzle generators, with default drawing, saving and printing helpers that
 * subclasses override or call. Draw renders the image into the shared bmp field, which SavePuzzle
 * then writes in the format chosen by GetImageFormat from the file extension, after SaveCheck has
 * confirmed and cleared any existing file. SaveExportBitmap is the saving path that also sets DPI
 * and applies the JPEG quality setting. For printing, PrintScaleAndTranslate sets the page
 * transform before pixel drawing, and DrawEvaluation overlays a banner while registration is not
 * valid.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

using System.Drawing.Imaging;
using System.IO;

namespace puzzle_generator
{
    [Serializable()]
    public class PuzzleBase
    {
        /// <summary>
        /// Holds the bitmap from the latest Draw call; each call replaces it.
        /// </summary>
        protected Bitmap bmp;
        protected Random random;

        protected bool isLicensed;

        /// <summary>
        /// Browsable(false) hides this property from property-grid editors.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsLicensed { get; set; }

        /// <summary>
        /// Page count for printing, defaulting to 2 in the constructor.
        /// </summary>
        public int NumPrintPages;

        public PuzzleBase()
        {
            bmp = null;
            random = new Random();
            isLicensed = false;
            NumPrintPages = 2;
        }

        /// <summary>
        /// The default draws an 800x800 white canvas. The Graphics is disposed, but the bitmap
        /// stays in bmp and is also returned, so the caller and the field share one object.
        /// </summary>
        public virtual Bitmap Draw()
        {
            int widthInt = 800;
            int heightInt = 800;

            bmp = new Bitmap(widthInt, heightInt);

            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);

            g.Dispose();

            return bmp;
        }

        protected void SaveExportBitmap(Bitmap bmpOut, float dpi, string fileName)
        {
            // Sets only the DPI metadata; the pixel size is unchanged.
            bmpOut.SetResolution(dpi, dpi);

            ImageFormat imf = GetImageFormat(fileName);
            if (imf == ImageFormat.Jpeg)
            {
                ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                // Quality comes from application settings and is passed as the JPEG encoder's
                // Quality parameter.
                long jpgQuality = Properties.Settings.Default.JpgQuality;

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, jpgQuality);
                myEncoderParameters.Param[0] = myEncoderParameter;

                bmpOut.Save(fileName, jpgEncoder, myEncoderParameters);
            }
            else
            {
                bmpOut.Save(fileName, imf);
            }
        }

        protected void PrintScaleAndTranslate(Graphics g, Rectangle marginBounds,
            bool stretchToFit, bool center, int pixelWidth, int pixelHeight)
        {
            float x = marginBounds.X;
            float y = marginBounds.Y;

            // Stretching uses the smaller axis ratio so the whole image fits while keeping its
            // aspect. Example: a 600x800 margin and an 800x800 image give ratios 0.75 and 1.0, so
            // ratio is 0.75; centring adds (600-600)/2=0 to x and (800-600)/2=100 to y.
            if (stretchToFit)
            {
                float ratioX = (float)marginBounds.Width / (float)pixelWidth;
                float ratioY = (float)marginBounds.Height / (float)pixelHeight;

                float ratio = Math.Min(ratioX, ratioY);

                if (center)
                {
                    x += (marginBounds.Width - (pixelWidth * ratio)) / 2;
                    y += (marginBounds.Height - (pixelHeight * ratio)) / 2;
                }

                g.TranslateTransform(x, y);
                g.ScaleTransform(ratio, ratio);
            }
            else
            {
                if (center)
                {
                    // The integer difference is divided by 2f to keep half pixels, e.g. 601-800
                    // gives -99.5. The offset is negative when the image is larger than the
                    // margin.
                    x += (marginBounds.Width - pixelWidth) / 2f;
                    y += (marginBounds.Height - pixelHeight) / 2f;

                    g.TranslateTransform(x, y);
                }
                else
                {
                    g.TranslateTransform(x, y);
                }
            }
        }

        /// <summary>
        /// Returns whether more pages follow; the base class prints nothing.
        /// </summary>
        public virtual bool PrintPage(Graphics g, int pageNo, Rectangle marginBounds, bool stretchToFit, bool center, float dpi)
        {
            return false;
        }

        /// <summary>
        /// Returns false on a null name, a declined overwrite or a failed delete. Other exceptions
        /// from File.Delete are not caught here.
        /// </summary>
        protected bool SaveCheck(string fileName)
        {
            if (fileName == null)
            {
                return false;
            }

            if (File.Exists(fileName))
            {
                if (DialogResult.OK ==
                    MessageBox.Show(strings.OverwriteCaption1 + fileName + strings.OverwriteCaption2,
                    strings.OverwriteTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception ioe) when (ioe is IOException || ioe is UnauthorizedAccessException)
                    {
                        MessageBox.Show(ioe.Message, "I/O Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        protected ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Searches the codec list for the one whose FormatID matches the format's Guid,
            // returning null if none matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        protected static ImageFormat GetImageFormat(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            // A missing extension throws ArgumentException.
            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentException(string.Format("Unable to determine file extension for fileName: {0}", fileName));
            }

            // Matching is case-insensitive, so ".PNG" maps to Png. Extensions not listed fall
            // through to Bmp.
            switch (extension.ToLower())
            {
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".gif":
                    return ImageFormat.Gif;
                case ".ico":
                    return ImageFormat.Icon;
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".png":
                    return ImageFormat.Png;
                case ".tif":
                case ".tiff":
                    return ImageFormat.Tiff;
                case ".wmf":
                    return ImageFormat.Wmf;
            }
            return ImageFormat.Bmp;
        }

        public virtual void SavePuzzle(string puzzleFileName, string solutionFileName, string extraFileName, float dpi)
        {
            if (!SaveCheck(puzzleFileName)) return;

            // Any exception from drawing or saving is shown in a message box rather than thrown to
            // the caller.
            try
            {
                Bitmap temp = this.Draw();
                temp.Save(puzzleFileName, GetImageFormat(puzzleFileName));
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message,
                    "I/O Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public virtual void SavePuzzleDocx(string fileName, float dpi)
        {
            if (!SaveCheck(fileName))
            {
                return;
            }
        }

        protected void DrawEvaluation(Graphics g, int myPixelWidth, int myPixelHeight)
        {
            if (!Program.g_Registration.Valid)
            {
                Brush redBrush = new SolidBrush(Color.FromArgb(255, 220, 050, 030));
                // Alpha 222 makes the band partly transparent over the puzzle.
                Brush grayBrush = new SolidBrush(Color.FromArgb(222, 220, 220, 220));

                Font font = new Font("Arial", 16f, FontStyle.Regular);

                g.SmoothingMode = SmoothingMode.HighQuality;

                // The text is scaled so its measured width fills myPixelWidth. Example: width 800
                // and text 200x25 give ratio 4. posY is in scaled units, (400-25)/4 = 93.75, which
                // places the band at 375 device pixels.
                SizeF size = g.MeasureString(strings.RegistrationType, font);

                float ratio = ((float)myPixelWidth) / size.Width;
                g.ScaleTransform(ratio, ratio);

                float posY = ((float)myPixelHeight / 2 - size.Height) / ratio;

                g.FillRectangle(grayBrush, 0, posY, size.Width, size.Height);
                g.DrawString(strings.RegistrationType, font, redBrush, 0, posY);

                // Resets to identity, which also clears any transform set before this call, such
                // as one from PrintScaleAndTranslate.
                g.ResetTransform();
            }
        }
    }
}
