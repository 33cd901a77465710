/*
 * Evaluates && and || by delegating to the left operand's ILogicalOperations AND or OR. Both
 * operands arrive already evaluated, so nothing is short-circuited here. Any other symbol, or a
 * left operand without the interface, raises RPN_Exception.
 */
namespace LanvoTra
{
    public class LogicalOperator : Operator
    {
        public LogicalOperator(char cOperator)
            : base(cOperator)
        {
        }

        public LogicalOperator(string szOperator)
            : base(szOperator)
        {
        }

        public override IOperand Eval(IOperand lhs, IOperand rhs)
        {
            if (!(lhs is ILogicalOperations))
                throw new RPN_Exception("Argument invalid in LogicalOperator.Eval - Invalid Expression : lhs");

            switch (m_szOperator)
            {
                case "&&":
                    return ((ILogicalOperations)lhs).AND(rhs);
                case "||":
                    return ((ILogicalOperations)lhs).OR(rhs);
                default:
                    throw new RPN_Exception("Unsupported Logical operation " + m_szOperator);
            }
        }
    }
}
