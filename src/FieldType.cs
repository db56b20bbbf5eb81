namespace puzzle_generator
{
    /// <summary>
    /// Bits of a grid cell's type. A shared letter is htop | vtop; emptyMask marks a bare word
    /// boundary. wordHorizontal and wordVertical are the directions stored in wordsType.
    /// </summary>
    public enum FieldType : byte
    {
        blank = 0,
        htop = 1,
        vtop = 2,
        arrow = 4,
        emptyHtop = 8,
        emptyVtop = 16,
        emptyMask = emptyHtop | emptyVtop,
        invalid = 32,
        crossing = 64,
        wordHorizontal = 1,
        wordVertical = 2
    }
}
