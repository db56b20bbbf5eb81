/*
 * Names the arrow directions a grid cell can show; None means no arrow.
 */
namespace puzzle_generator
{
    public enum CrosswordArrowType
    {
        None,
        HorizontalRight,
        HorizontalDown,
        HorizontalUp,
        VerticalDown,
        VerticalRight,
        VerticalLeft
    }
}
