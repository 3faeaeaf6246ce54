/*
 * Serves a shop's counter-handover requests and returns each answer as the "ResponseData" property
 * of a ResultParameter. One method reports the time elapsed since the newest handover record,
 * along with the admin list. Another checks the credentials of both the handing-over and the
 * receiving admin before loading handover info through GetHandoverInfo. The third loads handover
 * info either by the two admin names or by a handover number. In every method, an exception inside
 * the try block produces ResCode 800.
 */
using Dapper;
using VallaVia.Core.SQL;
using System;

namespace VallaVia.Service
{
    public partial class MainService
    {
        public ResultParameter CounterHandoverAdminInfo(int shopNo, ReceiveCounterHandoverAdminInfo receiveData)
        {
            var resultParameter = new ResultParameter();
            var response = new ResultCounterHandoverAdminInfo();

            try
            {
                // Fallback timestamp, used when the query string is missing or returns no rows, so
                // the elapsed time is then measured from this fixed point.
                string runTime = "2025-01-01 00:00:00";
                DbConnection db = new DbConnection();
                QueryManager qm_hw = new QueryManager();
                DynamicParameters dp = new DynamicParameters();

                dp.Add("ShopNo", shopNo);
                var sql = qm_hw.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo);
                if (sql != null)
                {
                    // Each row overwrites runTime, so the last row returned decides the start
                    // time.
                    foreach (var row in db.Query(sql, dp))
                    {
                        // A null RegDate becomes an empty string, which DateTime.Parse rejects, so
                        // that case ends in the catch block with ResCode 800.
                        runTime = HelperCommon.NullVal(row.RegDate, "");
                    }    
                }
                // The elapsed value runs from the start time to the server's local current time.
                var totalWorkTime = HelperCommon.DateDiff("N", DateTime.Parse(runTime), DateTime.Now);
                response.ResCode = 0;
                response.ResMsg = "성공";
                response.TotalWorkTime = totalWorkTime;
                response.AdminList = GetAdminList(shopNo);
                resultParameter.AddProperty("ResponseData", response);

            }
            catch
            {
                response.ResCode = 800;
                response.ResMsg = "실패";
                resultParameter.AddProperty("ResponseData", response);

            }
            return resultParameter;
        }

        public ResultParameter CounterHandoverInfo(int shopNo, ReceiveCounterHandoverInfo receiveData)
        {
            var resultParameter = new ResultParameter();
            var response = new ResultCounterHandoverInfo();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            string fromAdminName = receiveData.FromAdminName.Trim();
            string fromAdminPW = receiveData.FromAdminPW.Trim();
            string toAdminName = receiveData.ToAdminName.Trim();
            string toAdminPW = receiveData.ToAdminPW.Trim();

            try
            {

                // The sender is checked first and the receiver second, and the first failure
                // returns at once without loading any handover data.
                if (!GetAdminCheck(shopNo, fromAdminName, fromAdminPW))
                {
                    response.ResCode = 700;
                    // The sender and receiver failures share this code and message, so the caller
                    // cannot tell which password was rejected.
                    response.ResMsg = "인계자 또는 인수자 비밀번호를 확인해주세요.";
                    resultParameter.AddProperty("ResponseData", response);
                    return resultParameter;
                }

                if (!GetAdminCheck(shopNo, toAdminName, toAdminPW))
                {
                    response.ResCode = 700;
                    response.ResMsg = "인계자 또는 인수자 비밀번호를 확인해주세요.";
                    resultParameter.AddProperty("ResponseData", response);
                    return resultParameter;
                }
                // The verified names replace the whole response, so its ResCode and ResMsg come
                // from GetHandoverInfo.
                response = GetHandoverInfo(shopNo, fromAdminName, toAdminName);
                resultParameter.AddProperty("ResponseData", response);

            }
            catch
            {
                response.ResCode = 800;
                response.ResMsg = "실패";
                resultParameter.AddProperty("ResponseData", response);

            }
            return resultParameter;
        }

        public ResultParameter CounterHandoverInfoSearch(int shopNo, ReceiveCounterHandoverInfoSearch receiveData)
        {
            var resultParameter = new ResultParameter();
            var response = new ResultCounterHandoverInfo();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int handoverNo = receiveData.HandoverNo;
            string fromAdminName = receiveData.FromAdminName.Trim();            
            string toAdminName = receiveData.ToAdminName.Trim();            

            try
            {
                // A handover number of 0 means no specific record is named, so the lookup falls
                // back to the admin name pair; any other value selects that record directly.
                if (handoverNo == 0)
                {
                    response = GetHandoverInfo(shopNo, fromAdminName, toAdminName);
                }
                else
                {
                    response = GetHandoverInfoSearch(shopNo, handoverNo);
                }
                resultParameter.AddProperty("ResponseData", response);

            }
            catch
            {
                response.ResCode = 800;
                response.ResMsg = "실패";
                resultParameter.AddProperty("ResponseData", response);

            }
            return resultParameter;
        }

    }
}
