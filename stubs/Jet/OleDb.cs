// Stand-in for System.Data.OleDb (OleDbConnection, OleDbCommand, OleDbParameterCollection,
// OleDbParameter) with the Jet provider behind it. Mono's own System.Data.OleDb is not
// implemented; these types, compiled into the program, are used instead (CS0436).
// The database is the XML file described in JetStore.cs; writes are saved on Close.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JetStandIn;

namespace System.Data.OleDb
{
    /// <summary>
    /// Each open connection holds a loaded copy of the database, and commands run a small parsed
    /// subset of Jet SQL against it: CREATE TABLE and INSERT INTO with ? parameters, and SELECT *
    /// with an optional WHERE. Engine errors such as a missing file, table or field surface as
    /// InvalidOperationException, NotSupportedException or FileNotFoundException, where
    /// System.Data.OleDb raises OleDbException.
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        private string path;
        private bool dirty;
        internal DataSet Data;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ConnectionState State { get; private set; }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            path = JetStore.DataSource(connectionString);
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            Data = JetStore.Load(path);
            dirty = false;
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (State != ConnectionState.Open) return;
            if (dirty) JetStore.Save(Data, path);
            Data = null;
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        internal void MarkDirty()
        {
            dirty = true;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private const RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex CreateRx = new Regex(@"^CREATE\s+TABLE\s+\[?(?<table>\w+)\]?\s*\((?<cols>.*)\)$", Opts);
        private static readonly Regex ColumnRx = new Regex(@"^\[?(?<name>\w+)\]?\s+(?<type>\w+)(\s*\(\s*(?<len>\d+)[^)]*\))?", Opts);
        private static readonly Regex InsertRx = new Regex(@"^INSERT\s+INTO\s+\[?(?<table>\w+)\]?\s*(\((?<cols>[^)]*)\))?\s*VALUES\s*\((?<vals>.*)\)$", Opts);
        private static readonly Regex SelectRx = new Regex(@"^SELECT\s+\*\s+FROM\s+\[?(?<table>\w+)\]?(\s+WHERE\s+(?<where>.+))?$", Opts);
        private static readonly Regex CaseFnRx = new Regex(@"\G[LU]case\s*\(", RegexOptions.IgnoreCase);

        public OleDbCommand()
        {
            Parameters = new OleDbParameterCollection();
        }

        public OleDbCommand(string sql, OleDbConnection conn) : this()
        {
            CommandText = sql;
            Connection = conn;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public void Dispose()
        {
        }

        public int ExecuteNonQuery()
        {
            string sql = Statement();
            Match m = CreateRx.Match(sql);
            // A CREATE TABLE returns 0 here, where OleDb returns -1 for statements other than
            // UPDATE, INSERT and DELETE.
            if (m.Success) { CreateTable(m); return 0; }
            m = InsertRx.Match(sql);
            if (m.Success) { Insert(m); return 1; }
            // Any other statement, such as UPDATE or DELETE, throws here, where Jet would run it.
            throw new NotSupportedException("Statement not supported by the Jet stand-in: " + CommandText);
        }

        public DbDataReader ExecuteReader()
        {
            // Only SELECT * is matched, so column lists, joins and ORDER BY fail, and the result
            // is a DataTableReader over a copy of the matching rows rather than an
            // OleDbDataReader.
            Match m = SelectRx.Match(Statement());
            if (!m.Success)
                throw new NotSupportedException("Query not supported by the Jet stand-in: " + CommandText);
            return new DataTableReader(Select(m));
        }

        private string Statement()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open Connection.");
            return (CommandText ?? "").Trim().TrimEnd(';').Trim();
        }

        private DataTable Table(string name)
        {
            DataTable t = Connection.Data.Tables.Contains(name) ? Connection.Data.Tables[name] : null;
            if (t == null)
                throw new InvalidOperationException("The Microsoft Jet database engine cannot find the input table or query '" + name + "'.");
            return t;
        }

        private void CreateTable(Match m)
        {
            string name = m.Groups["table"].Value;
            if (Connection.Data.Tables.Contains(name))
                throw new InvalidOperationException("Table '" + name + "' already exists.");
            var table = new DataTable(name);
            foreach (string def in SplitTopLevel(m.Groups["cols"].Value))
            {
                Match c = ColumnRx.Match(def.Trim());
                if (!c.Success)
                    throw new NotSupportedException("Column definition not supported: " + def);
                // Every column is stored as a string whatever type the statement declares, unlike
                // Jet, which keeps numbers, dates and other types as such.
                DataColumn col = table.Columns.Add(c.Groups["name"].Value, typeof(string));
                string type = c.Groups["type"].Value.ToUpperInvariant();
                if (type == "VARCHAR" || type == "CHAR" || type == "TEXT" || type == "NVARCHAR" || type == "NCHAR")
                    col.MaxLength = c.Groups["len"].Success ? int.Parse(c.Groups["len"].Value, CultureInfo.InvariantCulture) : 255;
            }
            Connection.Data.Tables.Add(table);
            Connection.MarkDirty();
        }

        private void Insert(Match m)
        {
            DataTable table = Table(m.Groups["table"].Value);
            var names = new List<string>();
            if (m.Groups["cols"].Success)
                foreach (string n in SplitTopLevel(m.Groups["cols"].Value))
                    names.Add(n.Trim().Trim('[', ']'));
            else
                foreach (DataColumn dc in table.Columns)
                    names.Add(dc.ColumnName);

            List<string> vals = SplitTopLevel(m.Groups["vals"].Value);
            if (vals.Count != names.Count)
                throw new InvalidOperationException("Number of query values and destination fields are not the same.");

            DataRow row = table.NewRow();
            int p = 0;
            for (int i = 0; i < names.Count; i++)
            {
                DataColumn col = table.Columns[names[i]];
                if (col == null)
                    throw new InvalidOperationException("The INSERT INTO statement contains the unknown field name '" + names[i] + "'.");
                // Only ? placeholders are accepted, and each value is stored as its
                // invariant-culture string, where Jet also takes literal values in the statement.
                object value = ValueOf(vals[i].Trim(), ref p);
                string s = value as string;
                if (s == null && value != DBNull.Value)
                    s = Convert.ToString(value, CultureInfo.InvariantCulture);
                if (s != null && col.MaxLength >= 0 && s.Length > col.MaxLength)
                    throw new InvalidOperationException("The field is too small to accept the amount of data you attempted to add.");
                row[col] = (object)s ?? DBNull.Value;
            }
            table.Rows.Add(row);
            Connection.MarkDirty();
        }

        private object ValueOf(string token, ref int p)
        {
            if (token != "?")
                throw new NotSupportedException("Only ? parameters are supported as values: " + token);
            if (p >= Parameters.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");
            return Parameters[p++].Value ?? DBNull.Value;
        }

        private DataTable Select(Match m)
        {
            DataTable table = Table(m.Groups["table"].Value);
            string filter = m.Groups["where"].Success ? ToRowFilter(m.Groups["where"].Value) : "";
            // The WHERE text is evaluated as DataView RowFilter syntax after the rewrite below, so
            // Jet functions other than Lcase and Ucase are not translated.
            return new DataView(table, filter, "", DataViewRowState.CurrentRows).ToTable(table.TableName);
        }

        // Jet SQL condition -> DataView RowFilter: "x" -> 'x', Lcase(/Ucase( -> ( (the
        // comparison is case-insensitive anyway).
        private string ToRowFilter(string where)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < where.Length)
            {
                char c = where[i];
                if (c == '\'' || c == '"')
                {
                    var lit = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= where.Length)
                            throw new InvalidOperationException("Unterminated string in: " + where);
                        if (where[i] == c)
                        {
                            if (i + 1 < where.Length && where[i + 1] == c) { lit.Append(c); i += 2; continue; }
                            i++;
                            break;
                        }
                        lit.Append(where[i++]);
                    }
                    sb.Append(Quote(lit.ToString()));
                }
                else
                {
                    Match fn = (i == 0 || !(char.IsLetterOrDigit(where[i - 1]) || where[i - 1] == '_')) ? CaseFnRx.Match(where, i) : Match.Empty;
                    if (fn.Success)
                    {
                        sb.Append('(');
                        i += fn.Length;
                    }
                    else
                    {
                        sb.Append(c);
                        i++;
                    }
                }
            }
            return sb.ToString();
        }

        private static string Quote(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        // Splits on commas that are outside parentheses and quotes.
        private static List<string> SplitTopLevel(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            char quote = '\0';
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(s.Substring(start));
            return parts;
        }
    }

    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public int Count
        {
            get { return items.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return items[index]; }
        }

        public void Clear()
        {
            items.Clear();
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            var p = new OleDbParameter { ParameterName = name, Value = value };
            items.Add(p);
            return p;
        }
    }

    public sealed class OleDbParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }
}
