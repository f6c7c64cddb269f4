/*
 * Loads tab-delimited tables by name, parses each once into a Table of Rows keyed by integer id,
 * and caches the result per ConstantData instance. A subclass supplies the raw text through
 * GetTableData. GetTable, GetRow, GetData and the string indexer all go through the cache, so the
 * text for a name is fetched only on first use. Exceptions thrown while parsing in Table or Row
 * become a message for the static OnErrorEvent and leave null in the cache.
 */
using System;
using System.Collections.Generic;

namespace OBRERIX.CW.SharedLibrary
{
    public abstract class ConstantData
    {
        /// <summary>
        /// Static, so one handler receives errors from every ConstantData instance and from Table
        /// and Row. Each raise site checks it for null, so leaving it unset silences errors.
        /// </summary>
        public static Action<string> OnErrorEvent;

        /// <summary>
        /// Also holds null for a table whose parse failed, so that name is not fetched or parsed
        /// again.
        /// </summary>
        private Dictionary<string, Table> _tables = new Dictionary<string, Table>();

        #region 靜態資料
        /*靜態資料是tab-delimited的text
          每一張sheet就是一個tab-delimited的text，由GetTableData依表名取得
          反應在程式這邊的就是每個sheet做成一個C#的元素，儲存在class Table中*/
        //由sheet名稱當做key值
        /*而元素內容(class Table)如下
          第一行就是表格內第一行，應為合法的欄位名稱
          欄位中一定要有「編號」，為流水號，也必須是不重複、由int組成的字串
          所以從第二行開始，每一行就是一筆資料，以tab分隔每一個欄位
          ex:
          編號	AA	BB
          1	01	03
          2	02	04
          Table中的每一筆資料(class Row)以編號為key
          var data = gamedata.GetData("tableName", 編號, "欄位名稱");
          上方的例子:
          GetData("testTable",1,"AA") = 01;
          GetData("testTable",1,"BB") = 03;
          GetData("testTable",2,"BB") = 04;
          Row中以欄位名稱為key
        */

        public Table this[string tableName]
        {
            get
            {
                return GetTable(tableName);
            }
        }

        /// <summary>
        /// The base text is empty, so Table's constructor throws on the missing header line. A
        /// subclass has to return the table's text for any table to load.
        /// </summary>
        protected virtual string GetTableData(string tableName)
        {
            return string.Empty;
        }

        public Table GetTable(string tableName)
        {
            // Returns the cached entry even when it is null from an earlier failed parse.
            if (_tables.ContainsKey(tableName))
                return _tables[tableName];

            Table table = CreateTable(tableName, GetTableData(tableName));
            _tables.Add(tableName, table);
            return table;
        }

        public Row GetRow(string tableName, int row)
        {
            var table = GetTable(tableName);
            // A null table means the parse failed. The error is reported again here, and callers
            // get null, the same result as an unknown row id.
            if (table == null)
            {
                if (OnErrorEvent != null)
                    OnErrorEvent(string.Format("找不到Table({0})", tableName));
                return null;
            }

            return table.GetRow(row);
        }
        public string GetData(string tableName, int id, string column)
        {
            var table = GetTable(tableName);
            // A missing table gives an empty string, while Table.GetData returns null for a
            // missing row or value.
            if (table == null)
            {
                if (OnErrorEvent != null)
                    OnErrorEvent(string.Format("找不到Table({0})", tableName));
                return string.Empty;
            }

            return table.GetData(id, column);
        }

        private Table CreateTable(string tableName, string tableData)
        {
            try
            {
                return new Table(tableName, tableData);
            }
            catch (Exception e)
            {
                if (OnErrorEvent != null)
                    OnErrorEvent(e.ToString());
                return null;
            }
        }

        #endregion


        #region class

        public class Row
        {
            public string this[string columnName] { get { return GetData(columnName, null); } }

            private Dictionary<string, string> _columns = new Dictionary<string, string>();

            /// <summary>
            /// Splits data on tabs and pairs each value with the header name at the same position.
            /// Fewer values than names is allowed, and the trailing columns are then absent. More
            /// values than names, or a repeated header name, throws. For example, names [編號, AA,
            /// BB] and the line "1&lt;tab&gt;01" give 編號=1 and AA=01, with no BB.
            /// </summary>
            public Row(List<string> columnName, string data)
            {
                if (string.IsNullOrEmpty(data))
                    return;

                var columns = data.Split('\t');
                if (columns == null)
                    throw new Exception("找不到colums");

                for (int i = 0; i < columns.Length; i++)
                {
                    string val = columns[i];
                    if (i >= columnName.Count)
                        throw new Exception(string.Format("超過欄位名稱數量({0})", i));

                    string onecolumnName = columnName[i];
                    if (_columns.ContainsKey(onecolumnName))
                        throw new Exception(string.Format("重複的columnName({0})", onecolumnName));

                    // Empty values are kept as empty strings, so ContainColumnName is true for
                    // them while GetData still returns the default.
                    if (string.IsNullOrEmpty(val))
                        _columns.Add(onecolumnName, "");

                    else
                        _columns.Add(onecolumnName, val);

                }
            }

