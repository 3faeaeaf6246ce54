/*
 * Runs MySQL statements over one MySqlConnection per instance, with one instance shared through
 * getInstance. DbConnection and DbConnectionN open it to npl_db on localhost when it is closed and
 * return at once when it is open. ExeCuteQuery, CreateDataBase and DropDataBase use it as it is,
 * while ExeCuteQueryTimeOut opens it itself. Statement methods share one lock; the connect methods
 * take none. GetSelectQuery shows errors in a message box instead of throwing. ConnectDB opens
 * MySQL and then SQL Server through its own ClsDBConnect. DumpRecovery replays a script file over
 * its own connection.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using MySqlConnector;

namespace MiveRo
{
    public class ClsMyDBConn
    {

        private static ClsMyDBConn _instance;
        public static ClsMyDBConn getInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClsMyDBConn();
                }
                return _instance;
            }
        }

        #region Variable Declares
        /// <summary>
        /// A separate ClsDBConnect rather than ClsDBConnect.getInstance, so the SQL Server
        /// connection that ConnectDB opens belongs to this object alone.
        /// </summary>
        ClsDBConnect pDB                                = new ClsDBConnect();
        ClsCommon pCom                                  = new ClsCommon();

        private object sync                             = new object();

        /// <summary>
        /// Created empty. Only DbConnection or DbConnectionN set its connection string, and DbClose
        /// disposes it without replacing the field.
        /// </summary>
        private MySqlConnection mysqlconnection         = new MySqlConnection();
        #endregion



        #region Constructor and Destructor
        public ClsMyDBConn()
        {

        }
        #endregion

        #region [ExeCuteQuery] INSERT, UPDATE, DELETE 실행용
        public bool ExeCuteQuery(string sQuery)
        {
            // Needs the connection already open. Errors from ExecuteNonQuery reach the caller, so
            // true means the statement ran.
            lock(sync)
            { 
            MySqlCommand sqlQuery = new MySqlCommand();

            sqlQuery.CommandText = sQuery;
            sqlQuery.Connection = mysqlconnection;

            sqlQuery.ExecuteNonQuery();

            sqlQuery.Dispose();

            }
            return true;
        }

        public bool ExeCuteQueryTimeOut(string sQuery)
        {
            lock (sync)
            {
                string sMsg = "";
                // Opens the connection when needed. On failure the message is shown and false is
                // returned without running the statement.
                if (!DbConnection(ref sMsg))
                {
                    pCom.MsgBox(sMsg);
                    return false;
                }
                
                MySqlCommand sqlQuery = new MySqlCommand();

                sqlQuery.CommandText = sQuery;
                sqlQuery.Connection = mysqlconnection;
                // CommandTimeout is in seconds, so the statement may run for up to ten minutes.
                sqlQuery.CommandTimeout = 600;

                sqlQuery.ExecuteNonQuery();

                sqlQuery.Dispose();

            }
            return true;
        }
        #endregion
        #region [GetSelectQuery] SELECT 문 실행용
        public DataSet GetSelectQuery(string sQuery, DataSet ds)
        {
            try
            {
                lock (sync)
                {
                    
                    Encoding enc = Encoding.Default;
                    byte[] data = enc.GetBytes(sQuery);

                    // Fill puts its tables into the caller's DataSet. On any error the message is
                    // shown and ds is returned as it is, often with no table, which is why callers
                    // test Tables.Count.
                    MySqlDataAdapter adp = new MySqlDataAdapter(sQuery, mysqlconnection);
                    adp.Fill(ds);
                    adp.Dispose();
                }

               


            }
            catch(Exception ex)
            {


                MessageBox.Show(ex.Message);
                return ds;
            }

           
            return ds;
        }
        #endregion
        #region[GetMysqlDbProfile] 
        /// <summary>
        /// NPL DB Profile 정보 읽기
        /// </summary>
        /// <param name="sTable">테이블 명</param>
        /// <param name="sKey">키 이름</param>
        /// <param name="sDefault">기본 값</param>
        /// <returns></returns>
        public string GetMysqlDbProfile(string sTable, string sKey, string sDefault)
        {
            string sQuery = "";
            string sTmp = "";

            sQuery = "Select sValue From " + QuoteMyIdentifier(sTable);
            sQuery = sQuery + " Where sKey = " + sKey.Qstr();

            DataSet dsAlvafenInfo = new DataSet();
            dsAlvafenInfo = GetSelectQuery(sQuery, dsAlvafenInfo);           

            // Tables.Count == 0 covers the case where GetSelectQuery caught an error.
            if (dsAlvafenInfo.Tables.Count == 0 || pCom.NullVal(dsAlvafenInfo.Tables[0].Rows.Count, 0) <= 0)
            {
                sTmp = sDefault;
            }
            else
            {
                sTmp = dsAlvafenInfo.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            // Dispose를 추가해서 DataSet을 Dispose시킨다.
            dsAlvafenInfo.Dispose();

            return sTmp;
        }

        #endregion
        #region [DbClose] MYSQL버전
        public void DbClose()
        {
            mysqlconnection.Close();
            mysqlconnection.Dispose();
        }
        #endregion

        #region [DallarelDbOpen]MYSQL버전

        /// <summary>
        /// MYSQL버전
        /// </summary>
        public bool DbConnection(ref string sMSg)
        {
            bool Suc = true;

            // An open connection is left untouched and sMSg is not written. Otherwise the string
            // is rebuilt and Open is tried once.
            if (mysqlconnection.State == ConnectionState.Open)
                return Suc;

            mysqlconnection.ConnectionString = "server=localhost;Port=23306;user=root;password=" + pCom.GetAddress(525, 16) + ";database=npl_db";
          
            try
            {
                mysqlconnection.Open();
            }
            catch (Exception ex)
            {
                Suc = false;
                sMSg = "DB Connect Error : " + ex.Message;

            }

            return Suc;
        }
        #endregion

        #region[Npl Grade Info] MYSQL버전
        /// <summary>
        /// Dallarel DB 연결 npl_grade
        /// </summary>
        public bool DbConnectionN(ref string sMSg)
        {
            // Same as DbConnection except for the prefix of the error message.
            bool Suc = true;

            if (mysqlconnection.State == ConnectionState.Open)
                return Suc;

            mysqlconnection.ConnectionString = "server=localhost;Port=23306;user=root;password=" + pCom.GetAddress(525, 16) + ";database=npl_db";

            try
            {
                mysqlconnection.Open();
            }
            catch (Exception ex)
            {
                Suc = false;
                sMSg = "NPL DB Connect Error : " + ex.Message;

            }

            return Suc;
        }
        #endregion

        #region [DB Conncect Update]
        /// <summary>
        /// DB연결
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        public bool ConnectDB(ref string sMsg)
        {
            bool suc                      =  true;
            string strMsg                 = "";

            // MySQL is opened first, and if it fails SQL Server is not tried. On full success sMsg
            // ends with the SQL Server success text, overwriting the MySQL one.
            if(!DbConnectionN(ref strMsg))
            {
                suc                     = false;
                sMsg                    = strMsg;
                return suc;
            }

            suc                         = true;
            sMsg                        = "NPL DB 연결 성공";


            if (!pDB.DbConnection(ref strMsg))
            {
                suc                     = false;
                sMsg                    = strMsg;
                return suc;
            }
            suc                         = true;
            sMsg                        = "ALVAFENLive DB 연결 성공";

            return suc;
        }
        #endregion


        #region[Database 생성]
        public bool CreateDataBase(string sDataBaseName)
        {
            lock (sync)
            {
                MySqlCommand sqlQuery = new MySqlCommand();

                // The name is backtick-quoted. Errors such as an already existing database reach
                // the caller.
                sqlQuery.CommandText = "Create Database " + QuoteMyIdentifier(sDataBaseName);
                sqlQuery.Connection = mysqlconnection;

                sqlQuery.ExecuteNonQuery();

                sqlQuery.Dispose();

            }
            return true;
        }
        #endregion
        #region[Database 삭제]
        public bool DropDataBase(string sDataBaseName)
        {
            lock (sync)
            {
                // Any error, such as a missing database, is swallowed, so the result is always
                // true.
                try
                {
                    MySqlCommand sqlQuery = new MySqlCommand();

                    sqlQuery.CommandText = "Drop Database " + QuoteMyIdentifier(sDataBaseName);
                    sqlQuery.Connection = mysqlconnection;

                    sqlQuery.ExecuteNonQuery();

                    sqlQuery.Dispose();
                }
                catch { }
            }
            return true;
        }
        #endregion

        #region[백업 데이터베이스 명으로 복구]
        public bool DataBase(string sDataBaseName, string extractDir, string archiveFile)
        {
            lock (sync)
            {
                // The script path is extractDir joined with archiveFile. Errors from DumpRecovery
                // reach the caller, so true follows only its success.
                DumpRecovery(sDataBaseName, Path.Combine(extractDir, archiveFile));
            }
            return true;
        }

        public void DumpRecovery(string sDataBaseName, string m_archiveFile)
        {
            // Connects straight to the target database over its own connection, independent of the
            // shared one.
            string connectionString = "server=localhost;Port=23306;user=root;password=" + pCom.GetAddress(525, 16) + ";database=" + sDataBaseName;
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                using (StreamReader reader = new StreamReader(m_archiveFile))
                {
                    // The whole file is read into memory and sent as one command text. The success
                    // box appears only when ExecuteNonQuery returns without error.
                    string query = reader.ReadToEnd();
                    using (MySqlCommand command = new MySqlCommand(query, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                MessageBox.Show(sDataBaseName + "데이터베이스 복구가 성공적으로 완료되었습니다.", "복구 완료", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void RecoverDataBase(string sDataBaseName, string sSqlFile)
        {
            
        }
        #endregion

        #region[ConnectString 추출하기]
        public string GetConnectString(string sDBName)
        {
            // Same server, port and user as DbConnection, but pointing at sDBName.
            return @"server=localhost;Port=23306;user=root;password=" + pCom.GetAddress(525, 16) + ";database=" + sDBName;
        }

        private static string QuoteMyIdentifier(string sName)
        {
            return string.Join(".", sName.Trim().Split('.').Select(s => "`" + s.Trim().Replace("`", "``") + "`"));
        }

        #endregion
    }
}
