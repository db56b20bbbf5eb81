using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// The puzzle and the registration are static in Program, and the windows share one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace puzzle_generator.Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Ten entries in the form word;clue, one per line, used as the fixed input of most tests.
        /// </summary>
        internal const string TenEntries =
            "APPLE;Red or green fruit\nPEAR;Pear-shaped fruit\nPLUM;Purple stone fruit\nLEMON;Sour yellow fruit\n" +
            "MELON;Large juicy fruit\nGRAPE;Grows on a vine\nMANGO;Tropical fruit\nPEACH;Fuzzy fruit\n" +
            "CHERRY;Small red fruit\nORANGE;Citrus fruit";

        internal static Crossword Puzzle
        {
            get { return (Crossword)Program.g_Puzzle; }
        }

        /// <summary>
        /// Opens the main window as Program.Main does, after the registration is set.
        /// </summary>
        internal static FormMain OpenForm()
        {
            // The static registration is replaced on every open, before the form is constructed.
            Program.g_Registration = new Registration("", "");
            FormMain form = new FormMain();
            // Show raises Load and makes the controls visible, which PerformClick needs before it
            // raises Click.
            form.Show();
            return form;
        }

        internal static FormMain OpenFormAndGenerate(string entries)
        {
            FormMain form = OpenForm();
            form.textBoxWords.Text = entries;
            form.buttonGenerate.PerformClick();
            return form;
        }

        /// <summary>
        /// Runs the action while a timer answers OK to each message box that it opens.
        /// </summary>
        internal static void ConfirmMessageBoxes(Action action)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Ticks run on the test thread and arrive only while a message loop pumps, such as
                // the loop of an open modal dialog. A blocking dialog is therefore answered after
                // roughly 100 ms.
                timer.Tick += (s, e) =>
                {
                    // The list is copied because closing a form changes OpenForms. Setting
                    // DialogResult on a modal form closes it.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        form.DialogResult = DialogResult.OK;
                };
                timer.Start();
                action();
            }
        }

        internal static string NewFolder()
        {
            // A random name under the temp path gives each test its own folder; the folder is not
            // removed afterwards.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static byte[] Pixels(Image image)
        {
            // Copying into a new Bitmap and locking it as 32bpp ARGB gives PNG, JPEG and preview
            // images the same byte layout. Assert.Equal can then compare them by content.
            using (Bitmap bitmap = new Bitmap(image))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] pixels = new byte[data.Stride * data.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                // UnlockBits must come before the using block disposes the bitmap.
                bitmap.UnlockBits(data);
                return pixels;
            }
        }

        internal static int CountPixels(Bitmap bitmap, Rectangle area, Color color)
        {
            int count = 0;
            // Right and Bottom are exclusive bounds, and the area must lie inside the bitmap.
            // Colors are compared by ToArgb, so only the ARGB value counts.
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
            return count;
        }
    }
}
