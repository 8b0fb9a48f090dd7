// Replacement of XPO's in-memory criteria evaluation, written for this tree: tests a
// DevExpress.Data.Filtering operator tree against an object (Filter views, InTransaction
// collections, FindObject) and compares property values for in-memory sorting.
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    internal static class CriteriaEvaluator
    {
        /// <summary>True when <paramref name="criteria"/> is null or holds for <paramref name="obj"/>.</summary>
        internal static bool Fit(object obj, CriteriaOperator criteria)
        {
            switch (criteria)
            {
                case null:
                    return true;
                case GroupOperator group:
                    bool any = false;
                    foreach (CriteriaOperator operand in group.Operands)
                    {
                        if (operand == null)
                            continue;
                        bool fit = Fit(obj, operand);
                        if (group.OperatorType == GroupOperatorType.And && !fit)
                            return false;
                        if (group.OperatorType == GroupOperatorType.Or && fit)
                            return true;
                        any = true;
                    }
                    return group.OperatorType == GroupOperatorType.And || !any;
                case UnaryNotOperator not:
                    return !Fit(obj, not.Operand);
                case BinaryOperator binary:
                    return Compare(Evaluate(obj, binary.LeftOperand), Evaluate(obj, binary.RightOperand), binary.OperatorType);
                case OperandProperty property:
                    return Normalize(GetPathValue(obj, property.PropertyName)) is bool b && b;
                case OperandValue value:
                    return value.Value is bool v && v;
                default:
                    // In this stub, InOperator, BetweenOperator, FunctionOperator and aggregate
                    // operands throw; XPO evaluates them.
                    throw new NotSupportedException(criteria.GetType().Name);
            }
        }

        private static object Evaluate(object obj, CriteriaOperator operand)
        {
            switch (operand)
            {
                case OperandProperty property:
                    return GetPathValue(obj, property.PropertyName);
                case OperandValue value:
                    return value.Value;
                default:
                    return Fit(obj, operand);
            }
        }

        private static bool Compare(object left, object right, BinaryOperatorType type)
        {
            left = Normalize(left);
            right = Normalize(right);
            if (left == null || right == null)
            {
                bool bothNull = left == null && right == null;
                return type == BinaryOperatorType.Equal ? bothNull : type == BinaryOperatorType.NotEqual && !bothNull;
            }
            int c = CompareNormalized(left, right);
            switch (type)
            {
                case BinaryOperatorType.Equal: return c == 0;
                case BinaryOperatorType.NotEqual: return c != 0;
                case BinaryOperatorType.Greater: return c > 0;
                case BinaryOperatorType.Less: return c < 0;
                case BinaryOperatorType.LessOrEqual: return c <= 0;
                // GreaterOrEqual ends here, and so does every unlisted operator type, arithmetic
                // and bitwise ones such as Plus included, which this stub reads as a >= test; XPO
                // computes their values instead.
                default: return c >= 0;
            }
        }

        /// <summary>Order of two property values: null first, objects by key, enums and numbers by value.</summary>
        internal static int CompareValues(object left, object right)
        {
            left = Normalize(left);
            right = Normalize(right);
            if (left == null || right == null)
                return left == null ? (right == null ? 0 : -1) : 1;
            return CompareNormalized(left, right);
        }

        private static int CompareNormalized(object left, object right)
        {
            if (IsNumber(left) && IsNumber(right))
                return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
            if (left is string ls && right is string rs)
                return string.CompareOrdinal(ls, rs);
            if (left.GetType() == right.GetType() && left is IComparable comparable)
                return comparable.CompareTo(right);
            return left.Equals(right) ? 0 : string.CompareOrdinal(left.ToString(), right.ToString());
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double
                || value is float || value is decimal || value is uint || value is ulong || value is sbyte || value is ushort;
        }

        /// <summary>A persistent object becomes its key, an enum its number.</summary>
        private static object Normalize(object value)
        {
            if (value is XPBaseObject obj)
                return obj.Key;
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// Value of a property path. A delayed reference at the end of the path gives its stored key,
        /// so comparing it with a key loads nothing.
        /// </summary>
        internal static object GetPathValue(object obj, string path)
        {
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length && obj != null; i++)
            {
                bool last = i == parts.Length - 1;
                if (obj is XPBaseObject persistent)
                {
                    XPMemberInfo member = persistent.ClassInfo.FindMember(parts[i]);
                    if (member != null && member.IsDelayed)
                    {
                        obj = last ? (object)persistent.GetDelayedPropertyKey(member.Name) : persistent.LoadDelayed(member.Name);
                        continue;
                    }
                    if (member != null)
                    {
                        obj = member.Property.GetValue(obj, null);
                        continue;
                    }
                }
                PropertyInfo property = obj.GetType().GetProperty(parts[i], BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                    throw new InvalidOperationException(string.Format("Property '{0}' not found on {1}", parts[i], obj.GetType().Name));
                obj = property.GetValue(obj, null);
            }
            return obj;
        }

        /// <summary>Comparer of objects by a list of sort properties.</summary>
        internal static Comparison<T> GetComparison<T>(IList<SortProperty> sorting)
        {
            return (x, y) =>
            {
                foreach (SortProperty sort in sorting)
                {
                    int c = CompareValues(GetPathValue(x, sort.PropertyName), GetPathValue(y, sort.PropertyName));
                    if (c != 0)
                        return sort.Direction == DB.SortingDirection.Descending ? -c : c;
                }
                return 0;
            };
        }
    }
}
