/*
 * Turns UI control names and string IDs into display text, using two CSV tables loaded by Init: a
 * UI table maps a control name to a string key, and a string table maps that key to Korean text.
 * Text may hold variables between pairs of '@'. MakeString cuts them out and hands each to
 * ParseCommand, which finds three-letter-prefixed bracket commands and passes each to GetValue.
 * GetValue resolves a command through player data, GUIManager functions or further CSV lookups.
 * Every step writes into StringBuilder fields of the one instance, and each call empties those
 * fields first, so calls must not overlap. A result left in a buffer is only valid until the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MelbeTra;

namespace LanvoTra
{
    /// <summary>
    /// Reached mainly through Instance. Init must run before any lookup, because both table fields
    /// stay null until then.
    /// </summary>
    public class StringManager
    {
        /// <summary>
        /// Evaluates the joined command results at the end of ParseCommand when they are not
        /// already a plain integer, for example "5+8".
        /// </summary>
        private RPNParser _rPNParser = new RPNParser();

        /// <summary>
        /// Scratch buffers for MakeString and MakeStringWithStrParam: the copied source text, the
        /// output, the text of the current '@' variable, and what ParseCommand produced for it.
        /// </summary>
        private StringBuilder _strdataB = new StringBuilder();
        private StringBuilder _strdataResultB = new StringBuilder();
        private StringBuilder _strdataVarB = new StringBuilder();
        private StringBuilder _strdataResultParseB = new StringBuilder();

        /// <summary>
        /// Scratch buffers for ParseCommand and GetValue: the four-character prefix such as "VAL[",
        /// the rebuilt command, the bracket contents, and the value GetValue produced.
        /// </summary>
        private StringBuilder _parseFnNameB = new StringBuilder();
        private StringBuilder _parseVarStringB = new StringBuilder();
        private StringBuilder _parseVarB = new StringBuilder();
        private StringBuilder _parseResultB = new StringBuilder();

        public StringManager()
        {
        }

        /// <summary>
        /// Keyed by string ID, and read through columns such as "STR_STRING_KR".
        /// </summary>
        private CSVStream m_StringTable;
        /// <summary>
        /// Maps a control name, through column "UST_STR", to a key in the string table.
        /// </summary>
        private CSVStream m_UIStringTable;



        static StringManager instance;
        public static StringManager Instance
        {
            // Created on first access with empty tables; callers still need to call Init once.
            get
            {
                {
                    if (instance == null)
                        instance = new StringManager();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Setting both Length and Capacity to 0 clears the text and releases storage kept from a
        /// long earlier string. It runs at the start of every MakeString call, so whatever an
        /// earlier call left in these buffers is lost.
        /// </summary>
        void Reset_StringB_StrData()
        {
            _strdataB.Length = 0;
            _strdataB.Capacity = 0;
            _strdataResultB.Length = 0;
            _strdataResultB.Capacity = 0;
            _strdataVarB.Length = 0;
            _strdataVarB.Capacity = 0;
            _strdataResultParseB.Length = 0;
            _strdataResultParseB.Capacity = 0;
        }

        /// <summary>
        /// Runs at the start of every ParseCommand call. One template can hold several variables,
        /// so the parse buffers are refilled once per variable.
        /// </summary>
        void Reset_StringB_Parse()
        {
            _parseFnNameB.Length = 0;
            _parseFnNameB.Capacity = 0;
            _parseVarStringB.Length = 0;
            _parseVarStringB.Capacity = 0;
            _parseVarB.Length = 0;
            _parseVarB.Capacity = 0;
            _parseResultB.Length = 0;
            _parseResultB.Capacity = 0;
        }

        /// <summary>
        /// Both tables must already have been loaded by CSVDataParser, because a missing table
        /// leaves the matching field null.
        /// </summary>
        public void Init()
        {
            m_StringTable = CSVDataParser.Instance.GetCSVTable("String");
            m_UIStringTable = CSVDataParser.Instance.GetCSVTable("StringUI");
        }

        // 한국어 버전 문자 얻기
        public string GetOriginStringFromUITable(string controlName)
        {
            // Two plain lookups with no '@' processing: control name to key, then key to Korean
            // text. Neither table field is checked for null here.
            string strKey = m_UIStringTable.GetStringData(controlName, "UST_STR");
            if (strKey == null)
                return null;

            return m_StringTable.GetStringData(strKey, "STR_STRING_KR");
        }

        public string GetString_KR(long stringID)
        {
            // Table keys are strings, so the number is used in decimal form; for example 1001
            // becomes "1001".
            return GetString_KR(stringID.ToString());
        }

        public string GetString_KR(string strID)
        {
            // Returns null before Init, or when no ID is given.
            if (m_StringTable == null || strID == null)
                return null;

            return m_StringTable.GetStringData(strID, "STR_STRING_KR");
        }



        public string GetStringFromUITable(string controlName, out ScriptNameType resultType, BitWindow window)
        {
            // Passes no xxx list and zero for both key values, so an "xxx" variable in the text
            // resolves to 0.
            return GetStringFromUITable(controlName, null, 0, 0, out resultType, window);
        }


        // CSV 테이블에서 값 찾음
        public string GetStringFromCSVTable(string tableName, string fieldName, long key)
        {
            // The cell found in tableName/fieldName at row key holds a string key, and that key is
            // then read from the singleton's string table.
            string str = CSVDataParser.Instance.GetCSVData(tableName, fieldName, key);
            return Instance.GetStringData(str, "STR_STRING_KR");
        }

        /// <summary>
        /// Looks up the template through both tables and expands it with MakeString. When
        /// IsRecursive is set and the expanded text still contains '@', it is expanded once more,
        /// this time with the window's VarkeyValue as the key. That lets a value pulled in from a
        /// table carry its own variables.
        /// </summary>
        public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType, BitWindow window, bool IsRecursive)
        {
            string strKey = m_UIStringTable.GetStringData(controlName, "UST_STR");
            if (strKey == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }
            string stringdataA = m_StringTable.GetStringData(strKey, "STR_STRING_KR");

            string result = MakeString(stringdataA, xxxpar, KeyVarName, KeyValue, out resultType);


            // Non-recursive calls, and failed expansions, return the first-pass result unchanged.
            if (!IsRecursive || result == null)
                return result;

            // 이 문자열 안에 바인딩 스트링이 있을 경우 다시 한번 파싱한다
            if (result.Contains("@"))
            {
                // The second pass starts at the beginning of xxxpar again, because its position
                // counter is local to MakeString. No further pass follows, so '@' variables
                // produced by this pass stay literal.
                KeyValue = window.VarkeyValue;
                result = MakeString(result, xxxpar, KeyVarName, KeyValue, out resultType);
            }
            return result;
        }

        public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType, BitWindow window)
        {
            return GetStringFromUITable(controlName, xxxpar, KeyVarName, KeyValue, out resultType, window, true);
        }

        public string MakeString(string stringdataa, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
        {
            if (stringdataa == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }

            Reset_StringB_StrData();

            _strdataB.Append(stringdataa);

            // '@'로 둘러쌓인 변수를 만나면 값을 변환한다.
            int FirstBeginIndex = 0;
            // secondindex is the position of the opening '@' and thirdindex the position of its
            // closing partner. FirstBeginIndex marks where literal text resumes.
            int secondindex = _strdataB.ToString().IndexOf('@', FirstBeginIndex);
            resultType = ScriptNameType.StringName;

            int xxxindex = 0;
            while (FirstBeginIndex < _strdataB.Length)
            {
                // No '@' is left, so the remaining tail is literal text.
                if (secondindex == -1)
                {
                    _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, _strdataB.Length - FirstBeginIndex));
                    break;
                }
                int thirdindex = 0;
                thirdindex = _strdataB.ToString().IndexOf('@', secondindex + 1);
                // A lone '@' with no partner is kept, with the rest of the text, as plain text.
                if (thirdindex == -1)
                {
                    _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, _strdataB.ToString().Length - FirstBeginIndex));
                    break;
                }

                // Copies the literal text between the previous variable and this opening '@'.
                _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, secondindex - FirstBeginIndex));

                _strdataVarB.Length = 0;
                _strdataVarB.Append(_strdataB.ToString().Substring(secondindex + 1, thirdindex - secondindex - 1));

                long realKeyValue = KeyValue;
                // Any variable containing "xxx", not only the exact word, takes the next entry of
                // xxxpar in order. Once the list is used up, or when it is null, KeyValue is used
                // instead.
                if (_strdataVarB.ToString().Contains("xxx") && xxxpar != null && xxxpar.Count > xxxindex)
                {
                    realKeyValue = xxxpar[xxxindex];
                    xxxindex++;
                }
                // A bare "xxx" needs no lookup, so the number is written directly.
                if (_strdataVarB.ToString() == "xxx")
                {
                    resultType = ScriptNameType.StringName;
                    _strdataResultB.Append(realKeyValue);
                }
                else
                {
                    // An image result stops the expansion at once. Literal text already built and
                    // later variables are dropped, and only the image name goes back.
                    if (ParseCommand(ref _strdataVarB, KeyVarName, realKeyValue, ref _strdataResultParseB) == ScriptNameType.ImageName)
                    {
                        resultType = ScriptNameType.ImageName;
                        return _strdataResultParseB.ToString();
                    }

                    resultType = ScriptNameType.StringName;
                    _strdataResultB.Append(_strdataResultParseB);
                }
                // Moves past the closing '@'. The next '@' found opens a new variable, so the text
                // between two variables is never read as one.
                FirstBeginIndex = thirdindex + 1;
                secondindex = _strdataB.ToString().IndexOf('@', FirstBeginIndex);
            }
            return _strdataResultB.ToString();
        }

        /// <summary>
        /// Same walk as MakeString, except that the "xxx" list holds strings. A bare "xxx" writes
        /// the next string, or nothing once the list runs out, where MakeString writes KeyValue.
        /// Commands that contain "xxx" still take a list entry but are always resolved with
        /// KeyValue.
        /// </summary>
        public string MakeStringWithStrParam(string stringdataa, List<string> xxxstrpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
        {
            if (stringdataa == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }

            Reset_StringB_StrData();
            _strdataB.Append(stringdataa);

            // '@'로 둘러쌓인 변수를 만나면 값을 변환한다.
            int FirstBeginIndex = 0;
            int secondindex = _strdataB.ToString().IndexOf('@', FirstBeginIndex);
            resultType = ScriptNameType.StringName;

            int xxxstrindex = 0;
            while (FirstBeginIndex < _strdataB.Length)
            {
                if (secondindex == -1)
                {
                    _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, _strdataB.Length - FirstBeginIndex));
                    break;
                }
                int thirdindex = 0;
                thirdindex = _strdataB.ToString().IndexOf('@', secondindex + 1);
                if (thirdindex == -1)
                {
                    _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, _strdataB.ToString().Length - FirstBeginIndex));
                    break;
                }

                _strdataResultB.Append(_strdataB.ToString().Substring(FirstBeginIndex, secondindex - FirstBeginIndex));

                _strdataVarB.Length = 0;
                _strdataVarB.Append(_strdataB.ToString().Substring(secondindex + 1, thirdindex - secondindex - 1));

                long realKeyValue = KeyValue;
                string xxxstrValue = null;
                // The entry is taken even for commands such as "VAL[T:F:xxx]". Those commands do
                // not use it, but taking it shifts which string later bare "xxx" variables
                // receive.
                if (_strdataVarB.ToString().Contains("xxx") && xxxstrpar != null && xxxstrpar.Count > xxxstrindex)
                {
                    xxxstrValue = xxxstrpar[xxxstrindex];
                    xxxstrindex++;
                }
                if (_strdataVarB.ToString() == "xxx")
                {
                    resultType = ScriptNameType.StringName;

                    // An exhausted or null list leaves the variable out entirely, rather than
                    // writing a number.
                    if (xxxstrValue != null)
                        _strdataResultB.Append(xxxstrValue);
                }
                else
                {
                    // As in MakeString, an image result replaces the whole output with the image
                    // name.
                    if (ParseCommand(ref _strdataVarB, KeyVarName, realKeyValue, ref _strdataResultParseB) == ScriptNameType.ImageName)
                    {
                        resultType = ScriptNameType.ImageName;
                        return _strdataResultParseB.ToString();
                    }

                    resultType = ScriptNameType.StringName;
                    _strdataResultB.Append(_strdataResultParseB);
                }
                FirstBeginIndex = thirdindex + 1;
                secondindex = _strdataB.ToString().IndexOf('@', FirstBeginIndex);
            }
            return _strdataResultB.ToString();
        }

        /// <summary>
        /// Expands every "PPP[...]" command in one '@' variable and keeps the text between
        /// commands. For "VAL[A:B:xxx]+VAL[A:C:xxx]", the first '[' is at index 3, so the prefix is
        /// "VAL["; the first ']' is at 11, so scanning resumes at 12. There the '+' is kept as text
        /// and the next prefix is read from index 13. If the joined result, such as "5+8", is not
        /// an integer, the RPN parser evaluates it.
        /// </summary>
        ScriptNameType ParseCommand(ref StringBuilder stringdataB, long KeyVarName, long KeyValue, ref StringBuilder strresultB)
        {
            strresultB.Length = 0;

            // The prefix length is three characters; taking one more character includes the '['
            // itself.
            int fnnameLen = 3;

            // '[' 조사한다.
            int FirstBeginIndex = 0;
            int secondindex = stringdataB.ToString().IndexOf('[', FirstBeginIndex);

            // 함수조사
            Reset_StringB_Parse();
            // When '[' sits fewer than three characters from the start, no prefix is taken and the
            // prefix buffer stays empty.
            if ((secondindex - fnnameLen >= 0))
            {
                _parseFnNameB.Append(stringdataB.ToString().Substring(secondindex - fnnameLen, fnnameLen + 1));
            }

            ScriptNameType resultType = ScriptNameType.StringName;

            while (FirstBeginIndex < stringdataB.Length)
            {
                // With no '[' left, or no ']' closing it, the remaining text is copied as it
                // stands.
                if (secondindex == -1)
                {
                    strresultB.Append(stringdataB.ToString().Substring(FirstBeginIndex, stringdataB.Length - FirstBeginIndex));
                    break;
                }
                int thirdindex = 0;
                thirdindex = stringdataB.ToString().IndexOf(']', secondindex + 1);
                if (thirdindex == -1)
                {
                    strresultB.Append(stringdataB.ToString().Substring(FirstBeginIndex, stringdataB.Length - FirstBeginIndex));
                    break;
                }

                // Copies the text before the prefix. The prefix itself is rebuilt into the command
                // and never copied as text.
                if ((secondindex - FirstBeginIndex - fnnameLen) > 0)
                {
                    strresultB.Append(stringdataB.ToString().Substring(FirstBeginIndex, secondindex - FirstBeginIndex - fnnameLen));
                }

                _parseVarB.Length = 0;
                _parseVarB.Append(stringdataB.ToString().Substring(secondindex + 1, thirdindex - secondindex - 1));

                _parseVarStringB.Length = 0;
                // Rebuilds the command as prefix, contents and ']', which is the form GetValue
                // splits apart.
                _parseVarStringB.Append(_parseFnNameB);
                _parseVarStringB.Append(_parseVarB);
                _parseVarStringB.Append("]");

                // An image result ends the parse. The text gathered so far, followed by the image
                // name, is what MakeString returns.
                if (GetValue(ref _parseVarStringB, KeyVarName, KeyValue, ref _parseResultB, ref _parseVarB) == ScriptNameType.ImageName)
                {
                    resultType = ScriptNameType.ImageName;
                    strresultB.Append(_parseResultB);
                    return resultType;
                }

                resultType = ScriptNameType.StringName;
                if (_parseResultB.ToString() == null)
                {
                    strresultB.Length = 0;
                    return resultType;
                }

                // A failed lookup leaves _parseResultB empty, so that command contributes nothing
                // to the result.
                strresultB.Append(_parseResultB);

                FirstBeginIndex = thirdindex + 1;
                secondindex = stringdataB.ToString().IndexOf('[', FirstBeginIndex);

                // 함수조사
                if ((secondindex - fnnameLen >= 0))
                {
                    _parseFnNameB.Length = 0;
                    _parseFnNameB.Append(stringdataB.ToString().Substring(secondindex - fnnameLen, fnnameLen + 1));
                }
            }

            // An integer result, for example "42", needs no evaluation. Negative values arrive
            // wrapped as "(0-5)", which fails this conversion and takes the RPN path.
            try
            {
                Convert.ToInt64(strresultB.ToString());
                return resultType;
            }
            catch
            {
            }

            try
            {
                long  tmp;
                if (!GetInt( strresultB.ToString(), out tmp))
                {
                    // Replace with the whole current text as the search string swaps the entire
                    // buffer for the evaluated value. If evaluation throws, the exception is
                    // swallowed and the unevaluated text stays.
                    strresultB.Replace(strresultB.ToString(), _rPNParser.EvaluateExpression(strresultB.ToString()));
                }
            }
            catch
            {
            }

            return resultType;
        }

        /// <summary>
        /// Resolves one rebuilt command by its three-letter prefix. GLO reads player data, and FUN
        /// calls a named function. Any other prefix reads a CSV cell addressed as
        /// "[table:field:var]", and VAL, STR or PIC then choose how that cell is written. Every
        /// failure leaves the result empty and reports StringName.
        /// </summary>
        ScriptNameType GetValue(ref StringBuilder commandB, long KeyVarName, long KeyValue, ref StringBuilder strParseresultB, ref StringBuilder realvarB)
        {
            // '['로 시작하는 변수를 만나면 값을 변환한다.
            int secondindex = 0;
            string valuestring = GetBeforeString(commandB.ToString(), '[', out secondindex);

            strParseresultB.Length = 0;
            // A command with no '[' yields nothing.
            if (secondindex == -1)
            {
                return ScriptNameType.StringName;
            }

            if (valuestring == "GLO")
            {
                // The bracket contents are turned into an enum value by CSVDataParser, and player
                // 0's data is read for it, with KeyValue as the key.
                long globalKeyValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue, CSVDataParser.Instance.GetEnum(realvarB.ToString()));
                if (globalKeyValue == GlobalVar.ErrorValue)
                    return ScriptNameType.StringName;

                // Negative numbers are written as "(0-5)" for -5, the same form used for FUN and
                // VAL below. A following arithmetic step then reads it as a subtraction from zero.
                if (globalKeyValue < 0)
                {
                    strParseresultB.Append("(0");
                    strParseresultB.Append(globalKeyValue);
                    strParseresultB.Append(")");
                }
                else
                {
                    strParseresultB.Append(globalKeyValue);
                }

                return ScriptNameType.StringName;
            }
            else if (valuestring == "FUN")
            {
                // Numeric functions only set funCalcValue and fall through to the shared error
                // check and sign formatting. String functions append their text and return at
                // once.
                long funCalcValue = 0;
                if (realvarB.ToString() == "FUN_VAL_CMD_MSTR")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_CMD_MSTR(KeyValue);
                }
                else if (realvarB.ToString() == "FUN_VAL_CMD_MINT")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_CMD_MINT(KeyValue);
                }
                else if (realvarB.ToString() == "FUN_VAL_CMD_MWIL")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_CMD_MWIL(KeyValue);                   
                }
                else if (realvarB.ToString() == "FUN_VAL_NEXT_DISPOSTION")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_NEXT_DISPOSTION(KeyValue);
                }
                else if (realvarB.ToString() == "FUN_VAL_REQLV_TRAININGBLD")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_REQLV_TRAININGBLD(KeyValue);
                }
                else if (realvarB.ToString() == "FUN_VAL_RECOMMEND_ITEMLEVEL")
                {
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_RECOMMEND_ITEMLEVEL(KeyValue);
                }
                else if (realvarB.ToString() == "FUN_VAL_NAME_LIMIT")
                {
                    // Takes no argument; KeyValue is not used.
                    funCalcValue = MelbeTra.GUIManager.Instance.FUN_VAL_NAME_LIMIT();
                }
                else if (realvarB.ToString() == "FUN_STR_INITMOSCOUNT_CMDID")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_INITMOSCOUNT_CMDID(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_INITMOSCOUNT_TRADID")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_INITMOSCOUNT_TRADID(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_AEDESC_AEID")
                {
                    // This is the only function given KeyVarName as well as KeyValue.
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_AEDESC_AEID(KeyVarName, KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_OPENSUPPORT_REQJUSTICE")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_OPENSUPPORT_REQJUSTICE(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_OPENSUPPORT_REQSILVERCHECK")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_OPENSUPPORT_REQSILVERCHECK(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_OPENSUPPORT_REQGOLD")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_OPENSUPPORT_REQGOLD(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_RECOMMEND_NAME")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_RECOMMEND_NAME());
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_AGITRESOURCE_TYPE:xxx")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_AGITRESOURCE_TYPE(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_PURCHASE_GOLD:xxx")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_PURCHASE_GOLD(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_USETICKET2:xxx")
                {
                    // Served by CSCMDBasicInfo, not by GUIManager.
                    strParseresultB.Append(CSCMDBasicInfo.Instance.GetStringCmdStatRate(KeyValue));
                    return ScriptNameType.StringName;
                }
                else if (realvarB.ToString() == "FUN_STR_CASHITEM:xxx")
                {
                    strParseresultB.Append(MelbeTra.GUIManager.Instance.FUN_STR_CASHITEM(KeyValue));
                    return ScriptNameType.StringName;
                }

                // An unknown FUN name leaves funCalcValue at 0, which then goes through this check
                // and the formatting like a computed value.
                if (funCalcValue == GlobalVar.ErrorValue)
                    return ScriptNameType.StringName;

                if (funCalcValue < 0)
                {
                    strParseresultB.Append("(0");
                    strParseresultB.Append(funCalcValue);
                    strParseresultB.Append(")");
                }
                else
                {
                    strParseresultB.Append(funCalcValue);
                }

                return ScriptNameType.StringName;
            }

            // Splits the contents of a "[table:field:var]" command. For "VAL[Item:Price:xxx]" the
            // steps give "Item:Price:xxx]", table "Item", then "Price:xxx]", field "Price", then
            // "xxx]", and var "xxx". The trailing ']' that ParseCommand adds ends the last piece.
            string substringA = commandB.ToString().Substring(secondindex + 1, commandB.Length - secondindex - 1);
            string tableName = GetBeforeString(substringA, ':', out secondindex);
            substringA = substringA.Substring(secondindex + 1, substringA.Length - secondindex - 1);
            string fieldName = GetBeforeString(substringA, ':', out secondindex);
            substringA = substringA.Substring(secondindex + 1, substringA.Length - secondindex - 1);
            string varName = GetBeforeString(substringA, ']', out secondindex);

            long scriptKeyValue;
            // A var with two more colons is an indirect key, for example "Shop:ItemId:xxx". The
            // key for "xxx" picks a row of Shop, and that row's ItemId cell, read as an integer,
            // becomes the row key for the outer table and field.
            if (varName.Contains(":"))
            {
                // table이 들어 있을 경우 처리
                string indirect1 = GetBeforeString(varName, ':', out secondindex);
                string indirect2Rest = varName.Substring(secondindex + 1, varName.Length - secondindex - 1);
                string indirect2 = GetBeforeString(indirect2Rest, ':', out secondindex);
                string indirect3 = indirect2Rest.Substring(secondindex + 1, indirect2Rest.Length - secondindex - 1);
                long table2KeyValue;
                if (GetScriptKeyValue(indirect3, KeyVarName, KeyValue, out table2KeyValue) == GlobalVar.ErrorValue)
                {
                    return ScriptNameType.StringName;
                }

                string csvData2 = CSVDataParser.Instance.GetCSVData(indirect1, indirect2, table2KeyValue);
                if (csvData2 == null)
                {
                    return ScriptNameType.StringName;
                }

                // The indirect cell must be a plain integer without a leading zero; anything else
                // ends the lookup with no result.
                if (!GetInt(csvData2, out KeyValue))
                {
                    return ScriptNameType.StringName;
                }

                scriptKeyValue = KeyValue;
            }
            else
            {
                if (GetScriptKeyValue(varName, KeyVarName, KeyValue, out scriptKeyValue) == GlobalVar.ErrorValue)
                {
                    return ScriptNameType.StringName;
                }
            }

            string csvData = CSVDataParser.Instance.GetCSVData(tableName, fieldName, scriptKeyValue);
            if (csvData == null)
            {
                return ScriptNameType.StringName;
            }

            // A VAL cell that is not a valid integer parses to 0, because the GetInt result is not
            // checked, so "0" is written.
            if (valuestring == "VAL")
            {
                long retScriptValue;
                GetInt(csvData, out retScriptValue);
                if (retScriptValue < 0)
                {
                    strParseresultB.Append("(0");
                    strParseresultB.Append(retScriptValue);
                    strParseresultB.Append(")");
                }
                else
                {
                    strParseresultB.Append(retScriptValue);
                }
            }
            else if (valuestring == "STR")
            {
                // For these two tables the cell is already the text to show. For all other tables
                // the cell is a key into the string table.
                if (tableName == "User" || tableName == "GuildName")
                {
                    strParseresultB.Append(csvData);
                }
                else
                {
                    strParseresultB.Append(GetStringData(csvData, "STR_STRING_KR"));
                }
            }
            else if (valuestring == "PIC")
            {
                // The cell is taken as an image name, and the ImageName type makes both callers
                // above return it alone.
                strParseresultB.Append(csvData);
                return ScriptNameType.ImageName;
            }
            return ScriptNameType.StringName;
        }
        
        /// <summary>
        /// Turns a var name into a CSV row key and returns that same key, or ErrorValue when the
        /// player lookup fails. A literal integer such as "1001" is its own key. "xxx" or anything
        /// containing "PASSEDVAL" means KeyValue. A name whose enum equals a nonzero KeyVarName
        /// also means KeyValue. Any other name reads player 0's data for that enum, with KeyValue
        /// as the key.
        /// </summary>
        long GetScriptKeyValue(string varName, long KeyVarName, long KeyValue, out long scriptKeyValue)
        {
            if (GetInt(varName, out scriptKeyValue))
            {
                // nothing	
            }
            else
            {
                if (varName == "xxx" || varName.Contains("PASSEDVAL"))
                {
                    scriptKeyValue = KeyValue;
                    return scriptKeyValue;
                }
                if (KeyVarName != 0)
                {
                    if (KeyVarName == CSVDataParser.Instance.GetEnum(varName))
                    {
                        scriptKeyValue = KeyValue;
                    }
                    else
                    {
                        scriptKeyValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue, CSVDataParser.Instance.GetEnum(varName));
                        if (scriptKeyValue == GlobalVar.ErrorValue)
                        {
                            return GlobalVar.ErrorValue;
                        }
                    }
                }
                else
                {
                    scriptKeyValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue, CSVDataParser.Instance.GetEnum(varName));
                    if (scriptKeyValue == GlobalVar.ErrorValue)
                    {
                        return GlobalVar.ErrorValue;
                    }
                }
            }
            return scriptKeyValue;
        }

        /// <summary>
        /// Returns null for a missing key or column without asking the table.
        /// </summary>
        public string GetStringData(string key, string varName)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(varName))
                return null;

            string result = m_StringTable.GetStringData(key, varName);
            return result;
        }

        /// <summary>
        /// Parses a long and also sets xxint to 0 on failure. Multi-digit text with a leading zero
        /// is refused, so "05" fails while "0" gives 0.
        /// </summary>
        bool GetInt(string str, out long xxint)
        {
            xxint = 0;
            if (string.IsNullOrEmpty(str))
                return false;

            // 0으로 시작하는 문자열은 int로 변환하지 않는다.
            if (str.Length > 1   &&   str.StartsWith("0"))
                return false; 

            try
            {
                bool result = long.TryParse(str, out xxint);

                return result;
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("exception   occur " + e);
                return false;          
            }
        }

        /// <summary>
        /// Returns the text before the first separator and reports its position, so "Item:Price"
        /// with ':' gives "Item" and 4. If the separator is absent, it returns null with -1.
        /// </summary>
        string GetBeforeString(string inputstring, char separator, out int firstOccur)
        {
            int prefirstOccur = 0;
            firstOccur = inputstring.IndexOf(separator, prefirstOccur);
            if (firstOccur == -1)
                return null;

            return inputstring.Substring(prefirstOccur, firstOccur);
        }

        // start와end사이의 자료를 리턴한다.
        public string GetSubString(char start, char end, string OriginStr)
        {
            int Pos1 = OriginStr.IndexOf( start, 0);
            if (Pos1 < 0)
                return null;

            int Pos2 = OriginStr.IndexOf( end, Pos1);
            if (Pos2 < 0)
                return null;

            return OriginStr.Substring(Pos1, Pos2 - Pos1 + 1);
        }

        /// <summary>
        /// Deletes delimited spans, delimiters included, one at a time from the left. For example,
        /// "{a}x{b}" becomes "x". After six deletions the loop stops, and any further spans stay.
        /// Null or empty input gives an empty string.
        /// </summary>
        public string GetDeleteString(char start, char end, string OriginStr)
        {
            if (OriginStr == null)
                return string.Empty;
            if (OriginStr.Length == 0)
                return string.Empty;
            string result = OriginStr;
            int TryCount = 0;
            while (GetDeleteString(start, end, OriginStr, out result))
            {
                ++TryCount;
                OriginStr = result; //현재 결과
                if (TryCount > 5)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Removes only the first span. It reports false, with the text unchanged, when either
        /// delimiter is missing.
        /// </summary>
        bool GetDeleteString(char start, char end, string OriginStr, out string resultStr)
        {
            int Pos1 = OriginStr.IndexOf(start, 0);
            if (Pos1 < 0)
            {
                resultStr = OriginStr;
                return false;
            }

            int Pos2 = OriginStr.IndexOf(end, Pos1);
            if (Pos2 < 0)
            {
                resultStr = OriginStr;
                return false;
            }

            resultStr = OriginStr.Remove(Pos1, Pos2 - Pos1 + 1);
            return true;
        }

        /// <summary>
        /// Measures text for a label. "{N}" splits it into lines, the height is the label height
        /// times the number of lines, and the width is that of the widest line after brace tags are
        /// removed, found by summing glyph advances. Margins are added last. Empty text returns
        /// width 0 and the plain label height, with no margins.
        /// </summary>
        public void GetParsingStrLength(string TarDesc, BitLabel lbl, out float width, out float height)
        {            
            // Height
            height = lbl.Position.height;

            // Width
            width = 0;
            if (string.IsNullOrEmpty(TarDesc))
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("TarDesc is null, " + lbl.name);
                return;
            }

            if (lbl.Skin == null && CSUtils.IsDebug())
            {
                Debug.LogError("skin is null");
            }

            string[] del = { "{N}" };
            // Empty pieces are dropped, so "a{N}{N}b" counts as two lines, not three.
            string[] result = TarDesc.Split(del, StringSplitOptions.RemoveEmptyEntries);
            if (result != null)
            {
                height = height * result.Length;

                float tmp = 0;
                for (int i = 0; i < result.Length; i++)
                {
                    tmp = 0;
                    string temp = GetDeleteString('{', '}', result[i]);
                    
                    if (temp != null)
                    {
                        for (int j = 0, size=temp.Length; j < size; ++j)
                        {
                            char c = temp[j];

                            CharacterInfo info;
                            if (lbl.Style.font.GetCharacterInfo(c, out info, lbl.Style.fontSize, lbl.Style.fontStyle))
                            {
                                tmp += info.advance;
                            }
                            else
                            {
                                // A glyph not yet rendered into the font texture has no info, so
                                // it is requested and measured again. A glyph still missing adds
                                // nothing to the width.
                                lbl.Style.font.RequestCharactersInTexture(c.ToString(), lbl.Style.fontSize, lbl.Style.fontStyle);
                                if (lbl.Style.font.GetCharacterInfo(c, out info, lbl.Style.fontSize, lbl.Style.fontStyle))
                                {
                                    tmp += info.advance;
                                }
                            }
                        }
                        width = Mathf.Max(width, tmp);
                    }
                }

                width = width + lbl.Style.margin.left + lbl.Style.margin.right;
                height = height + lbl.Style.margin.top + lbl.Style.margin.bottom;
            }
        }

        /// <summary>
        /// Same two-table lookup and one MakeString pass as GetStringFromUITable, but with no
        /// second '@' pass and no window. It returns null, rather than failing, when Init has not
        /// loaded the tables.
        /// </summary>
        public string GetStringFromUITable2(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
        {
            if (m_UIStringTable == null || m_StringTable == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }

            string strKey = m_UIStringTable.GetStringData(controlName, "UST_STR");
            if (strKey == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }
            string stringdataA = m_StringTable.GetStringData(strKey, "STR_STRING_KR");

            string result = MakeString(stringdataA, xxxpar, KeyVarName, KeyValue, out resultType);
            return result;
        }

        public string getStringFromRemoveLastNewline(StringBuilder strB)
        {
            // Removes the final Environment.NewLine.Length characters by length alone, changing
            // the caller's builder. A builder no longer than a newline is returned unchanged.
            if (strB.Length > Environment.NewLine.Length)
                return strB.Remove(strB.Length - Environment.NewLine.Length, Environment.NewLine.Length).ToString();
            else
                return strB.ToString();

        }


    }
}
