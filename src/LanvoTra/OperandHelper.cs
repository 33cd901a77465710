/*
 * Creates an operand from a CLR type by matching its full type name: System.Int32 and System.Int64
 * both yield a LongOperand, and any other type throws RPN_Exception.
 */
namespace LanvoTra
{
    using System;

    public class OperandHelper
    {
        public OperandHelper()
        {
        }

        public static Operand CreateOperand(string szVarName, Type varType, object varValue)
        {
            Operand operand = null;

            switch (varType.ToString())
            {
                case "System.Int32":
                case "System.Int64":
                    operand = new LongOperand(szVarName, varValue);
                    break;
                default:
                    throw new RPN_Exception("Unhandled type : " + varType.ToString());
            }

            return operand;
        }

        public static Operand CreateOperand(string szVarName, Type varType)
        {
            // The value stays null for later assignment.
            return CreateOperand(szVarName, varType, null);
        }
    }
}
