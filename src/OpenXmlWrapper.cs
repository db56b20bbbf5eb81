/*
 * Builds a Word document in the constructor: it creates the package, appends the puzzle picture,
 * one numbered paragraph for each of the first numQuestions clues, the solution-word picture, a
 * page break and the solution picture, then saves. ImageParagraph embeds each bitmap as a PNG part
 * and wraps it in inline DrawingML. The imageId counter gives every picture in the document its
 * own id and name. The using block closes the package when the constructor ends.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace puzzle_generator
{
    /// <summary>
    /// Writes the puzzle as a Word document: the puzzle image, the numbered clues, the
    /// solution-word image, a page break and the solution image.
    /// </summary>
    public class OpenXmlWrapper
    {
        /// <summary>
        /// The number of English Metric Units in one inch, the length unit that DrawingML sizes
        /// use.
        /// </summary>
        private const long emusPerInch = 914400;
        /// <summary>
        /// Incremented before each use, so the pictures are numbered 1, 2, 3 in order of insertion.
        /// </summary>
        private uint imageId = 0;

        public OpenXmlWrapper(string fileName, Bitmap imagePuzzle, Bitmap imageSolution, Bitmap imageExtra,
            int numQuestions, int width, int height, string[] questions)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                MainDocumentPart mainPart = document.AddMainDocumentPart();
                Body body = new Body();
                mainPart.Document = new Document(body);

                body.Append(ImageParagraph(mainPart, imagePuzzle));

                // questions must hold at least numQuestions entries, or indexing throws.
                for (int i = 0; i < numQuestions; i++)
                {
                    // Clues are numbered from 1, giving lines such as "1. small pet".
                    body.Append(new Paragraph(new Run(new Text((i + 1).ToString() + ". " + questions[i]))));
                }

                body.Append(ImageParagraph(mainPart, imageExtra));
                // The page break puts the solution picture on a page of its own.
                body.Append(new Paragraph(new Run(new Break() { Type = BreakValues.Page })));
                body.Append(ImageParagraph(mainPart, imageSolution));

                mainPart.Document.Save();
            }
        }

        /// <summary>
        /// Adds the bitmap as a PNG part and returns a paragraph that shows it inline, at the
        /// size its pixels and resolution give.
        /// </summary>
        private Paragraph ImageParagraph(MainDocumentPart mainPart, Bitmap image)
        {
            ImagePart imagePart = mainPart.AddImagePart(ImagePartType.Png);
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                // Save leaves the stream at its end, so it is rewound before FeedData reads it;
                // otherwise the image part would be written empty.
                stream.Position = 0;
                imagePart.FeedData(stream);
            }

            imageId++;
            string name = "Picture " + imageId;
            // The size comes from pixels divided by DPI. For example, 600 px at 96 DPI is 6.25 in,
            // which is 5,715,000 EMU.
            long cx = (long)(image.Width / image.HorizontalResolution * emusPerInch);
            long cy = (long)(image.Height / image.VerticalResolution * emusPerInch);

            // The picture's Extents repeat the Inline Extent so the frame and the picture have the
            // same size.
            PIC.Picture picture = new PIC.Picture(
                new PIC.NonVisualPictureProperties(
                    new PIC.NonVisualDrawingProperties() { Id = imageId, Name = name },
                    new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(
                    new A.Blip() { Embed = mainPart.GetIdOfPart(imagePart) },
                    new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(
                    new A.Transform2D(new A.Offset() { X = 0, Y = 0 }, new A.Extents() { Cx = cx, Cy = cy }),
                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));

            // Inline placement lets the picture flow with the text, and the zero distances leave
            // no gap around it.
            DW.Inline inline = new DW.Inline(
                new DW.Extent() { Cx = cx, Cy = cy },
                new DW.DocProperties() { Id = imageId, Name = name },
                new A.Graphic(new A.GraphicData(picture) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            {
                DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U
            };

            // Each picture gets a paragraph of its own.
            return new Paragraph(new Run(new Drawing(inline)));
        }
    }
}
