/*
 * Builds per-shop web store sales statistics for tickets and for goods over a date range. Both
 * methods follow the same path. They bind the shop number and a whole-day date window, fetch a
 * stored query from QueryManager and run it through DbConnection as dynamic rows. Each row is
 * flattened into a "!"-joined string, and the result object is attached to a ResultParameter under
 * "ResponseData".
 */
using Google.Protobuf.WellKnownTypes;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        public ResultParameter WebStoreStatTicketSale(int shopNo, ReceiveWebStoreStatTicketSale receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            
	        ResultWebStoreStatTicketSale resultWebStoreStatTicketSale = new ResultWebStoreStatTicketSale();
	        DbConnection dbConnection = new DbConnection();
	        QueryManager queryManager = new QueryManager();
	        string sql;

	        Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();

	        // ShopNo is bound before the try, so it is set even if reading the dates throws.
	        parameters.Add("ShopNo", shopNo);
	        try
	        {
		        string fromDate = receiveData.FromDate;
		        string toDate = receiveData.ToDate;

		        // The dates are widened to the first and last second of their days, so a FromDate
		        // equal to ToDate covers one full day.
		        parameters.Add("StartDate", string.Format("{0} 00:00:00", fromDate));
		        parameters.Add("EndDate", string.Format("{0} 23:59:59", toDate));

		        int totalCnt = 0;
		        List<ResultWebStoreStatTicketSaleInfo> tempList = new List<ResultWebStoreStatTicketSaleInfo>();
		        try
		        {
			        sql = queryManager.GetQuery(WebStoreSql.SelectSaleTicketStat, null, null);
			        if (sql != null)
			        {
				        var saleList = dbConnection.Query<dynamic>(sql, parameters);
				        // TotalCount reports the rows returned, not the entries sent, so it stays
				        // 0 when the placeholder below is added.
				        totalCnt = saleList.Count();

				        if (totalCnt > 0)
				        {
					        foreach (var item in saleList)
					        {
								string strTicketName = HelperCommon.NullVal(item.TicketName, "");
						        int tempSaleCount = HelperCommon.NullVal(item.SaleCount, 0);
								int tempSaleMoney = HelperCommon.NullVal(item.SaleMoney, 0);

						        // Each row becomes name, count and money joined by "!". For
						        // example, ticket A with 3 sales worth 1500 gives "A!3!1500", and
						        // null columns become "" or 0.
						        tempList.Add(new ResultWebStoreStatTicketSaleInfo() { TicketSaleInfo = strTicketName + "!" + tempSaleCount.ToString() + "!" + tempSaleMoney.ToString() });
					        }
				        }
				        else
				        {
							// With no rows, a single "-!0!0" entry is sent, so the list is not
							// empty whenever the query ran.
							tempList.Add(new ResultWebStoreStatTicketSaleInfo() { TicketSaleInfo = "-!0!0" });
						}
			        }
		        }
		        catch
		        {

		        }

		        // If GetQuery returns null, or the query throws before counting, TotalCount is 0
		        // and the list is empty with no placeholder.
		        resultWebStoreStatTicketSale.TotalCount = totalCnt;
		        resultWebStoreStatTicketSale.StatTicketSaleList = tempList;

				// This is only reached once the dates were read; otherwise the returned
				// ResultParameter carries no ResponseData.
				resultParameter.AddProperty<ResultWebStoreStatTicketSale>("ResponseData", resultWebStoreStatTicketSale);
			}
			catch
	        {
		
	        }

	        return resultParameter;
	    }

		/// <summary>
		/// Same flow as WebStoreStatTicketSale, but it uses the goods query and GoodsName column
		/// and fills StatGoodsSale with name!count!money entries.
		/// </summary>
		public ResultParameter WebStoreStatGoodsSale(int shopNo, ReceiveWebStoreStatGoodsSale receiveData)
		{
			ResultParameter resultParameter = new ResultParameter();

			ResultWebStoreStatGoodsSale resultWebStoreStatGoodsSale = new ResultWebStoreStatGoodsSale();
			DbConnection dbConnection = new DbConnection();
			QueryManager queryManager = new QueryManager();
			string sql;

			Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();

			parameters.Add("ShopNo", shopNo);
			try
			{
				string fromDate = receiveData.FromDate;
				string toDate = receiveData.ToDate;

				parameters.Add("StartDate", string.Format("{0} 00:00:00", fromDate));
				parameters.Add("EndDate", string.Format("{0} 23:59:59", toDate));

				int totalCnt = 0;
				List<ResultWebStoreStatGoodsSaleInfo> tempList = new List<ResultWebStoreStatGoodsSaleInfo>();
				try
				{
					sql = queryManager.GetQuery(WebStoreSql.SelectSaleGoodsStat, null, null);
					if (sql != null)
					{
						var saleList = dbConnection.Query<dynamic>(sql, parameters);
						totalCnt = saleList.Count();

						if (totalCnt > 0)
						{
							foreach (var item in saleList)
							{
								string strGoodsName = HelperCommon.NullVal(item.GoodsName, "");
								int tempSaleCount = HelperCommon.NullVal(item.SaleCount, 0);
								int tempSaleMoney = HelperCommon.NullVal(item.SaleMoney, 0);

								tempList.Add(new ResultWebStoreStatGoodsSaleInfo() { StatGoodsSale = strGoodsName + "!" + tempSaleCount.ToString() + "!" + tempSaleMoney.ToString() });
							}
						}
						else
						{
							tempList.Add(new ResultWebStoreStatGoodsSaleInfo() { StatGoodsSale = "-!0!0" });
						}
					}
				}
				catch
				{

				}

				resultWebStoreStatGoodsSale.TotalCount = totalCnt;
				resultWebStoreStatGoodsSale.StatGoodsSaleList = tempList;

				resultParameter.AddProperty<ResultWebStoreStatGoodsSale>("ResponseData", resultWebStoreStatGoodsSale);
			}
			catch
			{

			}

			return resultParameter;
		}
	}
}
