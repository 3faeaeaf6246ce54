using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Transactions;

namespace VallaVia
{
    /// <summary>
    /// npl_db 접속(Dapper + MySql.Data). 접속문자열: 환경변수 NPL_DB_CONNECTION, 없으면 app.config connectionStrings "npl_db"
    /// </summary>
    public class DbConnection
    {
        public const string ConnectionEnvironmentName = "NPL_DB_CONNECTION";
        public const string ConnectionStringName = "npl_db";

        public static string ConnectionString
        {
            get
            {
                string connectionString = Environment.GetEnvironmentVariable(ConnectionEnvironmentName);
                if (string.IsNullOrEmpty(connectionString))
                    connectionString = ConfigurationManager.ConnectionStrings[ConnectionStringName]?.ConnectionString;
                if (string.IsNullOrEmpty(connectionString))
                    throw new InvalidOperationException("No connection string: set " + ConnectionEnvironmentName + " or connectionStrings '" + ConnectionStringName + "'");
                return connectionString;
            }
        }

        /// <summary>
        /// 여러 쿼리를 한 트랜잭션으로 묶는다. 범위 안에서 여는 접속이 모두 참여하고, Complete 없이 끝나면 롤백(격리수준은 MySQL 기본 REPEATABLE READ)
        /// </summary>
        public static TransactionScope BeginTransaction()
        {
            return new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.RepeatableRead });
        }

        private MySqlConnection Open()
        {
            var connection = new MySqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public IEnumerable<T> Query<T>(string query, object param = null)
        {
            return Run(query, connection => connection.Query<T>(query, param));
        }

        public IEnumerable<dynamic> Query(string query, object param = null)
        {
            return Run(query, connection => connection.Query(query, param));
        }

        public int Execute(string query, object param = null)
        {
            return Run(query, connection => connection.Execute(query, param));
        }

        public T ExecuteScalarQuery<T>(string query, object param = null)
        {
            return Run(query, connection => connection.ExecuteScalar<T>(query, param));
        }

        /// <summary>
        /// 쿼리 실행, 실패하면 쿼리와 오류를 _Db 로그에 남기고 다시 던진다(호출부가 오류를 삼켜도 원인이 남도록)
        /// </summary>
        private T Run<T>(string query, Func<MySqlConnection, T> work)
        {
            try
            {
                using (MySqlConnection connection = Open())
                    return work(connection);
            }
            catch (MySqlException ex)
            {
                HelperLogger.Log(LogLevel.ERROR, query, "_Db", ex);
                throw;
            }
        }
    }
}
