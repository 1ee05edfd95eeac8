/*
 * Operations applied by MathMultipleConverter. Add is 0, so an unset Operation adds.
 */
namespace ValleTra.Converters;

public enum MathOperation
{
    Add,
    Subtract,
    Multiply,
    Divide,
    Pow
}
