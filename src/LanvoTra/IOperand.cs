namespace LanvoTra
{
    /// <summary>
    /// A value in an expression; the operation interfaces below are what operators call on it.
    /// </summary>
    public interface IOperand
    {
        string Name { get; set; }
        object Value { get; set; }
    }

    public interface IOperator
    {
        IOperand Eval(IOperand lhs, IOperand rhs);
    }

    public interface IArithmeticOperations
    {
        IOperand Plus(IOperand rhs);
        IOperand Minus(IOperand rhs);
        IOperand Multiply(IOperand rhs);
        IOperand Divide(IOperand rhs);
        IOperand Modulo(IOperand rhs);
    }

    public interface IComparisonOperations
    {
        IOperand EqualTo(IOperand rhs);
        IOperand NotEqualTo(IOperand rhs);
        IOperand LessThan(IOperand rhs);
        IOperand LessThanOrEqualTo(IOperand rhs);
        IOperand GreaterThan(IOperand rhs);
        IOperand GreaterThanOrEqualTo(IOperand rhs);
    }

    public interface ILogicalOperations
    {
        IOperand AND(IOperand rhs);
        IOperand OR(IOperand rhs);
    }

    /// <summary>
    /// The kinds of operator that a Tokenizer splits at; they combine as flags.
    /// </summary>
    [System.Flags]
    public enum ExpressionType
    {
        ET_ARITHMETIC = 1,
        ET_COMPARISON = 2,
        ET_LOGICAL = 4,
    }
}
