namespace LanvoTra
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The operators of each expression kind, their precedence and their Operator objects.
    /// </summary>
    public class OperatorHelper
    {
        private static readonly string[] s_Arithmetic = { "+", "-", "*", "/", "%" };
        // Two-character operators first, so "<=" is not read as "<".
        private static readonly string[] s_Comparison = { "==", "!=", "<=", ">=", "<", ">" };
        private static readonly string[] s_Logical = { "&&", "||" };

        /// <summary>
        /// A pattern that captures the operators of the given kinds and the parentheses, so that
        /// Regex.Split keeps them as tokens.
        /// </summary>
        public static string GetOperatorsRegEx(ExpressionType exType)
        {
            var parts = new List<string>();
            if ((exType & ExpressionType.ET_COMPARISON) != 0) Add(parts, s_Comparison);
            if ((exType & ExpressionType.ET_LOGICAL) != 0) Add(parts, s_Logical);
            if ((exType & ExpressionType.ET_ARITHMETIC) != 0) Add(parts, s_Arithmetic);
            parts.Add(@"\(");
            parts.Add(@"\)");
            return "(" + string.Join("|", parts.ToArray()) + ")";
        }

        private static void Add(List<string> parts, string[] ops)
        {
            foreach (string op in ops)
                parts.Add(Regex.Escape(op));
        }

        /// <summary>
        /// Binding strength: * / % over + -, over comparisons, over &&, over ||; 0 for a non-operator.
        /// </summary>
        public static int GetPrecedence(string szOperator)
        {
            switch (szOperator)
            {
                case "*": case "/": case "%": return 5;
                case "+": case "-": return 4;
                case "==": case "!=": case "<": case "<=": case ">": case ">=": return 3;
                case "&&": return 2;
                case "||": return 1;
                default: return 0;
            }
        }

        public static Operator CreateOperator(string szOperator)
        {
            if (System.Array.IndexOf(s_Arithmetic, szOperator) >= 0) return new ArithmeticOperator(szOperator);
            if (System.Array.IndexOf(s_Comparison, szOperator) >= 0) return new ComparisonOperator(szOperator);
            if (System.Array.IndexOf(s_Logical, szOperator) >= 0) return new LogicalOperator(szOperator);
            throw new RPN_Exception("Unknown operator " + szOperator);
        }
    }
}
