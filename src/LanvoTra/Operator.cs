/*
 * Abstract base for operators holding the symbol as a string. The char constructor turns '+' into
 * "+", so both constructors feed the same string switches in the Eval overrides.
 */
namespace LanvoTra
{
    public abstract class Operator : IOperator
    {
        protected string m_szOperator = string.Empty;

        public Operator(char cOperator)
        {
            m_szOperator = new string(cOperator, 1);
        }

        public Operator(string szOperator)
        {
            m_szOperator = szOperator;
        }

        public override string ToString()
        {
            return m_szOperator;
        }

        public string Value
        {
            get { return m_szOperator; }
            set { m_szOperator = value; }
        }

        public abstract IOperand Eval(IOperand lhs, IOperand rhs);
    }
}
