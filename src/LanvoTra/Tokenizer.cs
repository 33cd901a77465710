/*
 * Splits an expression string into pieces with a regular expression that OperatorHelper builds for
 * the chosen expression types. An enumerator then hands the pieces out one at a time, each wrapped
 * in a Token. Splitting happens once, in the constructor, so every enumerator walks the same
 * array.
 */
namespace LanvoTra
{
    #region NameSpace

    using System;
    using System.Collections;
    using System.Text.RegularExpressions;

    #endregion NameSpace

    #region class Token

    public class Token
    {
        private string m_szValue;

        public Token(string szValue)
        {
            m_szValue = szValue;
        }

        public string Value
        {
            get { return m_szValue; }
        }
    }

    #endregion class Token

    #region class Tokenizer

    public class Tokenizer : IEnumerable
    {
        private ExpressionType m_exType;
        private string[] m_strarrTokens;
        private System.Text.RegularExpressions.Regex m_RegEx;
        /// <summary>
        /// With no type given, arithmetic, comparison and logical operators are all used for
        /// splitting.
        /// </summary>
        public Tokenizer(string szExpression)
            : this(szExpression, ExpressionType.ET_ARITHMETIC | ExpressionType.ET_COMPARISON | ExpressionType.ET_LOGICAL)
        {
        }
        public Tokenizer(string szExpression, ExpressionType exType)
        {
            m_exType = exType;

            m_RegEx = new Regex(OperatorHelper.GetOperatorsRegEx(m_exType));

            m_strarrTokens = SplitExpression(szExpression);
        }

        public IEnumerator GetEnumerator()
        {
            return new TokenEnumerator(m_strarrTokens);
        }

        public string[] SplitExpression(string szExpression)
        {
            // Regex.Split keeps matched text in the result only for parts of the pattern in
            // capturing groups, and adjacent matches yield empty strings.
            return m_RegEx.Split(szExpression);
        }
    }

    #endregion class Tokenizer

    #region class TokenEnumerator

    public class TokenEnumerator : IEnumerator
    {
        private Token m_Token;
        private int m_nIdx;
        private string[] m_strarrTokens;

        public TokenEnumerator(string[] strarrTokens)
        {
            m_strarrTokens = strarrTokens;

            Reset();
        }

        /// <summary>
        /// Null before the first MoveNext; after MoveNext returns false it still holds the last
        /// token.
        /// </summary>
        public object Current
        {
            get { return m_Token; }
        }
        public bool MoveNext()
        {
            if (m_nIdx >= m_strarrTokens.Length)
            {
                return false;
            }

            // A new Token is built on each step, so enumerating again yields fresh objects with
            // the same values.
            m_Token = new Token(m_strarrTokens[m_nIdx]);

            m_nIdx++;

            return true;
        }
        /// <summary>
        /// Only the index is reset; Current keeps the previous token until the next MoveNext.
        /// </summary>
        public void Reset()
        {
            m_nIdx = 0;
        }
    }

    #endregion class TokenEnumerator
}
