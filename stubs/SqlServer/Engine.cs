// Stand-in for SQL Server, used by the tests and the example only; the real database belongs to the host ERP.
// Runs the SQL on SQLite (Mono.Data.Sqlite): T-SQL rewrites, procedures from db/proc, result typing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>An error reported to the client as a SQL error (class 16).</summary>
    class SqlError : Exception
    {
        public SqlError(string message) : base(message) { }
    }

    class Proc
    {
        public List<string> Params = new List<string>();
        public List<string> Body;
    }

    /// <summary>The SQLite file made fresh at each start, and the procedures.</summary>
    class Database
    {
        /// <summary>
        /// Each Database gets a new file in the temp folder, so nothing survives a restart, unlike
        /// a SQL Server database, which persists.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "sqlserver-stub-" + Guid.NewGuid().ToString("N") + ".db");
        public readonly Dictionary<string, Proc> Procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);

        public Database(string sqlDir)
        {
            if (!Directory.Exists(sqlDir)) throw new DirectoryNotFoundException("SQL folder not found: " + sqlDir);
            using (var c = Open())
            {
                using (var cmd = new SqliteCommand("pragma journal_mode=WAL", c)) cmd.ExecuteNonQuery();
                foreach (var f in Directory.GetFiles(sqlDir, "*.sql").OrderBy(Path.GetFileName, StringComparer.Ordinal))
                {
                    try { using (var cmd = new SqliteCommand(File.ReadAllText(f), c)) cmd.ExecuteNonQuery(); }
                    catch (SqliteException e) { throw new InvalidDataException(Path.GetFileName(f) + ": " + SqlSession.Message(e), e); }
                }
            }
            string procDir = Path.Combine(sqlDir, "proc");
            if (!Directory.Exists(procDir)) return;
            foreach (var f in Directory.GetFiles(procDir, "*.sql"))
            {
                var text = File.ReadAllText(f);
                int nl = text.IndexOf('\n');
                string first = nl < 0 ? text : text.Substring(0, nl);
                var p = new Proc { Body = SqlSession.Split(text) };
                var m = Regex.Match(first, @"^\s*--\s*params\s*:(.*)$", RegexOptions.IgnoreCase);
                if (m.Success)
                    p.Params = m.Groups[1].Value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0)
                        .Select(s => s.StartsWith("@") ? s : "@" + s).ToList();
                Procs[Path.GetFileNameWithoutExtension(f)] = p;
            }
        }

        public SqliteConnection Open()
        {
            var c = new SqliteConnection("Data Source=" + file);
            c.Open();
            using (var cmd = new SqliteCommand("pragma busy_timeout=10000", c)) cmd.ExecuteNonQuery();
            return c;
        }

        public void Delete()
        {
            foreach (var s in new[] { "", "-wal", "-shm" })
                try { File.Delete(file + s); } catch (Exception) { }
        }
    }

    /// <summary>The SQL side of one TDS connection: its own SQLite connection and transaction.</summary>
    class SqlSession : IDisposable
    {
        const RegexOptions RX = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex ExecRx = new Regex(@"^\s*exec(?:ute)?\s+([^\s,]+)\s*(.*?)\s*$", RX);
        static readonly Regex ReturnRx = new Regex(@"^\s*return\b\s*(.*?)\s*$", RX);
        /// <summary>
        /// This one shape of INFORMATION_SCHEMA.COLUMNS query, with a literal table name, is
        /// answered from the table's columns, and other queries on the view go on to SQLite, while
        /// SQL Server answers any query on that view.
        /// </summary>
        static readonly Regex InfoRx = new Regex(@"^\s*select\s+column_name\s*,\s*data_type\s+from\s+information_schema\s*\.\s*columns\s+where\s+table_name\s*=\s*\u0001(\d+)\u0001\s*(?:order\s+by\s+ordinal_position\s*)?$", RX);
        static readonly Regex DeleteRx = new Regex(@"^(\s*delete)\s+(?!from\b)", RX);
        /// <summary>
        /// TOP becomes a LIMIT only for a literal count; SQL Server also takes a variable or
        /// expression in parentheses and TOP n PERCENT, which pass through unchanged here.
        /// </summary>
        static readonly Regex TopRx = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s*\(?\s*(\d+)\s*\)?\s+", RX);
        static readonly Regex IsNullRx = new Regex(@"\bisnull\s*\(", RX);
        /// <summary>
        /// GETDATE becomes SQLite's local time text to the whole second, while SQL Server's
        /// datetime keeps fractions of a second.
        /// </summary>
        static readonly Regex GetDateRx = new Regex(@"\bgetdate\s*\(\s*\)", RX);
        static readonly Regex DmlRx = new Regex(@"^\s*(insert|update|delete|replace)\b", RX);
        static readonly Regex ParamRx = new Regex(@"(?<![\w@])@\w+");
        static readonly MethodInfo GetSQLiteType = typeof(SqliteDataReader).GetMethod("GetSQLiteType", BindingFlags.NonPublic | BindingFlags.Instance);
        static FieldInfo affinityField;

        readonly Database db;
        readonly SqliteConnection conn;
        long tranId;
        bool inTran;

        public SqlSession(Database db) { this.db = db; conn = db.Open(); }

        public void Dispose() => conn.Dispose();

        /// <summary>RESETCONNECTION of a pooled connection: roll back what the previous user left open.</summary>
        public void Reset()
        {
            if (inTran) EndTran("rollback");
        }

        public void Batch(string sql, TdsWriter w)
        {
            try
            {
                // Statements are cut only at ';', so statements with no ';' between them stay a
                // single statement, while SQL Server needs no separator.
                Run(Split(sql), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), w, TdsWriter.DONE);
                w.Done(TdsWriter.DONE, 0, 0, 0);
            }
            catch (Exception e) when (!(e is IOException))
            {
                // Any error ends the rest of the batch here, while SQL Server goes on after many
                // statement-level errors unless XACT_ABORT is on.
                w.Error(Message(e));
                w.Done(TdsWriter.DONE, TdsWriter.ERROR, 0, 0);
            }
        }

        public void Rpc(string name, List<KeyValuePair<string, object>> args, TdsWriter w, bool last)
        {
            try
            {
                if (Regex.IsMatch(name, @"^(sys\.)?sp_executesql$", RegexOptions.IgnoreCase))
                {
                    var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (var a in args.Skip(2)) ps[a.Key.StartsWith("@") ? a.Key : "@" + a.Key] = a.Value;
                    Run(Split(args.Count > 0 ? args[0].Value as string ?? "" : ""), ps, w, TdsWriter.DONEINPROC);
                    w.ReturnStatus(0);
                    w.Done(TdsWriter.DONEPROC, last ? 0 : TdsWriter.MORE, 0, 0);
                }
                else Call(name, args, w, last ? 0 : TdsWriter.MORE);
            }
            catch (Exception e) when (!(e is IOException))
            {
                w.Error(Message(e));
                w.Done(TdsWriter.DONEPROC, TdsWriter.ERROR | (last ? 0 : TdsWriter.MORE), 0, 0);
            }
        }

        public static string Message(Exception e)
        {
            if (e is SqliteException) return Regex.Replace(e.Message, @"^SQLite error\s*", "").Trim();
            return e is SqlError ? e.Message : e.GetType().Name + ": " + e.Message;
        }

        // ---- transactions (TDS transaction manager requests) ----

        public void TransactionRequest(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            int type = r.UShort();
            // Only begin, commit and rollback requests are served; others, such as saving a
            // transaction point, throw here though SQL Server supports them.
            if (type == 5) { r.Byte(); r.BVarChar(); Begin(w); } // TM_BEGIN_XACT: isolation level, name
            else if (type == 7 || type == 8) // TM_COMMIT_XACT / TM_ROLLBACK_XACT: name, flags, [begin a new one]
            {
                r.BVarChar();
                bool begin = !r.Eof && (r.Byte() & 1) != 0;
                if (inTran) EndTran(type == 7 ? "commit" : "rollback");
                w.EnvChange(type == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(tranId));
                if (begin) Begin(w);
            }
            else throw new SqlError("Transaction request " + type + " is not supported.");
            w.Done(TdsWriter.DONE, 0, 0, 0);
        }

        void Begin(TdsWriter w)
        {
            if (inTran) throw new SqlError("A transaction is already open on this connection.");
            using (var cmd = new SqliteCommand("begin", conn)) cmd.ExecuteNonQuery();
            inTran = true;
            w.EnvChange(8, BitConverter.GetBytes(++tranId), new byte[0]);
        }

        void EndTran(string sql)
        {
            try { using (var cmd = new SqliteCommand(sql, conn)) cmd.ExecuteNonQuery(); inTran = false; }
            catch (SqliteException) when (sql == "rollback") { inTran = false; } // nothing open any more
        }

        // ---- statements ----

        /// <summary>Runs statements, writing result sets and done tokens; returns the status of a 'return', else null.</summary>
        int? Run(List<string> stmts, Dictionary<string, object> ps, TdsWriter w, int done)
        {
            foreach (var stmt in stmts)
            {
                var lits = new List<string>();
                string code = Mask(stmt, lits);
                Match m;
                if ((m = ExecRx.Match(code)).Success)
                {
                    var args = new List<KeyValuePair<string, object>>();
                    if (m.Groups[2].Value.Length > 0)
                        foreach (var a in m.Groups[2].Value.Split(','))
                        {
                            var named = Regex.Match(a, @"^\s*(@\w+)\s*=(.*)$");
                            args.Add(new KeyValuePair<string, object>(named.Success ? named.Groups[1].Value : "",
                                Literal(named.Success ? named.Groups[2].Value : a, lits, ps)));
                        }
                    Call(m.Groups[1].Value, args, w, TdsWriter.MORE);
                    continue;
                }
                if ((m = ReturnRx.Match(code)).Success)
                {
                    if (m.Groups[1].Value.Length == 0) return 0;
                    var rows = Query("select " + Unmask(m.Groups[1].Value, lits), ps, code, out _);
                    var v = rows.Count > 0 ? rows[0][0] : null;
                    return v == null ? 0 : System.Convert.ToInt32(v is string s ? decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture) : v);
                }
                if ((m = InfoRx.Match(code)).Success)
                {
                    string table = lits[int.Parse(m.Groups[1].Value)];
                    var rows = Query("select name, type from pragma_table_info(@t) order by cid",
                        new Dictionary<string, object> { { "@t", table.Substring(1, table.Length - 2).Replace("''", "'") } }, "@t", out _);
                    var cols = new[] { new Column { Name = "column_name", Type = ColType.NVarChar }, new Column { Name = "data_type", Type = ColType.NVarChar } };
                    var result = rows.Select(r => new object[] { r[0], SqlTypeName(r[1] as string) }).ToList();
                    w.Result(cols, result);
                    w.Done(done, TdsWriter.MORE | TdsWriter.COUNT, 0xC1, result.Count);
                    continue;
                }
                code = DeleteRx.Replace(code, "$1 from ");
                if ((m = TopRx.Match(code)).Success) code = TopRx.Replace(code, "$1") + " limit " + m.Groups[2].Value;
                code = IsNullRx.Replace(code, "ifnull(");
                code = GetDateRx.Replace(code, "datetime('now','localtime')");
                string sql = Unmask(code, lits);
                string[] decl;
                var data = Query(sql, ps, code, out decl);
                if (decl != null)
                {
                    var cols = Type(data, decl);
                    w.Result(cols, data);
                    w.Done(done, TdsWriter.MORE | TdsWriter.COUNT, 0xC1, data.Count);
                }
                else if (DmlRx.IsMatch(code)) w.Done(done, TdsWriter.MORE | TdsWriter.COUNT, 0xC3, (int)data[0][0]);
                else w.Done(done, TdsWriter.MORE, 0xC3, 0);
            }
            return null;
        }

        void Call(string name, List<KeyValuePair<string, object>> args, TdsWriter w, int status)
        {
            name = name.Split('.').Last().Trim('[', ']');
            // Procedures come only from the files read at start, since CREATE PROCEDURE is not
            // handled here as it is by SQL Server.
            if (!db.Procs.TryGetValue(name, out var p)) throw new SqlError("Could not find stored procedure '" + name + "'.");
            var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // A parameter not passed stays null here; SQL Server rejects such a call unless the
            // procedure declares a default.
            foreach (var n in p.Params) ps[n] = null;
            int pos = 0;
            foreach (var a in args)
            {
                if (a.Key.Length > 0) ps[a.Key.StartsWith("@") ? a.Key : "@" + a.Key] = a.Value;
                else if (pos < p.Params.Count) ps[p.Params[pos++]] = a.Value;
                else throw new SqlError("Procedure " + name + " has too many arguments specified.");
            }
            int? rv = Run(p.Body, ps, w, TdsWriter.DONEINPROC);
            w.ReturnStatus(rv ?? 0);
            w.Done(TdsWriter.DONEPROC, status, 0, 0);
        }

        /// <summary>Executes one statement. Rows come back raw (long, double, string, byte[], null);
        /// decl gets the declared column types when it returns columns, else the only row holds the changed-row count.</summary>
        List<object[]> Query(string sql, Dictionary<string, object> ps, string code, out string[] decl)
        {
            using (var cmd = new SqliteCommand(sql, conn))
            {
                // An @name with no value given is bound as NULL, where SQL Server fails with a
                // "must declare the scalar variable" error.
                foreach (Match pm in ParamRx.Matches(code))
                    if (!cmd.Parameters.Contains(pm.Value))
                        cmd.Parameters.Add(new SqliteParameter(pm.Value, ps.TryGetValue(pm.Value, out var v) ? ToSqlite(v) : DBNull.Value));
                using (var r = cmd.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    if (r.FieldCount == 0) { decl = null; rows.Add(new object[] { r.RecordsAffected }); return rows; }
                    decl = Enumerable.Range(0, r.FieldCount).Select(i => r.GetName(i) + "\0" + r.GetDataTypeName(i)).ToArray();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = Raw(r, i);
                        rows.Add(row);
                    }
                    return rows;
                }
            }
        }

        /// <summary>The value as SQLite stores it (Mono.Data.Sqlite would convert it by the declared type).</summary>
        static object Raw(SqliteDataReader r, int i)
        {
            var t = GetSQLiteType.Invoke(r, new object[] { i });
            affinityField = affinityField ?? t.GetType().GetField("Affinity", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            switch ((TypeAffinity)affinityField.GetValue(t))
            {
                case TypeAffinity.Int64: return r.GetInt64(i);
                case TypeAffinity.Double: return r.GetDouble(i);
                case TypeAffinity.Text: return r.GetString(i);
                case TypeAffinity.Blob:
                    var b = new byte[r.GetBytes(i, 0, null, 0, 0)];
                    r.GetBytes(i, 0, b, 0, b.Length);
                    return b;
                default: return null;
            }
        }

        static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case byte _: case short _: case int _: return Convert.ToInt64(v);
                case float f: return (double)f;
                case decimal d: return (double)d;
                case DateTime dt: return dt.ToString(dt.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case Guid g: return g.ToString();
                case TimeSpan ts: return ts.ToString();
                default: return v;
            }
        }

        static object Literal(string arg, List<string> lits, Dictionary<string, object> ps)
        {
            arg = arg.Trim();
            var m = Regex.Match(arg, "^\u0001(\\d+)\u0001$");
            if (m.Success) { var s = lits[int.Parse(m.Groups[1].Value)]; return s.Substring(1, s.Length - 2).Replace("''", "'"); }
            if (arg.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
            if (arg.StartsWith("@") && ps.TryGetValue(arg, out var v)) return v;
            if (long.TryParse(arg, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var l)) return l;
            if (decimal.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            throw new SqlError("Incorrect syntax near '" + Unmask(arg, lits) + "'.");
        }

        // ---- result column types ----

        static Column[] Type(List<object[]> rows, string[] decl)
        {
            var cols = new Column[decl.Length];
            for (int i = 0; i < cols.Length; i++)
            {
                var parts = decl[i].Split('\0');
                var c = cols[i] = new Column { Name = parts[0] };
                var m = Regex.Match(parts[1].ToLowerInvariant(), @"^\s*([a-z_ ]*?)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?\s*$");
                string name = m.Success ? m.Groups[1].Value : parts[1].ToLowerInvariant();
                if (name.Length == 0) c.Type = Infer(rows, i);
                else
                {
                    c.Type = MapType(name);
                    if (name.EndsWith("money")) { c.Prec = 19; c.Scale = 4; }
                    if (c.Type == ColType.Decimal && m.Groups[2].Success)
                    {
                        c.Prec = (byte)Math.Min(38, Math.Max(1, int.Parse(m.Groups[2].Value)));
                        c.Scale = (byte)Math.Min(c.Prec, m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0);
                    }
                }
                if (c.Type == ColType.Int && rows.Any(r => Conv(r[i], ColType.BigInt) is long l && (l < int.MinValue || l > int.MaxValue)))
                    c.Type = ColType.BigInt;
                foreach (var r in rows) r[i] = Conv(r[i], c.Type);
                // Text is sent as nvarchar(max) only when some value passes 4000 characters, not
                // by the declared type as SQL Server reports it.
                c.Max = c.Type == ColType.NVarChar && rows.Any(r => r[i] is string s && s.Length > 4000);
            }
            return cols;
        }

        static ColType MapType(string name)
        {
            switch (name)
            {
                case "bit": case "bool": case "boolean": return ColType.Bit;
                // smallint and tinyint columns come back as int, while SQL Server returns each as
                // its own type.
                case "int": case "integer": case "smallint": case "tinyint": return ColType.Int;
                case "bigint": return ColType.BigInt;
                case "float": case "real": case "double": case "double precision": return ColType.Float;
                case "decimal": case "numeric": case "money": case "smallmoney": return ColType.Decimal;
                // date, smalldatetime and datetime2 columns all come back as datetime, while SQL
                // Server keeps each type.
                case "datetime": case "date": case "smalldatetime": case "datetime2": return ColType.DateTime;
                // Any other declared type, char and varchar included, comes back as nvarchar,
                // where SQL Server returns the declared type.
                default: return ColType.NVarChar;
            }
        }

        static string SqlTypeName(string declared)
        {
            string name = Regex.Match((declared ?? "").ToLowerInvariant(), @"^\s*([a-z_ ]*?)\s*(\(|$)").Groups[1].Value;
            if (new[] { "int", "bigint", "bit", "float", "decimal", "money", "datetime", "nvarchar", "varchar" }.Contains(name)) return name;
            return MapType(name).ToString().ToLowerInvariant();
        }

        static ColType Infer(List<object[]> rows, int i)
        {
            var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
            if (vals.Count == 0 || vals.Any(v => !(v is long) && !(v is double))) return ColType.NVarChar;
            if (vals.Any(v => v is double)) return ColType.Float;
            return vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColType.Int : ColType.BigInt;
        }

        static object Conv(object v, ColType t)
        {
            if (v == null) return null;
            var inv = CultureInfo.InvariantCulture;
            // A value that cannot be converted becomes null, where SQL Server raises a conversion
            // error.
            try
            {
                if (v is byte[] bytes) v = Encoding.UTF8.GetString(bytes);
                if (t == ColType.NVarChar) return v is double d ? d.ToString("R", inv) : System.Convert.ToString(v, inv);
                if (t == ColType.DateTime)
                    return v is string s ? DateTime.Parse(s, inv, DateTimeStyles.AllowWhiteSpaces) : (object)null;
                if (v is string str)
                {
                    str = str.Trim();
                    if (bool.TryParse(str, out var b)) v = b ? 1L : 0L;
                    else if (long.TryParse(str, NumberStyles.Integer, inv, out var l)) v = l;
                    else if (t == ColType.Decimal) v = decimal.Parse(str, NumberStyles.Float, inv);
                    else v = double.Parse(str, NumberStyles.Float, inv);
                }
                switch (t)
                {
                    case ColType.Bit: return System.Convert.ToDouble(v, inv) != 0;
                    case ColType.Int: return v is double di ? (int)Math.Truncate(di) : System.Convert.ToInt32(v, inv);
                    case ColType.BigInt: return v is double dl ? (long)Math.Truncate(dl) : System.Convert.ToInt64(v, inv);
                    case ColType.Float: return System.Convert.ToDouble(v, inv);
                    default: return System.Convert.ToDecimal(v, inv);
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { return null; }
        }

        // ---- text handling ----

        /// <summary>Splits on ';' outside quotes/brackets and drops comments.</summary>
        public static List<string> Split(string sql)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i], next = i + 1 < sql.Length ? sql[i + 1] : '\0';
                if (ch == '\'' || ch == '"' || ch == '[')
                {
                    int j = Close(sql, i);
                    sb.Append(sql, i, j - i + 1);
                    i = j;
                }
                else if (ch == '-' && next == '-')
                {
                    while (i + 1 < sql.Length && sql[i + 1] != '\n') i++;
                    sb.Append(' ');
                }
                else if (ch == '/' && next == '*')
                {
                    int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = j < 0 ? sql.Length : j + 1;
                    sb.Append(' ');
                }
                else if (ch == ';') { list.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(ch);
            }
            list.Add(sb.ToString());
            return list.Where(s => s.Trim().Length > 0).ToList();
        }

        /// <summary>Index of the character closing the quote opened at i (doubled closers are escapes).</summary>
        static int Close(string s, int i)
        {
            char close = s[i] == '[' ? ']' : s[i];
            for (int j = i + 1; j < s.Length; j++)
                if (s[j] == close)
                {
                    if (j + 1 < s.Length && s[j + 1] == close) j++;
                    else return j;
                }
            return s.Length - 1;
        }

        /// <summary>Replaces string literals by \u0001n\u0001 (dropping an N prefix) so rewrites never touch them.</summary>
        static string Mask(string s, List<string> lits)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '[' || s[i] == '"') { int k = Close(s, i); sb.Append(s, i, k - i + 1); i = k; continue; }
                if (s[i] != '\'') { sb.Append(s[i]); continue; }
                int j = Close(s, i);
                int n = sb.Length;
                if (n > 0 && (sb[n - 1] == 'N' || sb[n - 1] == 'n') && (n == 1 || !(char.IsLetterOrDigit(sb[n - 2]) || sb[n - 2] == '_' || sb[n - 2] == '@')))
                    sb.Length--;
                lits.Add(s.Substring(i, j - i + 1));
                sb.Append('\u0001').Append(lits.Count - 1).Append('\u0001');
                i = j;
            }
            return sb.ToString();
        }

        static string Unmask(string s, List<string> lits) =>
            Regex.Replace(s, "\u0001(\\d+)\u0001", m => lits[int.Parse(m.Groups[1].Value)]);
    }
}
