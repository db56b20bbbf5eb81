using System;
using System.Drawing;
using System.Windows.Forms;

namespace puzzle_generator
{
    /// <summary>
    /// A picture drawn into the grid. Rect is given in grid cells counted from 1.
    /// </summary>
    [Serializable]
    public class ImageBox
    {
        public Rectangle Rect;
        public Image ImageData;
        public PictureBoxSizeMode ImageSizeMode;
        public bool FillWithBackground;
        public bool DrawBorder;
        public Color BackgroundColor;
        public Color BorderColor;
    }
}
