/*
 * Bundles one crossword grid cell's letter, numbering and arrow into a serializable value type.
 */
using System;

namespace puzzle_generator
{
    [Serializable]
    public struct CrosswordFieldType
    {
        public char character;
        public Byte type;
        public int index;
        public int solutionNumber;
        public int wordNumber;
        public CrosswordArrowType arrowType;
    }
}
