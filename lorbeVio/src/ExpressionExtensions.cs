/*
 * ToSqlString hands the lambda's body and its single parameter to ToSql, which recurses by node
 * type: Binary and Comparison join two translated operands in parentheses, and Call handles string
 * matching, Equals and list membership. UsesRow, through RowFinder, tells whether a subtree refers
 * to the row parameter at all. A subtree that does not is compiled, run once during translation
 * and written out by Literal, so captured locals become fixed values in the text. A subtree that
 * uses the row but matches no supported shape throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace lorbeVio
{
    /// <summary>
    /// Turns a predicate over a business object into the text of an SQL WHERE clause. A property of
    /// the object stands for its column, which is the property name with a leading underscore
    /// (x.WorkspaceId is _WorkspaceId); every other part of the predicate is evaluated and written
    /// as a literal, text in single quotes with quotes doubled.
    /// </summary>
    public static class ExpressionExtensions
    {
        public static string ToSqlString<T>(this Expression<Func<T, bool>> predicate)
        {
            return ToSql(predicate.Body, predicate.Parameters[0]);
        }

        private static string ToSql(Expression e, ParameterExpression row)
        {
            switch (e.NodeType)
            {
                case ExpressionType.AndAlso: return Binary((BinaryExpression)e, "AND", row);
                case ExpressionType.OrElse: return Binary((BinaryExpression)e, "OR", row);
                case ExpressionType.Equal: return Comparison((BinaryExpression)e, "=", "IS", row);
                case ExpressionType.NotEqual: return Comparison((BinaryExpression)e, "<>", "IS NOT", row);
                case ExpressionType.LessThan: return Binary((BinaryExpression)e, "<", row);
                case ExpressionType.LessThanOrEqual: return Binary((BinaryExpression)e, "<=", row);
                case ExpressionType.GreaterThan: return Binary((BinaryExpression)e, ">", row);
                case ExpressionType.GreaterThanOrEqual: return Binary((BinaryExpression)e, ">=", row);
                case ExpressionType.Not: return "(NOT " + ToSql(((UnaryExpression)e).Operand, row) + ")";
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                    // A cast around a row-dependent operand is dropped, so Convert(x.State)
                    // becomes _State; a cast of a row-free value falls through and is evaluated
                    // with the conversion applied.
                    if (UsesRow(e, row)) return ToSql(((UnaryExpression)e).Operand, row);
                    break;
                case ExpressionType.MemberAccess:
                    var member = (MemberExpression)e;
                    // Only a member read directly off the row parameter is a column; in x.A.B the
                    // inner expression is x.A, so it breaks out and reaches the throw below.
                    if (member.Expression == row)
                        return "_" + member.Member.Name;
                    break;
                case ExpressionType.Call:
                    var call = (MethodCallExpression)e;
                    if (UsesRow(e, row)) return Call(call, row);
                    break;
            }
            // Example: x => x.Id == id with a captured id of 5 gives _Id on the left, while the
            // right side holds no row reference, is evaluated to 5 and yields (_Id = 5).
            if (UsesRow(e, row))
                throw new NotSupportedException("Not convertible to SQL: " + e);
            return Literal(Expression.Lambda(e).Compile().DynamicInvoke());
        }

        private static string Binary(BinaryExpression e, string op, ParameterExpression row)
        {
            string left = ToSql(e.Left, row);
            string right = ToSql(e.Right, row);
            return "(" + left + " " + op + " " + right + ")";
        }

        private static string Comparison(BinaryExpression e, string op, string nullOp, ParameterExpression row)
        {
            string left = ToSql(e.Left, row);
            string right = ToSql(e.Right, row);
            // x.Name == null gives (_Name IS NULL) and != gives IS NOT; a text value "NULL" is
            // written quoted as 'NULL', so it never matches here.
            if (right == "NULL") return "(" + left + " " + nullOp + " NULL)";
            if (left == "NULL") return "(" + right + " " + nullOp + " NULL)";
            return "(" + left + " " + op + " " + right + ")";
        }

        private static string Call(MethodCallExpression call, ParameterExpression row)
        {
            string name = call.Method.Name;
            // The argument is compiled without the row parameter, so it must not refer to the row;
            // x.Name.StartsWith("ab") gives (_Name LIKE 'ab%').
            if (call.Method.DeclaringType == typeof(string) && call.Object != null && call.Arguments.Count == 1
                && (name == "Contains" || name == "StartsWith" || name == "EndsWith"))
            {
                string text = Convert.ToString(Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke(), CultureInfo.InvariantCulture);
                string pattern = (name == "StartsWith" ? "" : "%") + text + (name == "EndsWith" ? "" : "%");
                return "(" + ToSql(call.Object, row) + " LIKE " + Literal(pattern) + ")";
            }
            if (name == "Equals" && call.Object != null && call.Arguments.Count == 1)
                return "(" + ToSql(call.Object, row) + " = " + ToSql(call.Arguments[0], row) + ")";
            // List membership: the list is evaluated once and each element written by Literal, so
            // ids {3, 4} give (_Id IN (3, 4)); an empty list becomes (0 = 1), which is always
            // false, as nothing is in an empty list.
            if (name == "Contains")
            {
                // list.Contains(x.Column) or Enumerable.Contains(list, x.Column)
                Expression list = call.Object ?? call.Arguments[0];
                Expression item = call.Object != null ? call.Arguments[0] : call.Arguments[1];
                var values = ((IEnumerable)Expression.Lambda(list).Compile().DynamicInvoke()).Cast<object>().Select(Literal).ToList();
                return values.Count == 0 ? "(0 = 1)" : "(" + ToSql(item, row) + " IN (" + string.Join(", ", values) + "))";
            }
            throw new NotSupportedException("Not convertible to SQL: " + call);
        }

        private static bool UsesRow(Expression e, ParameterExpression row)
        {
            var finder = new RowFinder(row);
            finder.Visit(e);
            return finder.Found;
        }

        private class RowFinder : ExpressionVisitor
        {
            private readonly ParameterExpression _row;
            public bool Found;

            public RowFinder(ParameterExpression row)
            {
                _row = row;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                if (node == _row) Found = true;
                return node;
            }
        }

        /// <summary>
        /// Order matters: Enum, DateTime and Guid all implement IFormattable, so their cases come
        /// before it; numbers go through the invariant culture, so 1.5 stays 1.5 and not 1,5, and a
        /// DateTime loses its fractional seconds.
        /// </summary>
        private static string Literal(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "1" : "0";
                case Enum en: return Convert.ToInt64(en, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case DateTime d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case Guid g: return "'" + g + "'";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }
    }
}
