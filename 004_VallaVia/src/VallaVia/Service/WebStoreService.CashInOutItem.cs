/*
 * Loads a shop's cash item rows with a Dapper query and returns them, with their row count, under
 * the "ResponseData" property of a ResultParameter.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        public ResultParameter WebStoreCashInOutItem(int shopNo, ReceiveWebStoreCashInOutItem receiveData)
        {
            ResultParameter result = new ResultParameter();

            ResultWebStoreCashInOutItem resultWebStoreCashInOutItem = new ResultWebStoreCashInOutItem();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string sql;
            var parameter = new DynamicParameters();
            // ShopNo is the only parameter bound to the cash item query.
            parameter.Add("ShopNo", shopNo);

            try
            {
                int totalCount = 0;
                List<ResultWebStoreCashInOutItemInfo> cashInOutDataList = new List<ResultWebStoreCashInOutItemInfo>();

                // 캐시 아이템 리스트
                sql = queryManager.GetQuery(CashInOutSql.SelectCashItem);

                // If no query text is found, no database call is made and the response still
                // carries a TotalCount of 0 and an empty list.
                if (sql != null)
                {
                    var cashInOutData = dbConnection.Query<dynamic>(sql, parameter);

                    // TotalCount is the number of rows returned, so it always equals the list
                    // length rather than any paged total.
                    totalCount = cashInOutData.Count();

                    foreach (var item in cashInOutData)
                    {

                        // Each row's SeqNo, Item and Cate columns are passed to
                        // HelperCommon.NullVal with fallback values of 0, an empty string and 0.
                        ResultWebStoreCashInOutItemInfo cashInOutItem = new ResultWebStoreCashInOutItemInfo()
                        {
                            Index = HelperCommon.NullVal(item.SeqNo, 0),
                            Content = HelperCommon.NullVal(item.Item, ""),
                            Cate = HelperCommon.NullVal(item.Cate, 0)
                        };

                        cashInOutDataList.Add(cashInOutItem);
                    }
                }

                resultWebStoreCashInOutItem.TotalCount = totalCount;
                resultWebStoreCashInOutItem.CashInOutDataList = cashInOutDataList;

                result.AddProperty("ResponseData", resultWebStoreCashInOutItem);


            }
            catch
            {
                // A bare throw passes any database or mapping exception to the caller with its
                // original stack trace.
                throw;
            }
            return result;
        }
    }
}
