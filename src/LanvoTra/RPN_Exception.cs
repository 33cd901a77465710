/*
 * Exception raised for unsupported operators, invalid left operands and unhandled operand types;
 * each constructor only forwards to ApplicationException.
 */
namespace LanvoTra
{
    using System;

    public class RPN_Exception : ApplicationException
    {
        public RPN_Exception()
            : base()
        {
        }

        public RPN_Exception(string szMessage)
            : base(szMessage)
        {
        }

        public RPN_Exception(string szMessage, Exception innerException)
            : base(szMessage, innerException)
        {
        }
    }
}
