/*
 * Abstract base for named expression operands, holding a variable name and an untyped value.
 * ToString yields the name, and subclasses supply ExtractAndSetValue to turn text into the value.
 */
namespace LanvoTra
{
    public abstract class Operand : IOperand
    {
        protected string m_szVarName = string.Empty;
        protected object m_VarValue;

        public Operand(string szVarName, object varValue)
        {
            m_szVarName = szVarName;
            m_VarValue = varValue;
        }

        /// <summary>
        /// Leaves the value null until Value is assigned.
        /// </summary>
        public Operand(string szVarName)
        {
            m_szVarName = szVarName;
        }

        public override string ToString()
        {
            return m_szVarName;
        }

        public abstract void ExtractAndSetValue(string szValue, bool bFormula);
        public string Name
        {
            get { return m_szVarName; }
            set { m_szVarName = value; }
        }

        public object Value
        {
            set { m_VarValue = value; }
            get { return m_VarValue; }
        }
    }
}
