/*
 * Evaluates a binary comparison by matching the stored symbol against ==, !=, <, <=, > and >= and
 * calling the matching IComparisonOperations method on the left operand, which produces the result
 * operand. The right operand is passed on unchecked. A left operand lacking the interface, or any
 * other symbol, raises RPN_Exception.
 */
namespace LanvoTra
{
    public class ComparisonOperator : Operator
    {
        public ComparisonOperator(char cOperator)
            : base(cOperator)
        {
        }

        public ComparisonOperator(string szOperator)
            : base(szOperator)
        {
        }

        public override IOperand Eval(IOperand lhs, IOperand rhs)
        {
            // Only the left operand's type is tested; what happens to rhs is up to that operand's
            // implementation.
            if (!(lhs is IComparisonOperations))
                throw new RPN_Exception("Argument invalid in ComparisonOperator.Eval - Invalid Expression : lhs");

            switch (m_szOperator)
            {
                case "==":
                    return ((IComparisonOperations)lhs).EqualTo(rhs);
                case "!=":
                    return ((IComparisonOperations)lhs).NotEqualTo(rhs);
                case "<":
                    return ((IComparisonOperations)lhs).LessThan(rhs);
                case "<=":
                    return ((IComparisonOperations)lhs).LessThanOrEqualTo(rhs);
                case ">":
                    return ((IComparisonOperations)lhs).GreaterThan(rhs);
                case ">=":
                    return ((IComparisonOperations)lhs).GreaterThanOrEqualTo(rhs);
                default:
                    throw new RPN_Exception("Unsupported Comparison operation " + m_szOperator);
            }
        }
    }
}
