/*
 * Checks the arithmetic and logic evaluator and the StringManager template expander.
 * StringManagerTests loads three small tab-separated tables into T2Tables before each test and
 * then calls Init, so every case starts from the same rows. The Make helpers pass the text, the
 * parameter list and a fallback key to MakeString. The tests then show how @xxx@ falls back to
 * that key and how VAL, STR and PIC read the tables.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using Xunit;

// The expression evaluator that StringManager hands joined @...@ values to.
public class ExpressionTests
{
    [Theory]
    [InlineData("3+4*2", "11")]            // * over +
    [InlineData("(3+4)*2", "14")]          // parentheses
    [InlineData("10-2-3", "5")]            // left to right
    [InlineData("100/10/5", "2")]
    [InlineData("7%3+7/2", "4")]
    [InlineData(" 3 + 4 ", "7")]           // spaces around tokens
    [InlineData("(0-5)*2", "-10")]         // the form GLO/VAL give a negative value
    [InlineData("2<3", "1")]
    [InlineData("3<=3", "1")]              // two-character operators stay whole
    [InlineData("3>=4", "0")]
    [InlineData("2!=2", "0")]
    [InlineData("1+2==3", "1")]            // arithmetic over comparison
    [InlineData("1||0&&0", "1")]           // && over ||
    [InlineData("2<3&&4>5", "0")]
    public void EvaluatesWithPrecedence(string expr, string expected)
    {
        // A fresh parser is built for each case, so no state carries over between expressions, and
        // the result is compared as a string.
        Assert.Equal(expected, new RPNParser().EvaluateExpression(expr));
    }

    [Theory]
    [InlineData("3+")]
    [InlineData("-5")]
    [InlineData("(3+4")]
    [InlineData("3+4)")]
    public void MalformedExpressionThrows(string expr)
    {
        // These cases cover a dangling operator, a leading unary minus and unbalanced parentheses
        // in both directions; this is why negatives are written as (0-5) above.
        Assert.Throws<RPN_Exception>(() => new RPNParser().EvaluateExpression(expr));
    }

    [Fact]
    public void OperatorsRejectWhatTheyCannotEvaluate()
    {
        // The same operand is reused on both sides; each assert below hits a different rejection
        // path.
        IOperand n = new LongOperand("n", 1L);
        Assert.Throws<RPN_Exception>(() => OperatorHelper.CreateOperator("^"));
        Assert.Throws<RPN_Exception>(() => new LogicalOperator("&").Eval(n, n));
        Assert.Throws<RPN_Exception>(() => ((LongOperand)n).Plus(null));
        Assert.Throws<RPN_Exception>(() => OperandHelper.CreateOperand("s", typeof(string)));
    }
}

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which matters because
/// StringManager.Instance and T2Tables are shared.
/// </summary>
[Collection("game")]
public class StringManagerTests
{
    readonly StringManager sm = StringManager.Instance;

    public StringManagerTests()
    {
        // String 100 is the value that the NAME column of T2Unit points to.
        T2Tables.Put("String", "STR_ID\tSTR_STRING_KR\n100\tSword\n101\tHP @VAL[T2Unit:HP:xxx]@ / @xxx@\n");
        T2Tables.Put("StringUI", "UST_NAME\tUST_STR\nlblHP\t101\n");
        // With key 2, STR[T2Unit:NAME:T2Unit:ITEM:xxx] reads ITEM of row 2, which is 1, then NAME
        // of row 1, which is 100, and finally string 100, which is Sword.
        T2Tables.Put("T2Unit", "ID\tHP\tATK\tNEG\tNAME\tICON\tITEM\n1\t30\t12\t-5\t100\tico_sword\t2\n2\t8\t1\t0\t100\tico_axe\t1\n");
        // Init runs after the Put calls so that it sees these tables.
        sm.Init();
    }

    string Make(string text, List<long> xxx, long key, out ScriptNameType type)
    {
        return sm.MakeString(text, xxx, 0, key, out type);
    }

    string Make(string text, List<long> xxx = null, long key = 0)
    {
        ScriptNameType t;
        return Make(text, xxx, key, out t);
    }

    [Fact]
    public void ControlTextIsLookedUpAndFilledIn()
    {
        ScriptNameType t;
        // The list {1} fills the first xxx, giving HP of row 1 as 30; once the list is used up,
        // the second xxx takes the key value 9.
        Assert.Equal("HP 30 / 9", sm.GetStringFromUITable2("lblHP", new List<long> { 1 }, 0, 9, out t));
        Assert.Equal(ScriptNameType.StringName, t);
        Assert.Null(sm.GetStringFromUITable2("noSuchControl", null, 0, 0, out t));
        Assert.Equal("Sword", sm.GetStringFromCSVTable("T2Unit", "NAME", 1));
    }

    [Theory]
    [InlineData(new long[] { 3 }, "3 / 7")]         // the list first, then KeyValue
    [InlineData(new long[] { 3, 4 }, "3 / 4")]
    [InlineData(null, "7 / 7")]
    public void XxxTakesParametersInOrderThenKeyValue(long[] xxx, string expected)
    {
        // With {3}, the first xxx takes 3 and the second falls back to the key value 7.
        Assert.Equal(expected, Make("@xxx@ / @xxx@", xxx == null ? null : new List<long>(xxx), 7));
    }

    [Theory]
    [InlineData("@VAL[T2Unit:HP:1]+VAL[T2Unit:ATK:1]@", "42")]   // joined values are evaluated
    [InlineData("@VAL[T2Unit:NEG:1]@", "-5")]
    [InlineData("@VAL[T2Unit:NEG:1]*2@", "-10")]
    [InlineData("@VAL[T2Unit:HP:xxx]@", "8")]                   // key from the passed value
    [InlineData("Hp @VAL[T2Unit:HP:99]@!", "Hp !")]              // missing row prints nothing
    [InlineData("@STR[T2Unit:NAME:2]@", "Sword")]                // string id resolved again
    [InlineData("@STR[T2Unit:NAME:T2Unit:ITEM:xxx]@", "Sword")]  // indirect key
    [InlineData("a @ b", "a @ b")]                               // unpaired @ stays
    public void VariablesReadTheTables(string text, string expected)
    {
        // Key 2 feeds every xxx here, so VAL[T2Unit:HP:xxx] reads row 2 and gives 8.
        Assert.Equal(expected, Make(text, null, 2));
    }

    [Fact]
    public void PictureVariableReturnsOnlyTheImageName()
    {
        ScriptNameType t;
        // All surrounding text is dropped, and the out type switches to ImageName.
        Assert.Equal("ico_sword", Make("a @VAL[T2Unit:HP:1]@ b @PIC[T2Unit:ICON:1]@ c", null, 0, out t));
        Assert.Equal(ScriptNameType.ImageName, t);
    }

    [Fact]
    public void StringParametersFillXxxAndRunOut()
    {
        ScriptNameType t;
        // Once the only string parameter has been used, the second xxx becomes empty rather than
        // taking the key value.
        Assert.Equal("a and .", sm.MakeStringWithStrParam("@xxx@ and @xxx@.", new List<string> { "a" }, 0, 0, out t));
    }

    [Fact]
    public void BracedSpansAreFoundAndRemoved()
    {
        // GetDeleteString removes every braced span together with its braces; GetSubString returns
        // the first span with its braces, or null when the closing brace is missing.
        Assert.Equal("ac", sm.GetDeleteString('{', '}', "a{b}c{d}"));
        Assert.Equal("{b}", sm.GetSubString('{', '}', "a{b}c"));
        Assert.Null(sm.GetSubString('{', '}', "a{b"));
    }
}
