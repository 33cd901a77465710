/*
 * Turns an infix integer expression into a postfix list with the shunting-yard method, then
 * reduces that list on an operand stack and returns the result as text. ToRPN and Evaluate share
 * only the list passed between them, so each call stands alone.
 */
namespace LanvoTra
{
    using System.Collections.Generic;

    /// <summary>
    /// Evaluates an integer expression such as "3+4" or "(0-5)*2": the tokens are put in reverse
    /// Polish order by operator precedence, then reduced with a stack. Bad input throws.
    /// </summary>
    public class RPNParser
    {
        public string EvaluateExpression(string szExpression)
        {
            return Evaluate(ToRPN(szExpression)).Value.ToString();
        }

        private List<object> ToRPN(string szExpression)
        {
            var output = new List<object>();
            var ops = new Stack<string>();
            foreach (Token token in new Tokenizer(szExpression))
            {
                string t = token.Value.Trim();
                // Tokens that are only whitespace are dropped.
                if (t.Length == 0)
                    continue;
                if (t == "(")
                    ops.Push(t);
                else if (t == ")")
                {
                    while (ops.Count > 0 && ops.Peek() != "(")
                        output.Add(OperatorHelper.CreateOperator(ops.Pop()));
                    // Running out of stack without meeting "(" means this ")" had no partner.
                    if (ops.Count == 0)
                        throw new RPN_Exception("Unbalanced parenthesis");
                    // Discards the "(" itself, so parentheses never reach the output.
                    ops.Pop();
                }
                else if (OperatorHelper.GetPrecedence(t) > 0)
                {
                    // Left-associative: pop operators that bind at least as strongly.
                    while (ops.Count > 0 && OperatorHelper.GetPrecedence(ops.Peek()) >= OperatorHelper.GetPrecedence(t))
                        output.Add(OperatorHelper.CreateOperator(ops.Pop()));
                    // For 3-2-1 the first - is popped when the second arrives, giving 3 2 - 1 -
                    // and so 0, not 2.
                    ops.Push(t);
                }
                else
                {
                    // Any other token is treated as an operand of type long and parsed from its
                    // own text.
                    Operand operand = OperandHelper.CreateOperand(t, typeof(long));
                    operand.ExtractAndSetValue(t, false);
                    output.Add(operand);
                }
            }
            while (ops.Count > 0)
            {
                string op = ops.Pop();
                // A "(" still open at the end has no matching ")".
                if (op == "(")
                    throw new RPN_Exception("Unbalanced parenthesis");
                output.Add(OperatorHelper.CreateOperator(op));
            }
            return output;
        }

        private IOperand Evaluate(List<object> rpn)
        {
            var stack = new Stack<IOperand>();
            foreach (object item in rpn)
            {
                if (item is IOperand)
                {
                    stack.Push((IOperand)item);
                    continue;
                }
                if (stack.Count < 2)
                    throw new RPN_Exception("Invalid Expression : missing operand");
                // The right operand was pushed last, so it comes off first: 5 2 - yields 5-2 = 3.
                IOperand rhs = stack.Pop();
                IOperand lhs = stack.Pop();
                stack.Push(((IOperator)item).Eval(lhs, rhs));
            }
            // Leftover operands, as in "3 4", and an empty expression both fail here.
            if (stack.Count != 1)
                throw new RPN_Exception("Invalid Expression");
            return stack.Pop();
        }
    }
}
