// Stand-in for MiveRo's source, the MS SQL Server database AlvafenUltimatum (no SQL Server runs here):
// SqlConnection, SqlCommand and SqlDataAdapter with the members ClsDBConnect calls. When the setting
// MIVERO_SOURCE (environment variable, or app.config appSettings "MiveRoSource") names a SQLite file, they read
// and write that file and accept the T-SQL forms the converter sends (exec sp_executesql with its parameters,
// N'...' literals, two-argument Isnull, '1' IsAccum, *); DATETIME columns come back as DateTime and repeated
// column names as Name1, as SqlDataAdapter gives them. Without the setting every call goes to System.Data.SqlClient.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlSource
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly DbConnection Inner;
        internal readonly bool IsStandIn;

        public SqlConnection()
        {
            string sFile = Environment.GetEnvironmentVariable("MIVERO_SOURCE");
            if (string.IsNullOrEmpty(sFile))
            {
                sFile = ConfigurationManager.AppSettings["MiveRoSource"];
            }
            IsStandIn = !string.IsNullOrEmpty(sFile);
            Inner = IsStandIn ? (DbConnection)new SqliteConnection("Data Source=" + sFile + ";Mode=ReadWrite;Pooling=False")
                              : new System.Data.SqlClient.SqlConnection();
        }

        /// <summary>The stand-in keeps the file of the setting; the SQL Server connection string is not used.</summary>
        public string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set
            {
                if (!IsStandIn)
                {
                    Inner.ConnectionString = value;
                }
                else if (Inner.State == ConnectionState.Open)
                {
                    throw new InvalidOperationException("The ConnectionString property cannot be changed while the connection is open.");
                }
            }
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }

        internal DbCommand CreateCommand(string sQuery)
        {
            DbCommand command = Inner.CreateCommand();
            command.CommandText = IsStandIn ? TSql.ToSqlite(sQuery, command) : sQuery;
            return command;
        }
    }

    public sealed class SqlCommand : IDisposable
    {
        public string CommandText { get; set; }

        public SqlConnection Connection { get; set; }

        /// <summary>
        /// A null Connection fails here with a NullReferenceException, whereas SqlCommand throws an
        /// InvalidOperationException saying the connection is not initialized.
        /// </summary>
        public int ExecuteNonQuery()
        {
            using (DbCommand command = Connection.CreateCommand(CommandText))
            {
                return command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly string m_sQuery;
        private readonly SqlConnection m_oConnection;

        public SqlDataAdapter(string sQuery, SqlConnection oConnection)
        {
            m_sQuery = sQuery;
            m_oConnection = oConnection;
        }

        /// <summary>Adds the result as a new table ("Table", "Table1", ...), opening and closing the connection if it was closed.</summary>
        public int Fill(DataSet ds)
        {
            if (!m_oConnection.IsStandIn)
            {
                using (var adapter = new System.Data.SqlClient.SqlDataAdapter(m_sQuery, (System.Data.SqlClient.SqlConnection)m_oConnection.Inner))
                {
                    return adapter.Fill(ds);
                }
            }
            bool bOpened = m_oConnection.State != ConnectionState.Open;
            if (bOpened)
            {
                m_oConnection.Open();
            }
            try
            {
                using (DbCommand command = m_oConnection.CreateCommand(m_sQuery))
                using (DbDataReader reader = command.ExecuteReader())
                {
                    // On a DataSet that already holds tables, this adds a new table named Table
                    // plus the table count, so two fills give Table and Table1.
                    // SqlDataAdapter.Fill(DataSet) would instead add the rows to the existing
                    // table named Table.
                    DataTable table = new DataTable(ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string sName = reader.GetName(i);
                        for (int n = 1; table.Columns.Contains(sName); n++)
                        {
                            sName = reader.GetName(i) + n;
                        }
                        // Every column except a DATE-typed one is typed object here, while
                        // SqlDataAdapter gives each column the .NET type of its SQL Server field,
                        // such as int or string.
                        table.Columns.Add(sName, IsDate(reader, i) ? typeof(DateTime) : typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                            if (table.Columns[i].DataType == typeof(DateTime) && values[i] is string sDate)
                            {
                                values[i] = DateTime.Parse(sDate, CultureInfo.InvariantCulture);
                            }
                        }
                        table.Rows.Add(values);
                    }
                    ds.Tables.Add(table);
                    return table.Rows.Count;
                }
            }
            finally
            {
                if (bOpened)
                {
                    m_oConnection.Close();
                }
            }
        }

        private static bool IsDate(DbDataReader reader, int i)
        {
            try
            {
                return reader.GetDataTypeName(i).IndexOf("DATE", StringComparison.OrdinalIgnoreCase) >= 0;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The T-SQL that the converter sends, in SQLite's words.</summary>
    internal static class TSql
    {
        public static string ToSqlite(string sQuery, DbCommand command)
        {
            string sText = sQuery.Trim();
            if (sText.StartsWith("exec sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // exec sp_executesql N'statement', N'@p type, ...', @p = N'value', ...
                int i = "exec sp_executesql".Length;
                string sStatement = ReadValue(sText, ref i);
                if (Skip(sText, ref i, ','))
                {
                    // The parameter declaration list is read and dropped, so each value below is
                    // bound as the text ReadValue returns, even a number; SQL Server types each
                    // parameter by this list.
                    ReadValue(sText, ref i);
                }
                while (Skip(sText, ref i, ','))
                {
                    SkipSpace(sText, ref i);
                    int nStart = i;
                    while (i < sText.Length && (char.IsLetterOrDigit(sText[i]) || sText[i] == '@' || sText[i] == '_'))
                    {
                        i++;
                    }
                    string sName = sText.Substring(nStart, i - nStart);
                    if (!Skip(sText, ref i, '='))
                    {
                        throw new FormatException("sp_executesql: '=' expected after " + sName);
                    }
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = sName;
                    parameter.Value = ReadValue(sText, ref i);
                    command.Parameters.Add(parameter);
                }
                sText = sStatement;
            }
            return Words(sText);
        }

        // N'...' -> '...', Isnull( -> ifnull( (SQLite reads ISNULL as an operator); string literals stay as they are.
        private static string Words(string sText)
        {
            StringBuilder sb = new StringBuilder(sText.Length);
            for (int i = 0; i < sText.Length; i++)
            {
                char c = sText[i];
                bool bWordStart = i == 0 || !(char.IsLetterOrDigit(sText[i - 1]) || sText[i - 1] == '_');
                if (c == '\'')
                {
                    int nEnd = i + 1;
                    while (nEnd < sText.Length && !(sText[nEnd] == '\'' && (nEnd + 1 >= sText.Length || sText[nEnd + 1] != '\'')))
                    {
                        nEnd += sText[nEnd] == '\'' ? 2 : 1;
                    }
                    sb.Append(sText, i, Math.Min(nEnd + 1, sText.Length) - i);
                    i = nEnd;
                }
                else if (bWordStart && (c == 'N' || c == 'n') && i + 1 < sText.Length && sText[i + 1] == '\'')
                {
                }
                else if (bWordStart && string.Compare(sText, i, "isnull", 0, 6, StringComparison.OrdinalIgnoreCase) == 0
                         && sText.Substring(i + 6).TrimStart().StartsWith("("))
                {
                    sb.Append("ifnull");
                    i += 5;
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static void SkipSpace(string sText, ref int i)
        {
            while (i < sText.Length && char.IsWhiteSpace(sText[i]))
            {
                i++;
            }
        }

        private static bool Skip(string sText, ref int i, char c)
        {
            SkipSpace(sText, ref i);
            if (i < sText.Length && sText[i] == c)
            {
                i++;
                return true;
            }
            return false;
        }

        // N'text' (quotes doubled inside) or a number
        private static string ReadValue(string sText, ref int i)
        {
            SkipSpace(sText, ref i);
            if (i < sText.Length && (sText[i] == 'N' || sText[i] == 'n'))
            {
                i++;
            }
            if (i >= sText.Length || sText[i] != '\'')
            {
                int nStart = i;
                while (i < sText.Length && sText[i] != ',' && !char.IsWhiteSpace(sText[i]))
                {
                    i++;
                }
                return sText.Substring(nStart, i - nStart);
            }
            StringBuilder sb = new StringBuilder();
            for (i++; i < sText.Length; i++)
            {
                if (sText[i] == '\'')
                {
                    if (i + 1 < sText.Length && sText[i + 1] == '\'')
                    {
                        sb.Append('\'');
                        i++;
                        continue;
                    }
                    i++;
                    return sb.ToString();
                }
                sb.Append(sText[i]);
            }
            throw new FormatException("sp_executesql: unterminated string");
        }
    }
}
