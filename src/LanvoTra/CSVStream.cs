#region Copyright

//=============================================================================
//				Slotgame Mobile Server
//=============================================================================
// 화일입력 모듈
//=============================================================================

#endregion // end of copyright region

#region Using

using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

#endregion // end of using region

namespace LanvoTra
{
    /// <summary>
    /// Loads a tab-separated UTF-16 text file into a table keyed by each row's first cell, with the
    /// header row giving each column name its position. The order of use is Init, then Load, then
    /// the Get methods.
    /// </summary>
    public class CSVStream
    {
        String _fileName;
        StreamReader _fileReader;
        string namerow;
        /// <summary>
        /// Maps each row key to every cell of that row, first cell included, so header positions
        /// index straight into the list.
        /// </summary>
        Dictionary<string, List<string>> _dicStreamTable = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keys in file order, kept alongside the dictionary because Dictionary enumeration order
        /// is not specified.
        /// </summary>
        List<string> _tablekeyList = new List<string>();
        /// <summary>
        /// Maps each header name to its zero-based column position.
        /// </summary>
        Dictionary<string, int> _dicColumnVarTable = new Dictionary<string, int>();

        public CSVStream()
        {

        }

        public void Add_DicStreamTable(string key, List<string> listValue)
        {
            // Dictionary.Add throws on a duplicate key before the list is touched, so the two
            // collections stay in step.
            _dicStreamTable.Add(key, listValue);
            _tablekeyList.Add(key);
        }

        public int Get_DicStreamTableCount()
        {
            return _dicStreamTable.Count;
        }

        public List<string> GetKeyList()
        {
            // Returns the internal list itself, so a caller's changes alter the stored key order.
            return _tablekeyList;
        }

        int _columnCount;
        public int ColumnCount
        {
            get
            {
                return _columnCount;
            }
            set
            {
                _columnCount = value;
            }
        }

        int _rowCount;
        public int RowCount
        {
            get
            {
                return _rowCount;
            }
            set
            {
                _rowCount = value;
            }
        }

        public String FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public StreamReader FileReader
        {
            get
            {
                return _fileReader;
            }
            set
            {
                _fileReader = value;
            }
        }

        #region Load
        public bool Load()
        {
            // 1. 파일 오픈!
            try
            {
                FileStream fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The file is decoded as UTF-16 little-endian.
                FileReader = new StreamReader(fileStream, System.Text.Encoding.Unicode);

                bool titleRow = true;
                String str = FileReader.ReadLine();	// 첫줄 읽어옴!
                // An empty file returns false and leaves the tables untouched.
                if (str == null)
                {	// nothing!
                    FileReader.Close();
                    fileStream.Close();
                    return false;
                }

                ColumnCount = 0;
                RowCount = 0;

                while (str != null)
                {
                    List<string> dataList = new List<string>();
                    string[] line = str.Split('\t');
                    int counter = 0;

                    foreach (string value in line)
                    {
                        if (titleRow == true)
                        {
                            // Header names map to positions; a repeated name keeps its first
                            // position.
                            AddColumnVar(value, counter);
                        }
                        else
                        {
                            dataList.Add(value);
                        }
                        counter++;
                    }
                    if (titleRow == true)
                    {
                        str = FileReader.ReadLine();
                        titleRow = false;
                        continue;
                    }

                    try
                    {
                        // A duplicate first cell throws; the row is logged and dropped, and
                        // loading goes on.
                        Add_DicStreamTable(line[0], dataList);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError("Key Duplication Error. " + e + " " + str);
                    }

                    // Ends as the cell count of the last data row read, not of the widest row.
                    ColumnCount = dataList.Count;

                    str = FileReader.ReadLine();
                }
                // Counts distinct keys in the dictionary. Load does not clear it, so rows from an
                // earlier Load without Init are included.
                RowCount = _dicStreamTable.Count;
                FileReader.Close();
                fileStream.Close();

                return true;

            }
            catch (Exception e)
            {
                // Any open or read failure, such as a missing file, lands here and returns false.
                UnityEngine.Debug.LogError("FileOpen Read Exception Handler: " + FileName + "  " + e.ToString());
                return false;
            }
        }

        public bool AddColumnVar(string str, int value)
        {
            if (_dicColumnVarTable.ContainsKey(str))
                return false;
            _dicColumnVarTable.Add(str, value);
            return true;
        }

        int GetColumnIntVar(string str)
        {
            if (_dicColumnVarTable.ContainsKey(str)) return _dicColumnVarTable[str];
            // Returning -1 makes GetStringData return null for an unknown column name.
            return -1;
        }

        public static long GetInt(string str)
        {
            try
            {
                // Non-numeric text such as "abc" throws FormatException and yields 0.
                return Convert.ToInt64(str);
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region string으로 받음

        public string GetStringData(string key, string varName)
        {
            if (_dicStreamTable.ContainsKey(key))
            {
                List<string> dataList = _dicStreamTable[key];
                int _index = GetColumnIntVar(varName);

                // Null covers a missing key, an unknown column name, or a row with fewer cells
                // than the header. Example: header "ID\tHP" and row "7\t120" give
                // GetStringData("7", "HP") = "120".
                if (dataList.Count <= _index || _index < 0) return null;
                return dataList[_index];
            }
            return null;
        }

        /// <summary>
        /// -1 means the cell is missing, while 0 can mean either zero or text that is not an
        /// integer.
        /// </summary>
        public long GetIntData(string key, string varName)
        {
            string str = GetStringData(key, varName);
            if (str != null)
                return GetInt(str);
            else
                return -1;
        }

        public bool Init(String str)
        {
            // Empties all three tables; Init returns true in every case and does not open the
            // file.
            _dicStreamTable.Clear();
            _tablekeyList.Clear();
            _dicColumnVarTable.Clear();

            FileName = str;
            return true;
        }
        #endregion
    }
}
