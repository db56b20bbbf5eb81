/*
 * Names the puzzle kinds; Crossword is its only member.
 */
namespace puzzle_generator
{
    public enum PuzzleType
    {
        Crossword
    }
}
