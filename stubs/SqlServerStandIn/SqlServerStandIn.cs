/*
 * Stand-in for SQL Server, which these machines can't run. An ADO.NET provider (registered in
 * app.config under system.data/DbProviderFactories as "SqlServerStandIn") whose commands rewrite
 * the T-SQL that System.Data.Linq sends into PostgreSQL and run it through Npgsql:
 * [name] -> "name", batched statements -> separated by ';', TOP (n) -> LIMIT n, SCOPE_IDENTITY() -> lastval(), CONVERT(Int,x) -> CAST(x AS int),
 * ROW_NUMBER paging runs as is (PostgreSQL has ROW_NUMBER too).
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInProviderFactory : DbProviderFactory
    {
        public static readonly StandInProviderFactory Instance = new StandInProviderFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(new NpgsqlCommand(), null); }
        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection inner = new NpgsqlConnection();

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }
        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        public override void EnlistTransaction(System.Transactions.Transaction transaction) { inner.EnlistTransaction(transaction); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new StandInTransaction(inner.BeginTransaction(isolationLevel), this); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand(inner.CreateCommand(), this); }
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        internal readonly NpgsqlTransaction inner;
        private readonly StandInConnection connection;

        public StandInTransaction(NpgsqlTransaction inner, StandInConnection connection)
        {
            this.inner = inner;
            this.connection = connection;
        }

        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { inner.Commit(); }
        public override void Rollback() { inner.Rollback(); }
    }

    public sealed class StandInCommand : DbCommand
    {
        private readonly NpgsqlCommand inner;
        private DbConnection connection;
        private StandInTransaction transaction;

        public StandInCommand(NpgsqlCommand inner, DbConnection connection)
        {
            this.inner = inner;
            this.connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (StandInTransaction)value;
                inner.Transaction = value == null ? null : transaction.inner;
            }
        }
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = value;
                inner.Connection = value == null ? null : ((StandInConnection)value).inner;
            }
        }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing in this stub, while SqlCommand.Prepare creates a prepared version
        /// of the command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }

        /// <summary>
        /// The T-SQL text is rewritten on each execution, so CommandText still reads back as T-SQL
        /// while the inner command runs the PostgreSQL form.
        /// </summary>
        private NpgsqlCommand Ready()
        {
            inner.CommandText = Rewrite(CommandText);
            return inner;
        }

        /// <summary>
        /// Turns the T-SQL forms that System.Data.Linq writes into PostgreSQL.
        /// </summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            sql = Regex.Replace(sql, @"\[([^\]]+)\]", "\"$1\"");
            sql = Regex.Replace(sql, @"CONVERT\((\w+)\s*,\s*", "CAST_$1(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"SCOPE_IDENTITY\(\)|@@IDENTITY", "lastval()", RegexOptions.IgnoreCase);
            sql = ReplaceCasts(sql);
            sql = Regex.Replace(sql, @"\)\s*\n\s*\n(?=\s*SELECT\b)", ");\n", RegexOptions.IgnoreCase);
            // For example, SELECT TOP (1) "t0"."a" FROM "dbo"."Resources" AS "t0" becomes SELECT
            // "t0"."a" FROM "dbo"."Resources" AS "t0" LIMIT 1, and TOP (@p0) becomes LIMIT @p0.
            Match top = Regex.Match(sql, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(@?\w+)\s*\)?\s*", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            }
            return sql;
        }

        private static string ReplaceCasts(string sql)
        {
            int at;
            while ((at = sql.IndexOf("CAST_", StringComparison.Ordinal)) >= 0)
            {
                int open = sql.IndexOf('(', at);
                string type = sql.Substring(at + 5, open - at - 5);
                int depth = 0, close = open;
                for (; close < sql.Length; close++)
                {
                    if (sql[close] == '(') depth++;
                    else if (sql[close] == ')' && --depth == 0) break;
                }
                string pgType = type.Equals("Int", StringComparison.OrdinalIgnoreCase) ? "int" :
                                type.Equals("BigInt", StringComparison.OrdinalIgnoreCase) ? "bigint" :
                                type.EndsWith("Char", StringComparison.OrdinalIgnoreCase) ? "text" : type;
                // For example, CAST_NVarChar("t0"."a") becomes CAST("t0"."a" AS text). The depth
                // count finds the matching ')' even when the value has parentheses of its own.
                sql = sql.Substring(0, at) + "CAST(" + sql.Substring(open + 1, close - open - 1) + " AS " + pgType + ")" + sql.Substring(close + 1);
            }
            return sql;
        }
    }
}
