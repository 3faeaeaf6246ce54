/*
 * Swaps the sessions on two PCs of a shop when a seat change has been requested and is allowed.
 * Otherwise it reports why the change was refused. SeatChange reads the pending move target with a
 * member query or a guest query, then checks the client config and the target's reserve,
 * screen-lock and goods-order state. Inside one transaction scope it swaps the PcInfoDetail rows
 * through PC number 0. It then re-reads both PCs, rebinds visit-key data, ends paid games, clears
 * the move request and restarts seat deductions, collecting system logs for the caller.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using MySql.Data.MySqlClient;
using Dapper;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// Returns NoSeatChange when no target PC is found, and SeatUsing when the move is not
        /// allowed or any step throws. It returns SeatReserve, ScreenLock or GoodsSaleWaiting when
        /// the target blocks the move, and SeatChange after a swap. movePcNo holds whatever the
        /// lookup found, even for a refused move. The two PcInfoDetail outputs and the log list
        /// stay empty unless the swap runs.
        /// </summary>
        public SeatChangeCheckType SeatChange(int shopNo, int pcNo, int memNo, string memID, string memPassword, bool isMember, out PcInfoDetail pcUseInfo, out int movePcNo, out PcInfoDetail movePcUseInfo, out List<ResultSystemLog> systemLogList)
        {
            CommonService cs = new CommonService();
            SystemLogService sls = new SystemLogService();
            PcDeductService pds = new PcDeductService();
            PaidGameService pgs = new PaidGameService();

            pcUseInfo = new PcInfoDetail();
            movePcUseInfo = new PcInfoDetail();
            systemLogList = new List<ResultSystemLog>();
            string checkTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
            DateTime checkDateTime = DateTime.Parse(checkTime);

            //차감옵션 체크
            ClientConfig clientDeductConfig = cs.GetConfigClient(shopNo);

            // Stays 0 when the lookup returns no row, and the later check turns that into
            // NoSeatChange.
            movePcNo = 0;

            int moveRequest = 0;    //자리이동 신청 여부
            string moveRequestMsg = "";    //자리이동 신청 메세지
            string messageKey = "";

            int unionMemNo = 0;    //통합회원번호
            int jallaFenAppReserveType = 0;
            int screenLockUseFlag = 0;

            DbConnection dapper = new DbConnection();
            QueryManager qm = new QueryManager();

            string SQL;

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);
            parms.Add("MemNo", memNo);
            // The member ID is upper-cased before binding, so the lookup gets the same value
            // whatever case the caller passed.
            parms.Add("MemID", memID.ToUpper());
            parms.Add("MemPassword", memPassword);
            parms.Add("GuestGradeNo", 1);

            // Members and guests use different lookup queries, but both get the same parameter
            // set.
            if (isMember)
            {
                SQL = qm.GetQuery(TableStartSql.SelectMoveMember);
            }
            else
            {
                SQL = qm.GetQuery(TableStartSql.SelectMoveGuest);
            }

            if (SQL != null)
            {
                var dtdual = dapper.Query<dynamic>(SQL, parms);

                // Each row overwrites the values of the previous one, so if the query returns
                // several rows the last one wins.
                foreach (var row in dtdual)
                {
                    movePcNo = HelperCommon.NullVal(row.PcNo, 0);
                    moveRequest = HelperCommon.NullVal(row.MoveRequest, 0);
                    moveRequestMsg = HelperCommon.NullVal(row.MoveRequestMsg, "");
                    messageKey = HelperCommon.NullVal(row.VisitKey, "");
                    unionMemNo = HelperCommon.NullVal(row.UnionMemNo, 0);
                    jallaFenAppReserveType = HelperCommon.NullVal(row.JallaFenAppReserveType, 0);
                    screenLockUseFlag = HelperCommon.NullVal(row.ScreenLockUseFlag, 0);

                    // When the config's SeatChangeReason is 0, a member's move counts as requested
                    // even if the row's MoveRequest is 0. Guests always need the stored flag.
                    if (isMember && clientDeductConfig.SeatChangeReason == 0)
                    {
                        moveRequest = 1;
                    }
                }
            }

            SeatChangeCheckType ret = SeatChangeCheckType.NoSeatChange;

            // A target of 0 or less skips everything and returns NoSeatChange without opening a
            // transaction.
            if (movePcNo > 0)
            {
                try
                {
                    using TransactionScope scope = DbConnection.BeginTransaction();
                    // The move needs SeatChange enabled in the config, a target no higher than the
                    // shop's PC count, and an active request. Failing any of these gives
                    // SeatUsing; for example, with PcCount 40 a target of 41 is refused.
                    if (clientDeductConfig.SeatChange == 1 && movePcNo <= clientDeductConfig.PcCount && moveRequest == 1)
                    {
                        // The blocking checks run in this order and the first match wins. A
                        // reserved seat reports SeatReserve even if its screen lock is also on.
                        if (unionMemNo > 0 && jallaFenAppReserveType == 1)
                        {
                            ret = SeatChangeCheckType.SeatReserve;
                        }
                        else if (screenLockUseFlag == 1)
                        {
                            ret = SeatChangeCheckType.ScreenLock;
                        }
                        else if (clientDeductConfig.GoodsOrderNotSeatChange == 1 && cs.GetGoodsSaleWaitingCount(shopNo, movePcNo, messageKey) > 0)
                        {
                            ret = SeatChangeCheckType.GoodsSaleWaiting;
                        }
                        else
                        {
                            ret = SeatChangeCheckType.SeatChange;
                            
                            // The admin fetched here is attached to every log written for this
                            // swap.
                            string strAdminNo = cs.GetMainCounterAccessAdmin(shopNo);
                            //좌석이동
                            SQL = qm.GetQuery(TableStartSql.DeletePcInfoDetailPcNo);
                            if (SQL != null)
                            {
                                // Swaps the two PCs' rows using PC number 0 as a free slot. First
                                // any rows already at 0 are cleared, then pcNo moves to 0,
                                // movePcNo moves to pcNo, and 0 moves to movePcNo. For pcNo 3 and
                                // target 7, the session at 3 ends up at 7 and the one at 7 ends up
                                // at 3. Moving 7 straight to 3 would put both sessions' rows under
                                // one number.
                                dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, PcNo = 0 }));
                            }
                            SQL = qm.GetQuery(TableStartSql.UpdatePcInfoDetailPcNo);
                            if (SQL != null)
                            {
                                dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, PcNo = pcNo, UpdatePcNo = 0 }));
                            }
                            SQL = qm.GetQuery(TableStartSql.UpdatePcInfoDetailPcNo);
                            if (SQL != null)
                            {
                                dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, PcNo = movePcNo, UpdatePcNo = pcNo }));
                            }
                            SQL = qm.GetQuery(TableStartSql.UpdatePcInfoDetailPcNo);
                            if (SQL != null)
                            {
                                dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, PcNo = 0, UpdatePcNo = movePcNo }));
                            }
                            //지금 현재 정보 다시 조회

                            PcUseInfoService pis = new PcUseInfoService();
                            // These reads come after the swap. pcUseInfo now describes the session
                            // that came from movePcNo, and movePcUseInfo describes the one that
                            // left pcNo.
                            pcUseInfo = pis.GetPcUseInfo(shopNo, pcNo);
                            movePcUseInfo = pis.GetPcUseInfo(shopNo, movePcNo);
                            // An empty visit key means no session is on the PC, so there is
                            // nothing to rebind. Each update passes the session's visit key
                            // together with the PC number the session now sits on.
                            if (pcUseInfo.VisitKey.Length > 0)
                            {
                                SQL = qm.GetQuery(TableStartSql.UpdatePauseInfoVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = pcUseInfo.VisitKey, PcNo = pcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdatePcDeductInfoVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = pcUseInfo.VisitKey, PcNo = pcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdatePaidGameUseListVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = pcUseInfo.VisitKey, PcNo = pcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdateGoodsOrderListVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = pcUseInfo.VisitKey, PcNo = pcNo }));
                                }

                                // Paid games for this visit key are ended, using the PC the
                                // session now occupies.
                                pgs.SetPaidGameEnd(shopNo, pcNo, pcUseInfo.VisitKey);

                                // The request is cleared both in the returned object and, one
                                // field at a time, in the stored use info, so the same request is
                                // not carried into the next check.
                                pcUseInfo.MoveRequest = 0;
                                pcUseInfo.MoveRequestMsg = "";
                                pis.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequest", pcUseInfo.MoveRequest.ToString());
                                pis.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequestMsg", pcUseInfo.MoveRequestMsg);
                            }
                            // Runs the same steps for the session now on movePcNo, which came from
                            // pcNo.
                            if (movePcUseInfo.VisitKey.Length > 0)
                            {
                                SQL = qm.GetQuery(TableStartSql.UpdatePauseInfoVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = movePcUseInfo.VisitKey, PcNo = movePcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdatePcDeductInfoVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = movePcUseInfo.VisitKey, PcNo = movePcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdatePaidGameUseListVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = movePcUseInfo.VisitKey, PcNo = movePcNo }));
                                }
                                SQL = qm.GetQuery(TableStartSql.UpdateGoodsOrderListVisitKey);
                                if (SQL != null)
                                {
                                    dapper.Execute(SQL, new DynamicParameters(new { ShopNo = shopNo, VisitKey = movePcUseInfo.VisitKey, PcNo = movePcNo }));
                                }

                                pgs.SetPaidGameEnd(shopNo, movePcNo, movePcUseInfo.VisitKey);

                                movePcUseInfo.MoveRequest = 0;
                                movePcUseInfo.MoveRequestMsg = "";
                                pis.UpdateDB_PcUseInfo(shopNo, movePcNo, movePcUseInfo.VisitKey, movePcUseInfo.MemNo, "MoveRequest", movePcUseInfo.MoveRequest.ToString());
                                pis.UpdateDB_PcUseInfo(shopNo, movePcNo, movePcUseInfo.VisitKey, movePcUseInfo.MemNo, "MoveRequestMsg", movePcUseInfo.MoveRequestMsg);
                            }

                            // A UseState of 0 is skipped, so only an occupied PC gets the table
                            // change and deduct logs.
                            if (pcUseInfo.UseState != 0)
                            {
                                string strName = pcUseInfo.MemName;
                                // When GradeNo is above 1, the member number is appended to the
                                // name; for example, MemNo 125 gives "Name(125)". This name is
                                // used only in the deduct messages.
                                if (pcUseInfo.GradeNo > 1)
                                {
                                    strName = strName + "(" + pcUseInfo.MemNo.ToString() + ")";
                                }
                                // The message reads from movePcNo to pcNo because this session sat
                                // on movePcNo before the swap. Only this log carries the move
                                // request message.
                                ResultSystemLog rs = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.TABLE_CHANGE,
                                    string.Format("[{0}번 PC] -> [{1}번 PC]", movePcNo, pcNo), pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo,
                                    pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, strAdminNo, null, moveRequestMsg);
                                systemLogList.Add(rs);
                                // Ends the seat deduction for pcNo. When that returns true, the
                                // end is logged under movePcNo, the PC this session came from.
                                if (pds.PcDeductInfoEnd(shopNo, pcNo))
                                {
                                    string sMessage = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", strName);
                                    ResultSystemLog rssa = sls.SetSystemLog(shopNo, movePcNo, SystemLogCateEnum.SEAT_DEDUCT_END,
                                        sMessage, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo,
                                        pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, strAdminNo);
                                    systemLogList.Add(rssa);
                                }
                                // A new deduction starts only when UseState is 1; for any other
                                // state, && skips the PcDeductInfoStart call entirely.
                                if (pcUseInfo.UseState == 1 && pds.PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey,
                                    pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                                {
                                    string sMessage = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", strName);
                                    ResultSystemLog rssa = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_START,
                                        sMessage, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo,
                                        pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, strAdminNo);
                                    systemLogList.Add(rssa);
                                }
                            }
                            // Mirrors the block above for the session now on movePcNo. Its
                            // deduct-end log is filed under pcNo, the PC it left.
                            if (movePcUseInfo.UseState != 0)
                            {
                                string strName = movePcUseInfo.MemName;
                                if (movePcUseInfo.GradeNo > 1)
                                {
                                    strName = strName + "(" + movePcUseInfo.MemNo.ToString() + ")";
                                }
                                ResultSystemLog rs = sls.SetSystemLog(shopNo, movePcNo, SystemLogCateEnum.TABLE_CHANGE,
                                    string.Format("[{0}번 PC] -> [{1}번 PC]", pcNo, movePcNo), movePcUseInfo.MemNo, movePcUseInfo.MemName,
                                    movePcUseInfo.GradeNo, movePcUseInfo.VisitKey, movePcUseInfo.TicketKey, null, strAdminNo);
                                systemLogList.Add(rs);
                                if (pds.PcDeductInfoEnd(shopNo, movePcNo))
                                {
                                    string sMessage = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", strName);
                                    ResultSystemLog rssa = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_END,
                                        sMessage, movePcUseInfo.MemNo, movePcUseInfo.MemName, movePcUseInfo.GradeNo,
                                        movePcUseInfo.VisitKey, movePcUseInfo.TicketKey, null, strAdminNo);
                                    systemLogList.Add(rssa);
                                }
                                if (movePcUseInfo.UseState == 1 && pds.PcDeductInfoStart(shopNo, movePcNo, movePcUseInfo.VisitKey,
                                    movePcUseInfo.TicketKey, movePcUseInfo.MemNo, movePcUseInfo.GradeNo))
                                {
                                    string sMessage = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", strName);
                                    ResultSystemLog rssa = sls.SetSystemLog(shopNo, movePcNo, SystemLogCateEnum.SEAT_DEDUCT_START,
                                        sMessage, movePcUseInfo.MemNo, movePcUseInfo.MemName, movePcUseInfo.GradeNo,
                                        movePcUseInfo.VisitKey, movePcUseInfo.TicketKey, null, strAdminNo);
                                    systemLogList.Add(rssa);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Returned when seat change is disabled, the target exceeds the PC count,
                        // or no request is pending. Nothing is written on this path.
                        ret = SeatChangeCheckType.SeatUsing;
                    }
                    // Reached whenever nothing threw, including the blocked and refused paths,
                    // which wrote nothing before it.
                    scope.Complete();
                }
                catch
                {
                    // Any exception skips Complete, so disposing the scope leaves its transaction
                    // uncommitted and the caller sees SeatUsing instead of the error. The out
                    // values and systemLogList may still hold what was gathered before the
                    // failure.
                    ret = SeatChangeCheckType.SeatUsing;
                }

            }

            return ret;
        }
    }
}
