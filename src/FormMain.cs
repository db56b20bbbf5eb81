/*
 * Connects the window's controls to the one crossword held in Program.g_Puzzle, which the
 * constructor creates and every handler casts back to Crossword. The constructor copies the
 * puzzle's defaults into the controls, and the property grid edits that same object directly.
 * Generate reads the word lines, sets the grid size, places the words, refreshes the image-box
 * list and then calls UpdateSolutionText, which builds the status line and redraws. Adding or
 * removing a picture runs Generate again. Export and print hand their work to the puzzle along
 * with the DPI box value, and printing keeps a page counter that BeginPrint resets and PrintPage
 * advances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace puzzle_generator
{
    public partial class FormMain : Form
    {
        // The counts of the last Generate, shown on the status line before the solution-word state.
        private string generateStatus = string.Empty;
        /// <summary>
        /// The page passed to the puzzle's PrintPage, counted from 1.
        /// </summary>
        private int printPageNumber = 1;

        public FormMain()
        {
            InitializeComponent();

            // Every handler casts g_Puzzle to Crossword, so this form works only while it holds a
            // Crossword.
            Program.g_PuzzleType = PuzzleType.Crossword;
            Program.g_Puzzle = new Crossword();

            Crossword crossword = (Crossword)Program.g_Puzzle;
            // The controls start from the new crossword's own values, so the form matches the
            // puzzle before the first Generate.
            numericUpDownWidth.Value = crossword.Width;
            numericUpDownHeight.Value = crossword.Height;
            checkBoxShowVisibleChars.Checked = crossword.ShowVisibleChars;
            textBoxVisibleChars.Text = crossword.VisibleChars;
            textBoxSolutionText.Text = crossword.SolutionText;
            // The items are the boxed enum values themselves, so AddImageBox can cast SelectedItem
            // straight back to PictureBoxSizeMode.
            comboBoxImageSizeMode.Items.AddRange(Enum.GetValues(typeof(PictureBoxSizeMode)).Cast<object>().ToArray());
            comboBoxImageSizeMode.SelectedItem = PictureBoxSizeMode.Zoom;
            // The grid edits the live puzzle object, so its changes take effect at once and its
            // event handler only needs to redraw.
            propertyGridStyle.SelectedObject = Program.g_Puzzle;

            Text = Program.GetApplicationTitle();
            toolStripStatusLabelInfo.Text = "Enter words and clues, then click Generate.";
            // Shows the empty grid before any words are entered.
            RedrawPuzzle();
        }

        private void RedrawPuzzle()
        {
            // Draw builds a new bitmap on each call, and the box shows whichever one came last.
            pictureBoxPuzzle.Image = Program.g_Puzzle.Draw();
        }

        /// <summary>
        /// Numbers the solution word's letters in the grid and shows on the status line whether
        /// every letter found a cell.
        /// </summary>
        private void UpdateSolutionText()
        {
            // Starts from the last Generate counts so the solution-word note is appended to them
            // instead of replacing them.
            string status = generateStatus;
            if (!((Crossword)Program.g_Puzzle).UpdateSolutionText())
            {
                status += " The solution word could not be placed completely.";
            }
            // Trim drops the leading space when generateStatus is still empty before the first
            // Generate, for example " The solution word…" becomes "The solution word…".
            toolStripStatusLabelInfo.Text = status.Trim();
            RedrawPuzzle();
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            // The two lists are filled in step, so index i in each belongs to the same entry, as
            // SetWords receives them.
            List<string> words = new List<string>();
            List<string> clues = new List<string>();

            // One entry a line as word;clue, split at the first ';'. A line without ';' is a word
            // with an empty clue.
            foreach (string line in textBoxWords.Lines)
            {
                // Blank and whitespace-only lines are skipped, so they don't count toward
                // words.Count on the status line.
                if (line.Trim().Length == 0)
                    continue;

                // Example: "CAT; small pet; x" gives word "CAT" and clue "small pet; x", while
                // "DOG" with no ';' gives word "DOG" and an empty clue.
                int separator = line.IndexOf(';');
                words.Add((separator < 0 ? line : line.Substring(0, separator)).Trim());
                clues.Add(separator < 0 ? string.Empty : line.Substring(separator + 1).Trim());
            }

            Crossword crossword = (Crossword)Program.g_Puzzle;
            // The size is set before SetWords and Generate so the new placement uses the current
            // spin-box values.
            crossword.Width = (int)numericUpDownWidth.Value;
            crossword.Height = (int)numericUpDownHeight.Value;
            crossword.SetWords(words.ToArray(), clues.ToArray());
            // Both check boxes are read fresh on every run, including runs started by adding or
            // removing a picture.
            crossword.Generate(checkBoxRejectLonelyWords.Checked, checkBoxRequireEmptySpace.Checked);

            // Compares placed entries with entered ones. For example, with lonely words rejected,
            // "CAT, CAR, TAR, XYZ" gives "Placed 3 of 4".
            generateStatus = string.Format("Placed {0} of {1} entries. Used fields: {2}, free fields: {3}, shared fields: {4}, lonely words: {5}.",
                crossword.NumberOfWords, words.Count, crossword.UsedFields, crossword.FreeFields, crossword.SharedFields,
                crossword.LonelyWords);

            // Generate clamps the image boxes to the grid, so the list shows their cells as drawn.
            listBoxImageBoxes.Items.Clear();
            // The list is filled in ImageBoxList order, and buttonRemoveImage_Click depends on
            // that to map SelectedIndex back to a box.
            foreach (ImageBox imageBox in crossword.ImageBoxList)
            {
                listBoxImageBoxes.Items.Add(string.Format("Column {0}, row {1}: {2} x {3} cells",
                    imageBox.Rect.X, imageBox.Rect.Y, imageBox.Rect.Width, imageBox.Rect.Height));
            }

            // Runs after Generate because the new layout changes which cells can hold the solution
            // letters, and it also redraws.
            UpdateSolutionText();
        }

        /// <summary>
        /// A display flag only, so a redraw is enough and nothing needs to be placed again.
        /// </summary>
        private void checkBoxShowLetters_CheckedChanged(object sender, EventArgs e)
        {
            ((Crossword)Program.g_Puzzle).ShowLetters = checkBoxShowLetters.Checked;
            RedrawPuzzle();
        }

        /// <summary>
        /// A display flag only, so a redraw is enough.
        /// </summary>
        private void checkBoxShowNumbers_CheckedChanged(object sender, EventArgs e)
        {
            ((Crossword)Program.g_Puzzle).ShowNumbers = checkBoxShowNumbers.Checked;
            RedrawPuzzle();
        }

        private void textBoxSolutionText_TextChanged(object sender, EventArgs e)
        {
            ((Crossword)Program.g_Puzzle).SolutionText = textBoxSolutionText.Text;
            // Renumbers the solution letters in the current grid without placing the words again.
            UpdateSolutionText();
        }

        private void checkBoxShowVisibleChars_CheckedChanged(object sender, EventArgs e)
        {
            ((Crossword)Program.g_Puzzle).ShowVisibleChars = checkBoxShowVisibleChars.Checked;
            // Toggling the visible characters goes through UpdateSolutionText, which redraws and
            // refreshes the solution-word note on the status line.
            UpdateSolutionText();
        }

        private void textBoxVisibleChars_TextChanged(object sender, EventArgs e)
        {
            ((Crossword)Program.g_Puzzle).VisibleChars = textBoxVisibleChars.Text;
            UpdateSolutionText();
        }

        private void propertyGridStyle_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The property grid has already written the value into the puzzle, so only the image
            // is out of date.
            RedrawPuzzle();
        }

        private void buttonAddImage_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the puzzle as it is.
            if (openFileDialogImage.ShowDialog() == DialogResult.OK)
            {
                AddImageBox(openFileDialogImage.FileName);
            }
        }

        /// <summary>
        /// Adds a picture from the file at the cells set in the image-box group, then generates
        /// again, since only Generate keeps the picture's cells free of words.
        /// </summary>
        internal void AddImageBox(string fileName)
        {
            Crossword crossword = (Crossword)Program.g_Puzzle;
            ImageBox imageBox = new ImageBox();
            // The cell rectangle, counted from 1, comes from the four image spin boxes.
            imageBox.Rect = new Rectangle((int)numericUpDownImageX.Value, (int)numericUpDownImageY.Value,
                (int)numericUpDownImageWidth.Value, (int)numericUpDownImageHeight.Value);
            // A file that can't be loaded throws here, before the crossword is touched, so no box
            // is added.
            imageBox.ImageData = Image.FromFile(fileName);
            imageBox.ImageSizeMode = (PictureBoxSizeMode)comboBoxImageSizeMode.SelectedItem;
            imageBox.FillWithBackground = checkBoxFillBackground.Checked;
            imageBox.DrawBorder = checkBoxDrawBorder.Checked;
            // Color is a struct, so the box keeps the current style colours; later edits in the
            // property grid don't change this box.
            imageBox.BackgroundColor = crossword.CharFieldBgColor;
            imageBox.BorderColor = crossword.FieldBorderColor;

            crossword.AddImageBox(imageBox);
            // Generating again also rebuilds the image-box list and the status line.
            buttonGenerate_Click(this, EventArgs.Empty);
        }

        private void buttonRemoveImage_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (listBoxImageBoxes.SelectedIndex < 0)
                return;

            Crossword crossword = (Crossword)Program.g_Puzzle;
            // Only valid while the list still mirrors ImageBoxList, which is true after each
            // Generate.
            crossword.RemoveImageBox(crossword.ImageBoxList[listBoxImageBoxes.SelectedIndex]);
            buttonGenerate_Click(this, EventArgs.Empty);
        }

        private void exportImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialogImages.ShowDialog() == DialogResult.OK)
            {
                ExportImages(saveFileDialogImages.FileName);
            }
        }

        /// <summary>
        /// Writes the puzzle image to the file, and the solution and solution-word images beside
        /// it with "_solution" and "_extra" before the extension.
        /// </summary>
        internal void ExportImages(string fileName)
        {
            // Example: "C:\out\grid.png" gives base "C:\out\grid", so the other files are
            // "C:\out\grid_solution.png" and "C:\out\grid_extra.png".
            string baseName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
            string extension = Path.GetExtension(fileName);

            Program.g_Puzzle.SavePuzzle(fileName, baseName + "_solution" + extension, baseName + "_extra" + extension,
                (float)numericUpDownDpi.Value);
        }

        private void exportWordDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialogDocx.ShowDialog() == DialogResult.OK)
            {
                ExportWordDocument(saveFileDialogDocx.FileName);
            }
        }

        internal void ExportWordDocument(string fileName)
        {
            // The DPI box value is passed on to the puzzle's Word export.
            Program.g_Puzzle.SavePuzzleDocx(fileName, (float)numericUpDownDpi.Value);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (printDialogPuzzle.ShowDialog() == DialogResult.OK)
            {
                // Print raises BeginPrint, then PrintPage once for each page until HasMorePages is
                // false.
                printDocumentPuzzle.Print();
            }
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The preview also runs the print document, so BeginPrint resets the page counter for
            // it too.
            printPreviewDialogPuzzle.ShowDialog();
        }

        internal void printDocumentPuzzle_BeginPrint(object sender, PrintEventArgs e)
        {
            // The document is reused across print and preview runs, so without this reset the next
            // run would start at the page after the last one printed.
            printPageNumber = 1;
        }

        internal void printDocumentPuzzle_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The puzzle reports whether more pages follow, and the stretch, center and DPI
            // settings are read again for each page.
            e.HasMorePages = Program.g_Puzzle.PrintPage(e.Graphics, printPageNumber, e.MarginBounds,
                stretchToFitToolStripMenuItem.Checked, centerToolStripMenuItem.Checked, (float)numericUpDownDpi.Value);
            printPageNumber++;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Program.GetApplicationName() + " " + Program.GetApplicationVersion() + Environment.NewLine +
                "Assembly version " + Program.GetAssemblyVersion() + Environment.NewLine + Environment.NewLine +
                Program.GetApplicationDescription() + Environment.NewLine + Program.GetApplicationCopyright(),
                "About " + Program.GetApplicationName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
