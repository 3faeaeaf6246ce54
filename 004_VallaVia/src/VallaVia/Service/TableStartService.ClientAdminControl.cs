/*
 * Handles a client's request to switch admin login on or off for one seat in a shop. It rejects a
 * non-positive PC number, a seat in use and a seat under inspection. For action 1 it checks the
 * typed password against the shop's configured client key and sets the seat's admin login flag;
 * for action 2 it clears that flag. Each real state change writes a system log entry and queues a
 * seat-control notification for the desk, both added to the same result object. Any other action
 * code, or a request for the state the seat already has, changes nothing yet still reports
 * success.
 */
namespace VallaVia.Service
{
    using System;
    using System.Collections.Generic;

    using Newtonsoft.Json;
    using VallaVia.Common;
    using VallaVia.Core.SQL;
    using VallaVia.Model;


    public partial class TableStartService
    {
        /// <summary>
        /// Client Admin Control.
        /// </summary>
        /// <param name="shopNo">The shop no.</param>
        /// <param name="receiveData">The receive data.</param>
        /// <returns>A ResultParameter.</returns>
        public ResultParameter ClientAdminControl(int shopNo, ReceiveClientAdminControl receiveData)
        {
            // Every exit adds the response under the key "ResponseData"; on the paths that change
            // state, "SystemLog" and "NotifyList" are added before it.
            ResultParameter resultParam = new ResultParameter();
            ResultClientAdminControl responseData = new ResultClientAdminControl();

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();

            int pcNo = receiveData.PcNo;
            int actionType = receiveData.ActionType;   // 플래그 (1:관리자 로그인, 2:관리자 로그인 취소)
            // AdminPassword must not be null, since it is trimmed before any check; trimming makes
            // a whitespace-only password count as empty.
            string adminPassword = receiveData.AdminPassword.Trim();

            // The action code is echoed back on every path, including the error returns.
            responseData.ActionType = actionType;

            // 지배매장여부
            string mainAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            // 파라미터 체크
            if (pcNo <= 0)
            {
                // A PC number of zero or less is rejected before any seat state is read.
                responseData.Result = (int)ResultValueType.ClientAdminError;
                resultParam.AddProperty("ResponseData", responseData);

                return resultParam;
            }

            // 좌석상태정보
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);

            // Any UseState other than zero counts as in use, so admin login can be neither started
            // nor ended on an occupied seat.
            if (pcInfoState.UseState != 0)
            {
                responseData.Result = (int)ResultValueType.ClientAdminUseState;
                responseData.Message = "이미 사용중인 좌석입니다.";
                resultParam.AddProperty("ResponseData", responseData);

                return resultParam;
            }

            if (pcInfoState.Trouble == true)
            {
                responseData.Result = (int)ResultValueType.ClientAdminTroubleState;
                responseData.Message = "점검중인 좌석입니다.";
                resultParam.AddProperty("ResponseData", responseData);

                return resultParam;
            }

            // The connection, query manager and parameters are built only after the seat passes
            // the state checks; both branches share ShopNo and PcNo and differ only in the
            // AdminLogin value they add.
            DbConnection dbCon = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string sql;

            var p = new Dapper.DynamicParameters();

            p.Add("ShopNo", shopNo, null, null, null, null, null);
            p.Add("PcNo", pcNo, null, null, null, null, null);

            if (actionType == 1)
            {
                // When the flag is already set, a repeated login request skips the password check
                // and the update and falls through to success.
                if (pcInfoState.AdminLogin == false)
                {
                    // Because the password was trimmed, an input of "  " becomes empty here and is
                    // answered with ClientAdminError rather than a password mismatch.
                    if (adminPassword == string.Empty)
                    {
                        responseData.Result = (int)ResultValueType.ClientAdminError;
                        resultParam.AddProperty("ResponseData", responseData);

                        return resultParam;
                    }
                    else
                    {
                        string userConfigAdminPassword = commonService.GetConfigClientKey(shopNo);

                        // The comparison is an exact, case-sensitive string match against the
                        // client key returned for this shop.
                        if (adminPassword != userConfigAdminPassword)
                        {
                            responseData.Result = (int)ResultValueType.ClientAdminPasswordError;
                            resultParam.AddProperty("ResponseData", responseData);

                            return resultParam;
                        }
                    }

                    // 좌석정보 업데이트
                    p.Add("AdminLogin", 1, null, null, null, null, null);

                    sql = queryManager.GetQuery(TableStartSql.UpdatePcInfoAdminLogin, null, null);

                    // If no query text is found, the update is skipped, yet the log entry and
                    // notification below are still produced.
                    if (sql != null)
                    {
                        dbCon.Execute(sql, p);
                    }

                    // 시스템로그 등록
                    var message = "클라이언트에서 관리자 로그인이 시작되었습니다.";

                    // Zero values and an empty string fill the unused log fields; mainAdmin, read
                    // at the start, is passed along with the ADMIN_LOGIN_START category.
                    var resultSystemLogItem = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.ADMIN_LOGIN_START, message, (int)ConstCommonNo.ZeroValue, string.Empty, (int)ConstCommonNo.ZeroValue, mainAdmin);
                    resultParam.AddListProperty("SystemLog", resultSystemLogItem);

                    // NOTIFY
                    var resultNotifyItem = new List<ResultNotify>()
                    {
                        new ResultNotify()
                        {
                            // The notification targets the desk and carries the control option's
                            // numeric code, converted to a string, in NotiMsg.
                            PcNo = pcNo,
                            PositionType = (int)RemotePositionType.DESK,
                            NotiType = (int)NotifyMessageType.SEAT_CONTROL,
                            NotiMsg = ((int)ControlOption.CLIENT_ADMIN_LOGIN_START).ToString()
                        }
                    };

                    resultParam.AddProperty("NotifyList", resultNotifyItem);
                }
            }
            else if (actionType == 2)
            {
                // Ending needs no password but changes something only when the flag is set;
                // otherwise the request reports success with no log entry or notification.
                if (pcInfoState.AdminLogin == true)
                {
                    // 좌석정보 업데이트
                    p.Add("AdminLogin", 0, null, null, null, null, null);

                    sql = queryManager.GetQuery(TableStartSql.UpdatePcInfoAdminLogin, null, null);

                    if (sql != null)
                    {
                        dbCon.Execute(sql, p);
                    }

                    // 시스템로그 등록
                    var message = "클라이언트에서 관리자 로그인이 종료되었습니다.";

                    // Mirrors the login path, using the ADMIN_LOGIN_END category after writing a
                    // flag value of 0.
                    var resultSystemLogItem = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.ADMIN_LOGIN_END, message, (int)ConstCommonNo.ZeroValue, string.Empty, (int)ConstCommonNo.ZeroValue, mainAdmin);
                    resultParam.AddListProperty("SystemLog", resultSystemLogItem);

                    var resultNotifyItem = new List<ResultNotify>()
                    {
                        new ResultNotify()
                        {
                            PcNo = pcNo,
                            PositionType = (int)RemotePositionType.DESK,
                            NotiType = (int)NotifyMessageType.SEAT_CONTROL,
                            NotiMsg = ((int)ControlOption.CLIENT_ADMIN_LOGIN_END).ToString()
                        }
                    };

                    resultParam.AddProperty("NotifyList", resultNotifyItem);
                }
            }

            // 응답 성공
            responseData.Result = (int)ResultValueType.Success;
            // Success is reported whenever no earlier check returned, whether or not the seat's
            // flag actually changed.
            responseData.Message = "성공";
            resultParam.AddProperty("ResponseData", responseData);

            return resultParam;
        }
    }
}
