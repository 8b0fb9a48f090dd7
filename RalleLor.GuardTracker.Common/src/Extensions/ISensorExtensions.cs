/*
 * Evaluates a sensor's conversion formula for an input voltage with a small recursive-descent
 * parser. CalcExpression builds an ExpressionReader over the text and the scaled voltage U; Read
 * descends from comparison through sums, products, powers and signs to operands, each level
 * calling the next and advancing one shared position. A FormatException from any level, or a NaN
 * or infinite result, becomes null.
 */
using System;
using System.Globalization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class ISensorExtensions
    {
        public static string GetCaption(this ISensor sensor)
        {
            return sensor.Name;
        }

        /// <summary>
        /// Computes the sensor's expression for the input voltage U = voltage * factor. The
        /// expression knows U, numbers, + - * / ^, parentheses and if (condition, a, b) with the
        /// comparisons &gt; &lt; &gt;= &lt;= = ==. Null when it cannot be read or gives no finite number.
        /// </summary>
        public static double? CalcExpression(this ISensor sensor, double factor, double voltage)
        {
            try
            {
                // A null expression is read as empty text, which fails at the number parse and so
                // gives null.
                var result = new ExpressionReader(sensor.Expression ?? string.Empty, voltage * factor).Read();
                return double.IsNaN(result) || double.IsInfinity(result) ? (double?)null : result;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// One instance reads one expression once, since position only moves forward.
        /// </summary>
        private class ExpressionReader
        {
            private readonly string text;
            private readonly double u;
            private int position;

            public ExpressionReader(string text, double u)
            {
                this.text = text;
                this.u = u;
            }

            public double Read()
            {
                var value = ReadComparison();
                SkipSpaces();
                // Text no rule consumed makes the whole expression invalid, e.g. the second number
                // in "2 3".
                if (position != text.Length)
                    throw new FormatException();
                return value;
            }

            private double ReadComparison()
            {
                var left = ReadSum();
                // Two-character operators are tried before their one-character prefixes, so ">="
                // is not read as ">" then "=". Only one comparison is taken: in "1 < 2 < 3" the
                // second "<" is left over and rejected.
                foreach (var op in new[] { ">=", "<=", "==", ">", "<", "=" })
                {
                    if (Take(op))
                    {
                        var right = ReadSum();
                        // = and == both test exact equality of doubles; e.g. U > 5 with U = 7.5
                        // gives 1.
                        bool result = op == ">=" ? left >= right : op == "<=" ? left <= right : op == ">" ? left > right :
                            op == "<" ? left < right : left == right;
                        return result ? 1 : 0;
                    }
                }
                return left;
            }

            private double ReadSum()
            {
                var value = ReadProduct();
                while (true)
                {
                    if (Take("+")) value += ReadProduct();
                    else if (Take("-")) value -= ReadProduct();
                    else return value;
                }
            }

            private double ReadProduct()
            {
                var value = ReadPower();
                while (true)
                {
                    if (Take("*")) value *= ReadPower();
                    else if (Take("/")) value /= ReadPower();
                    else return value;
                }
            }

            private double ReadPower()
            {
                var value = ReadUnary();
                // Right-associative through the recursion: 2 ^ 3 ^ 2 is 2 ^ 9 = 512. The base
                // comes from ReadUnary, so -2 ^ 2 is (-2) ^ 2 = 4.
                return Take("^") ? Math.Pow(value, ReadPower()) : value;
            }

            private double ReadUnary()
            {
                if (Take("-")) return -ReadUnary();
                if (Take("+")) return ReadUnary();
                return ReadOperand();
            }

            private double ReadOperand()
            {
                if (Take("("))
                {
                    var value = ReadComparison();
                    Expect(")");
                    return value;
                }
                // TakeWord refuses a word that runs on into a letter or digit, so "iffy" or "U2"
                // are not taken.
                if (TakeWord("if"))
                {
                    Expect("(");
                    var condition = ReadComparison();
                    Expect(",");
                    var whenTrue = ReadComparison();
                    Expect(",");
                    var whenFalse = ReadComparison();
                    Expect(")");
                    // All three arguments are evaluated before the choice; any non-zero condition,
                    // negative included, selects the first.
                    return condition != 0 ? whenTrue : whenFalse;
                }
                if (TakeWord("U") || TakeWord("u"))
                    return u;

                SkipSpaces();
                int start = position;
                // Digits and dots are scanned loosely and left to double.Parse with the invariant
                // culture, so "1.5" works in any locale while "1..5" or an empty scan throws
                // FormatException.
                while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.'))
                    position++;
                if (position < text.Length && (text[position] == 'e' || text[position] == 'E'))
                {
                    position++;
                    if (position < text.Length && (text[position] == '+' || text[position] == '-'))
                        position++;
                    while (position < text.Length && char.IsDigit(text[position]))
                        position++;
                }
                return double.Parse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            private bool TakeWord(string word)
            {
                SkipSpaces();
                int end = position + word.Length;
                if (string.CompareOrdinal(text, position, word, 0, word.Length) != 0 ||
                    (end < text.Length && char.IsLetterOrDigit(text[end])))
                    return false;
                position = end;
                return true;
            }

            private bool Take(string token)
            {
                SkipSpaces();
                // Matching is exact and case-sensitive, and spaces are skipped first, so they may
                // surround any token.
                if (string.CompareOrdinal(text, position, token, 0, token.Length) != 0)
                    return false;
                position += token.Length;
                return true;
            }

            private void Expect(string token)
            {
                if (!Take(token))
                    throw new FormatException();
            }

            private void SkipSpaces()
            {
                while (position < text.Length && char.IsWhiteSpace(text[position]))
                    position++;
            }
        }
    }
}
