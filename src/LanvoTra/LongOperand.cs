/*
 * Defines the integer operand used by the expression evaluator. Every operation reads both sides
 * as long and returns a new operand named Result.
 */
namespace LanvoTra
{
    using System;

    /// <summary>
    /// An integer operand. Comparisons and logical operations give 1 for true and 0 for false.
    /// </summary>
    public class LongOperand : Operand, IArithmeticOperations, IComparisonOperations, ILogicalOperations
    {
        public LongOperand(string szVarName, object varValue)
            : base(szVarName, varValue)
        {
        }

        public LongOperand(string szVarName)
            : base(szVarName)
        {
        }

        public override void ExtractAndSetValue(string szValue, bool bFormula)
        {
            // In formula mode the text is ignored and 0 is stored. Otherwise Convert.ToInt64
            // throws on non-numeric or out-of-range text.
            m_VarValue = bFormula ? (object)0L : Convert.ToInt64(szValue.Trim());
        }

        private long L { get { return Convert.ToInt64(m_VarValue); } }

        private static long R(IOperand rhs)
        {
            // Mixing operand types is rejected here, before any arithmetic is done.
            if (!(rhs is LongOperand))
                throw new RPN_Exception("Argument invalid in LongOperand - Invalid Expression : rhs");
            return ((LongOperand)rhs).L;
        }

        private static IOperand Make(long v) { return new LongOperand("Result", v); }
        private static IOperand Make(bool b) { return Make(b ? 1L : 0L); }

        public IOperand Plus(IOperand rhs) { return Make(L + R(rhs)); }
        public IOperand Minus(IOperand rhs) { return Make(L - R(rhs)); }
        public IOperand Multiply(IOperand rhs) { return Make(L * R(rhs)); }
        /// <summary>
        /// Division truncates toward zero, so 7/2 gives 3 and -7/2 gives -3; a zero rhs throws
        /// DivideByZeroException.
        /// </summary>
        public IOperand Divide(IOperand rhs) { return Make(L / R(rhs)); }
        /// <summary>
        /// The remainder takes the dividend's sign, so -7 % 3 gives -1.
        /// </summary>
        public IOperand Modulo(IOperand rhs) { return Make(L % R(rhs)); }
        public IOperand EqualTo(IOperand rhs) { return Make(L == R(rhs)); }
        public IOperand NotEqualTo(IOperand rhs) { return Make(L != R(rhs)); }
        public IOperand LessThan(IOperand rhs) { return Make(L < R(rhs)); }
        public IOperand LessThanOrEqualTo(IOperand rhs) { return Make(L <= R(rhs)); }
        public IOperand GreaterThan(IOperand rhs) { return Make(L > R(rhs)); }
        public IOperand GreaterThanOrEqualTo(IOperand rhs) { return Make(L >= R(rhs)); }
        /// <summary>
        /// Any nonzero value counts as true. When L is 0, &amp;&amp; skips R, so a non-long rhs is
        /// not checked; OR likewise skips R when L is nonzero.
        /// </summary>
        public IOperand AND(IOperand rhs) { return Make(L != 0 && R(rhs) != 0); }
        public IOperand OR(IOperand rhs) { return Make(L != 0 || R(rhs) != 0); }
    }
}