            public string GetData(string columnName, string defaultVal = null)
            {
                if (!_columns.ContainsKey(columnName))
                    return defaultVal;
                if (string.IsNullOrEmpty(_columns[columnName]))
                    return defaultVal;
                return _columns[columnName];
            }

            public bool ContainColumnName(string columnName)
            {
                return _columns.ContainsKey(columnName);
            }

            /// <summary>
            /// Returns true at the first listed column whose value is missing or empty and stops
            /// there. It returns false when no columns are listed. The error names the row by its
            /// nidColumnName value and is raised only when that name is given.
            /// </summary>
            public bool CheckColumnsValueEmpty(string nidColumnName, params string[] columnNames)
            {
                for (int i = 0; i < columnNames.Length; ++i)
                {
                    if (string.IsNullOrEmpty(GetData(columnNames[i])))
                    {
                        if (nidColumnName != null && OnErrorEvent != null)
                        {
                            OnErrorEvent("資料錯誤，沒有" + columnNames[i] + "欄位值，流水號：" + GetData(nidColumnName));
                        }
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion
        public class Table
        {
            public string TableName { get; private set; }
            /// <summary>
            /// SortedDictionary makes Rows enumerate in ascending id order, whatever order the
            /// lines came in.
            /// </summary>
            private SortedDictionary<int, Row> _rows = new SortedDictionary<int, Row>();
            public SortedDictionary<int, Row> Rows { get { return _rows; } }

            public Row this[int id] { get { return GetRow(id); } }
            public Table(string tableName, string data)
            {
                TableName = tableName;
                var lines = data.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                var columnName = new List<string>();
                for (int i = 0; i < lines.Length; ++i)
                {
                    string line = lines[i];
                    if (i == 0)
                    {
                        //第一行綁column名字
                        if (string.IsNullOrEmpty(line))
                            throw new Exception("沒有columnName資料");

                        var columnNames = line.Split('\t');
                        if (columnNames == null || columnNames.Length == 0)
                            throw new Exception("沒有columnName欄位資料");

                        // Strips every '#' from the first header name only, so a header starting
                        // "#編號" yields the name 編號.
                        columnNames[0] = columnNames[0].Replace("#", "");

                        foreach (string one in columnNames)
                        {
                            columnName.Add(one);
                        }
                    }
                    else
                    {
                        // An empty line, such as the one after a last line break, holds no row.
                        if (string.IsNullOrEmpty(line))
                            continue;

                        var row = new Row(columnName, line);
                        // Row is built before this lookup, so a malformed line fails first. A
                        // table with a header and no data rows parses without a 編號 column.
                        var nidIndex = columnName.FindIndex(x => x == "編號");
                        if (nidIndex < 0)
                            throw new Exception("找不到編號欄位");

                        // The id is looked up by header index among all fields, empty ones included,
                        // as Row reads them. For example, "1\t\t03" splits into ["1","","03"].
                        var fields = line.Split(new char[] { '\t' }, StringSplitOptions.None);
                        if (fields == null || nidIndex >= fields.Length)
                            throw new Exception("找不到colums");

                        // Convert.ToInt32 throws for an empty, non-numeric or out-of-range id, and
                        // that fails the whole table.
                        var nid = Convert.ToInt32(fields[nidIndex]);
                        // With a duplicate id the earlier row stays and each later one is only
                        // reported.
                        if (_rows.ContainsKey(nid))
                        {
                            if (OnErrorEvent != null)
                                OnErrorEvent(TableName + " 表出現重複 Row ID：" + nid + "\n後來的資料將無效！");
                        }
                        else
                        {
                            _rows.Add(nid, row);
                        }
                    }
                }
            }

            public Row GetRow(int row)
            {
                if (!_rows.ContainsKey(row))
                    return null;
                return _rows[row];
            }
            public string GetData(int row, string columnName)
            {
                Row _row = GetRow(row);
                if (_row == null)
                    return null;
                return _row.GetData(columnName, null);
            }
        }
    }
}
