/*
 * Provides static CSV helpers. Export writes a DataTable, or the visible columns and rows of a
 * DataGridView, as Shift_JIS text, with every field quoted and embedded quotes doubled. Import
 * fills an existing typed DataTable by mapping file fields to columns, by position or by header
 * name, converting each value to its column type and giving unmapped columns their defaults.
 * ImportAllColumns instead builds a new all-string table with columns col0, col1 and so on. Fields
 * are split on comma, semicolon or tab, but quotes are honoured during the split only when the
 * encoding is SJISEncoding. Import errors are shown in a message box, the rows read so far are
 * kept, and the table is then accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// CSVファイルの入出力を行うヘルパークラス
    /// </summary>
    public class CSV
    {
        /// <summary>
        /// SJISエンコーディング
        /// </summary>
        public static Encoding SJISEncoding { get; private set; }
        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        static CSV()
        {
            // Code page 932 is Shift_JIS, and both ExportAsSJIS overloads write with it.
            SJISEncoding = Encoding.GetEncoding(932);
        }

        /// <summary>
        /// SJISでデータテーブルをエクスポートします
        /// </summary>
        public static void ExportAsSJIS(string fileName, DataTable table)
        {
            // The append flag is false, so an existing file is overwritten.
            using (StreamWriter writer = new StreamWriter(fileName, false, SJISEncoding))
            {
                Export(writer, table);
            }
        }

        /// <summary>
        /// Shift_JISでデータグリッドをエクスポートします
        /// </summary>
        public static void ExportAsSJIS(string fileName, DataGridView grid)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, SJISEncoding))
            {
                Export(writer, grid);
            }
        }

        /// <summary>
        /// データテーブルをエクスポートします
        /// </summary>
        private static void Export(StreamWriter writer, DataTable table)
        {
            // Every field, including the headers, is wrapped in quotes regardless of its content.
            string quote = "\"";
            string colSeparator = ",";

            string line = "";

            foreach (DataColumn col in table.Columns)
            {
                // The header row uses each column's Caption, not its ColumnName.
                Append(ref line, col.Caption, quote, colSeparator);
            }

            // The substring drops the separator Append leaves after the last field. With no
            // columns, line is empty and Substring throws ArgumentOutOfRangeException.
            writer.WriteLine(line.Substring(0, line.Length - 1));
            // The debug trace shows the line with its trailing separator still attached.
            Debug.WriteLine(line);

            foreach (DataRow row in table.Rows)
            {
                line = string.Empty;
                foreach (DataColumn col in table.Columns)
                {
                    // DBNull formats as an empty string, so a null cell is written as "".
                    Append(ref line, row[col], quote, colSeparator);
                }

                writer.WriteLine(line.Substring(0, line.Length - 1));
                Debug.WriteLine(line);
            }

            writer.Flush();
        }


        /// <summary>
        /// Export runs only when DataSource is a DataTable or a DataView. Otherwise nothing is
        /// written, yet the calling overload has already created or emptied the file.
        /// </summary>
        private static void Export(StreamWriter writer, DataGridView grid)
        {
            string quote = "\"";
            string colSeparator = ",";

            string line = string.Empty;

            DataTable table = null;
            if ((grid != null) && (grid.DataSource is DataTable))
            {
                table = (DataTable)grid.DataSource;

            }
            else if ((grid != null) && (grid.DataSource is DataView))
            {
                // The table decides only whether to export; the values are read from the grid
                // cells.
                table = ((DataView)grid.DataSource).Table;

            }

            if (table != null)
            {
                foreach (DataGridViewColumn col in grid.Columns)
                {
                    // Hidden columns are skipped, as in the data rows.
                    if (!col.Visible)
                    {
                        continue;
                    }
                    Append(ref line, col.HeaderText, quote, colSeparator);
                }

                // If every column is hidden, line is empty and Substring throws
                // ArgumentOutOfRangeException.
                writer.WriteLine(line.Substring(0, line.Length - 1));
                Debug.WriteLine(line);

                foreach (DataGridViewRow row in grid.Rows)
                {
                    // The empty row for adding new rows holds no data.
                    if (row.IsNewRow)
                    {
                        continue;
                    }
                    line = string.Empty;
                    // An index is used so that row.Cells[i] matches grid.Columns[i].
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        DataGridViewColumn col = grid.Columns[i];
                        if (!col.Visible)
                        {
                            continue;
                        }
                        DataGridViewCell cell = row.Cells[i];
                        object value = null;
                        // Checkbox values are written as the column's CSVTrueValue or
                        // CSVFalseValue rather than as a bool.
                        if (col is DataGridViewCheckBoColumnEx)
                        {
                            DataGridViewCheckBoColumnEx check = col as DataGridViewCheckBoColumnEx;
                            bool isTrue = false;
                            // A value Convert.ToBoolean rejects, such as DBNull, throws and is
                            // treated as false.
                            try
                            {
                                isTrue = Convert.ToBoolean(cell.Value);
                            }
                            catch (Exception)
                            {
                                // ignore;
                            }
                            value = isTrue ? check.CSVTrueValue : check.CSVFalseValue;

                        }
                        else
                        {
                            // FormattedValue is the displayed text, so the cell's format settings
                            // carry into the file.
                            value = cell.FormattedValue;

                        }

                        Append(ref line, value, quote, colSeparator);

                    }

                    writer.WriteLine(line.Substring(0, line.Length - 1));
                    Debug.WriteLine(line);
                }

                writer.Flush();
            }
        }

        /// <summary>
        /// CSVファイルに行を書き込みます
        /// </summary>
        private static void Append(ref string line, object value, string quote, string colSeparator)
        {
            // A null value formats as an empty string. A value of a"b becomes the field "a""b"
            // followed by a separator.
            string str = string.Format("{0}", value);
            str = (str.Contains("\"") ? str.Replace("\"", "\"\"") : str);
            line += string.Format("{0}{1}{0}", quote, str) + colSeparator;
        }

        /// <summary>
        /// CSVファイルを読み込みます
        /// </summary>
        public static void Import(string fileName, DataTable table, bool firstRowContainsColumnNames)
        {
            // UTF-8 is not SJISEncoding, so this overload always takes the plain String.Split
            // path, which ignores quotes.
            Import(fileName, table, firstRowContainsColumnNames, Encoding.UTF8);
        }

        /// <summary>
        /// 行をCSVの列で分割します
        /// </summary>
        /// <param name="line">行</param>
        /// <param name="splitChars">分別する文字</param>
        /// <returns>分別後の文字列</returns>
        public static string[] Split(string line, params char[] splitChars)
        {
            // A null or empty line gives no fields at all, while String.Split on an empty line
            // gives one empty field.
            if (string.IsNullOrEmpty(line))
            {
                return new string[0];
            }
            List<string> list = new List<string>();
            bool inQuotes = false;
            string tmp = string.Empty;
            for (int i = 0; i < line.Length; i++)
            {
                bool isSplit = false;
                char c = line.Substring(i, 1).ToCharArray()[0];
                // Quote characters stay inside the field and are stripped later by RemoveQuotes.
                // For example, "a,b",c splits into "a,b" with its quotes, and c. A doubled quote
                // turns quoting off and then on again, so "x""y" stays one field.
                if (inQuotes)
                {
                    if (c == '"')
                        inQuotes = false;
                    else { }
                }
                else
                {
                    if (splitChars.Contains(c))
                        isSplit = true;
                    else if (c == '"')
                        inQuotes = true;
                }

                if (isSplit)
                {
                    list.Add(tmp);
                    tmp = string.Empty;
                }
                else
                {
                    tmp += c;
                }
            }
            // An empty last field is kept, so "a," gives two elements, a and an empty one.
            list.Add(tmp);
            return list.ToArray();
        }

        /// <summary>
        /// CSVファイルを読み込みます。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="table">読み込み先テーブル</param>
        /// <param name="firstRowContainsColumnNames">最初の行にカラム名が指定されているかどうか</param>
        /// <param name="enc">csvのエンコード</param>
        public static void Import(string fileName, DataTable table, bool firstRowContainsColumnNames, Encoding enc)
        {
            // The quote-aware Split is used only when enc is SJISEncoding.
            bool issj = (enc == SJISEncoding);

            using (StreamReader reader = new StreamReader(fileName, enc))
            {
                try
                {
                    string[] values;
                    string line;
                    // This maps a file field index to a table column name, and it is built from
                    // the first line read.
                    Dictionary<int, string> colMapping = new Dictionary<int, string>();
                    // It starts with every column, and the mapped ones are removed, leaving the
                    // columns that get their DefaultValue on each row.
                    List<string> lstMaster = new List<string>();//デフォルト値を代入するためのカラム名
                    foreach (DataColumn col in table.Columns)
                    {
                        lstMaster.Add(col.ColumnName);
                    }
                    while (!reader.EndOfStream)
                    {
                        line = reader.ReadLine();
                        // On the plain path a comma inside quotes still splits the field, so "a,b"
                        // becomes two fields.
                        values = (!issj) ? line.Split(new char[] { ',', ';', '\t' }) : Split(line, new char[] { ',', ';', '\t' });
                        RemoveQuotes(values);

                        // If the first line maps no column, the mapping is built again from the
                        // next line, and with headers that line is also skipped as a header.
                        if (colMapping.Count == 0)
                        {
                            GetColMapping(colMapping, firstRowContainsColumnNames, table, values);

                            foreach (string colName in colMapping.Values)
                            {
                                if (lstMaster.Contains(colName))
                                {
                                    lstMaster.Remove(colName);
                                }
                            }
                            // With headers, the header line is only used for mapping. Without
                            // them, the first line both sets the positional mapping and is
                            // imported as data.
                            if (firstRowContainsColumnNames)
                            {
                                continue;
                            }
                        }

                        DataRow newRow = table.NewRow();

                        foreach (KeyValuePair<int, string> pair in colMapping)
                        {
                            if (table.Columns.Contains(pair.Value))
                            {
                                try
                                {
                                    // A line shorter than the mapping makes values[pair.Key]
                                    // throw. The empty catch leaves that column as NewRow set it.
                                    SetValue(newRow, pair.Value, values[pair.Key], table.Columns[pair.Value].DataType);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // Only columns no file field feeds are checked, and a DBNull there is
                        // replaced by the column's DefaultValue.
                        if (lstMaster.Count > 0)
                        {
                            foreach (string colName in lstMaster)
                            {
                                object factor = newRow[colName];
                                if ((factor == null) || (factor is System.DBNull))
                                {
                                    newRow[colName] = table.Columns[colName].DefaultValue;
                                }
                            }

                        }

                        // A constraint failure here falls to the outer catch, which stops the
                        // import; rows added before it stay in the table.
                        table.Rows.Add(newRow);
                    }
                }
                catch (Exception ex)
                {
                    // Reading stops at the first uncaught error, and the message shows only the
                    // exception's text.
                    MsgBox.ShowError(string.Format("マスタの読み込み中にエラーが発生しました。\r\n{0}", ex.Message));
                }
                // This runs even after an error, so every imported row is left in the Unchanged
                // state.
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// CSVファイルを読み込みます。全てのカラムを作成して、CSVの内容を取り込む
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="firstRowContainsColumnNames">最初の行にカラム名が指定されているかどうか</param>
        /// <param name="enc">csv文字コード</param>
        public static DataTable ImportAllColumns(string fileName, bool firstRowContainsColumnNames, Encoding enc)
        {
            // When DBStatic.IsNullOrDBNullOrEmptyString accepts the name, null is returned and no
            // file is opened.
            if (DBStatic.IsNullOrDBNullOrEmptyString(fileName))
            {
                return null;
            }
            // return value
            DataTable retValue = new DataTable();
            bool issj = (enc == SJISEncoding);
            using (StreamReader reader = new StreamReader(fileName, enc))
            {
                try
                {
                    // initialize flag
                    bool isColumn = true;
                    // Loop every line
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        string[] values = (!issj) ? line.Split(new char[] { ',', ';', '\t' }) : Split(line, new char[] { ',', ';', '\t' });
                        RemoveQuotes(values);

                        // With headers, the first line creates one string column per field, named
                        // col0, col1 and so on, with the header text as its Caption.
                        if (isColumn && firstRowContainsColumnNames)
                        {
                            // add Columns for each values
                            int i = 0;
                            for (; i < values.Length; i++)
                            {
                                string val = values[i];
                                string colName = string.Format("col{0}", i);
                                DataColumn col = new DataColumn(colName, typeof(string));
                                col.Caption = val;
                                retValue.Columns.Add(col);
                            }
                            // disable for next line
                            isColumn = false;
                        }
                        else
                        {
                            // Add Rows for each values
                            DataRow newRow = retValue.NewRow();
                            int i = 0;
                            for (; i < values.Length; i++)
                            {
                                string colName = string.Format("col{0}", i);
                                // A row longer than the current column count adds columns as
                                // needed. For example, a two-field header followed by a
                                // three-field row adds col2, with its name as caption. Shorter
                                // rows leave the remaining columns DBNull.
                                if (retValue.Columns.Count <= i)
                                {
                                    // make column if it isn't created yet
                                    DataColumn col = new DataColumn(colName, typeof(string));
                                    col.Caption = colName;
                                    retValue.Columns.Add(col);
                                }
                                // set value to column
                                SetValue(newRow, colName, values[i], typeof(string));
                            }
                            retValue.Rows.Add(newRow);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The rows read before the error are still returned.
                    MsgBox.ShowError(string.Format("CSVファイルの読み込み中にエラーが発生しました。\r\n{0}", ex.Message));
                }
                // All rows end up Unchanged, which also happens after an error.
                retValue.AcceptChanges();
            }
            return retValue;
        }

        /// <summary>
        /// CSVの文字列配列に入っているクォートをとる
        /// </summary>
        private static void RemoveQuotes(string[] values)
        {
            // The array is changed in place, so callers read the stripped values from the same
            // array.
            for (int i = 0; i < values.Length; i++)
            {
                // Only a value that both starts and ends with a quote is stripped, and the doubled
                // quotes inside it become single, for example "ab""c" gives ab"c.
                if (((values[i] != null) && (values[i].Length >= 2)) && (((values[i].Substring(0, 1) == "\"") && (values[i].Substring(values[i].Length - 1, 1) == "\"")) ))
                {
                    // strが""で囲まれていたらはずす
                    values[i] = values[i].Substring(1, values[i].Length - 2).Replace("\"\"", "\"");
                }
            }
        }

        /// <summary>
        /// Without headers, field i maps to table column i, for as many fields as both the line and
        /// the table have. With headers, each header name maps to the table column of the same
        /// name, and names with no such column are dropped.
        /// </summary>
        private static void GetColMapping(Dictionary<int, string> colMapping, bool firstRowContainsColumnNames, DataTable table, string[] values)
        {
            if (!firstRowContainsColumnNames)
            {
                for (int i = 0; i < values.Length && i < table.Columns.Count; ++i)
                {
                    colMapping.Add(i, table.Columns[i].ColumnName);
                }
            }
            else
            {
                Regex regex = new Regex(@"^.+\(([0-9]+)\)$");
                Dictionary<string, int> colMaker = new Dictionary<string, int>();
                for (int i = 0; i < values.Length; ++i)
                {
                    string value = values[i];
                    // Repeated header names get a suffix. For example, the header A,A,A is looked
                    // up as A, "A (2)" and "A (3)", because the count is keyed by the unsuffixed
                    // name.
                    if (colMaker.ContainsKey(value))
                    {
                        colMaker[value]++;
                        value = string.Format("{0} ({1})", value, colMaker[value]);
                    }
                    else
                    {
                        colMaker[value] = 1;
                    }

                    if (table.Columns.Contains(value))
                    {
                        colMapping.Add(i, value);
                    }
                }
            }
        }

        private static void SetValue(DataRow row, string colName, string value, Type dataType)
        {
            // DBNull is the result for any column type not handled below, and for a DateTime the
            // Wareki parser rejects.
            object setValue = DBNull.Value;

            if (dataType == typeof(string))
            {
                // String columns also turn escaped control characters into real ones.
                setValue = ReplaceControlChars(value);
            }
            else if (dataType == typeof(bool))
            {
                setValue = GetBooleanValue(value);
            }
            else if (dataType == typeof(int))
            {
                setValue = GetIntValue(value);
            }
            else if (dataType == typeof(decimal))
            {
                setValue = GetDecimalValue(value);
            }
            else if (dataType == typeof(DateTime))
            {
                DateTime date = DateTime.Now;
                if (Wareki.TryParse(value, out date))
                {
                    setValue = date;
                }
            }
            row[colName] = setValue;
        }


        private static object GetDecimalValue(string value)
        {
            decimal val;
            if (decimal.TryParse(value, out val))
            {
                return val;
            }
            else
            {
                return DBNull.Value;
            }
        }

        private static object GetIntValue(string value)
        {
            int val;
            if (int.TryParse(value, out val))
            {
                return val;
            }
            else
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Text that bool.TryParse accepts is used as is. Otherwise the value is true unless its
        /// first letter is f or F, so "no", "0" and an empty string all give true.
        /// </summary>
        private static object GetBooleanValue(string value)
        {
            bool val;

            if (bool.TryParse(value, out val))
            {
                return val;
            }
            else
            {
                val = true;
                if ((value != null) && (value.Length > 0))
                {
                    if (value.Substring(0, 1).ToLower() == "f")
                        val = false;
                    else if (value.Substring(0, 1).ToLower() == "t")
                        val = true;
                }
            }
            return val;
        }

        private static string ReplaceControlChars(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Two-character sequences such as a backslash followed by n become the real control
            // character, for example the text a\nb becomes a, a newline, then b.
            return value.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");
        }
    }
}
