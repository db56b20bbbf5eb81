/*
 * Tests the form's three outputs: image files, the Word document and printing. The print tests
 * call the form's print handlers directly with event arguments built in the test. Most tests open
 * the form, generate the ten fruit entries and read the resulting puzzle back from the static
 * puzzle through TestSupport. ExpectedClueLines builds the reference clue order and text, which
 * both the CSV check and the Word clue check use. PrintPage and PageTransform run BeginPrint and
 * PrintPage on the form so that the page sequence and the drawing transform can be inspected.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace puzzle_generator.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Builds the expected clue list from the puzzle arrays. An index counts as placed only
        /// when its wordsType is nonzero. Placed indices are sorted by their number, and each
        /// becomes "number; word; question". OrderBy is stable, so equal numbers keep their index
        /// order. For example, a placed PLUM numbered 3 gives "3; PLUM; Purple stone fruit".
        /// </summary>
        private static string[] ExpectedClueLines(Crossword crossword)
        {
            return Enumerable.Range(0, crossword.words.Length)
                .Where(i => crossword.wordsType[i] != 0)
                .OrderBy(i => crossword.wordsNumber[i])
                .Select(i => crossword.wordsNumber[i] + "; " + crossword.words[i] + "; " + crossword.questions[i])
                .ToArray();
        }

        [Fact]
        public void ExportImages_WritesThreeImagesAtTheDpiAndTheWordList()
        {
            string folder = TestSupport.NewFolder();
            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                form.numericUpDownDpi.Value = 150;
                // Each export writes the named file, plus a _solution image, an _extra image and
                // an _extra.csv clue list beside it, in the image format given by the extension.
                form.ExportImages(Path.Combine(folder, "puzzle.png"));
                form.ExportImages(Path.Combine(folder, "print.jpg"));

                // At 150 dpi a field is 50 px, a field border 2 px and the outer border 8 px.
                int side = 2 * 8 + 17 * 2 + 16 * 50;
                // The side is 16 + 34 + 800 = 850 px for a 16 x 16 grid: 16 fields, 17 field
                // borders and two outer borders. At 96 dpi these are 32, 1 and 5 px; scaled by
                // 150/96 and rounded, they become 50, 2 and 8 px.
                byte[] puzzle, solution;
                using (Image image = Image.FromFile(Path.Combine(folder, "puzzle.png")))
                {
                    Assert.Equal(new Size(side, side), image.Size);
                    puzzle = TestSupport.Pixels(image);
                }
                using (Image image = Image.FromFile(Path.Combine(folder, "puzzle_solution.png")))
                    solution = TestSupport.Pixels(image);
                Assert.NotEqual(puzzle, solution);
                using (Image image = Image.FromFile(Path.Combine(folder, "puzzle_extra.png")))
                    Assert.True(image.Width > 6 * 26 * 150 / 96);
                using (Image image = Image.FromFile(Path.Combine(folder, "print.jpg")))
                    Assert.Equal(new Size(side, side), image.Size);
                // FF D8 is the JPEG start-of-image marker, so the solution file holds JPEG data
                // and not PNG data under a .jpg name.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(folder, "print_solution.jpg")).Take(2));
                Assert.True(File.Exists(Path.Combine(folder, "print_extra.jpg")));

                Crossword crossword = TestSupport.Puzzle;
                string[] lines = File.ReadAllLines(Path.Combine(folder, "puzzle_extra.csv"));
                // There is one CSV line per placed word, in the order and format of
                // ExpectedClueLines. Numbering starts at 1, and the jpg export writes the same
                // list.
                Assert.Equal(crossword.NumberOfWords, lines.Length);
                Assert.Equal(ExpectedClueLines(crossword), lines);
                Assert.StartsWith("1; ", lines[0]);
                Assert.Equal(lines, File.ReadAllLines(Path.Combine(folder, "print_extra.csv")));
                // The preview keeps its own resolution.
                Assert.Equal(96f, crossword.Dpi);

                // A hyphen stays visible in the grid and takes no number, so the strip leaves it a
                // gap as it does a space.
                form.textBoxSolutionText.Text = "PEAR PLUM";
                form.ExportImages(Path.Combine(folder, "space.png"));
                form.textBoxSolutionText.Text = "PEAR-PLUM";
                form.ExportImages(Path.Combine(folder, "hyphen.png"));
                // The two strips are compared pixel by pixel, so a hyphen must leave exactly the
                // same gap as a space.
                using (Image space = Image.FromFile(Path.Combine(folder, "space_extra.png")))
                using (Image hyphen = Image.FromFile(Path.Combine(folder, "hyphen_extra.png")))
                    Assert.Equal(TestSupport.Pixels(space), TestSupport.Pixels(hyphen));

                // An existing file that cannot be deleted is reported and skipped; the rest is written.
                string locked = Path.Combine(folder, "locked.png");
                File.WriteAllText(locked, "");
                // chattr +i sets the Linux immutable flag, so the file can be neither deleted nor
                // overwritten. WaitForExit makes sure the flag is in place before the export runs.
                Process.Start("chattr", "+i " + locked).WaitForExit();
                try
                {
                    // The export reports the file it cannot replace in a modal dialog that would
                    // block the test, so the helper answers it. The solution image must still be
                    // written afterwards.
                    TestSupport.ConfirmMessageBoxes(() => form.ExportImages(locked));
                    Assert.True(File.Exists(Path.Combine(folder, "locked_solution.png")));
                }
                finally
                {
                    // The flag is cleared even when an assertion fails; otherwise the temporary
                    // folder would keep a file that cannot be deleted.
                    Process.Start("chattr", "-i " + locked).WaitForExit();
                }
            }
        }

        [Fact]
        public void ExportWordDocument_WritesTheImagesAndTheCluesInOrder()
        {
            string fileName = Path.Combine(TestSupport.NewFolder(), "puzzle.docx");
            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                // At 300 dpi a field is 32 * 300 / 96 = 100 px. A field border is 3.125 px,
                // rounded to 3, and the outer border is 15.625 px, rounded to 16.
                form.numericUpDownDpi.Value = 300;
                form.ExportWordDocument(fileName);
                Crossword crossword = TestSupport.Puzzle;

                using (WordprocessingDocument document = WordprocessingDocument.Open(fileName, false))
                {
                    Body body = document.MainDocumentPart.Document.Body;
                    Assert.Equal(3, document.MainDocumentPart.ImageParts.Count());

                    Paragraph[] paragraphs = body.Elements<Paragraph>().ToArray();
                    // The body holds a drawing, one paragraph per placed word, a second drawing, a
                    // paragraph with a page break and a last drawing, which makes NumberOfWords +
                    // 4 paragraphs.
                    Assert.Equal(crossword.NumberOfWords + 4, paragraphs.Length);
                    Assert.NotEmpty(paragraphs[0].Descendants<Drawing>());
                    // A Word clue drops the answer word. "3; PLUM; Purple stone fruit" becomes "3.
                    // Purple stone fruit": the number is taken from before the first ';' and the
                    // text from after the last "; ".
                    string[] clues = ExpectedClueLines(crossword).Select(l => l.Substring(0, l.IndexOf(';')) + ". " +
                        l.Substring(l.LastIndexOf("; ") + 2)).ToArray();
                    Assert.Equal(clues, paragraphs.Skip(1).Take(crossword.NumberOfWords).Select(p => p.InnerText));
                    Assert.NotEmpty(paragraphs[crossword.NumberOfWords + 1].Descendants<Drawing>());
                    Assert.Equal(BreakValues.Page, paragraphs[crossword.NumberOfWords + 2].Descendants<Break>().Single().Type.Value);
                    Assert.NotEmpty(paragraphs[crossword.NumberOfWords + 3].Descendants<Drawing>());

                    // 3365 px at 300 dpi make the puzzle 11.2 inches wide.
                    int side = 2 * 16 + 17 * 3 + 16 * 100;
                    // Extents are in English Metric Units, 914400 per inch. Here side = 32 + 51 +
                    // 1600 = 1683 px, and 1683 / 300 = 5.61 inches, which is about 5,129,784 EMU
                    // after the cast truncates.
                    DW.Extent extent = body.Descendants<DW.Extent>().First();
                    Assert.Equal((long)(side / 300f * 914400), extent.Cx.Value);
                }
            }
        }

        [Fact]
        public void Print_GivesThePuzzleThenTheSolution()
        {
            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                // The preview shows the solution; the first page is still the puzzle.
                form.checkBoxShowLetters.Checked = true;
                byte[] solution = TestSupport.Pixels(form.pictureBoxPuzzle.Image);
                form.checkBoxShowLetters.Checked = false;
                byte[] puzzle = TestSupport.Pixels(form.pictureBoxPuzzle.Image);
                form.checkBoxShowLetters.Checked = true;

                // BeginPrint starts the page sequence again, so the next two PrintPage calls give
                // the first page and the second page.
                form.printDocumentPuzzle_BeginPrint(null, new PrintEventArgs());
                // The first page matches the preview with letters hidden and asks for more pages.
                // The second matches the solution preview and ends the job. Afterwards ShowLetters
                // is back to its checked state.
                Assert.Equal(puzzle, PrintPage(form, true));
                Assert.Equal(solution, PrintPage(form, false));
                Assert.True(TestSupport.Puzzle.ShowLetters);
            }
        }

        /// <summary>
        /// Renders one page into a 539 x 539 bitmap, the same size as the preview. The margin
        /// bounds and page bounds are also 539 x 539, so stretching scales by 539 / 539 = 1,
        /// centering shifts by 0, and the page can match the preview pixel for pixel.
        /// </summary>
        private static byte[] PrintPage(FormMain form, bool morePages)
        {
            using (Bitmap page = new Bitmap(539, 539))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    Rectangle bounds = new Rectangle(0, 0, 539, 539);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, bounds, bounds, new PageSettings());
                    form.printDocumentPuzzle_PrintPage(null, e);
                    Assert.Equal(morePages, e.HasMorePages);
                }
                return TestSupport.Pixels(page);
            }
        }

        [Fact]
        public void Print_ScalesAndCentersThePageInTheMargins()
        {
            using (FormMain form = TestSupport.OpenForm())
            {
                Rectangle margins = new Rectangle(100, 50, 650, 900);
                float ratio = 650f / 539f;

                // The matrix elements are the x scale, two shear terms, the y scale, the x offset
                // and the y offset. Stretching scales both axes by 650 / 539 ≈ 1.206, the margin
                // width over the page width, which also fits within the 900 px height. Centering
                // then moves the page only vertically, to 50 + (900 - 650) / 2 = 175.
                Assert.Equal(new[] { ratio, 0, 0, ratio, 100, 50 + (900 - 650) / 2f }, PageTransform(form, margins));

                form.stretchToFitToolStripMenuItem.Checked = false;
                // Without stretching, the 539 px page is centered at 100 + 111 / 2 = 155.5 and 50
                // + 361 / 2 = 230.5.
                Assert.Equal(new[] { 1f, 0, 0, 1f, 100 + (650 - 539) / 2f, 50 + (900 - 539) / 2f }, PageTransform(form, margins));

                form.centerToolStripMenuItem.Checked = false;
                // Neither stretched nor centered, the page sits at the top left corner of the
                // margins.
                Assert.Equal(new[] { 1f, 0, 0, 1f, 100, 50 }, PageTransform(form, margins));

                form.stretchToFitToolStripMenuItem.Checked = true;
                Assert.Equal(new[] { ratio, 0, 0, ratio, 100, 50 }, PageTransform(form, margins));
            }
        }

        /// <summary>
        /// Calls BeginPrint first, so every call prints page one. The margins are passed apart from
        /// the 850 x 1100 page bounds, and the Graphics transform that PrintPage leaves behind is
        /// returned.
        /// </summary>
        private static float[] PageTransform(FormMain form, Rectangle margins)
        {
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                form.printDocumentPuzzle_BeginPrint(null, new PrintEventArgs());
                form.printDocumentPuzzle_PrintPage(null, new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), new PageSettings()));
                return g.Transform.Elements;
            }
        }
    }
}
