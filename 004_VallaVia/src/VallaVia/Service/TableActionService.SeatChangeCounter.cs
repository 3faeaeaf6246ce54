/*
 * Swaps two seats' records inside one transaction at the counter, carries each seat's visit-linked
 * rows, admin flag and move request over to the swapped seat, and returns the logs it wrote; it
 * also looks up a paid game group name. SeatChangeCounter first exchanges the PcInfoDetail rows of
 * the two seats through the placeholder number 0. It then reads each seat's use info and, for a
 * seat with a visit key, re-tags its pause, seat-deduct, paid-game and goods-order rows and clears
 * its move request. After that it swaps the admin-login flags, writes table-change and seat-deduct
 * logs, and reports success only if no step threw. GetPaidGameGroupName is a separate scalar
 * lookup that falls back to an empty string.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Dapper;
using VallaVia.Model;


namespace VallaVia.Service
{
    public partial class TableActionService
    {
        /// <summary>
        /// Returns SeatChange only when the end of the try block is reached and the scope is
        /// completed; any exception is swallowed and NoSeatChange is returned instead. The out
        /// values are first set to new empty objects, so callers always receive non-null outs, even
        /// on failure.
        /// </summary>
        public SeatChangeCheckType SeatChangeCounter(int shopNo, int fromPcNo, int toPcNo, string regAdmin, int counterNo, string counterIP, out PcInfoDetail fromPcUseInfo, out PcInfoDetail toPcUseInfo, out List<ResultSystemLog> systemLogList)
        {
            #region[지정]
            // Each call builds its own helper services and connection objects, so the code shown
            // keeps no state between calls.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            PcDeductService pcDeductService = new PcDeductService();
            PaidGameService paidGameService = new PaidGameService();
            DbConnection dac = new DbConnection();
            QueryManager qm = new QueryManager();
            #endregion

            #region [변수]
            fromPcUseInfo = new PcInfoDetail();
            toPcUseInfo = new PcInfoDetail();
            systemLogList = new List<ResultSystemLog>();

            string sqlstr;
            // Stays NoSeatChange unless execution reaches the line right after scope.Complete.
            SeatChangeCheckType qResult = SeatChangeCheckType.NoSeatChange;
            #endregion

            // Everything below runs inside the TransactionScope opened on the next line. If any
            // statement throws, Complete is never called, disposing the scope leaves enlisted work
            // uncommitted, and the empty catch turns the failure into NoSeatChange.
            try
            {
                using TransactionScope scope = DbConnection.BeginTransaction();
                #region [현좌석 PCNo 먼저 삭제]
                // Clears rows already parked on PC number 0 so the placeholder is free before the
                // three-step swap. Trace with fromPcNo 3 and toPcNo 7: the rows on 7 move to 0,
                // the rows on 3 move to 7, then the rows on 0 move to 3.
                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.DeletePcInfoDetailPcNo);
                // When the query text is not found, this step is skipped without error; the same
                // null check guards every statement in this method.
                if (sqlstr != null)
                {
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PCNo = 0
                    }));
                }
                #endregion

                #region [변경할 좌석 PCNo 수정]
                // Swap step one parks the destination seat's rows on 0 so that seat number is free
                // for the next update.
                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoDetailPcNo);
                if (sqlstr != null)
                {
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PcNo = toPcNo,
                        UpdatePcNo = 0
                    }));
                }
                #endregion

                #region [이동전 좌석(fromPcNo)을 이동하고싶은 좌석번호로 변경]
                // Swap step two moves the source seat's rows onto the now empty destination
                // number.
                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoDetailPcNo);
                if (sqlstr != null)
                {
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PcNo = fromPcNo,
                        UpdatePcNo = toPcNo
                    }));
                }
                #endregion

                #region [이동전 좌석(fromPcNo)의 PcNo]
                // Swap step three moves the parked rows from 0 onto the source number, which
                // completes the exchange.
                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoDetailPcNo);
                if (sqlstr != null)
                {
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PcNo = 0,
                        UpdatePcNo = fromPcNo
                    }));
                }
                #endregion

                PcUseInfoService pcusesvc = new PcUseInfoService();
                // The use info is read after the swap. This is why the table-change log built from
                // fromPcUseInfo below is tagged as moving from toPcNo to fromPcNo.
                fromPcUseInfo = pcusesvc.GetPcUseInfo(shopNo, fromPcNo);
                toPcUseInfo = pcusesvc.GetPcUseInfo(shopNo, toPcNo);
                // The move request texts are captured here, before the blocks below blank them, so
                // the table-change logs can still carry the original message.
                string fromMoveRequestMsg = fromPcUseInfo.MoveRequestMsg;
                string toMoveRequestMsg = toPcUseInfo.MoveRequestMsg;

                #region [이용내역 변경 시 일시정지 etc...]
                // Only a seat with a non-empty visit key has its linked rows re-tagged; an empty
                // key skips the whole block. A null VisitKey throws at this check and aborts the
                // entire change.
                if (fromPcUseInfo.VisitKey.Length > 0)
                {
                    string visitKey = fromPcUseInfo.VisitKey;

                    #region[-이전좌석(fromPcNo) 일시정지 PcNo]
                    // Points this visit's pause rows at the seat number the session now occupies.
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePauseInfoVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = fromPcNo
                        }));
                    }
                    #endregion

                    #region[-이전좌석(fromPcNo) 좌석추가차감 PcNo]
                    // Points this visit's seat-deduct rows at the new seat number.
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcDeductInfoVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = fromPcNo
                        }));
                    }
                    #endregion

                    #region[-이전좌석(fromPcNo)의 게임사용내역 방문키 종료]
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePaidGameUseListVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = fromPcNo
                        }));
                    }
                    // Ends the paid game for this visit on its new seat, after its use-list rows
                    // have been re-tagged above.
                    paidGameService.SetPaidGameEnd(shopNo, fromPcNo, fromPcUseInfo.VisitKey);
                    #endregion

                    #region[-이전좌석(fromPcNo)의 재화주문내역 방문키]
                    // Points this visit's goods order rows at the new seat number.
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdateGoodsOrderListVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = fromPcNo
                        }));
                    }
                    #endregion

                    #region[-이전좌석(fromPcNo) 이동요청 없음]
                    // Blanks the move request in memory, then persists each field separately by
                    // column name, using the visit key and member number of this seat.
                    fromPcUseInfo.MoveRequest = 0;
                    fromPcUseInfo.MoveRequestMsg = "";
                    pcusesvc.UpdateDB_PcUseInfo(shopNo, fromPcNo, fromPcUseInfo.VisitKey, fromPcUseInfo.MemNo, "MoveRequest", fromPcUseInfo.MoveRequest.ToString()); //이동요청
                    pcusesvc.UpdateDB_PcUseInfo(shopNo, fromPcNo, fromPcUseInfo.VisitKey, fromPcUseInfo.MemNo, "MoveRequestMsg", fromPcUseInfo.MoveRequestMsg); //이동메시지
                    #endregion
                }

                // Repeats the same re-tagging and clearing for the session that now sits on
                // toPcNo.
                if(toPcUseInfo.VisitKey.Length > 0)
                {
                    string visitKey = toPcUseInfo.VisitKey;

                    #region[-목적좌석(toPcNo) 일시정지 PcNo]
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePauseInfoVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = toPcNo
                        }));
                    }
                    #endregion

                    #region[-목적좌석(toPcNo) 좌석추가차감 PcNo]
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcDeductInfoVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = toPcNo
                        }));
                    }
                    #endregion

                    #region[-목적좌석(toPcNo)의 게임사용내역 방문키 종료]
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePaidGameUseListVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = toPcNo
                        }));
                    }
                    paidGameService.SetPaidGameEnd(shopNo, toPcNo, toPcUseInfo.VisitKey);
                    #endregion

                    #region[-목적좌석(toPcNo)의 재화주문내역 방문키]
                    sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdateGoodsOrderListVisitKey);
                    if (sqlstr != null)
                    {
                        dac.Execute(sqlstr, new DynamicParameters
                        (new
                        {
                            ShopNo = shopNo,
                            VisitKey = visitKey,
                            PCNo = toPcNo
                        }));
                    }
                    #endregion

                    #region[-목적좌석(toPcNo) 이동요청 없음]
                    toPcUseInfo.MoveRequest = 0;
                    toPcUseInfo.MoveRequestMsg = "";
                    pcusesvc.UpdateDB_PcUseInfo(shopNo, toPcNo, toPcUseInfo.VisitKey, toPcUseInfo.MemNo, "MoveRequest", toPcUseInfo.MoveRequest.ToString()); //이동요청
                    pcusesvc.UpdateDB_PcUseInfo(shopNo, toPcNo, toPcUseInfo.VisitKey, toPcUseInfo.MemNo, "MoveRequestMsg", toPcUseInfo.MoveRequestMsg); //이동메시지
                    #endregion
                }
                #endregion

                #region[-좌석 관리자 체크]
                // Both admin flags are read before either is written; otherwise the second update
                // would copy back the value the first one just wrote. Example: source true and
                // destination false gives toPcNo 1 and fromPcNo 0.
                PcInfoState fromPcInfo = commonService.GetPcInfoState(shopNo, fromPcNo);
                bool blnIsAdminToPcInfo = commonService.GetPcInfoState(shopNo, toPcNo).AdminLogin;
                bool blnIsAdminFromPcInfo = fromPcInfo.AdminLogin;

                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoAdminLogin);
                if (sqlstr != null)
                {
                    // The flag read from the source seat is written to the destination seat.
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PCNo = toPcNo,
                        AdminLogin = blnIsAdminFromPcInfo == true ? 1 : 0
                    }));
                }

                sqlstr = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoAdminLogin);
                if (sqlstr != null)
                {
                    // The flag read from the destination seat is written to the source seat, which
                    // completes the swap.
                    dac.Execute(sqlstr, new DynamicParameters
                    (new
                    {
                        ShopNo = shopNo,
                        PCNo = fromPcNo,
                        AdminLogin = blnIsAdminToPcInfo == true ? 1 : 0
                    }));
                }
                #endregion

                #region[-로그/좌석추가차감]
                #region[-이전좌석(fromPcNo)]
                // Log entries are appended to systemLogList in the order they are written: table
                // change first, then the deduct end, then the deduct start.
                if (fromPcUseInfo.UseState != 0) //사용중일때만 좌석이동 로그표시
                {
                    // For grade numbers above 1 the member number is appended, for example MemName
                    // A, MemNo 15, GradeNo 2 gives "A(15)"; grades 0 and 1 show the name alone.
                    string memGrade = fromPcUseInfo.GradeNo > 1 ? (fromPcUseInfo.MemName + "(" + fromPcUseInfo.MemNo + ")") : fromPcUseInfo.MemName;
                    string logTag = string.Format("[{0}번 PC] -> [{1}번 PC]", toPcNo, fromPcNo);
                    ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(
                        shopNo,
                        fromPcNo,
                        SystemLogCateEnum.TABLE_CHANGE,
                        logTag,
                        fromPcUseInfo.MemNo,
                        fromPcUseInfo.MemName,
                        fromPcUseInfo.GradeNo,
                        regAdmin,
                        counterNo,
                        counterIP,
                        fromPcUseInfo.VisitKey,
                        fromPcUseInfo.TicketKey,
                        null,
                        fromMoveRequestMsg
                    );
                    systemLogList.Add(resultSystemLog);

                    // Ends any seat-deduct running on fromPcNo and writes a log only when the call
                    // returns true. The end log is filed under toPcNo.
                    if (pcDeductService.PcDeductInfoEnd(shopNo, fromPcNo))
                    {
                        string logTag2 = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", memGrade);
                        ResultSystemLog resultSystemLog2 = systemLogService.SetSystemLog(
                            shopNo,
                            toPcNo,
                            SystemLogCateEnum.SEAT_DEDUCT_END,
                            logTag2,
                            fromPcUseInfo.MemNo,
                            fromPcUseInfo.MemName,
                            fromPcUseInfo.GradeNo,
                            regAdmin,
                            counterNo,
                            counterIP,
                            fromPcUseInfo.VisitKey,
                            fromPcUseInfo.TicketKey
                        );
                        systemLogList.Add(resultSystemLog2);
                    }

                    // Only UseState 1 starts a seat-deduct on the new seat. Other non-zero states
                    // still end the old deduct above but do not start a new one, and the start log
                    // is written only when the call returns true.
                    if (fromPcUseInfo.UseState == 1)
                    {
                        if (pcDeductService.PcDeductInfoStart(shopNo, fromPcNo, fromPcUseInfo.VisitKey, fromPcUseInfo.TicketKey, fromPcUseInfo.MemNo, fromPcUseInfo.GradeNo))
                        {
                            string logTag3 = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", memGrade);
                            ResultSystemLog resultSystemLog3 = systemLogService.SetSystemLog(
                                shopNo,
                                fromPcNo,
                                SystemLogCateEnum.SEAT_DEDUCT_START,
                                logTag3,
                                fromPcUseInfo.MemNo,
                                fromPcUseInfo.MemName,
                                fromPcUseInfo.GradeNo,
                                regAdmin,
                                counterNo,
                                counterIP,
                                fromPcUseInfo.VisitKey,
                                fromPcUseInfo.TicketKey
                            );
                            systemLogList.Add(resultSystemLog3);
                        }
                    }
                }

                // The admin flag that was on toPcNo now sits on fromPcNo. The entry uses member
                // number 0, grade 0 and the name 관리자, and passes no visit or ticket key.
                if (blnIsAdminToPcInfo) //관리자좌석이면 좌석이동 로그기록함
                {
                    string logTag = string.Format("[{0}번 PC] -> [{1}번 PC]", toPcNo, fromPcNo);
                    ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(
                        shopNo,
                        fromPcNo,
                        SystemLogCateEnum.TABLE_CHANGE,
                        logTag,
                        0,
                        "관리자",
                        0,
                        regAdmin,
                        counterNo,
                        counterIP
                    );
                    systemLogList.Add(resultSystemLog);
                }
                #endregion

                #region[-목적좌석(toPcNo)]
                if (toPcUseInfo.UseState != 0)  //사용중일때만 좌석이동 로그표시
                {
                    // Same display rule as for the source seat: grades above 1 get the member
                    // number in brackets.
                    string memGrade = toPcUseInfo.GradeNo > 1 ? (toPcUseInfo.MemName + "(" + toPcUseInfo.MemNo + ")") : toPcUseInfo.MemName;
                    // The tag reads from fromPcNo to toPcNo, the reverse of the source-seat log,
                    // because this session came from the source seat.
                    string logTag = string.Format("[{0}번 PC] -> [{1}번 PC]", fromPcNo, toPcNo);
                    ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(
                        shopNo,
                        toPcNo,
                        SystemLogCateEnum.TABLE_CHANGE,
                        logTag,
                        toPcUseInfo.MemNo,
                        toPcUseInfo.MemName,
                        toPcUseInfo.GradeNo,
                        regAdmin,
                        counterNo,
                        counterIP,
                        toPcUseInfo.VisitKey,
                        toPcUseInfo.TicketKey,
                        null,
                        toMoveRequestMsg
                    );
                    systemLogList.Add(resultSystemLog);

                    // Ends any seat-deduct running on toPcNo and logs it only when the call
                    // returns true. This end log is filed under fromPcNo.
                    if (pcDeductService.PcDeductInfoEnd(shopNo, toPcNo))
                    {
                        string logTag2 = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", memGrade);
                        ResultSystemLog resultSystemLog2 = systemLogService.SetSystemLog(
                            shopNo,
                            fromPcNo,
                            SystemLogCateEnum.SEAT_DEDUCT_END,
                            logTag2,
                            toPcUseInfo.MemNo,
                            toPcUseInfo.MemName,
                            toPcUseInfo.GradeNo,
                            regAdmin,
                            counterNo,
                            counterIP,
                            toPcUseInfo.VisitKey,
                            toPcUseInfo.TicketKey
                        );
                        systemLogList.Add(resultSystemLog2);
                    }

                    // As on the other seat, only UseState 1 restarts a seat-deduct on toPcNo, and
                    // the start is logged only when the call returns true.
                    if (toPcUseInfo.UseState == 1)
                    {
                        if (pcDeductService.PcDeductInfoStart(shopNo, toPcNo, toPcUseInfo.VisitKey, toPcUseInfo.TicketKey, toPcUseInfo.MemNo, toPcUseInfo.GradeNo))
                        {
                            string logTag3 = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", memGrade);
                            ResultSystemLog resultSystemLog3 = systemLogService.SetSystemLog(
                                shopNo,
                                toPcNo,
                                SystemLogCateEnum.SEAT_DEDUCT_START,
                                logTag3,
                                toPcUseInfo.MemNo,
                                toPcUseInfo.MemName,
                                toPcUseInfo.GradeNo,
                                regAdmin,
                                counterNo,
                                counterIP,
                                toPcUseInfo.VisitKey,
                                toPcUseInfo.TicketKey
                            );
                            systemLogList.Add(resultSystemLog3);
                        }
                    }
                }

                // The admin flag that was on fromPcNo now sits on toPcNo, so the admin move is
                // logged under toPcNo with member number 0 and grade 0.
                if (blnIsAdminFromPcInfo) //관리자좌석이면 좌석이동 로그기록함
                {
                    string logTag = string.Format("[{0}번 PC] -> [{1}번 PC]", fromPcNo, toPcNo);
                    ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(
                        shopNo,
                        toPcNo,
                        SystemLogCateEnum.TABLE_CHANGE,
                        logTag,
                        0,
                        "관리자",
                        0,
                        regAdmin,
                        counterNo,
                        counterIP
                    );
                    systemLogList.Add(resultSystemLog);
                }
                #endregion
                #endregion
                #region[퇴장]
                // Only drops the local reference; the use-info writes were already issued above.
                pcusesvc = null; //퇴장
                #endregion

                // Completing the scope is the last step, so any exception thrown earlier leaves
                // the transaction uncommitted and the result unchanged.
                scope.Complete();
                qResult = SeatChangeCheckType.SeatChange;
            }
            catch
            {
            }

            // After a failure the out parameters keep whatever was assigned before the exception.
            // systemLogList may therefore hold entries even when NoSeatChange is returned.
            return qResult;
        }

        /// <summary>
        /// Returns the name of a paid game group for a shop. When no value is found or the query
        /// fails, it returns an empty string, so callers cannot tell a missing group from an error.
        /// </summary>
        public string GetPaidGameGroupName(int shopNo, int groupNo)
        {
            #region [변수]
            String sqlStr;
            string qResult = "";
            #endregion

            try
            {
                #region [지정]
                DbConnection dac = new DbConnection();
                QueryManager qm = new QueryManager();
                #endregion

                // These parameter names must match the placeholders in the SelectPaidGameGroupName
                // query text.
                DynamicParameters dp = new DynamicParameters();
                dp.Add("ShopNo", shopNo);
                dp.Add("GroupNo", groupNo);

                sqlStr = qm.GetQuery(Core.SQL.ProcessSql.SelectPaidGameGroupName);
                // If the query text is not found, the method returns the empty default without
                // touching the database.
                if (sqlStr != null)
                {
                    // A null scalar, such as when no row matches, becomes an empty string, so the
                    // method never returns null.
                    qResult = dac.ExecuteScalarQuery<String>(sqlStr, dp) ?? "";
                }
            }
            catch
            {
            }
            // Any exception from the connection or the query lands in the empty catch and also
            // yields an empty string.
            return qResult;
        }
    }
}
