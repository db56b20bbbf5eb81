using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("puzzle_generator")]
[assembly: AssemblyDescription("Generates crossword puzzles with clues in the grid and exports them as images, as a Word document or to the printer.")]
[assembly: AssemblyProduct("puzzle_generator")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("puzzle_generator.Tests")]
