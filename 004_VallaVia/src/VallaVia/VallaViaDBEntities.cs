/*
 * Disposable holder for a MySQL connection built from DbConnection.ConnectionString when the
 * object is created. The connection is reached through Database.Connection, and disposing the
 * holder disposes it.
 */
using MySql.Data.MySqlClient;
using System;

namespace VallaVia
{
    /// <summary>
    /// 데이터베이스 컨텍스트: Database.Connection 으로 npl_db 연결(DbConnection.ConnectionString)을 준다
    /// </summary>
    public class VallaViaDBEntities : IDisposable
    {
        public VallaViaDBEntities()
        {
            Database = new DatabaseContext();
        }

        public DatabaseContext Database { get; }

        public void Dispose()
        {
            Database.Connection.Dispose();
        }

        public class DatabaseContext
        {
            public System.Data.Common.DbConnection Connection { get; } = new MySqlConnection(DbConnection.ConnectionString);
        }
    }
}
