/*
 * Evaluates one binary arithmetic step by matching the stored symbol against +, -, *, / and % and
 * delegating to the left operand's IArithmeticOperations method, which builds the result operand.
 * The right operand is passed through unchecked. A left operand without the interface, or any
 * other symbol, raises RPN_Exception.
 */
namespace LanvoTra
{
    public class ArithmeticOperator : Operator
    {
        public ArithmeticOperator(char cOperator)
            : base(cOperator)
        {
        }

        public ArithmeticOperator(string szOperator)
            : base(szOperator)
        {
        }

        public override IOperand Eval(IOperand lhs, IOperand rhs)
        {
            if (!(lhs is IArithmeticOperations))
                throw new RPN_Exception("Argument invalid in ArithmeticOperator.Eval - Invalid Expression : lhs");

            // Symbols are compared as whole strings, so only these five exact strings are
            // accepted.
            switch (m_szOperator)
            {
                case "+":
                    return ((IArithmeticOperations)lhs).Plus(rhs);
                case "-":
                    return ((IArithmeticOperations)lhs).Minus(rhs);
                case "*":
                    return ((IArithmeticOperations)lhs).Multiply(rhs);
                case "/":
                    return ((IArithmeticOperations)lhs).Divide(rhs);
                case "%":
                    return ((IArithmeticOperations)lhs).Modulo(rhs);
                default:
                    throw new RPN_Exception("Unsupported Arithmetic operation " + m_szOperator);
            }
        }
    }
}
