/*
 * Tracks which game processes are running on each shop PC by writing rows to a database through
 * Dapper. SetGameUseStart runs a count query. If it returns zero, it inserts a new in-use row;
 * otherwise it updates the existing one. SetGameUseEnd runs three statements in a fixed order: an
 * update, a log insert, then a delete. Both methods take their SQL text from QueryManager by key
 * and skip any statement whose text comes back null. Both also swallow every exception, so callers
 * get no signal when a write fails.
 */
using System;
using System.Collections.Generic;
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        #region ==================================================> 프로세스 사용 리스트 영역
        /// <summary>
        /// 게임 사용 시작 로그 영역
        /// (게임ID로 판단)
        /// </summary>
        public void SetGameUseStart(int shopNo, int pcNo, ReceiveClientProcess list, PcInfoDetail pcUseInfo, int gameID, string programName, bool paidGame, DateTime now, string regAdmin = null)
        {
            // The empty catch below means a null pcUseInfo or list, or any database error, ends
            // the method silently with nothing written past that point.
            try
            {
                #region ==================> 변수 셋팅
                DbConnection _db = new DbConnection();
                QueryManager _q = new QueryManager();

                string query;

                // Start and end use the same moment, so a new row begins with equal StartTime and
                // EndTime; the format is 24-hour with seconds, e.g. 2020-01-02 13:05:09.
                var _nowFmtStart = now.ToString("yyyy-MM-dd HH:mm:ss");
                var _nowFmtEnd = now.ToString("yyyy-MM-dd HH:mm:ss");
                // The flag is 1 here and 0 in SetGameUseEnd.
                var _useFlag = 1;
                #endregion

                #region ==================> 파라미터
                // One parameter set is built once and passed unchanged to the count query and to
                // whichever write follows, so both see identical values.
                var parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("VisitKey", pcUseInfo.VisitKey);
                parameters.Add("TicketKey", pcUseInfo.TicketKey);
                parameters.Add("PcNo", pcNo);
                parameters.Add("MemNo", pcUseInfo.MemNo);
                parameters.Add("MemName", pcUseInfo.MemName);
                parameters.Add("MemSex", pcUseInfo.Sex);
                parameters.Add("MemAge", pcUseInfo.Age);
                parameters.Add("GradeNo", pcUseInfo.GradeNo);
                parameters.Add("GradeName", pcUseInfo.GradeName);
                parameters.Add("GameID", gameID);
                parameters.Add("ProgramName", programName);
                parameters.Add("ProcessName", list.Name);
                parameters.Add("Caption", list.WindowName);
                parameters.Add("ClassName", list.ClassName);
                parameters.Add("Uid", list.Uid);
                parameters.Add("Hwnd", list.Handle);
                // paidGame becomes 1 or 0, and money and use time always start at 0 for a new row.
                parameters.Add("GameType", paidGame ? 1 : 0);
                parameters.Add("GameMoney", 0);
                parameters.Add("UseTime", 0);
                parameters.Add("StartTime", _nowFmtStart);
                parameters.Add("EndTime", _nowFmtEnd);
                parameters.Add("UseFlag", _useFlag);
                parameters.Add("RegAdmin", regAdmin);
                #endregion

                /// * 우선 해당 PC가 UseList(프로그램 사용중) 상태인지 체크
                int useCnt = 0;
                query = _q.GetQuery(ProcessSql.SelectGameUseListCnt);
                // If the count query text is null, useCnt stays 0 and the insert branch is taken.
                if (query != null) useCnt = _db.ExecuteScalarQuery<int>(query, parameters);

                //* 리스트에 없는 프로세스면
                if (useCnt == 0) 
                {
                    //* 게임 사용 시작 처리
                    query = _q.GetQuery(ProcessSql.InsertGameUseList);
                    if (query != null) _db.Execute(query, parameters);
                }
                //해당 PC가 사용중일때 (중복처리 방지)
                else 
                { 
                    //중복 처리 방지
                    query = _q.GetQuery(ProcessSql.UpdateGameUseListUid);
                    // The non-zero branch reuses the same parameters with UpdateGameUseListUid,
                    // the same statement key that SetGameUseEnd uses.
                    if (query != null) _db.Execute(query, parameters);
                }

            }
            catch { }
        }

        /// <summary>
        /// 게임 사용 종료 로그 영역
        /// uid로 판단
        /// </summary>
        public void SetGameUseEnd(int shopNo, int pcNo, ReceiveClientProcess list, DateTime now)
        {
            // As in SetGameUseStart, any exception, including a null list, is swallowed.
            try
            {
                #region ==================> 변수 셋팅
                DbConnection _db = new DbConnection();
                QueryManager _q = new QueryManager();

                string query;

                var _nowFmt = now.ToString("yyyy-MM-dd HH:mm:ss");
                var _useFlag = 0;
                #endregion

                #region ==================> 파라미터
                var parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("PcNo", pcNo);
                parameters.Add("Uid", list.Uid);
                parameters.Add("UseFlag", _useFlag);
                parameters.Add("EndTime", _nowFmt);
                #endregion

                // The extra "UseFlag = 1" string is passed to GetQuery along with the update key.
                // Here UseFlag is 0 and EndTime is now, keyed by Uid.
                query = _q.GetQuery(ProcessSql.UpdateGameUseListUid, new List<string>() { "UseFlag = 1" });
                if (query != null) _db.Execute(query, parameters);
                 
                query = _q.GetQuery(ProcessSql.InsertGameLogUid);
                if (query != null) _db.Execute(query, parameters);

                //리스트에서 제거
                query = _q.GetQuery(ProcessSql.DeleteGameUseListUid);
                // The delete runs last, after the update and the log insert, which use the same
                // Uid parameter.
                if (query != null) _db.Execute(query, parameters);
            }
            catch { }
        }
        #endregion
    }
}
