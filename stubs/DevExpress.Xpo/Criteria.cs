// Replacement of DevExpress.Data.Filtering (CriteriaOperator, GroupOperator, BinaryOperator,
// OperandProperty, OperandValue), written for this tree: the operator tree that
// CriteriaOperator.Parse builds from the tree's strings and that GroupOperator combines. The
// SQL form is made in SqlGenerator.cs, the in-memory test in CriteriaEvaluator.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// Parses "[Property] op ?", literals (true, false, null, numbers, 'text'), and/or/not and
        /// parentheses. Each ? takes the next of <paramref name="parameters"/>.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return new CriteriaParser(criteria, parameters ?? new object[] { null }).ParseAll();
        }
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    /// <summary>And/Or of operands; null operands are ignored.</summary>
    public sealed class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = operands == null ? new List<CriteriaOperator>() : operands.ToList();
        }

        public GroupOperatorType OperatorType { get; }

        public IList<CriteriaOperator> Operands { get; }
    }

    /// <summary>
    /// Only the six comparisons exist here; the DevExpress enum also has arithmetic and bitwise
    /// operators such as Plus, Minus, Multiply and BitwiseAnd.
    /// </summary>
    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        LessOrEqual,
        GreaterOrEqual
    }

    public sealed class BinaryOperator : CriteriaOperator
    {
        /// <summary>
        /// This stub has only this constructor. DevExpress also has one that takes a property name
        /// and a value directly.
        /// </summary>
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; }

        public CriteriaOperator RightOperand { get; }

        public BinaryOperatorType OperatorType { get; }
    }

    /// <summary>
    /// "not" and "!" parse to this internal class here, while DevExpress gives a public
    /// UnaryOperator whose type is UnaryOperatorType.Not.
    /// </summary>
    internal sealed class UnaryNotOperator : CriteriaOperator
    {
        internal UnaryNotOperator(CriteriaOperator operand)
        {
            Operand = operand;
        }

        internal CriteriaOperator Operand { get; }
    }

    /// <summary>A property, or a path through references ("Person.Surname").</summary>
    public sealed class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public sealed class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    /// <summary>Recursive-descent parser of the criteria syntax the tree's strings use.</summary>
    internal sealed class CriteriaParser
    {
        private readonly string text;
        private readonly object[] parameters;
        private int pos;
        private int nextParameter;

        internal CriteriaParser(string text, object[] parameters)
        {
            this.text = text ?? string.Empty;
            this.parameters = parameters;
        }

        internal CriteriaOperator ParseAll()
        {
            SkipSpace();
            if (pos == text.Length)
                return null;
            CriteriaOperator result = ParseOr();
            SkipSpace();
            if (pos != text.Length)
                throw Error("unexpected text");
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TakeWord("or") || TakeSymbol("||"))
                operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TakeWord("and") || TakeSymbol("&&"))
                operands.Add(ParseNot());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("not") || TakeSymbol("!"))
                return new UnaryNotOperator(ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            CriteriaOperator left = ParseOperand();
            BinaryOperatorType type;
            if (TakeSymbol("==") || TakeSymbol("="))
                type = BinaryOperatorType.Equal;
            else if (TakeSymbol("!=") || TakeSymbol("<>"))
                type = BinaryOperatorType.NotEqual;
            else if (TakeSymbol("<="))
                type = BinaryOperatorType.LessOrEqual;
            else if (TakeSymbol(">="))
                type = BinaryOperatorType.GreaterOrEqual;
            else if (TakeSymbol("<"))
                type = BinaryOperatorType.Less;
            else if (TakeSymbol(">"))
                type = BinaryOperatorType.Greater;
            else
                return left;
            return new BinaryOperator(left, ParseOperand(), type);
        }

        private CriteriaOperator ParseOperand()
        {
            SkipSpace();
            if (pos == text.Length)
                throw Error("operand expected");
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                CriteriaOperator inner = ParseOr();
                if (!TakeSymbol(")"))
                    throw Error("')' expected");
                return inner;
            }
            if (c == '[')
            {
                int end = text.IndexOf(']', pos);
                if (end < 0)
                    throw Error("']' expected");
                string name = text.Substring(pos + 1, end - pos - 1).Trim();
                pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '?')
            {
                pos++;
                if (nextParameter >= parameters.Length)
                    throw Error("no value for '?'");
                return new OperandValue(parameters[nextParameter++]);
            }
            if (c == '\'')
            {
                var sb = new System.Text.StringBuilder();
                pos++;
                while (true)
                {
                    if (pos >= text.Length)
                        throw Error("unterminated string");
                    if (text[pos] == '\'')
                    {
                        if (pos + 1 < text.Length && text[pos + 1] == '\'')
                        {
                            sb.Append('\'');
                            pos += 2;
                            continue;
                        }
                        pos++;
                        break;
                    }
                    sb.Append(text[pos++]);
                }
                return new OperandValue(sb.ToString());
            }
            if (char.IsDigit(c) || c == '-')
            {
                int start = pos++;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    pos++;
                string number = text.Substring(start, pos - start);
                if (number.Contains("."))
                    return new OperandValue(double.Parse(number, System.Globalization.CultureInfo.InvariantCulture));
                long l = long.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
                return new OperandValue(l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l);
            }
            if (TakeWord("true"))
                return new OperandValue(true);
            if (TakeWord("false"))
                return new OperandValue(false);
            if (TakeWord("null"))
                return new OperandValue(null);
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos;
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.'))
                    pos++;
                return new OperandProperty(text.Substring(start, pos - start));
            }
            throw Error("unexpected character");
        }

        private bool TakeWord(string word)
        {
            SkipSpace();
            if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = pos + word.Length;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                return false;
            pos = end;
            return true;
        }

        private bool TakeSymbol(string symbol)
        {
            SkipSpace();
            if (string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0)
                return false;
            // "=" must not take the first half of "==", nor "<" of "<=" or "<>", nor "!" of "!=".
            if (symbol.Length == 1 && pos + 1 < text.Length && (text[pos + 1] == '=' || (symbol == "<" && text[pos + 1] == '>')))
                return false;
            pos += symbol.Length;
            return true;
        }

        private void SkipSpace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        private FormatException Error(string message)
        {
            return new FormatException(string.Format("Criteria '{0}': {1} at {2}", text, message, pos));
        }
    }
}
