/*
 * xUnit tests of Crossword: how many words are placed and how many fields they use, how clues are
 * numbered and lonely words rejected, the size of the drawn image and the red band that appears
 * with ten entries, and the rectangle arithmetic of three picture size modes. Each test builds its
 * own Crossword.
 */
using System.Drawing;
using System.Linq;
using Xunit;

namespace puzzle_generator.Tests
{
    public class CrosswordTests
    {
        /// <summary>
        /// Five three-letter words drawn from the letters C, A, T and R, so they can cross one
        /// another.
        /// </summary>
        private static readonly string[] crossingWords = { "CAT", "CAR", "TAR", "RAT", "ART" };

        [Fact]
        public void Generate_PlacesCrossingWordsAndNeedsThree()
        {
            Crossword crossword = new Crossword();
            crossword.SetWords(crossingWords, new[] { "c1", "c2", "c3", "c4", "c5" });
            crossword.Generate(false, false);

            Assert.Equal(5, crossword.NumberOfWords);
            Assert.True(crossword.SharedFields > 0);
            // Every letter stands in one cell; a shared cell holds the letters of two words.
            Assert.Equal(5 * 3, crossword.UsedFields + crossword.SharedFields);

            crossword.SetWords(new[] { "CAT", "CAR" }, new[] { "c1", "c2" });
            crossword.Generate(false, false);

            // With only two entries, Generate is asserted to place nothing at all.
            Assert.Equal(0, crossword.NumberOfWords);
            Assert.Equal(0, crossword.UsedFields);
            Assert.Equal(0, crossword.SharedFields);
        }

        [Fact]
        public void Generate_NumbersEveryClueAndRejectsLonelyWords()
        {
            string[] words = { "CAT", "CAR", "TAR", "XYZ" };
            string[] clues = { "c1", "c2", "c3", "c4" };
            Crossword crossword = new Crossword();
            crossword.SetWords(words, clues);

            crossword.Generate(false, false);
            Assert.Equal(4, crossword.NumberOfWords);
            Assert.Equal(1, crossword.LonelyWords);
            // wordsNumber is reachable through InternalsVisibleTo, and each of the numbers 1 to 4
            // must appear exactly once.
            Assert.Equal(new[] { 1, 2, 3, 4 }, crossword.wordsNumber.OrderBy(n => n));

            // XYZ shares no letter with the others. Once it is rejected it counts as not placed,
            // and wordsType[3] reads 0.
            crossword.Generate(true, false);
            Assert.Equal(3, crossword.NumberOfWords);
            Assert.Equal(0, crossword.LonelyWords);
            Assert.Equal(0, crossword.wordsType[3]);
            Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => crossword.wordsNumber[i]).OrderBy(n => n));
        }

        [Fact]
        public void Draw_IsSizedByTheGridAndMarksTenWordsAsEvaluation()
        {
            // Draw reads the global registration, so the test sets one whose Valid answers false.
            Program.g_Registration = new Registration("", "");
            Crossword crossword = new Crossword();
            Color bannerRed = Color.FromArgb(255, 220, 50, 30);

            Bitmap empty = crossword.Draw();
            // The default grid draws to 539 × 539 pixels.
            Assert.Equal(new Size(539, 539), empty.Size);

            // Takes the word before ';' on each of the first nine lines and uses the words as
            // their own clues.
            string[] nine = TestSupport.TenEntries.Split('\n').Take(9).Select(l => l.Split(';')[0]).ToArray();
            crossword.SetWords(nine, nine);
            crossword.Generate(false, false);
            Assert.Equal(0, TestSupport.CountPixels(crossword.Draw(), new Rectangle(0, 0, 539, 539), bannerRed));

            string[] ten = TestSupport.TenEntries.Split('\n').Select(l => l.Split(';')[0]).ToArray();
            crossword.SetWords(ten, ten);
            crossword.Generate(false, false);
            // With ten entries, more than 100 pixels of the banner red must appear in the band
            // from y 200 to 338.
            Assert.True(TestSupport.CountPixels(crossword.Draw(), new Rectangle(0, 200, 539, 139), bannerRed) > 100);
        }

        [Fact]
        public void ImageSizeModes_FitCropAndCenterThePicture()
        {
            Crossword crossword = new Crossword();

            // Zoom shows the whole picture: a square picture in a wide box is centred horizontally.
            RectangleF dst = new RectangleF(0, 0, 100, 50);
            RectangleF src = new RectangleF(0, 0, 200, 200);
            // Zoom scale is min(100/200, 50/200) = 0.25, giving 50 × 50, centred at x = (100 − 50)
            // / 2 = 25.
            crossword.ScaleZoomRect(ref dst, ref src);
            Assert.Equal(new RectangleF(25, 0, 50, 50), dst);
            Assert.Equal(new RectangleF(0, 0, 200, 200), src);

            // AutoSize fills the box: a wide picture in a square box is cropped to its centre.
            dst = new RectangleF(0, 0, 50, 50);
            src = new RectangleF(0, 0, 200, 100);
            // The box is 1:1 and the picture 2:1, so the source is cut to 100 × 100 starting at x
            // = (200 − 100) / 2 = 50.
            crossword.ScaleAutoRect(ref dst, ref src);
            Assert.Equal(new RectangleF(0, 0, 50, 50), dst);
            Assert.Equal(new RectangleF(50, 0, 100, 100), src);

            // CenterImage draws 1:1, cut to the smaller size, both centred.
            dst = new RectangleF(10, 10, 60, 60);
            src = new RectangleF(0, 0, 100, 40);
            // Width is min(60, 100) = 60 and height min(60, 40) = 40, so the target y is 10 + (60
            // − 40) / 2 = 20 and the source x is (100 − 60) / 2 = 20.
            crossword.ScaleCenterRect(ref dst, ref src);
            Assert.Equal(new RectangleF(10, 20, 60, 40), dst);
            Assert.Equal(new RectangleF(20, 0, 60, 40), src);
        }
    }
}
