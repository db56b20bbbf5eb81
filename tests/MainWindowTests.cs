/*
 * Drives the main window through its controls and checks the status line, the preview image and
 * the style property grid. Each test opens a fresh form through TestSupport and reads the
 * generated puzzle from the static Program.g_Puzzle. The status text and image sizes are compared
 * with counts that the Crossword object reports itself. Preview tests compare raw pixel arrays
 * before and after an option is toggled.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace puzzle_generator.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Start_TitleNamesProductVersionAndUnregisteredCopy()
        {
            using (FormMain form = TestSupport.OpenForm())
            {
                Assert.Equal("puzzle_generator 1.0.0 (" + strings.RegistrationType + ")", form.Text);
                // The empty preview is 539 px: 16 fields of 32 px, 17 field borders of 1 px and
                // two outer borders of 5 px, which is 512 + 17 + 10.
                Assert.Equal(new Size(539, 539), form.pictureBoxPuzzle.Image.Size);
            }
        }

        [Fact]
        public void Generate_ShowsCountsAndDrawsTheGrid()
        {
            using (FormMain form = TestSupport.OpenForm())
            {
                form.textBoxWords.Text = TestSupport.TenEntries;
                form.numericUpDownWidth.Value = 12;
                form.numericUpDownHeight.Value = 12;
                form.buttonGenerate.PerformClick();

                Crossword crossword = TestSupport.Puzzle;
                Assert.True(crossword.NumberOfWords >= 8);
                Assert.StartsWith(string.Format("Placed {0} of 10 entries. Used fields: {1}, free fields: {2}, shared fields: {3}, lonely words: {4}.",
                    crossword.NumberOfWords, crossword.UsedFields, crossword.FreeFields, crossword.SharedFields,
                    crossword.LonelyWords), form.toolStripStatusLabelInfo.Text);
                // Every placed letter stands in one cell; a shared cell holds the letters of two words.
                int letters = Enumerable.Range(0, 10).Where(i => crossword.wordsType[i] != 0).Sum(i => crossword.words[i].Length);
                // UsedFields counts a shared cell once, and adding SharedFields gives back the
                // second letter. For example, two five-letter words crossing once have 10 letters,
                // 9 used fields and 1 shared field.
                Assert.Equal(letters, crossword.UsedFields + crossword.SharedFields);
                // 12 fields of 32 px, 13 field borders of 1 px and two outer borders of 5 px.
                Assert.Equal(new Size(407, 407), form.pictureBoxPuzzle.Image.Size);
            }
        }

        [Fact]
        public void Generate_SplitsEntriesAndPlacesNothingBelowThree()
        {
            using (FormMain form = TestSupport.OpenForm())
            {
                form.textBoxWords.Text = "  APPLE ; Red fruit; or green \n\n   \nPEAR";
                form.buttonGenerate.PerformClick();

                // Entries are trimmed and split only at the first ';', so the rest of the line
                // stays in the question. Blank lines are dropped, and an entry without ';' gets an
                // empty question.
                Assert.Equal(new[] { "APPLE", "PEAR" }, TestSupport.Puzzle.words);
                Assert.Equal(new[] { "Red fruit; or green", "" }, TestSupport.Puzzle.questions);
                // With only these two entries nothing is placed, so no field is used.
                Assert.StartsWith("Placed 0 of 2 entries. Used fields: 0,", form.toolStripStatusLabelInfo.Text);
            }
        }

        [Fact]
        public void Preview_ShowSolutionAndNumbersRedraw()
        {
            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                byte[] puzzle = TestSupport.Pixels(form.pictureBoxPuzzle.Image);

                form.checkBoxShowLetters.Checked = true;
                byte[] solution = TestSupport.Pixels(form.pictureBoxPuzzle.Image);
                Assert.NotEqual(puzzle, solution);

                form.checkBoxShowNumbers.Checked = true;
                Assert.NotEqual(solution, TestSupport.Pixels(form.pictureBoxPuzzle.Image));

                form.checkBoxShowLetters.Checked = false;
                form.checkBoxShowNumbers.Checked = false;
                // Switching both options off again gives back exactly the first image, so the
                // preview is drawn anew from the settings.
                Assert.Equal(puzzle, TestSupport.Pixels(form.pictureBoxPuzzle.Image));
            }
        }

        [Fact]
        public void SolutionWord_StatusSaysWhenALetterFindsNoCell()
        {
            using (FormMain form = TestSupport.OpenFormAndGenerate(TestSupport.TenEntries))
            {
                const string incomplete = "The solution word could not be placed completely.";

                form.textBoxSolutionText.Text = "Apple";
                // The ten fruit words have a cell for every letter of Apple.
                Assert.DoesNotContain(incomplete, form.toolStripStatusLabelInfo.Text);

                // No word holds a Z or a Q.
                form.textBoxSolutionText.Text = "Pizza";
                Assert.EndsWith(incomplete, form.toolStripStatusLabelInfo.Text);
                Assert.StartsWith("Placed ", form.toolStripStatusLabelInfo.Text);

                // Characters that stay visible get no cell, unless they are switched off.
                form.textBoxSolutionText.Text = "Apple + Pear";
                Assert.DoesNotContain(incomplete, form.toolStripStatusLabelInfo.Text);
                // With visible characters switched off, the space and the plus need cells too and
                // find none.
                form.checkBoxShowVisibleChars.Checked = false;
                Assert.EndsWith(incomplete, form.toolStripStatusLabelInfo.Text);
                // Emptying the list of visible characters has the same effect while the option
                // stays on.
                form.textBoxVisibleChars.Text = "";
                form.checkBoxShowVisibleChars.Checked = true;
                Assert.EndsWith(incomplete, form.toolStripStatusLabelInfo.Text);
            }
        }

        [Fact]
        public void StyleGrid_ShowsResourceTextsAndRedrawsOnChange()
        {
            using (FormMain form = TestSupport.OpenForm())
            {
                PropertyGrid grid = form.propertyGridStyle;
                // The grid edits the same static puzzle object that the preview is drawn from.
                Assert.Same(Program.g_Puzzle, grid.SelectedObject);

                GridItem root = grid.SelectedGridItem;
                // Climbs from the selected item up to the root, whose children are the categories.
                while (root.Parent != null)
                    root = root.Parent;
                GridItem background = root.GridItems.Cast<GridItem>().Single(i => i.Label == "Background");
                GridItem color = background.GridItems.Cast<GridItem>().Single(i => i.Label == "Background color 1");
                Assert.Equal("Color at the top left of the background gradient.", color.PropertyDescriptor.Description);

                byte[] before = TestSupport.Pixels(form.pictureBoxPuzzle.Image);
                object oldValue = color.Value;
                // Setting the value through the descriptor does not raise the grid's change event.
                // The test therefore invokes the protected handler by reflection, and the redraw
                // follows from that event.
                color.PropertyDescriptor.SetValue(grid.SelectedObject, Color.DarkRed);
                // The grid raises this after a user's edit.
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(color, oldValue) });

                Assert.NotEqual(before, TestSupport.Pixels(form.pictureBoxPuzzle.Image));
            }
        }
    }
}
