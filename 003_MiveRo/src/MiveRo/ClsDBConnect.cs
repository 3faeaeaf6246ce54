/*
 * Holds one SQL Server connection per instance, shared through a getInstance object, and runs raw
 * query strings on it. DbConnection builds the connection string and opens the connection.
 * ExeCuteQuery uses the connection as it is. GetSelectQuery sets the string only when the
 * connection is not open and passes the connection to the adapter. ExeCuteQuery and GetSelectQuery
 * take the same lock, while DbConnection and DbClose take none. Query errors reach the caller;
 * only DbConnection turns a failure into false plus a message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
// 설정 MIVERO_SOURCE 가 있으면 원본 DB 대신 그 파일(stubs/SqlSource)을 읽는다. 없으면 SqlClient 그대로.
using SqlConnection = SqlSource.SqlConnection;
using SqlCommand = SqlSource.SqlCommand;
using SqlDataAdapter = SqlSource.SqlDataAdapter;
using System.Windows.Forms;

namespace MiveRo
{
    public class ClsDBConnect
    {

        /// <summary>
        /// Created on the first getInstance read and returned on every later read. The public
        /// constructor still allows separate instances, which ClsMyDBConn creates.
        /// </summary>
        private static ClsDBConnect _instance;
        public static ClsDBConnect getInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClsDBConnect();
                }
                return _instance;
            }
        }

        public ClsDBConnect()
        {

        }

        private object sync = new object();
        private object sync2 = new object();

        private ClsCommon Common = ClsCommon.getInstance;

        #region Variable Declares

        /// <summary>
        /// Every method of this instance uses this one connection. DbClose closes and disposes it
        /// but does not replace the field.
        /// </summary>
        SqlConnection dallarelConnection = new SqlConnection();

        OleDbConnection MWConnection = null; // 쓰지 않음: Mono에서 new OleDbConnection()은 NotImplementedException

        OleDbConnection bansaConnection = null; // 쓰지 않음: 위와 같음

        #endregion
        #region[ExeCuteQuery]
        /// <summary>
        /// INSERT, UPDATE, DELETE 실행용
        /// </summary>
        /// <param name="sQuery"></param>
        /// <returns></returns>
        public bool ExeCuteQuery(string sQuery)
        {
            // Uses the connection as it is, so DbConnection must have opened it first. Exceptions
            // from ExecuteNonQuery reach the caller, so true means the statement ran.
            lock (sync)
            {
                SqlCommand sqlQuery = new SqlCommand();

                sqlQuery.CommandText = sQuery;
                sqlQuery.Connection = dallarelConnection;

                sqlQuery.ExecuteNonQuery();

                sqlQuery.Dispose();
            }

            return true;
        }
        #endregion

        #region[GetSelectQuery]
        /// <summary>
        /// SELECT 문 실행용
        /// </summary>
        /// <param name="sQuery"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet GetSelectQuery(string sQuery, DataSet ds)
        {
            lock (sync)
            {
                // The connection string is assigned only while the connection is not open, so an
                // open connection is reused untouched.
                if (dallarelConnection.State != ConnectionState.Open)
                {
                    dallarelConnection.ConnectionString = "Server=(local);Data Source=.\\SQL2014;Initial Catalog=AlvafenUltimatum;Integrated Security=true;User ID=alvafen;Password=" + Common.GetText(531, 16) + ";";
                }

                SqlDataAdapter adp = new SqlDataAdapter(sQuery, dallarelConnection);

                // Fill adds its tables to the caller's DataSet, which is also the return value;
                // callers then read Tables[0].
                adp.Fill(ds);
                adp.Dispose();
            }
            return ds;
        }
        #endregion

        #region[DbClose] 
        public void DbClose()
        {

            dallarelConnection.Close();
            dallarelConnection.Dispose();
        }
        #endregion

        #region[DallarelDbOpen] 
        public bool DbConnection(ref string sMSg)
        {
            bool Suc = true;
            try
            {

                dallarelConnection.ConnectionString = "Server=(local);Data Source=.\\SQL2014;Initial Catalog=AlvafenUltimatum;Integrated Security=true;User ID=alvafen;Password=" + Common.GetText(531, 16) + ";";
                dallarelConnection.Open();

            }
            catch (Exception ex)
            {

                // An exact match on the localized "connection is already open" message counts as
                // success and leaves sMSg unchanged. Any other failure returns false with the
                // prefixed message.
                if (ex.Message == "'ConnectionString' 속성을 변경할 수 없습니다. 현재 연결은 열린 상태입니다.")
                {
                    return Suc;
                }

                Suc = false;
                sMSg = "ALVAFENLive DB Connect Error : " + ex.Message;

            }

            return Suc;
        }
        #endregion
    }
}
