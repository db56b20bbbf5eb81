/*
 * Checks that an image box added to the grid is drawn over its cells and keeps words out of them,
 * and that removing the boxes frees those cells for words again. A magenta picture is saved to a
 * temporary PNG and added twice through the form's numeric inputs. Both boxes are then removed
 * through the list and the remove button. The preview pixels and the status text are checked after
 * each step.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace puzzle_generator.Tests
{
    public class ImageBoxTests
    {
        [Fact]
        public void ImageBox_KeepsItsCellsFreeAndIsRemovedAgain()
        {
            string fileName = Path.Combine(TestSupport.NewFolder(), "picture.png");
            // 131 x 98 px is exactly the span of a 4 x 3 box, so Zoom draws the picture at full
            // size and the inner rectangle comes out solid magenta.
            using (Bitmap picture = new Bitmap(131, 98))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    g.Clear(Color.Magenta);
                picture.Save(fileName, ImageFormat.Png);
            }

            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                form.numericUpDownImageX.Value = 2;
                form.numericUpDownImageY.Value = 2;
                form.numericUpDownImageWidth.Value = 4;
                form.numericUpDownImageHeight.Value = 3;
                form.comboBoxImageSizeMode.SelectedItem = PictureBoxSizeMode.Zoom;
                form.AddImageBox(fileName);

                Assert.Equal(new object[] { "Column 2, row 2: 4 x 3 cells" }, form.listBoxImageBoxes.Items.Cast<object>());
                // Cells 2..5 and 2..4 start at 5 + 2 * 1 + 32 = 39 px and span 4 * 32 + 3 and 3 * 32 + 2 px. Away
                // from the edges, where the shadows of neighbouring fields fall, only the picture shows.
                Rectangle inside = new Rectangle(39 + 10, 39 + 10, 131 - 20, 98 - 20);
                Bitmap preview = (Bitmap)form.pictureBoxPuzzle.Image;
                Assert.Equal(inside.Width * inside.Height, TestSupport.CountPixels(preview, inside, Color.Magenta));

                // A box over the whole grid leaves no cell for a word; removed, the cells take words again.
                form.numericUpDownImageX.Value = 1;
                form.numericUpDownImageY.Value = 1;
                form.numericUpDownImageWidth.Value = 20;
                form.numericUpDownImageHeight.Value = 20;
                form.AddImageBox(fileName);
                // A width and height of 20 are cut to the 16 x 16 grid, and the list text shows
                // the cut size.
                Assert.Equal("Column 1, row 1: 16 x 16 cells", form.listBoxImageBoxes.Items[1]);
                Assert.StartsWith("Placed 0 of 10 entries.", form.toolStripStatusLabelInfo.Text);

                // Each removal is chosen by list position; after the first removal, the first box
                // is at index 0.
                form.listBoxImageBoxes.SelectedIndex = 1;
                form.buttonRemoveImage.PerformClick();
                form.listBoxImageBoxes.SelectedIndex = 0;
                form.buttonRemoveImage.PerformClick();
                // This third click comes with the list already empty and must change nothing.
                form.buttonRemoveImage.PerformClick();

                Assert.Empty(TestSupport.Puzzle.ImageBoxList);
                Assert.Empty(form.listBoxImageBoxes.Items);
                Assert.StartsWith("Placed " + TestSupport.Puzzle.NumberOfWords + " of 10", form.toolStripStatusLabelInfo.Text);
                Assert.True(TestSupport.Puzzle.NumberOfWords >= 8);
                preview = (Bitmap)form.pictureBoxPuzzle.Image;
                // No magenta pixel may remain anywhere in the 539 x 539 preview.
                Assert.Equal(0, TestSupport.CountPixels(preview, new Rectangle(0, 0, 539, 539), Color.Magenta));
            }
        }
    }
}
