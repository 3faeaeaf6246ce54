/*
 * Builds a signed-in member's purchase history for one PC seat, either as ticket purchases or as
 * goods orders. Both public methods run the same checks in the same order. First the seat number
 * must be positive. Then a seat-state lookup through CommonService rejects seats that have ended
 * or are in trouble. Last, the member number must be nonzero. Each failed check returns early with
 * only a result code. Ticket history is read through Dapper with a query keyed by shop and visit,
 * while goods history comes from GetClientOrderGoodsHistory. Every outcome is wrapped as the
 * "ResponseData" property of a ResultParameter.
 */
using System.Collections.Generic;
using Dapper;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        /// <summary>
        /// Returns ticket purchases for the visit in receiveData.PcUseInfo. History is filled only
        /// on success, and a null query still yields success with an empty list.
        /// </summary>
        public ResultParameter ClientPurchaseTicketHistory(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClientPurchaseTicketHistory returnData = new ResultClientPurchaseTicketHistory();
            List<ResultClientPurchaseTicket> history = new List<ResultClientPurchaseTicket>();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            PcInfoDetail info = receiveData.PcUseInfo;

            // Checked before the state lookup, so a zero or negative seat number never reaches
            // GetPcInfoState.
            if (pcNo <= 0)
            {
                returnData.Result = (int)ConstantResults.STATE_NOT_TABLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            PcInfoState state = commonService.GetPcInfoState(shopNo, pcNo);

            // An ended session and a trouble flag share one result code, so the caller cannot tell
            // them apart.
            if (state.UseState == PcUseState.PCEND || state.Trouble)
            {
                returnData.Result = (int)ConstantResults.STATE_POS_MAKE_TROUBLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            // A member number of 0 returns the same code as a bad seat number.
            if (info.MemNo == 0)
            {
                returnData.Result = (int)ConstantResults.STATE_NOT_TABLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            try
            {
                DbConnection dbConnection = new DbConnection();

                QueryManager queryManager = new QueryManager();

                DynamicParameters parameters = new DynamicParameters();
                // Dapper binds parameters by name, so these names must match the placeholders in
                // the stored query.
                parameters.Add("ShopNo", shopNo);
                parameters.Add("VisitKey", info.VisitKey);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.SalesTicketSql.SelectCalcSalesTicketList, null, null);
                if (query != null)
                {
                    var reader = dbConnection.Query<dynamic>(query, parameters);

                    foreach (var row in reader)
                    {
                        // Net price is the list price minus both deductions, each read with a
                        // default of 0. For example, 10000 - 1000 - 500 gives 8500, and a row with
                        // null deductions keeps its full 10000.
                        var dto = new ResultClientPurchaseTicket
                        {
                            //구매일시
                            PurchaseDateTime = HelperCommon.NullVal(row.RegDate, ""),
                            //구매상품
                            TicketName = HelperCommon.NullVal(row.TicketName, ""),
                            TicketPrice = HelperCommon.NullVal(row.TicketMoney, 0) - HelperCommon.NullVal(row.DiscountMoney, 0) - HelperCommon.NullVal(row.DischargeMoney, 0),
                            //결제
                            PaymentMethod = HelperCommon.NullVal(row.PaymentType, 0),
                        };

                        history.Add(dto);
                    }
                }

                returnData.Result = (int)ConstantResults.SUCCESS;
                returnData.Message = "성공";
                returnData.History = history;

                result.AddProperty("ResponseData", returnData);
            }
            catch
            {
                // Any exception from the connection, the query or the row mapping lands here, and
                // History stays unset.
                returnData.Result = (int)ConstantResults.FAIL;
                returnData.Message = "실패";

                result.AddProperty("ResponseData", returnData);
            }

            return result;
        }

        /// <summary>
        /// Runs the same checks and builds the same response shape as the ticket history, but the
        /// list comes from GetClientOrderGoodsHistory using shop, seat and visit.
        /// </summary>
        public ResultParameter ClientOrderGoodsHistory(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClientOrderGoodsHistory returnData = new ResultClientOrderGoodsHistory();
            List<ResultClientOrderGoods> totalData = new List<ResultClientOrderGoods>();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            PcInfoDetail info = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                returnData.Result = (int)ConstantResults.STATE_NOT_TABLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            PcInfoState state = commonService.GetPcInfoState(shopNo, pcNo);

            if (state.UseState == PcUseState.PCEND || state.Trouble)
            {
                returnData.Result = (int)ConstantResults.STATE_POS_MAKE_TROUBLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            if (info.MemNo == 0)
            {
                returnData.Result = (int)ConstantResults.STATE_NOT_TABLE;
                result.AddProperty("ResponseData", returnData);
                return result;
            }

            try
            {
                // Result is set before the call, but if GetClientOrderGoodsHistory throws, the
                // catch overwrites it with FAIL, so a throwing call is never reported as success.
                returnData.Result = (int)ConstantResults.SUCCESS;
                returnData.Message = "성공";
                returnData.History = GetClientOrderGoodsHistory(shopNo, pcNo, info.VisitKey);

                result.AddProperty("ResponseData", returnData);
            }
            catch
            {
                returnData.Result = (int)ConstantResults.FAIL;
                returnData.Message = "실패";

                result.AddProperty("ResponseData", returnData);
            }

            return result;
        }
    }
}
