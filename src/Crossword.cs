/*
 * Builds an arrow-style crossword on a grid, then renders, prints and exports it. Generation
 * resets a grid padded by one invalid cell on each side and blocks the cells under image boxes. It
 * places a first horizontal and a first vertical word at random, then keeps inserting whichever
 * remaining word shares the most letters with the grid; each word gets a clue cell whose arrow
 * points into it. Optional lonely-word removal, arrow untangling and reading-order numbering
 * follow. The per-word arrays and the per-cell flags are the state that drawing, solution-letter
 * selection and the CSV and DOCX writers read, so Generate must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace puzzle_generator
{
    /// <summary>
    /// Holds one crossword's settings, word list and grid. Properties marked Browsable(true) are
    /// the ones shown in a property grid; those marked Browsable(false) carry generation state and
    /// counters.
    /// </summary>
    [Serializable]
    public class Crossword : PuzzleBase
    {
        /// <summary>
        /// Half the base width of an arrow triangle, as a fraction of the field size. For a 32 px
        /// field that is 4.48 px on each side of the centre line. It also sets the stem pen width
        /// (0.14 × 32 × 0.4 ≈ 1.79 px).
        /// </summary>
        private const float arrowHalfWidthScale = 0.14f;
        /// <summary>
        /// Length of an arrow triangle from base to tip, as a fraction of the field size; 9.6 px
        /// for a 32 px field.
        /// </summary>
        private const float arrowLengthScale = 0.3f;    

        /// <summary>
        /// Cell grid indexed [column, row] and sized (Width + 2) × (Height + 2). Playable cells are
        /// 1..Width and 1..Height, and the outer ring is typed invalid, so the placement code can
        /// read x ± 1 and y ± 1 around any playable cell without bounds checks. Each cell's type is
        /// a set of FieldType flags, and index names the word that last wrote to it.
        /// </summary>
        private CrosswordFieldType[,] field;    	       
        /// <summary>
        /// Rectangles in grid-cell units. Generate(bool, bool) blocks their cells for words, and
        /// drawing fills them with pictures; they are clamped to the grid before use.
        /// </summary>
        public List<ImageBox> ImageBoxList;

        /// <summary>
        /// The word list. questions is indexed by the same word index and is drawn as the clue
        /// text, so it needs an entry for every word that gets placed.
        /// </summary>
        public string[] words = null;
        public string[] questions = null;
        /// <summary>
        /// Per word: wordHorizontal or wordVertical once placed, blank once removed. Generate
        /// allocates it to match the word list.
        /// </summary>
        public Byte[] wordsType = null;
        /// <summary>
        /// Per word: the clue number. Insertion sets it to the word index, and SortFieldNumbers
        /// then replaces it with the reading-order number. The exports use number - 1 as the output
        /// row.
        /// </summary>
        public int[] wordsNumber = null;

        [Browsable(false)]
        public string VisibleCharacters { get; set; }
        /// <summary>
        /// Number of playable columns. Only Init reallocates the grid, so a new value takes effect
        /// at the next Generate(bool, bool); Height works the same way for rows.
        /// </summary>
        [Browsable(false)]
        public int Width { get; set; }
        [Browsable(false)]
        public int Height { get; set; }
        [Browsable(false)]
        public bool RejectLonelyWords { get; set; }
        /// <summary>
        /// When true, each inserted letter marks the cells beside it: above and below for
        /// horizontal words, left and right for vertical ones. No later word in the same direction
        /// can then run directly alongside it. Generate(bool, bool) sets this before placement.
        /// </summary>
        [Browsable(false)]
        public bool RequireEmptySpace { get; set; }
        /// <summary>
        /// Output resolution. Every size property is given at 96 dpi and multiplied by Dpi / 96, so
        /// at 300 dpi a 32 px field becomes 100 px. The save methods set Dpi temporarily and
        /// restore it afterwards.
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("PropOptions")]
        public float Dpi { get; set; }
        /// <summary>
        /// When false, letter cells stay empty except for visible characters. The save and print
        /// paths toggle it to render puzzle and solution from the same grid.
        /// </summary>
        [Browsable(false)]
        public bool ShowLetters { get; set; }
        [Browsable(false)]
        public bool ShowSolutionText { get; set; }
        [Browsable(false)]
        public string SolutionText { get; set; }
        /// <summary>
        /// While ShowVisibleChars is true, characters in VisibleChars are drawn even in the puzzle
        /// image, and UpdateSolutionText and DrawExtraInfo skip them.
        /// </summary>
        [Browsable(false)]
        public bool ShowVisibleChars { get; set; }
        [Browsable(false)]
        public string VisibleChars { get; set; }
        /// <summary>
        /// UsedFields, FreeFields and SharedFields are recomputed by UpdateFieldCounter at the end
        /// of Generate(bool, bool).
        /// </summary>
        [Browsable(false)]
        public int UsedFields { get; set; }
        [Browsable(false)]
        public int FreeFields { get; set; }
        [Browsable(false)]
        public int SharedFields { get; set; }
        /// <summary>
        /// Number of placed words that cross no other word, set by CountLonelyWords at the end of
        /// Generate(bool, bool).
        /// </summary>
        [Browsable(false)]
        public int LonelyWords { get; set; }

        /// <summary>
        /// Shadow settings in 96-dpi pixels. DrawShadow clamps the blur to 0..20 and each offset to
        /// plus or minus one field plus its border, and writes the clamped values back to these
        /// properties.
        /// </summary>
        [LocalizedCategory("PropShadowCategory")]
        [LocalizedDescription("PropShadowEnabledDesc")]
        [LocalizedDisplayName("ShadowEnabledName")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShadowEnabled { get; set; }
        [LocalizedCategory("PropShadowCategory")]
        [LocalizedDescription("PropShadowColorDesc")]
        [LocalizedDisplayName("ShadowColorName")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color ShadowColor { get; set; }
        [LocalizedCategory("PropShadowCategory")]
        [LocalizedDescription("PropShadowBlurDesc")]
        [LocalizedDisplayName("ShadowBlurName")]
        [Browsable(true)]
        [DefaultValue(4.0f)]
        public float ShadowBlur { get; set; }
        [LocalizedCategory("PropShadowCategory")]
        [LocalizedDescription("PropShadowPosXDesc")]
        [LocalizedDisplayName("ShadowPosXName")]
        [Browsable(true)]
        [DefaultValue(3.0f)]
        public float ShadowPosX { get; set; }
        [LocalizedCategory("PropShadowCategory")]
        [LocalizedDescription("PropShadowposYDesc")]
        [LocalizedDisplayName("ShadowPosYName")]
        [Browsable(true)]
        [DefaultValue(3.0f)]
        public float ShadowPosY { get; set; }

        /// <summary>
        /// The background is a linear gradient from BgColor1 at the top-left corner of the image to
        /// BgColor2 at the bottom-right corner.
        /// </summary>
        [LocalizedCategory("PropBackground")]
        [LocalizedDescription("PropBackgroundDesc1")]
        [LocalizedDisplayName("PropBackgroundColor1")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "LightSteelBlue")]
        public Color BgColor1 { get; set; }
        [LocalizedCategory("PropBackground")]
        [LocalizedDescription("PropBackgroundDesc2")]
        [LocalizedDisplayName("PropBackgroundColor2")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Gainsboro")]
        public Color BgColor2 { get; set; }
        [LocalizedCategory("PropBackground")]
        [LocalizedDescription("PropBackgroundBorderSizeDesc")]
        [LocalizedDisplayName("PropBackgroundBorderSize")]
        [DefaultValue(5.0f)]
        public float BorderSize
        {
            get
            {
                return privBorderSize;
            }
            set
            {
                // Values outside 0..50 are pulled to the nearest end. A value of 0 also means
                // DrawField skips the outer frame.
                privBorderSize = Clamp(value, 0.0f, 50.0f);
            }
        }
        [LocalizedCategory("PropBackground")]
        [LocalizedDescription("PropBackgroundBorderColorDesc")]
        [LocalizedDisplayName("PropBackgroundBorderColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BorderColor { get; set; }

        /// <summary>
        /// Size of one cell's interior in 96-dpi pixels. Grid lines of FieldBorderSize sit between
        /// cells, so the grid pitch is FieldSize plus FieldBorderSize.
        /// </summary>
        [LocalizedCategory("PropFields")]
        [LocalizedDescription("PropFieldSizeDesc")]
        [LocalizedDisplayName("PropFieldSize")]
        [DefaultValue(typeof(Size), "32, 32")]
        public Size FieldSize { get; set; }
        [LocalizedCategory("PropFields")]
        [LocalizedDescription("PropFieldBorderSizeDesc")]
        [LocalizedDisplayName("PropFieldBorderSize")]
        [Browsable(true)]
        [DefaultValue(1.0f)]
        public float FieldBorderSize
        {
            get
            {
                return privFieldBorderSize;
            }
            set
            {
                // Clamped to 0..50 like BorderSize. The value also widens the shadow rectangles
                // and image-box borders.
                privFieldBorderSize = Clamp(value, 0.0f, 50.0f);
            }
        }
        [LocalizedCategory("PropFields")]
        [LocalizedDescription("PropFieldBorderColorDesc")]
        [LocalizedDisplayName("PropFieldBorderColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color FieldBorderColor { get; set; }
        [LocalizedCategory("PropLetterFields")]
        [LocalizedDescription("PropCharFieldFontDesc")]
        [LocalizedDisplayName("PropCharFieldFont")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Arial, 12pt")]
        public Font CharFieldFont { get; set; }
        [LocalizedCategory("PropLetterFields")]
        [LocalizedDescription("PropCharFieldFontColorDesc")]
        [LocalizedDisplayName("PropCharFieldFontColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color CharFieldFontColor { get; set; }
        [LocalizedCategory("PropLetterFields")]
        [LocalizedDescription("PropCharFieldBgColorDesc")]
        [LocalizedDisplayName("PropCharFieldBgColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public Color CharFieldBgColor { get; set; }
        /// <summary>
        /// If both ConvertToUppercase and ConvertToLowercase are set, DrawFieldText applies
        /// lowercase last, so lowercase wins.
        /// </summary>
        [LocalizedCategory("PropLetterFields")]
        [LocalizedDescription("PropConvertToUppercaseDesc")]
        [LocalizedDisplayName("PropConvertToUppercase")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ConvertToUppercase { get; set; }
        [LocalizedCategory("PropLetterFields")]
        [LocalizedDescription("PropConvertToLowercaseDesc")]
        [LocalizedDisplayName("PropConvertToLowercase")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ConvertToLowercase { get; set; }

        [LocalizedCategory("PropSolutionNumbers")]
        [LocalizedDescription("PropSolutionNumberFontDesc")]
        [LocalizedDisplayName("PropSolutionNumberFont")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Arial, 7pt")]
        public Font SolutionNumberFont { get; set; }
        [LocalizedCategory("PropSolutionNumbers")]
        [LocalizedDescription("PropSolutionNumberColorDesc")]
        [LocalizedDisplayName("PropSolutionNumberColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color SolutionNumberColor { get; set; }
        [LocalizedCategory("PropSolutionNumbers")]
        [LocalizedDescription("PropSolutionCircleColorDesc")]
        [LocalizedDisplayName("PropSolutionCircleColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color SolutionCircleColor { get; set; }

        /// <summary>
        /// Chooses what an arrow cell shows: its clue number when true, otherwise the clue text in
        /// NumFieldTextFont.
        /// </summary>
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropShowNumbersDesc")]
        [LocalizedDisplayName("PropShowNumbers")]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool ShowNumbers { get; set; }
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropNumFieldFontDesc")]
        [LocalizedDisplayName("PropNumFieldFont")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Arial, 12pt")]
        public Font NumFieldFont { get; set; }
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropNumFieldTextFontDesc")]
        [LocalizedDisplayName("PropNumFieldTextFont")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Arial, 7pt")]
        public Font NumFieldTextFont { get; set; }
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropNumFieldFontColorDesc")]
        [LocalizedDisplayName("PropNumFieldFontColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public Color NumFieldFontColor { get; set; }
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropNumFieldBgColorDesc")]
        [LocalizedDisplayName("PropNumFieldBgColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "DimGray")]
        public Color NumFieldBgColor { get; set; }
        [LocalizedCategory("PropQuestionFields")]
        [LocalizedDescription("PropNumFieldArrowColorDesc")]
        [LocalizedDisplayName("PropNumFieldArrowColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color NumFieldArrowColor { get; set; }

        /// <summary>
        /// Count of placed words. Each insertion raises it and each RemoveWord lowers it; the
        /// exports size their output arrays with it.
        /// </summary>
        public int NumberOfWords = 0;
        /// <summary>
        /// Start cell of each placed word in grid coordinates. RemoveWord and IsWordLonely use it
        /// to walk the word again.
        /// </summary>
        private Point[] wordsPosition = null;
        public int test = 0;
        private float privBorderSize;
        private float privFieldBorderSize;
        /// <summary>
        /// Best placement found so far for one candidate word. numSharedFields is -1 when no
        /// position is valid. listIndex is the position in Generate's working list, not the word
        /// index.
        /// </summary>
        private struct WordResult
        {
            public int x;
            public int y;
            public int numSharedFields;
            public int listIndex;
            public bool horizontal;
        }

        /// <summary>
        /// Allocates a fresh grid from Width and Height and resets every cell, then types the outer
        /// ring invalid so no word can be placed on it. It also clears NumberOfWords; Generate
        /// replaces the per-word arrays.
        /// </summary>
        private void Init()
        {
            // The extra two cells in each dimension form the border ring; with the default 16 × 16
            // the array is 18 × 18.
            this.field = new CrosswordFieldType[this.Width + 2, this.Height + 2];

            for (int j = 0; j < this.field.GetLength(1); j++)
            {
                for (int i = 0; i < this.field.GetLength(0); i++)
                {
                    this.field[i, j].character = '\0';
                    this.field[i, j].type = (Byte)FieldType.blank;
                    this.field[i, j].index = -1;
                    this.field[i, j].solutionNumber = -1;
                    this.field[i, j].arrowType = CrosswordArrowType.None;
                    this.field[i, j].wordNumber = -1;
                }
            }

            // Top row 0 and bottom row Height + 1, corners included.
            for (int i = 0; i < this.field.GetLength(0); i++)
            {
                this.field[i, 0].type = (Byte)FieldType.invalid;
                this.field[i, Height + 2 - 1].type = (Byte)FieldType.invalid;
            }

            // Left column 0 and right column Width + 1. The loop skips the corners because the
            // previous loop already set them.
            for (int i = 1; i < this.field.GetLength(1) - 1; i++)
            {
                this.field[0, i].type = (Byte)FieldType.invalid;
                this.field[Width + 2 - 1, i].type = (Byte)FieldType.invalid;
            }

            this.test = 0;
            this.NumberOfWords = 0;
        }

        /// <summary>
        /// Defaults are assigned here because DefaultValue attributes only describe defaults to
        /// designers and serializers; they set nothing. Width and Height must be set before Init,
        /// which sizes the grid from them.
        /// </summary>
        public Crossword()
        {
            this.ConvertToUppercase = true;
            this.ConvertToLowercase = false;
            this.RequireEmptySpace = false;

            this.words = new string[0];
            this.questions = new string[0];
            this.wordsType = new Byte[0];
            this.wordsNumber = new int[0];

            this.Dpi = 96.0f;
            // Fixed seed: every new instance draws the same random sequence. With the same words
            // and settings, the first generated grid is therefore repeatable.
            this.random = new Random(12);

            this.ImageBoxList = new List<ImageBox>();
            this.ShowLetters = false;
            this.SolutionText = "Puzzle";
            this.ShowSolutionText = true;
            this.ShowVisibleChars = true;
            this.VisibleChars = "-_()/'\"+~=";
            this.BgColor1 = Color.LightSteelBlue;
            this.BgColor2 = Color.Gainsboro;
            this.BorderSize = 5.0f;
            this.BorderColor = Color.Transparent;
            this.FieldSize = new Size(32, 32);
            this.FieldBorderSize = 1.0f;
            this.FieldBorderColor = Color.Black;
            this.CharFieldFont = new Font("Arial", 12.0f);
            this.CharFieldFontColor = Color.Black;
            this.CharFieldBgColor = Color.WhiteSmoke;
            this.ShowNumbers = false;
            this.NumFieldFont = new Font("Arial", 12.0f);
            this.NumFieldTextFont = new Font("Arial", 7.0f);
            this.NumFieldFontColor = Color.WhiteSmoke;
            this.NumFieldBgColor = Color.DimGray;
            this.NumFieldArrowColor = Color.Black;
            this.SolutionNumberFont = new Font("Arial", 7.0f);
            this.SolutionNumberColor = Color.Black;
            this.SolutionCircleColor = Color.Black;
            this.ShadowEnabled = true;
            this.ShadowColor = Color.Black;
            this.ShadowBlur = 4.0f;
            this.ShadowPosX = 3.0f;
            this.ShadowPosY = 3.0f;
            this.UsedFields = 0;
            this.FreeFields = 0;
            this.SharedFields = 0;
            this.NumPrintPages = 2;

            this.Width = 16;
            this.Height = 16;
            
            Init();
        }

        /// <summary>
        /// A new box blocks cells only when the next Generate(bool, bool) runs
        /// SetImageBoxesToField. Drawing picks it up at once.
        /// </summary>
        public void AddImageBox(ImageBox ib)
        {
            ImageBoxList.Add(ib);
        }

        public void RemoveImageBox(ImageBox ib)
        {
            ImageBoxList.Remove(ib);
        }

        /// <summary>
        /// Scores a candidate arrow cell by how enclosed it is. A crossing cell returns 4 and any
        /// other non-blank cell returns -1. A blank cell returns how many of its four neighbours
        /// are not blank, 0 to 4, with indices outside the array counting as non-blank. Example: a
        /// blank cell with a letter on its left, a border cell above and blanks elsewhere scores 2.
        /// </summary>
        private int GetNumberOfNeighbors(int x, int y)
        {
            if (field[x, y].type == (Byte)FieldType.crossing)
                return 4;
            else if (field[x, y].type != (Byte)FieldType.blank)
                return -1;

            int numNeighbors = 0;
            Byte[] fieldTypes = new Byte[4] { (x > 0) ? field[x - 1, y].type : (Byte)FieldType.invalid,
                (x < Width + 1) ? field[x + 1, y].type : (Byte)FieldType.invalid,
                (y > 0) ? field[x, y - 1].type : (Byte)FieldType.invalid,
                (y < Height + 1) ? field[x, y + 1].type : (Byte)FieldType.invalid };

            for (int i = 0; i < 4; i++)
            {
                if (fieldTypes[i] != (Byte)FieldType.blank)
                    numNeighbors++;
            }

            return numNeighbors;
        }

        /// <summary>
        /// Writes a horizontal word starting at (x, y) and records its type, number and start. Its
        /// arrow cell is one of three cells: left of the first letter, above it or below it,
        /// whichever GetNumberOfNeighbors rates most enclosed. The cells just before and after the
        /// word get the empty flag unless they hold an arrow. Callers validate the position with
        /// CheckWordAtPositionHorizontal first.
        /// </summary>
        private void InsertWordAtPositionHorizontal(int x, int y, string word, int index)
        {
            wordsType[index] = (Byte)FieldType.wordHorizontal;
            wordsNumber[index] = index;
            wordsPosition[index].X = x;
            wordsPosition[index].Y = y;

            // arrow position
            int[] ax = { x - 1, x, x };
            // Candidate arrow cells, paired by position with the arrow drawn there: left of the
            // word pointing right, above pointing down, below pointing up.
            int[] ay = { y, y - 1, y + 1 };
            CrosswordArrowType[] arrowType = { CrosswordArrowType.HorizontalRight, CrosswordArrowType.HorizontalDown, 
                                                 CrosswordArrowType.HorizontalUp };
            int[] ad = { GetNumberOfNeighbors(ax[0], ay[0]), GetNumberOfNeighbors(ax[1], ay[1]), GetNumberOfNeighbors(ax[2], ay[2]) };

            // Picks the highest score, and ties go to the lower index, so the cell left of the
            // word wins any tie. Example: scores {2, 2, 3} pick 2 (below); {3, 1, 3} pick 0; {-1,
            // -1, -1} pick 0.
            int b = (ad[1] > ad[0]) ? ((ad[2] > ad[1]) ? 2 : 1) : ((ad[2] > ad[0]) ? 2 : 0);
            
            field[ax[b], ay[b]].character = '\0';
            field[ax[b], ay[b]].index = index;
            field[ax[b], ay[b]].arrowType = arrowType[b];
            // The assignment replaces every flag on the cell with arrow. index links the arrow
            // back to its word for the clue text, numbering and RemoveWord.
            field[ax[b], ay[b]].type = (Byte)FieldType.arrow;

            // Cells typed exactly emptyMask still count as arrow room in the placement checks.
            // They fail the letter test, however, so no later word can extend this one to the
            // left.
            if (field[x - 1, y].type != (Byte)FieldType.arrow)
            {
                field[x - 1, y].index = index;
                field[x - 1, y].type |= (Byte)FieldType.emptyMask;
            }

            for (int xi = 0; xi < word.Length; xi++)
            {
                field[x, y].character = word[xi];
                field[x, y].index = index;
                // Letter cells OR in htop, so a cell already holding a vertical letter ends up
                // with both bits and becomes a crossing. Its index is overwritten with this word.
                field[x, y].type |= (Byte)FieldType.htop;

                // emptyHtop makes these cells fail the horizontal letter test but pass the
                // vertical one, so crossing words remain possible. Cells carrying the arrow bit
                // keep their type.
                if (RequireEmptySpace)
                {
                    if ((field[x, y - 1].type & (Byte)FieldType.arrow) == 0)
                        field[x, y - 1].type |= (Byte)FieldType.emptyHtop;
                    if ((field[x, y + 1].type & (Byte)FieldType.arrow) == 0)
                        field[x, y + 1].type |= (Byte)FieldType.emptyHtop;
                }

                x++;
            }

            // After the loop x is one past the last letter, so this marks the cell after the word.
            // At most that is the border column Width + 1.
            if (field[x, y].type != (Byte)FieldType.arrow)
            {
                field[x, y].index = index;
                field[x, y].type |= (Byte)FieldType.emptyMask;
            }

            NumberOfWords++;
        }

        /// <summary>
        /// Vertical twin of the horizontal insert. The arrow goes above the first letter, to its
        /// left or to its right, and letters OR in vtop. With RequireEmptySpace, the left and right
        /// neighbours get emptyVtop, so no parallel vertical word can touch this one.
        /// </summary>
        private void InsertWordAtPositionVertical(int x, int y, string word, int index)
        {
            wordsType[index] = (Byte)FieldType.wordVertical;
            wordsNumber[index] = index;
            wordsPosition[index].X = x;
            wordsPosition[index].Y = y;

            // arrow position
            int[] ax = { x, x - 1, x + 1 };
            int[] ay = { y - 1, y, y };
            CrosswordArrowType[] arrowType = { CrosswordArrowType.VerticalDown, CrosswordArrowType.VerticalRight, CrosswordArrowType.VerticalLeft };
            int[] ad = { GetNumberOfNeighbors(ax[0], ay[0]), GetNumberOfNeighbors(ax[1], ay[1]), GetNumberOfNeighbors(ax[2], ay[2]) };

            // Same tie rule: the cell above the word wins ties, and the left cell wins a tie
            // against the right one.
            int b = (ad[1] > ad[0]) ? ((ad[2] > ad[1]) ? 2 : 1) : ((ad[2] > ad[0]) ? 2 : 0);
            
            field[ax[b], ay[b]].character = '\0';
            field[ax[b], ay[b]].index = index;
            field[ax[b], ay[b]].arrowType = arrowType[b];
            field[ax[b], ay[b]].type = (Byte)FieldType.arrow;

            // Reserves the cell above the word and, after the loop, the one below, unless either
            // holds an arrow, so no word can extend this one vertically.
            if (field[x, y - 1].type != (Byte)FieldType.arrow)
            {
                field[x, y - 1].index = index;
                field[x, y - 1].type |= (Byte)FieldType.emptyMask;
            }

            for (int yi = 0; yi < word.Length; yi++)
            {
                field[x, y].character = word[yi];
                field[x, y].index = index;
                field[x, y].type |= (Byte)FieldType.vtop;

                if (RequireEmptySpace)
                {
                    if ((field[x - 1, y].type & (Byte)FieldType.arrow) == 0)
                        field[x - 1, y].type |= (Byte)FieldType.emptyVtop;
                    if ((field[x + 1, y].type & (Byte)FieldType.arrow) == 0)
                        field[x + 1, y].type |= (Byte)FieldType.emptyVtop;
                }

                y++;
            }

            if (field[x, y].type != (Byte)FieldType.arrow)
            {
                field[x, y].index = index;
                field[x, y].type |= (Byte)FieldType.emptyMask;
            }

            NumberOfWords++;
        }

        /// <summary>
        /// Tries up to 10 random starts for the first horizontal word and inserts it at the first
        /// valid one. Columns run 1..maxX so the word ends by column Width. Rows run 3..Height - 2
        /// because the upper bound of Next is exclusive. Example: Width 16 and a 5-letter word give
        /// maxX 12 and starts 1..12. Returns false for an empty or too long word, or when all 10
        /// tries fail.
        /// </summary>
        private bool InsertFirstWordHorizontal(string word, int number)
        {
            int xp, yp;
            int maxX = Width - word.Length + 1;

            if (word.Length > 0 && maxX > 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    xp = random.Next(1, maxX + 1);
                    yp = random.Next(3, Height + 1 - 2);

                    if (CheckWordAtPositionHorizontal(xp, yp, word) > -1)
                    {
                        InsertWordAtPositionHorizontal(xp, yp, word, number);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Vertical twin: columns 3..Width - 2, rows 1..Height - length + 1. With Height 16 and a
        /// 16-letter word maxY is 1, so only row 1 is tried. Validity is checked against the
        /// horizontal word if one was placed.
        /// </summary>
        private bool InsertFirstWordVertical(string word, int number)
        {
            int xp, yp;
            int maxY = Height - word.Length + 1;

            if (word.Length > 0 && maxY > 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    xp = random.Next(3, Width + 1 - 2);
                    yp = random.Next(1, maxY + 1);

                    if (CheckWordAtPositionVertical(xp, yp, word) > -1)
                    {
                        InsertWordAtPositionVertical(xp, yp, word, number);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scores a horizontal placement at (x, y): -1 if invalid, otherwise the number of letters
        /// shared with vertical words. At least one of the three arrow candidates must be exactly
        /// blank or exactly emptyMask. Each letter cell must be blank, hold only emptyVtop (the
        /// space beside a vertical word that a crossing word passes through) or hold a vertical
        /// letter with the same character. Callers keep x + word.Length - 1 within Width.
        /// </summary>
        private int CheckWordAtPositionHorizontal(int x, int y, string word)
        {
            bool neighborExists = (field[x, y - 1].type == (Byte)FieldType.blank || field[x, y - 1].type == (Byte)FieldType.emptyMask || 
                field[x - 1, y].type == (Byte)FieldType.blank || field[x - 1, y].type == (Byte)FieldType.emptyMask || 
                field[x, y + 1].type == (Byte)FieldType.blank || field[x, y + 1].type == (Byte)FieldType.emptyMask);

            if (!neighborExists)
                return -1;

            int i=0, numSharedFields = 0;
            for (; i < word.Length; i++)
            {
                // Example: a cell typed exactly vtop holding 'R' accepts a word with 'R' there and
                // adds 1. Characters are compared exactly, so an 'r' word fails, as does any
                // crossing cell or horizontal letter.
                if (field[x + i, y].type != (Byte)FieldType.blank && field[x + i, y].type != (Byte)FieldType.emptyVtop)
                {
                    if (field[x + i, y].type == (Byte)FieldType.vtop && field[x + i, y].character == word[i] &&
                        ((field[x + i, y].type & (Byte)FieldType.emptyHtop) == 0))
                        numSharedFields++;
                    else
                        return -1;
                }
            }

            // A letter directly before or after would merge two words in one row. After the loop i
            // equals word.Length, so x + i is the cell after the last letter.
            if (field[x - 1, y].type == (Byte)FieldType.htop || field[x - 1, y].type == (Byte)FieldType.vtop ||
              field[x + i, y].type == (Byte)FieldType.htop || field[x + i, y].type == (Byte)FieldType.vtop)
                return -1;

            // Zero is a valid result: the word fits but crosses nothing.
            return numSharedFields;
        }

        /// <summary>
        /// Vertical twin: letter cells may hold only emptyHtop, and sharing happens only with plain
        /// horizontal letters.
        /// </summary>
        private int CheckWordAtPositionVertical(int x, int y, string word)
        {
            bool neighborExists = (field[x - 1, y].type == (Byte)FieldType.blank || field[x - 1, y].type == (Byte)FieldType.emptyMask ||
                field[x, y - 1].type == (Byte)FieldType.blank || field[x, y - 1].type == (Byte)FieldType.emptyMask ||
                field[x + 1, y].type == (Byte)FieldType.blank || field[x + 1, y].type == (Byte)FieldType.emptyMask);

            if (!neighborExists)
                return -1;

            int i = 0, numSharedFields = 0;
            for (; i < word.Length; i++)
            {
                if (field[x, y + i].type != (Byte)FieldType.blank && field[x, y + i].type != (Byte)FieldType.emptyHtop)
                {
                    if (field[x, y + i].type == (Byte)FieldType.htop && field[x, y + i].character == word[i] &&
                        ((field[x, y + i].type & (Byte)FieldType.emptyVtop) == 0))
                        numSharedFields++;
                    else
                        return -1;
                }
            }

            if (field[x, y - 1].type == (Byte)FieldType.htop || field[x, y - 1].type == (Byte)FieldType.vtop ||
              field[x, y + i].type == (Byte)FieldType.htop || field[x, y + i].type == (Byte)FieldType.vtop)
                return -1;

            return numSharedFields;
        }

        /// <summary>
        /// Tries every start for the word in both directions and keeps the highest score in result.
        /// result.numSharedFields stays -1 if the word is empty or fits nowhere. Rows are scanned
        /// from the bottom up and columns left to right, then vertical columns from right to left.
        /// Only a strictly higher score replaces the best, so the first placement scanned wins ties
        /// and a vertical placement must beat the best horizontal one outright.
        /// </summary>
        private void CheckWordAtAllPositions(string word, ref WordResult result)
        {
            result.numSharedFields = -1;

            if (word.Length <= 0)
                return;

            if (word.Length <= this.Width)
            {    
                // maxX is the last start column that keeps the word within Width.
                int maxX = this.Width + 1 - word.Length;
                for (int j = this.Height; j > 0; j--)
                {
                    for (int i = 1; i <= maxX; i++)
                    {
                        int numShared = CheckWordAtPositionHorizontal(i, j, word);

                        if (numShared > result.numSharedFields) { 
                            result.numSharedFields = numShared; result.x = i; result.y = j; result.horizontal = true; 
                        }
                    }
                }
            }

            if (word.Length <= this.Height)
            {
                int maxY = this.Height + 1 - word.Length;
                for (int i = this.Width; i > 0; i--)
                {
                    for (int j = 1; j <= maxY; j++)
                    {
                        int numShared = CheckWordAtPositionVertical(i, j, word);

                        if (numShared > result.numSharedFields)
                        { result.numSharedFields = numShared; result.x = i; result.y = j; result.horizontal = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Places as many words as fit. First one horizontal and one vertical word go to random
        /// positions. Each round of a greedy loop then scores up to the first 500 unplaced words at
        /// every position and inserts the one sharing the most letters. Lonely words are optionally
        /// removed, crossed arrows at shared start cells are swapped, and arrows are numbered.
        /// Fewer than three words leave everything unchanged; the grid must come from Init.
        /// </summary>
        public void Generate(string[] words, bool rejectLonelyWords)
        {
            if (words == null || words.Length < 3)
                return;

            if (words != null)
            {
                // Fresh per-word arrays sized to this call's word list; words that are never
                // placed keep default values.
                wordsType = new Byte[words.Length];
                wordsNumber = new int[words.Length];
                wordsPosition = new Point[words.Length];

                int wordIndex;
                // wordList holds the indices of words not yet placed, and it shrinks as words are
                // inserted.
                List<int> wordList = new List<int>(words.Length);

                for (int i = 0; i < words.Length; i++)
                    wordList.Add(i);

                for (int r = 0; r < 1; r++)
                {
                    if (wordList.Count > r)
                    {
                        // The word at the end of the list is tried first. If it cannot be placed
                        // horizontally it stays last and is tried vertically next.
                        wordIndex = wordList[wordList.Count - 1];

                        if (InsertFirstWordHorizontal(words[wordIndex], wordIndex))
                            wordList.RemoveAt(wordList.Count - 1);

                        // Reads the last entry again; it is a different word only if the
                        // horizontal placement succeeded.
                        wordIndex = wordList[wordList.Count - 1];

                        if (InsertFirstWordVertical(words[wordIndex], wordIndex))
                            wordList.RemoveAt(wordList.Count - 1);
                    }
                }

                WordResult maxCrossingWordResult;
                maxCrossingWordResult.numSharedFields = -1; maxCrossingWordResult.x = -1;
                maxCrossingWordResult.y = -1; maxCrossingWordResult.listIndex = -1; maxCrossingWordResult.horizontal = false;
               
                while (true)
                {
                    maxCrossingWordResult.numSharedFields = -1;
                   
                    // Only the first 500 entries are scored per round, which bounds each round's
                    // cost for long lists. Later entries move forward as earlier ones are removed.
                    int maxListCount = Math.Min(wordList.Count, 500);
                    for (int i = 0; i < maxListCount; i++)
                    {
                        WordResult result = new WordResult(); result.listIndex = i;
                        CheckWordAtAllPositions(words[wordList[i]], ref result);

                        // Strictly greater, so among equal scores the word earliest in the list
                        // wins.
                        if (result.numSharedFields > maxCrossingWordResult.numSharedFields)
                            maxCrossingWordResult = result;
                    }

                    // Stops once no scored word has a valid position; words still in the list stay
                    // unplaced.
                    if (maxCrossingWordResult.numSharedFields <= -1)
                        break;

                    wordIndex = wordList[maxCrossingWordResult.listIndex];

                    if (maxCrossingWordResult.horizontal)
                        InsertWordAtPositionHorizontal(maxCrossingWordResult.x, maxCrossingWordResult.y, 
                            words[wordIndex], wordIndex);
                    else
                        InsertWordAtPositionVertical(maxCrossingWordResult.x, maxCrossingWordResult.y, 
                            words[wordIndex], wordIndex);

                    // listIndex is a list position, so the word is removed by position after its
                    // word index was read.
                    wordList.RemoveAt(maxCrossingWordResult.listIndex);
                }

                // Uses the parameter, not the RejectLonelyWords property.
                if (rejectLonelyWords)
                    RemoveLonelyWords();
                // Numbering must come after the swap, because the swap moves arrow records between
                // cells and numbering follows cell order.
                SwapBadArrowFields();
                SortFieldNumbers();
            }
        }

        /// <summary>
        /// Counts over playable cells only. UsedFields counts cells with a letter bit. FreeFields
        /// counts cells exactly blank or exactly emptyMask. SharedFields counts cells typed exactly
        /// htop | vtop, so a crossing with extra flags counts as used but not as shared.
        /// </summary>
        public void UpdateFieldCounter()
        {
            UsedFields = 0;
            FreeFields = 0;
            SharedFields = 0;

            for (int j = 1; j <= Height; j++)
            {
                for (int i = 1; i <= Width; i++)
                {
                    UsedFields += (field[i, j].type & ((Byte)FieldType.htop | (Byte)FieldType.vtop))
                        != ((Byte)FieldType.blank) ? 1 : 0;
                    FreeFields += (field[i, j].type == 
                        ((Byte)FieldType.blank) || field[i, j].type == (Byte)FieldType.emptyMask) ? 1 : 0;
                    SharedFields += (field[i, j].type == (Byte)(FieldType.htop | FieldType.vtop)) ? 1 : 0;
                }
            }
        }

        public void SwapBadArrowFields()
        {
            // this method fixes badly interwoven arrows

            for (int j = 1; j <= Height; j++)
            {
                for (int i = 1; i <= Width; i++)
                {
                    // A HorizontalDown arrow at (i, j) belongs to a horizontal word starting at
                    // (i, j + 1), and a VerticalRight arrow at (i - 1, j + 1) belongs to a
                    // vertical word starting at that same cell, so the arrows cross. Swapping the
                    // records puts the vertical clue above the start, pointing down, and the
                    // horizontal clue to its left, pointing right. Those are the positions the
                    // insert methods use for these directions.
                    if (field[i, j].type == (Byte)FieldType.arrow && field[i, j].arrowType == CrosswordArrowType.HorizontalDown &&
                      field[i - 1, j + 1].type == (Byte)FieldType.arrow && 
                      field[i - 1, j + 1].arrowType == CrosswordArrowType.VerticalRight)
                    {
                        CrosswordFieldType tmp = field[i, j];
                        field[i, j] = field[i - 1, j + 1];
                        field[i - 1, j + 1] = tmp;
                        field[i, j].arrowType = CrosswordArrowType.VerticalDown;
                        field[i - 1, j + 1].arrowType = CrosswordArrowType.HorizontalRight;
                    }
                }
            }
        }

        /// <summary>
        /// Numbers arrow cells 1, 2, 3 … in reading order, top row first and left to right. Each
        /// number goes to the cell and to its word's wordsNumber entry. Only cells typed exactly
        /// arrow count, so arrows cleared by RemoveWord get no number. Example: arrows at (5, 1)
        /// and (2, 2) receive 1 and 2.
        /// </summary>
        public void SortFieldNumbers()
        {
            int number = 1;
            for (int j = 1; j <= Height; j++)
            {
                for (int i = 1; i <= Width; i++)
                {
                    if (field[i, j].type == (Byte)FieldType.arrow)
                    {
                        int wordIndex = field[i, j].index;
                        wordsNumber[wordIndex] = number;

                        field[i, j].wordNumber = number;
                        number++;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes a placed word. It clears the arrow bit on whichever of the three candidate arrow
        /// cells the word owns, and its own direction bit on each letter cell, so crossing letters
        /// keep the other word's bit. Characters, index values and empty markers stay as they are,
        /// and wordsType becomes blank so the exports skip the word. Exceptions are swallowed, and
        /// NumberOfWords drops by one either way.
        /// </summary>
        private void RemoveWord(int index)
        {
            try
            {
                int x = wordsPosition[index].X;
                int y = wordsPosition[index].Y;

                if (wordsType[index] == (Byte)FieldType.wordHorizontal)
                {
                    // The index test leaves alone an arrow in one of these cells that belongs to
                    // another word.
                    if ((field[x - 1, y].type & (Byte)FieldType.arrow) != 0 && field[x - 1, y].index == index)
                        field[x - 1, y].type &= (Byte)~FieldType.arrow;

                    if ((field[x, y + 1].type & (Byte)FieldType.arrow) != 0 && field[x, y + 1].index == index)
                        field[x, y + 1].type &= (Byte)~FieldType.arrow;

                    if ((field[x, y - 1].type & (Byte)FieldType.arrow) != 0 && field[x, y - 1].index == index)
                        field[x, y - 1].type &= (Byte)~FieldType.arrow;

                    // Walks from the stored start through word.Length cells, using the current
                    // words array.
                    while (x < wordsPosition[index].X + words[index].Length)
                    {
                        field[x, y].type &= (Byte)~FieldType.htop;
                        x++;
                    }

                    wordsType[index] = (Byte)FieldType.blank;
                }
                else if (wordsType[index] == (Byte)FieldType.wordVertical)
                {
                    if ((field[x, y - 1].type & (Byte)FieldType.arrow) != 0 && field[x, y - 1].index == index)
                        field[x, y - 1].type &= (Byte)~FieldType.arrow;

                    if ((field[x - 1, y].type & (Byte)FieldType.arrow) != 0 && field[x - 1, y].index == index)
                        field[x - 1, y].type &= (Byte)~FieldType.arrow;

                    if ((field[x + 1, y].type & (Byte)FieldType.arrow) != 0 && field[x + 1, y].index == index)
                        field[x + 1, y].type &= (Byte)~FieldType.arrow;

                    while (y < wordsPosition[index].Y + words[index].Length)
                    {
                        field[x, y].type &= (Byte)~FieldType.vtop;
                        y++;
                    }

                    wordsType[index] = (Byte)FieldType.blank;
                }
            }
            catch { }

            // Runs after the try block, so the count drops even if removal threw.
            NumberOfWords--;
        }

        /// <summary>
        /// A horizontal word is lonely when none of its cells carries vtop, and a vertical word
        /// when none carries htop; either way it crosses nothing. Words never placed or already
        /// removed, and any exception, give false.
        /// </summary>
        private bool IsWordLonely(int index)
        {
            try
            {
                int x = wordsPosition[index].X;
                int y = wordsPosition[index].Y;

                if (wordsType[index] == (Byte)FieldType.wordHorizontal)
                {
                    while (x < wordsPosition[index].X + words[index].Length)
                    {
                        if ((field[x, y].type & (Byte)FieldType.vtop) != 0)
                            return false;
                        x++;
                    }

                    return true;
                }
                else if (wordsType[index] == (Byte)FieldType.wordVertical)
                {
                    while (y < wordsPosition[index].Y + words[index].Length)
                    {
                        if ((field[x, y].type & (Byte)FieldType.htop) != 0)
                            return false;
                        y++;
                    }

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Counts the lonely entries of words into LonelyWords.
        /// </summary>
        private void CountLonelyWords()
        {
            LonelyWords = 0;

            for (int i = 0; i < words.Length; i++)
            {
                if (IsWordLonely(i))
                {
                    LonelyWords++;
                }
            }
        }

        /// <summary>
        /// One pass is enough: a lonely word shares no cell with another word, so removing it
        /// cannot make any other word lonely.
        /// </summary>
        private void RemoveLonelyWords()
        {
            for (int i = 0; i < words.Length; i++)
            {
                if (IsWordLonely(i))
                {
                    RemoveWord(i);
                }
            }
        }

        /// <summary>
        /// Returns val limited to min..max. Example: Clamp(60, 0, 50) returns 50 and Clamp(-3, 1,
        /// 16) returns 1.
        /// </summary>
        private int Clamp(int val, int min, int max)
        {
            if (val < min)
                return min;
            else if (val > max)
                return max;
            return val;
        }

        private float Clamp(float val, float min, float max)
        {
            if (val < min)
                return min;
            else if (val > max)
                return max;
            return val;
        }

        /// <summary>
        /// Pulls each image box fully inside the playable grid. The corner is limited to 1..Width ×
        /// 1..Height, and the size to at least one cell and at most what fits from that corner.
        /// Example: with Width 16, X 14 and width 5 become X 14 and width 3, covering columns 14 to
        /// 16. The results are written back into each box's rectangle.
        /// </summary>
        private void ClampImageBoxList()
        {
            foreach (ImageBox ib in ImageBoxList)
            {
                int x = Clamp(ib.Rect.X, 1, Width);
                int y = Clamp(ib.Rect.Y, 1, Height);
                int w = Clamp(ib.Rect.Width, 1, Width - x + 1);
                int h = Clamp(ib.Rect.Height, 1, Height - y + 1);

                ib.Rect.X = x; 
                ib.Rect.Y = y; 
                ib.Rect.Width = w; 
                ib.Rect.Height = h;
            }
        }

        /// <summary>
        /// Types every cell under an image box invalid, which the letter checks reject. Right and
        /// Bottom are exclusive, so a box at X 2 with width 3 covers columns 2, 3 and 4. This must
        /// run after Init, which would otherwise reset these cells.
        /// </summary>
        private void SetImageBoxesToField()
        {
            ClampImageBoxList();

            foreach (ImageBox ib in ImageBoxList)
            {
                for (int y = ib.Rect.Y; y < ib.Rect.Bottom; y++)
                {
                    for (int x = ib.Rect.X; x < ib.Rect.Right; x++)
                    {
                        field[x, y].type = (Byte)FieldType.invalid;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the given arrays themselves. questions needs an entry for every word index that
        /// gets placed, because DrawFieldText and the exports index it by word index.
        /// </summary>
        public void SetWords(string[] words, string[] questions)
        {
            this.words = words;
            this.questions = questions;
        }

        /// <summary>
        /// Runs a full regeneration, and the order matters. Init clears the previous grid and
        /// image-box marks, RequireEmptySpace is set before any insert reads it, and image boxes
        /// block their cells before placement. The counters then run on the finished grid. Uses the
        /// words stored by SetWords.
        /// </summary>
        public void Generate(bool rejectLonelyWords, bool requireEmptySpace)
        {
            Init();
            RequireEmptySpace = requireEmptySpace;
            SetImageBoxesToField();
            Generate(words, rejectLonelyWords);
            UpdateFieldCounter();
            CountLonelyWords();
        }

        /// <summary>
        /// A character counts as visible only while ShowVisibleChars is on and VisibleChars
        /// contains it.
        /// </summary>
        private bool IsVisibleCharacter(char c)
        {
            return ShowVisibleChars && VisibleChars.Contains(c);
        }

        /// <summary>
        /// Whitespace here means space, tab, carriage return and line feed. Neither these nor
        /// visible characters get a solution number.
        /// </summary>
        private bool IsVisibleCharacterOrWhitespace(char c)
        {
            string whitespace = " \t\r\n";
            return IsVisibleCharacter(c) || whitespace.Contains(c);
        }

        /// <summary>
        /// Links the solution text to grid letters. For each upper-cased character of SolutionText
        /// that is neither visible nor whitespace, it picks at random a letter cell not yet used
        /// whose upper-cased character matches, and stores the character's ordinal there. The
        /// ordinal advances even when no cell matches, so numbers line up with DrawExtraInfo's
        /// boxes. Example: "AB C" gives A 1, B 2, C 3. Returns false if any character found no free
        /// cell.
        /// </summary>
        public bool UpdateSolutionText()
        {
            List<Point> charInfo = new List<Point>();
            int i = 1;
            bool solutionComplete = true;
            string tempString = SolutionText.ToUpper();

            // Clears earlier numbers first, so calling it again after editing SolutionText or
            // regenerating starts over.
            for (int y = 1; y <= Height; y++)
            {
                for (int x = 1; x <= Width; x++)
                {
                    field[x, y].solutionNumber = -1;
                }
            }

            foreach (char c in tempString)
            {
                if (!IsVisibleCharacterOrWhitespace(c))
                {
                    charInfo.Clear();

                    for (int y = 1; y <= Height; y++)
                    {
                        for (int x = 1; x <= Width; x++)
                        {
                            CrosswordFieldType cft = field[x, y];

                            // solutionNumber == -1 keeps a cell from serving two characters. Only
                            // letter cells qualify, never arrow cells.
                            if (cft.solutionNumber == -1 &&
                                (cft.type & ((Byte)FieldType.htop | (Byte)FieldType.vtop)) != 0 &&
                                Char.ToUpper(cft.character) == c)
                            {
                                Point p = new Point(x, y);
                                charInfo.Add(p);
                            }
                        }
                    }

                    if (charInfo.Count > 0)
                    {
                        // Uses the shared generator, so the chosen cells depend on every random
                        // draw made before this call.
                        int chosen = random.Next(0, charInfo.Count);

                        field[charInfo[chosen].X, charInfo[chosen].Y].solutionNumber = i;
                    }
                    else
                        solutionComplete = false;

                    i++;
                }
            }

            return solutionComplete;
        }

        /// <summary>
        /// Crops src to the aspect ratio of dst and centres the crop. The image then fills dst
        /// without distortion. Example: src 200x100 into dst 50x50: width 100, height 100, src.X
        /// moves by 50.
        /// </summary>
        public void ScaleAutoRect(ref RectangleF dst, ref RectangleF src)
        {
            float srcRatio = src.Width / src.Height;
            float dstRatio = dst.Width / dst.Height;
            float width;
            float height;

            if (srcRatio > dstRatio)
            {
                width = src.Height * dstRatio;
                height = src.Height;
                src.X += 0.5f * (src.Width - width);
            }
            else
            {
                // Example for this branch: src 100x200 into dst 50x50 keeps width 100, takes
                // height 100 and moves src.Y by 50.
                height = src.Width / dstRatio;
                width = src.Width;
                src.Y += 0.5f * (src.Height - height);
            }

            src.Width = width;
            src.Height = height;
        }

        /// <summary>
        /// Fits the whole image inside dst without distortion. It shrinks dst along one axis,
        /// centres it and leaves src untouched. Example: src 200x100 into dst 50x50 has srcRatio 2
        /// &gt; 1, so dst becomes 50 wide and 25 high and moves down by 12.5.
        /// </summary>
        public void ScaleZoomRect(ref RectangleF dst, ref RectangleF src)
        {
            float srcRatio = src.Width / src.Height;
            float dstRatio = dst.Width / dst.Height;
            float width;
            float height;

            if (srcRatio > dstRatio)
            {
                width = dst.Width;
                height = dst.Width / srcRatio;
                dst.Y += 0.5f * (dst.Height - height);
            }
            else
            {
                height = dst.Height;
                width = dst.Height * srcRatio;
                dst.X += 0.5f * (dst.Width - width);
            }

            dst.Width = width;
            dst.Height = height;
        }

        /// <summary>
        /// Shows the image at its own pixel size, centred. Each axis takes the smaller of the two
        /// sizes, crops the centre of src and centres the result in dst. src.X and src.Y are
        /// assigned, not added, so src must start at 0, 0. Example: src 100x40 in dst 60x60 gives
        /// 60x40, src.X 20, src.Y 0 and dst moved down by 10.
        /// </summary>
        public void ScaleCenterRect(ref RectangleF dst, ref RectangleF src)
        {
            float width = Math.Min(dst.Width, src.Width);
            float height = Math.Min(dst.Height, src.Height);
            src.X = 0.5f * (src.Width - width);
            src.Y = 0.5f * (src.Height - height);
            src.Width = width;
            src.Height = height;

            dst.X += 0.5f * (dst.Width - width);
            dst.Y += 0.5f * (dst.Height - height);
            dst.Width = width;
            dst.Height = height;
        }

        /// <summary>
        /// Paints a drop shadow under every arrow and letter cell. Each such cell gets a rectangle
        /// one field plus one border wide, offset by the shadow position, on a transparent bitmap
        /// the size of the image. That bitmap is shrunk by the blur amount with bicubic filtering
        /// and stretched back over the target, which softens the edges. Exceptions end in a message
        /// box.
        /// </summary>
        private void DrawShadow(Graphics g, int myPixelWidth, int myPixelHeight, int myFieldWidth,
            int myFieldHeight, int myBorderSize, float myFieldBorderSize)
        {
            try{
            RectangleF rFieldSrc = new RectangleF(0, 0, myFieldWidth, myFieldHeight);
            float x, y;
            float fieldBorderHalf = myFieldBorderSize * 0.5f;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            y = myBorderSize;

            Brush shadowBrush = new SolidBrush(ShadowColor);
            RectangleF shadowRect = new RectangleF(0, 0, rFieldSrc.Width + myFieldBorderSize,
                rFieldSrc.Height + myFieldBorderSize);

            // The clamped values are written back to the properties, so drawing can change the
            // settings. Each offset is limited to one field pitch in either direction.
            ShadowBlur = Clamp(ShadowBlur, 0.0f, 20.0f);
            ShadowPosX = Clamp(ShadowPosX, -rFieldSrc.Width - myFieldBorderSize, rFieldSrc.Width + myFieldBorderSize);
            ShadowPosY = Clamp(ShadowPosY, -rFieldSrc.Height - myFieldBorderSize, rFieldSrc.Height + myFieldBorderSize);
            // Offsets and blur are 96-dpi values rounded to whole pixels; ShadowPosX 3 at 300 dpi
            // becomes 9.375, rounded to 9.
            float blurPixX = (float)Math.Round(ShadowPosX / 96.0f * Dpi);
            float blurPixY = (float)Math.Round(ShadowPosY / 96.0f * Dpi);
            float shadowPix = (float)Math.Round(ShadowBlur / 96.0f * Dpi);

            // This layer collects the shadow shapes before blurring; a Bitmap built from a
            // Graphics takes that Graphics' resolution.
            Bitmap bmp = new Bitmap(myPixelWidth, myPixelHeight, g);

            Graphics gt = System.Drawing.Graphics.FromImage(bmp);
            gt.Clear(Color.FromArgb(0));

            for (int j = 1; j < Height + 2 - 1; j++)
            {
                x = myBorderSize;
                for (int i = 1; i < Width + 2 - 1; i++)
                {
                    // Masking with arrow | htop | vtop ignores the empty markers, so only cells
                    // that get drawn cast a shadow.
                    Byte type = (Byte)(field[i, j].type & ((Byte)FieldType.arrow | (Byte)FieldType.htop | (Byte)FieldType.vtop));

                    rFieldSrc.X = x + myFieldBorderSize;
                    rFieldSrc.Y = y + myFieldBorderSize;

                    if (type != (Byte)FieldType.blank)
                    {
                        // The rectangle starts half a border before the cell interior, on the same
                        // path as the cell's border rectangle, and then shifts by the offset.
                        shadowRect.X = rFieldSrc.X - fieldBorderHalf + blurPixX;
                        shadowRect.Y = rFieldSrc.Y - fieldBorderHalf + blurPixY;

                        gt.FillRectangle(shadowBrush, shadowRect);
                    }

                    x += myFieldBorderSize + myFieldWidth;
                }

                y += myFieldBorderSize + myFieldHeight;
            }
            gt.Dispose();
            shadowBrush.Dispose();

            // A blur of 0 pixels skips the shrink and leaves hard edges. Example: an image 539 px
            // wide with a 4-pixel blur gives a 135 px intermediate layer, scaled back up about
            // four times.
            if (shadowPix > 0)
            {
                Bitmap bmpNew = new Bitmap((int)Math.Round(myPixelWidth / shadowPix), (int)Math.Round(myPixelHeight / shadowPix), g);
                Graphics gtNew = System.Drawing.Graphics.FromImage(bmpNew);
                gtNew.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gtNew.DrawImage(bmp, 0, 0, bmpNew.Width, bmpNew.Height);
                gtNew.Dispose();
                bmp.Dispose();
                bmp = bmpNew;
            }
            // Drawing at full size stretches a shrunk layer back over the whole grid.
            g.DrawImage(bmp, 0, 0, myPixelWidth, myPixelHeight);
            bmp.Dispose();
            }
            catch(Exception)
            {
                MessageBox.Show("Exception");
            }
        }

        /// <summary>
        /// Draws each letter and arrow cell as a bordered box: first an outline, then the interior
        /// fill. The outline's pen is centred half a border inside the cell's pitch, so the line
        /// covers the band between neighbouring cells. A cell carrying both a letter bit and the
        /// arrow bit is filled twice and ends in the arrow colour.
        /// </summary>
        private void DrawFieldBackground(Graphics g, int myFieldWidth, int myFieldHeight, int myBorderSize,
            float myFieldBorderSize)
        {
            RectangleF rFieldSrc = new RectangleF(0, 0, myFieldWidth, myFieldHeight);
            float x, y;
            float fieldBorderHalf = myFieldBorderSize * 0.5f;
            Pen fieldBorder = new Pen(FieldBorderColor, myFieldBorderSize);
            Brush charFieldBg = new SolidBrush(CharFieldBgColor);
            Brush numFieldBg = new SolidBrush(NumFieldBgColor);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            y = myBorderSize;

            for (int j = 1; j < Height + 2 - 1; j++)
            {
                x = myBorderSize;
                for (int i = 1; i < Width + 2 - 1; i++)
                {
                    rFieldSrc.X = x + myFieldBorderSize;
                    rFieldSrc.Y = y + myFieldBorderSize;

                    if ((field[i, j].type & ((Byte)FieldType.htop | (Byte)FieldType.vtop)) != 0)
                    {
                        // Column i starts at myBorderSize + (i - 1) × (border + field), and its
                        // interior one border further. With defaults at 96 dpi, column 2 starts at
                        // 38 and its interior at 39.
                        g.DrawRectangle(fieldBorder, x + fieldBorderHalf, y + fieldBorderHalf, myFieldWidth + myFieldBorderSize,
                            myFieldHeight + myFieldBorderSize);
                        g.FillRectangle(charFieldBg, rFieldSrc);
                    }

                    if ((field[i, j].type & (Byte)FieldType.arrow) != 0)
                    {
                        g.DrawRectangle(fieldBorder, x + fieldBorderHalf, y + fieldBorderHalf, myFieldWidth + myFieldBorderSize,
                            myFieldHeight + myFieldBorderSize);
                        g.FillRectangle(numFieldBg, rFieldSrc);
                    }

                    x += myFieldBorderSize + myFieldWidth;
                }

                y += myFieldBorderSize + myFieldHeight;
            }
        }

        /// <summary>
        /// Draws the small triangle that leads from a clue cell into its word, plus a stem for four
        /// of the six types. The triangles lie outside the clue cell, over the neighbouring cell,
        /// so this must run after the backgrounds are filled. arrow[1] is the tip; arrow[0] and
        /// arrow[2] form the base.
        /// </summary>
        private void DrawFieldSmallArrows(Graphics g, int myFieldWidth, int myFieldHeight, int myBorderSize, 
            float myFieldBorderSize)
        {
            RectangleF rFieldSrc = new RectangleF(0, 0, myFieldWidth, myFieldHeight);
            float x, y;
            Brush numArrowBrush = new SolidBrush(NumFieldArrowColor);
            // The stem pen is 40 % of the triangle's half width, about 1.79 px for a 32 px field.
            float arrowPenSize = arrowHalfWidthScale * myFieldWidth * 0.4f;
            Pen numArrowPen = new Pen(NumFieldArrowColor, arrowPenSize);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            PointF[] arrow = new PointF[3];

            y = myBorderSize;

            float arrowPenSizeHalf = arrowPenSize * 0.5f;
            float arrowScale = 0.2f;

            for (int j = 1; j < Height + 2 - 1; j++)
            {
                x = myBorderSize;

                for (int i = 1; i < Width + 2 - 1; i++)
                {
                    if ((field[i, j].type & (Byte)FieldType.arrow) != 0)
                    {
                        rFieldSrc.X = x + myFieldBorderSize;
                        rFieldSrc.Y = y + myFieldBorderSize;

                        switch (field[i, j].arrowType)
                        {
                            // The clue cell lies below the word's first letter. The right-pointing
                            // triangle sits near the bottom of the cell above, 0.2 field heights
                            // above the grid line, and the stem rises from this cell's top edge to
                            // it.
                            case CrosswordArrowType.HorizontalUp:
                                {
                                    arrow[0].X = x + myFieldBorderSize + arrowHalfWidthScale * myFieldWidth;
                                    arrow[1].X = arrow[0].X + arrowLengthScale * myFieldWidth;
                                    arrow[2].X = arrow[0].X;
                                    arrow[1].Y = y - myFieldBorderSize - arrowScale * myFieldHeight;
                                    arrow[0].Y = arrow[1].Y - arrowHalfWidthScale * myFieldHeight;
                                    arrow[2].Y = arrow[1].Y + arrowHalfWidthScale * myFieldHeight;

                                    g.FillPolygon(numArrowBrush, arrow);
                                    g.DrawLine(numArrowPen, arrow[0].X + arrowPenSizeHalf, y, arrow[0].X + arrowPenSizeHalf, 
                                        arrow[1].Y);

                                    break;
                                }
                            // The clue cell lies left of the word. The triangle starts at this
                            // cell's right interior edge, vertically centred, and points 0.3 field
                            // widths into the first letter's cell.
                            case CrosswordArrowType.HorizontalRight:
                                {
                                    arrow[0].X = x + myFieldBorderSize + myFieldWidth;
                                    arrow[1].X = arrow[0].X + arrowLengthScale * myFieldWidth;
                                    arrow[2].X = arrow[0].X;
                                    arrow[1].Y = y + myFieldBorderSize + 0.5f * myFieldHeight;
                                    arrow[0].Y = arrow[1].Y - arrowHalfWidthScale * myFieldHeight;
                                    arrow[2].Y = arrow[1].Y + arrowHalfWidthScale * myFieldHeight;

                                    g.FillPolygon(numArrowBrush, arrow);

                                    break;
                                }
                            // The clue cell lies above the word. The stem drops from this cell's
                            // bottom edge into the first letter's cell, where the triangle points
                            // right 0.2 field heights below that cell's top.
                            case CrosswordArrowType.HorizontalDown:
                                {
                                    arrow[0].X = x + myFieldBorderSize + arrowHalfWidthScale * myFieldWidth;
                                    arrow[1].X = arrow[0].X + arrowLengthScale * myFieldWidth;
                                    arrow[2].X = arrow[0].X;
                                    arrow[1].Y = y + 2.0f * myFieldBorderSize + myFieldHeight + arrowScale * myFieldHeight;
                                    arrow[0].Y = arrow[1].Y - arrowHalfWidthScale * myFieldHeight;
                                    arrow[2].Y = arrow[1].Y + arrowHalfWidthScale * myFieldHeight;

                                    g.FillPolygon(numArrowBrush, arrow);
                                    g.DrawLine(numArrowPen, arrow[0].X + arrowPenSizeHalf, y + 2.0f * myFieldBorderSize + 
                                        myFieldHeight, arrow[0].X + arrowPenSizeHalf, arrow[1].Y);

                                    break;
                                }
                            // The clue cell lies right of a vertical word. The stem runs left from
                            // this cell's left edge, and the downward triangle sits 0.2 field
                            // widths plus one border inside the first letter's cell.
                            case CrosswordArrowType.VerticalLeft:
                                {
                                    arrow[1].X = x - myFieldBorderSize - arrowScale * myFieldWidth;
                                    arrow[0].X = arrow[1].X - arrowHalfWidthScale * myFieldWidth;
                                    arrow[2].X = arrow[1].X + arrowHalfWidthScale * myFieldWidth;
                                    arrow[0].Y = y + myFieldBorderSize + arrowHalfWidthScale * myFieldHeight;
                                    arrow[1].Y = arrow[0].Y + arrowLengthScale * myFieldHeight;
                                    arrow[2].Y = arrow[0].Y;

                                    g.FillPolygon(numArrowBrush, arrow);
                                    g.DrawLine(numArrowPen, arrow[1].X, arrow[0].Y + arrowPenSizeHalf, x, arrow[0].Y + arrowPenSizeHalf);

                                    break;
                                }
                            // The clue cell lies above the word: a centred downward triangle with
                            // no stem, starting at this cell's bottom interior edge.
                            case CrosswordArrowType.VerticalDown:
                                {
                                    arrow[1].X = x + myFieldBorderSize + 0.5f * myFieldWidth;
                                    arrow[0].X = arrow[1].X - arrowHalfWidthScale * myFieldWidth;
                                    arrow[2].X = arrow[1].X + arrowHalfWidthScale * myFieldWidth;
                                    arrow[0].Y = y + myFieldBorderSize + myFieldHeight;
                                    arrow[1].Y = arrow[0].Y + arrowLengthScale * myFieldHeight;
                                    arrow[2].Y = arrow[0].Y;

                                    g.FillPolygon(numArrowBrush, arrow);

                                    break;
                                }
                            // The clue cell lies left of a vertical word. The stem runs right into
                            // the first letter's cell, and the downward triangle sits 0.2 field
                            // widths past that cell's left interior edge.
                            case CrosswordArrowType.VerticalRight:
                                {
                                    arrow[1].X = x + 2.0f * myFieldBorderSize + myFieldWidth + arrowScale * myFieldWidth;
                                    arrow[0].X = arrow[1].X - arrowHalfWidthScale * myFieldWidth;
                                    arrow[2].X = arrow[1].X + arrowHalfWidthScale * myFieldWidth;
                                    arrow[0].Y = y + myFieldBorderSize + arrowHalfWidthScale * myFieldHeight;
                                    arrow[1].Y = arrow[0].Y + arrowLengthScale * myFieldHeight;
                                    arrow[2].Y = arrow[0].Y;

                                    g.FillPolygon(numArrowBrush, arrow);
                                    g.DrawLine(numArrowPen, x + 2.0f * myFieldBorderSize + myFieldWidth, arrow[0].Y +
                                        arrowPenSizeHalf, arrow[1].X, arrow[0].Y + arrowPenSizeHalf);

                                    break;
                                }
                        }
                    }

                    x += myFieldBorderSize + myFieldWidth;
                }

                y += myFieldBorderSize + myFieldHeight;
            }
        }

        /// <summary>
        /// Writes the text layer. Letter cells get their letter when ShowLetters is true or the
        /// character is visible. Arrow cells get either the clue number or the clue text, centred
        /// in the cell interior. Fonts are rebuilt with sizes scaled by Dpi / 96 in their original
        /// unit.
        /// </summary>
        private void DrawFieldText(Graphics g, int myFieldWidth, int myFieldHeight, int myBorderSize,
            float myFieldBorderSize)
        {
            RectangleF rFieldSrc = new RectangleF(0, 0, myFieldWidth, myFieldHeight);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            
            float x, y;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            StringFormat sfnum = new StringFormat();
            sfnum.Alignment = StringAlignment.Center;
            sfnum.LineAlignment = StringAlignment.Center;

            Brush fontInvertColor = new SolidBrush(CharFieldFontColor);
            Brush numFontInvertColor = new SolidBrush(NumFieldFontColor);

            // scale the fonts to dpi
            float pixCharFont = (float)Math.Round(CharFieldFont.Size / 96.0f * Dpi);
            float pixNumFont = (float)Math.Round(NumFieldFont.Size / 96.0f * Dpi);
            float pixNumTextFont = (float)Math.Round(NumFieldTextFont.Size / 96.0f * Dpi);

            // Example: the 12-point default at 300 dpi gives 12 / 96 × 300 = 37.5, which
            // Math.Round's round-half-to-even rule turns into 38.
            Font charFont = new Font(CharFieldFont.FontFamily, pixCharFont, CharFieldFont.Style, CharFieldFont.Unit,
                CharFieldFont.GdiCharSet);
            Font numFont = new Font(NumFieldFont.FontFamily, pixNumFont, NumFieldFont.Style, NumFieldFont.Unit,
                NumFieldFont.GdiCharSet);
            Font numTextFont = new Font(NumFieldTextFont.FontFamily, pixNumTextFont, NumFieldTextFont.Style, 
                NumFieldTextFont.Unit, NumFieldTextFont.GdiCharSet);

            y = myBorderSize;

            for (int j = 1; j < Height + 2 - 1; j++)
            {
                x = myBorderSize;

                for (int i = 1; i < Width + 2 - 1; i++)
                {
                    rFieldSrc.X = x + myFieldBorderSize;
                    rFieldSrc.Y = y + myFieldBorderSize;

                    if ((field[i, j].type & ((Byte)FieldType.htop | (Byte)FieldType.vtop)) != 0)
                    {
                        if (ShowLetters || IsVisibleCharacter(field[i, j].character))
                        {
                            string fieldChar = field[i, j].character.ToString();

                            // Case conversion affects only the drawn text; the grid keeps the
                            // original character.
                            if (ConvertToUppercase)
                                fieldChar = field[i, j].character.ToString().ToUpper();
                            if (ConvertToLowercase)
                                fieldChar = field[i, j].character.ToString().ToLower();

                            g.DrawString(fieldChar, charFont, fontInvertColor, rFieldSrc, sf);
                        }
                    }

                    if ((field[i, j].type & (Byte)FieldType.arrow) != 0)
                    {
                        // An arrow cell's index is its word index, so questions[index] is that
                        // word's clue. wordNumber comes from SortFieldNumbers.
                        if (ShowNumbers)
                            g.DrawString("" + field[i, j].wordNumber, numFont, numFontInvertColor, rFieldSrc, sf);
                        else
                            g.DrawString(questions[field[i, j].index], numTextFont, numFontInvertColor, rFieldSrc, sfnum);
                    }

                    x += myFieldBorderSize + myFieldWidth;
                }

                y += myFieldBorderSize + myFieldHeight;
            }
        }

        /// <summary>
        /// Marks the letter cells chosen by UpdateSolutionText with an open circle and puts their
        /// number in the bottom-right corner. The circle is drawn once into a field-sized
        /// transparent bitmap and stamped onto each marked cell. Cells whose number is -1 get
        /// nothing.
        /// </summary>
        private void DrawFieldSolutionNumbers(Graphics g, int myFieldWidth, int myFieldHeight, int myBorderSize,
            float myFieldBorderSize)
        {
            float gapX = myFieldWidth * 0.05f;
            float gapY = myFieldHeight * 0.05f;
            float circlePenSize = 1.2f; // pixels
            float circlePix = (float)Math.Round(circlePenSize / 96.0f * Dpi);

            // The circle is inset by 5 % of the field on each side and shifted up and left by half
            // the pen width.
            RectangleF rFieldSrc = new RectangleF(gapX - circlePix * 0.5f, gapY - circlePix * 0.5f, myFieldWidth - gapX * 2.0f,
                myFieldHeight - gapY * 2.0f);
            Bitmap bmpEllipse = new Bitmap(myFieldWidth, myFieldHeight, PixelFormat.Format32bppArgb);
            bmpEllipse.MakeTransparent();
            Pen circlePen = new Pen(SolutionCircleColor, circlePix);

            Graphics g2 = Graphics.FromImage(bmpEllipse);

            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g2.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // Excludes from the circle a square that starts at 62 % of the field and is half a
            // field wide, leaving a gap for the number. Example: a 32 px field clips out 16 × 16
            // starting at 20, 20.
            Rectangle rClip = new Rectangle((int)Math.Round(myFieldWidth * 0.62f), (int)Math.Round(myFieldHeight * 0.62f),
                myFieldWidth / 2, myFieldHeight / 2);
            Region clipreg = new Region(rClip);
            g2.SetClip(clipreg, System.Drawing.Drawing2D.CombineMode.Exclude);

            g2.DrawEllipse(circlePen, rFieldSrc);

            g2.Dispose();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            float x, y;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Far;
            Brush fontInvertColor = new SolidBrush(SolutionNumberColor);

            
            y = myBorderSize;

            // From here the rectangle is the text box: the cell interior minus the 5 % gap on the
            // right and bottom, where far alignment places the number.
            rFieldSrc.Width = myFieldWidth - gapX;
            rFieldSrc.Height = myFieldHeight - gapY;

            float pixSolutionNumberFont = (float)Math.Round(SolutionNumberFont.Size / 96.0f * Dpi);

            Font solutionNumberFont = new Font(SolutionNumberFont.FontFamily, pixSolutionNumberFont,
                SolutionNumberFont.Style, SolutionNumberFont.Unit, SolutionNumberFont.GdiCharSet);

            for (int j = 1; j < Height + 2 - 1; j++)
            {
                x = myBorderSize;

                for (int i = 1; i < Width + 2 - 1; i++)
                {
                    rFieldSrc.X = x + myFieldBorderSize;
                    rFieldSrc.Y = y + myFieldBorderSize;

                    if ((field[i, j].type & ((Byte)FieldType.htop | (Byte)FieldType.vtop)) != 0 &&
                        field[i, j].solutionNumber != -1)
                    {
                        // The circle bitmap is stamped at its own size at the interior's top-left
                        // corner.
                        g.DrawImage(bmpEllipse, rFieldSrc.X, rFieldSrc.Y);

                        g.DrawString("" + field[i, j].solutionNumber, solutionNumberFont, fontInvertColor, rFieldSrc, sf);
                    }

                    x += myFieldBorderSize + myFieldWidth;
                }
                y += myFieldBorderSize + myFieldHeight;
            }
        }

        /// <summary>
        /// Draws each image box over the cells it covers: an optional fill colour, the image in its
        /// size mode, and an optional border. The pixel rectangle starts at the interior of the
        /// first covered cell and spans the covered cells plus the grid lines between them.
        /// Exceptions from image drawing are swallowed, so the fill and border are still drawn.
        /// </summary>
        private void DrawFieldImageBoxes(Graphics g, int myFieldWidth, int myFieldHeight, int myBorderSize, 
            float myFieldBorderSize)
        {
            RectangleF rFieldSrc;
            RectangleF rFieldDst;
            float fieldBorderHalf = myFieldBorderSize * 0.5f;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            Pen fieldBorder = new Pen(FieldBorderColor, myFieldBorderSize);

            foreach (ImageBox ib in ImageBoxList)
            {
                rFieldSrc = new RectangleF(0, 0, myFieldWidth, myFieldHeight);

                // Example with defaults at 96 dpi: X = 2 gives 5 + 2 × 1 + 1 × 32 = 39, the
                // interior of column 2, and width 3 gives 3 × 32 + 2 × 1 = 98.
                rFieldSrc.X = myBorderSize + ib.Rect.X * myFieldBorderSize + (ib.Rect.X - 1) * myFieldWidth;
                rFieldSrc.Y = myBorderSize + ib.Rect.Y * myFieldBorderSize + (ib.Rect.Y - 1) * myFieldHeight;
                rFieldSrc.Width = ib.Rect.Width * myFieldWidth + (ib.Rect.Width - 1) * myFieldBorderSize;
                rFieldSrc.Height = ib.Rect.Height * myFieldHeight + (ib.Rect.Height - 1) * myFieldBorderSize;
                rFieldDst = new RectangleF(rFieldSrc.X, rFieldSrc.Y, rFieldSrc.Width, rFieldSrc.Height);

                if (ib.FillWithBackground)
                {
                    Brush bgColor = new SolidBrush(ib.BackgroundColor);
                    g.FillRectangle(bgColor, rFieldSrc);
                }

                if (ib.ImageData != null)
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    // The image target grows by half a border on each side, so the picture reaches
                    // the centre line of the surrounding grid lines.
                    RectangleF dst = new RectangleF(rFieldSrc.X - fieldBorderHalf, rFieldSrc.Y - fieldBorderHalf, 
                        rFieldSrc.Width + myFieldBorderSize, rFieldSrc.Height + myFieldBorderSize);
                    RectangleF src = new RectangleF(0, 0, ib.ImageData.Width, ib.ImageData.Height);

                    try
                    {
                        // Normal draws unscaled and clipped to the box, and StretchImage fills the
                        // widened target. AutoSize crops the image to the target's aspect ratio
                        // and fills it. CenterImage shows the centre at natural size. Zoom fits
                        // the whole image with margins.
                        switch (ib.ImageSizeMode)
                        {
                            case PictureBoxSizeMode.Normal:
                                g.DrawImageUnscaledAndClipped(ib.ImageData, new Rectangle((int)rFieldSrc.X, 
                                    (int)rFieldSrc.Y, (int)rFieldSrc.Width, (int)rFieldSrc.Height));
                                break;
                            case PictureBoxSizeMode.StretchImage:
                                g.DrawImage(ib.ImageData, dst);
                                break;
                            case PictureBoxSizeMode.AutoSize:
                                ScaleAutoRect(ref dst, ref src);
                                g.DrawImage(ib.ImageData, dst, src, GraphicsUnit.Pixel);
                                break;
                           case PictureBoxSizeMode.CenterImage:
                                ScaleCenterRect(ref dst, ref src);
                                g.DrawImage(ib.ImageData, dst, src, GraphicsUnit.Pixel);
                                break;
                            case PictureBoxSizeMode.Zoom:
                                ScaleZoomRect(ref dst, ref src);
                                g.DrawImage(ib.ImageData, dst, src, GraphicsUnit.Pixel);
                                break;
                        }
                    }
                    catch { }
                }

                if (ib.DrawBorder)
                {
                    // The same pen is recoloured for each box, so every border takes its own box's
                    // colour.
                    fieldBorder.Color = ib.BorderColor;
                    g.DrawRectangle(fieldBorder, rFieldDst.X - fieldBorderHalf, rFieldDst.Y - fieldBorderHalf,
                        rFieldDst.Width + myFieldBorderSize, rFieldDst.Height + myFieldBorderSize);
                }
            }
        }

        /// <summary>
        /// Draws the outer frame as four lines, each centred half a pen width inside its edge so
        /// the full width lies within the image. Each line runs the full length of its side, so the
        /// corners overlap.
        /// </summary>
        private void DrawFieldBorder(Graphics g, int myPixelWidth, int myPixelHeight, int myFieldWidth, int myFieldHeight,
            int myBorderSize, float myFieldBorderSize)
        {
            Pen borderPen = new Pen(BorderColor, myBorderSize);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            float borderHalf = myBorderSize * 0.5f;

            g.DrawLine(borderPen, 0, borderHalf, myPixelWidth, borderHalf);
            g.DrawLine(borderPen, 0, myPixelHeight - borderHalf, myPixelWidth, myPixelHeight - borderHalf);
            g.DrawLine(borderPen, borderHalf, 0, borderHalf, myPixelHeight);
            g.DrawLine(borderPen, myPixelWidth - borderHalf, 0, myPixelWidth - borderHalf, myPixelHeight);
        }

        /// <summary>
        /// Renders the whole image in layers, each covering the earlier ones: gradient, image
        /// boxes, shadow, cell boxes, solution circles and numbers, arrows, text, outer frame. The
        /// shadow therefore falls on image boxes but under cells, and letters cover the circles.
        /// Callers pass sizes already converted to pixels.
        /// </summary>
        private void DrawField(Graphics g, int myPixelWidth, int myPixelHeight, int myFieldWidth, int myFieldHeight,
            int myBorderSize, float myFieldBorderSize)
        {
            System.Drawing.Drawing2D.LinearGradientBrush bgGradient = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(myPixelWidth,
                myPixelHeight), BgColor1, BgColor2);
            bgGradient.GammaCorrection = true;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g.FillRectangle(bgGradient, 0, 0, myPixelWidth, myPixelHeight);

            DrawFieldImageBoxes(g, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);

            if (ShadowEnabled)
                DrawShadow(g, myPixelWidth, myPixelHeight, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);

            DrawFieldBackground(g, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);
            DrawFieldSolutionNumbers(g, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);
            DrawFieldSmallArrows(g, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);
            DrawFieldText(g, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);

            if (BorderSize > 0.0f)
                DrawFieldBorder(g, myPixelWidth, myPixelHeight, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);

            // DrawEvaluation is called only when the word list has 10 or more entries.
            if (words != null && words.Length >= 10)
            {
                DrawEvaluation(g, myPixelWidth, myPixelHeight);
            }
        }

        /// <summary>
        /// Renders the grid to a new bitmap at the current Dpi, stores it in bmp and returns it.
        /// ShowLetters decides between puzzle and solution.
        /// </summary>
        public override Bitmap Draw()
        {
            int myBorderSize = (int)Math.Round(BorderSize / 96.0f * Dpi);
            int myFieldWidth = (int)Math.Round(FieldSize.Width / 96.0f * Dpi);
            int myFieldHeight = (int)Math.Round(FieldSize.Height / 96.0f * Dpi);
            float myFieldBorderSize = (float)Math.Round(FieldBorderSize / 96.0f * Dpi);
            // Each axis has one grid line more than it has cells. Example: defaults at 96 dpi with
            // Width 16 give 2 × 5 + 1 × 17 + 32 × 16 = 539 px.
            int myPixelWidth = myBorderSize * 2 + (int)System.Math.Round(myFieldBorderSize) * (Width + 1) + myFieldWidth * Width;
            int myPixelHeight = myBorderSize * 2 + (int)System.Math.Round(myFieldBorderSize) * (Height + 1) + myFieldHeight * Height;

            bmp = new Bitmap(myPixelWidth, myPixelHeight);
            Graphics g = System.Drawing.Graphics.FromImage(bmp);

            DrawField(g, myPixelWidth, myPixelHeight, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);

            g.Dispose();

            return bmp;
        }

        /// <summary>
        /// Builds the solution-word strip: an optional title, then one numbered box per character
        /// that UpdateSolutionText numbers. Whitespace and visible characters keep their slot as an
        /// empty gap. All sizes are at 96 dpi and scaled to Dpi.
        /// </summary>
        private Bitmap DrawExtraInfo(string solutionText, bool showTitle)
        {
            string title = strings.SolutionTextTitle;
            float titleX = 10;
            float titleY = 10;
            float boxX = 10;
            float boxY = 10;
            float boxEndMargin = 10;
            float boxMargin = 2;
            float boxBorder = 2;
            float boxWidth = 26;
            float boxHeight = 48;
            Color fillColor = Color.White;
            Color borderColor = Color.Black;
            Color titleColor = Color.Blue;
            Color fontColor = Color.Blue;
            Font infoFont = new Font("Arial", 8, FontStyle.Regular);
            Font titleFont = new Font("Arial", 12, FontStyle.Bold);

            float pixTitleX = titleX / 96.0f * Dpi;
            float pixTitleY = titleY / 96.0f * Dpi;
            float pixBoxX = boxX / 96.0f * Dpi;
            float pixBoxY = boxY / 96.0f * Dpi;
            float pixBoxEndMargin = boxEndMargin / 96.0f * Dpi;
            float pixBoxMargin = boxMargin / 96.0f * Dpi;
            float pixBoxBorder = boxBorder / 96.0f * Dpi;
            float pixBoxWidth = boxWidth / 96.0f * Dpi;
            float pixBoxHeight = boxHeight / 96.0f * Dpi;

            // The box number is drawn just over half a box border in from the box's top-left
            // corner.
            float pixFontX = pixBoxBorder * 0.52f;
            float pixWidth, pixHeight;

            // scale fonts
            float pixInfoFont = (float)Math.Round(infoFont.Size / 96.0f * Dpi);
            Font scaledInfoFont = new Font(infoFont.FontFamily, pixInfoFont, infoFont.Style, infoFont.Unit, infoFont.GdiCharSet);

            float pixTitleFont = (float)Math.Round(titleFont.Size / 96.0f * Dpi);
            Font scaledTitleFont = new Font(titleFont.FontFamily, pixTitleFont, titleFont.Style, titleFont.Unit, titleFont.GdiCharSet);

            Pen pen = new Pen(borderColor, pixBoxBorder);

            Brush brush = new SolidBrush(titleColor);
            Brush brushFont = new SolidBrush(fontColor);

            int usedNum = 1;

            RectangleF rField = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
            bmp = new Bitmap(1, 1);
            // Create graphics object for measuring text.
            Graphics ig = Graphics.FromImage(bmp);
            // The title is measured on a 1 × 1 bitmap before the real one is created, because the
            // output width depends on the title width.
            SizeF ts = ig.MeasureString(title, scaledTitleFont);

            if (showTitle)
                rField.X = pixBoxX + ts.Width + pixTitleX;
            else
            {
                ts.Width = 0;
                ts.Height = 0;
                rField.X = pixBoxX;
            }

            rField.Y = pixTitleY;
            rField.Width = pixBoxWidth;
            rField.Height = pixBoxHeight;

            // Width is the left margin, the title and its spacing, one box plus border per
            // character, a margin between boxes and an end margin. Example at 96 dpi, without
            // title, for "Puzzle": 10 + 0 + 10 + 6 × 28 + 5 × 2 + 10 = 208, so the bitmap is 209 ×
            // 71.
            pixWidth = pixBoxX + ts.Width + pixTitleX +
                solutionText.Length * (pixBoxWidth + pixBoxBorder) + 
                (solutionText.Length - 1) * pixBoxMargin + pixBoxEndMargin;
            pixHeight = pixTitleY + pixBoxHeight + pixBoxBorder + pixBoxY;

            bmp = new Bitmap((int)Math.Round(pixWidth + 1), (int)Math.Round(pixHeight + 1));
            ig = Graphics.FromImage(bmp);

            ig.Clear(fillColor);

            if (showTitle)
                ig.DrawString(title, scaledTitleFont, brush, 3.0f, 10.0f);

            for (int i = 0; i < solutionText.Length; i++)
            {
                char c = solutionText[i];

                // Same test as UpdateSolutionText, so box numbers match the solution numbers in
                // the grid. Skipped characters still advance the position, which leaves a gap.
                if (!IsVisibleCharacterOrWhitespace(Char.ToUpper(c)))
                {
                    ig.DrawRectangle(pen, rField.X, rField.Y, rField.Width, rField.Height);
                    ig.DrawString(usedNum.ToString(), scaledInfoFont, brushFont, rField.X + pixFontX, rField.Y + pixFontX);
                    usedNum++;
                }
                rField.X += rField.Width + pixBoxMargin + pixBoxBorder;
            }
            ig.Dispose();

            return bmp;
        }

        /// <summary>
        /// Writes one line per placed word in clue-number order: number, word and clue separated by
        /// "; ". Entries marked blank, and numbers outside 1..NumberOfWords, are skipped, and their
        /// slots remain null. Write errors are shown in a message box, not thrown.
        /// </summary>
        private void SaveUsedWordsToFile(string fileName)
        {
            // One slot per placed word; slot n - 1 takes the word numbered n.
            string[] usedWords = new string[NumberOfWords];

            for (int i = 0; wordsType != null && i < (wordsType.Length); i++)
            {
                if (wordsType[i] == (Byte)FieldType.blank)
                    continue;
                if (wordsNumber[i] - 1 < 0 || wordsNumber[i] - 1 >= usedWords.Length)
                    continue;

                usedWords[wordsNumber[i] - 1] = wordsNumber[i].ToString() + "; " + words[i] + "; " + questions[i];
            }

            try
            {
                System.IO.File.WriteAllLines(fileName, usedWords, Encoding.Default);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "I/O Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Exports at the given dpi. It writes the puzzle image without letters, the solution image
        /// with letters, the solution-word strip with title, and the used-word list as a CSV next
        /// to the strip. Each file is written only when its name is non-empty and SaveCheck accepts
        /// it. Dpi and ShowLetters are restored afterwards, even when an error was caught and
        /// shown.
        /// </summary>
        public override void SavePuzzle(string puzzleFileName, string solutionFileName, string extraFileName, float dpi)
        {
            float oldDpi = Dpi;
            bool oldShowLetters = ShowLetters;
            // Draw and DrawExtraInfo read Dpi, so it must be set before rendering.
            Dpi = dpi;

            try
            {
                if (puzzleFileName != null && puzzleFileName.Length > 0 && SaveCheck(puzzleFileName))
                {
                    ShowLetters = false;
                    Bitmap image = Draw();
                    SaveExportBitmap(image, dpi, puzzleFileName);
                }

                if (solutionFileName != null && solutionFileName.Length > 0 && SaveCheck(solutionFileName))
                {
                    ShowLetters = true;
                    Bitmap image = Draw();
                    SaveExportBitmap(image, dpi, solutionFileName);
                }

                if (extraFileName != null && extraFileName.Length > 0 && SaveCheck(extraFileName))
                {
                    Bitmap image = DrawExtraInfo(SolutionText, true);
                    SaveExportBitmap(image, dpi, extraFileName);
                }

                // The CSV name is the strip's name with a .csv extension. Path.ChangeExtension
                // returns null for null, so without a strip name no CSV is written.
                extraFileName = Path.ChangeExtension(extraFileName, ".csv");
                if (extraFileName != null && extraFileName.Length > 0 && SaveCheck(extraFileName))
                {
                    SaveUsedWordsToFile(extraFileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "I/O Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after the catch, so the settings come back whether or not an export failed.
            ShowLetters = oldShowLetters;
            Dpi = oldDpi;
        }

        /// <summary>
        /// Builds one document from four parts: the puzzle image, the solution image, the strip
        /// without title, and the clues ordered by clue number. They go to OpenXmlWrapper together
        /// with the grid size. Dpi and ShowLetters are restored afterwards.
        /// </summary>
        public override void SavePuzzleDocx(string fileName, float dpi)
        {
            float oldDpi = Dpi;
            bool oldShowLetters = ShowLetters;
            Dpi = dpi;

            try
            {
                if (fileName != null && fileName.Length > 0 && SaveCheck(fileName))
                {
                    ShowLetters = false;
                    Bitmap imagePuzzle = Draw();
                    // SetResolution stores the dpi in the image, so its physical size matches the
                    // requested resolution.
                    imagePuzzle.SetResolution(dpi, dpi);

                    ShowLetters = true;
                    Bitmap imageSolution = Draw();
                    imageSolution.SetResolution(dpi, dpi);

                    Bitmap imageExtra = DrawExtraInfo(SolutionText, false);
                    imageExtra.SetResolution(dpi, dpi);

                    // Clue n goes to slot n - 1, the same ordering the CSV uses.
                    string[] questionArray = new string[NumberOfWords];

                    for (int i = 0; wordsType != null && i < (wordsType.Length); i++)
                    {
                        if (wordsType[i] == (Byte)FieldType.blank)
                            continue;
                        if (wordsNumber[i] - 1 < 0 || wordsNumber[i] - 1 >= questionArray.Length)
                            continue;

                        questionArray[wordsNumber[i] - 1] = questions[i];
                    }

                    new OpenXmlWrapper(fileName, imagePuzzle, imageSolution, imageExtra, questionArray.Length,
                        Width, Height, questionArray);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "I/O Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ShowLetters = oldShowLetters;
            Dpi = oldDpi;
        }

        /// <summary>
        /// Prints page 1 as the puzzle and page 2 as the solution, drawing straight onto the
        /// printer Graphics after PrintScaleAndTranslate receives the image's pixel size. Other
        /// page numbers draw nothing. ShowLetters is restored after the page.
        /// </summary>
        public override bool PrintPage(Graphics g, int pageNo, Rectangle marginBounds, bool stretchToFit, 
            bool center, float dpi)
        {	
            // Pixel sizes come from the Dpi property with the same formulas as Draw.
            int myBorderSize = (int)Math.Round(BorderSize / 96.0f * Dpi);
            int myFieldWidth = (int)Math.Round(FieldSize.Width / 96.0f * Dpi);
            int myFieldHeight = (int)Math.Round(FieldSize.Height / 96.0f * Dpi);
            float myFieldBorderSize = (float)Math.Round(FieldBorderSize / 96.0f * Dpi);
            int myPixelWidth = myBorderSize * 2 + (int)System.Math.Round(myFieldBorderSize) * (Width + 1) + myFieldWidth * Width;
            int myPixelHeight = myBorderSize * 2 + (int)System.Math.Round(myFieldBorderSize) * (Height + 1) + myFieldHeight * Height;

            PrintScaleAndTranslate(g, marginBounds, stretchToFit, center, myPixelWidth, myPixelHeight);

            bool tempLetters = ShowLetters;

            switch (pageNo)
            {
                case 1:
                    ShowLetters = false;
                    DrawField(g, myPixelWidth, myPixelHeight, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);
                    break;
                case 2:
                    ShowLetters = true;
                    DrawField(g, myPixelWidth, myPixelHeight, myFieldWidth, myFieldHeight, myBorderSize, myFieldBorderSize);
                    break;
            }

            ShowLetters = tempLetters;

            // True while pageNo is below NumPrintPages. With the constructor's value of 2, page 1
            // returns true and page 2 false.
            return pageNo < NumPrintPages;
        }
    }
}
