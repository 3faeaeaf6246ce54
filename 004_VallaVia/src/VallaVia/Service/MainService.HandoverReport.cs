/*
 * Builds a counter handover summary for one shop. The most recent handover sets the period start
 * and the money carried forward. Sales and cash movements are then summed from that start to now,
 * and the cash held in each kiosk is estimated. Kiosk figures are subtracted from the shop-wide
 * totals, so the counter fields cover counter activity alone. The sales and kiosk history queries
 * depend on startDate from the first query, so the query order matters.
 */
using System;
using VallaVia.Core.SQL;
using Dapper;

namespace VallaVia.Service
{
	 public partial class MainService
	{
		public ResultCounterHandoverInfo GetHandoverInfo(int shopNo, string fromAdminName, string toAdminName)
		{
			ResultCounterHandoverInfo result = new ResultCounterHandoverInfo();

			// Taken once, so every query's period end and the returned RegDate share the same
			// instant.
			string regDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			int prevHandoverNo = 0;
			// Fallback period start, kept when no previous handover row comes back.
			string startDate = "2025-01-01 00:00:00";

			long insuMoney = 0;

			long pcMoney = 0;
			long goodsMoney = 0;
			long chargeMoney = 0;
			long cashInMoney = 0;
			long cashOutMoney = 0;

			long pcCash = 0;
			long goodsCash = 0;
			long chargeCash = 0;

			long kioskPcMoney = 0;
			long kioskGoodsMoney = 0;
			long kioskContentsSaleMoney = 0;

			long kioskCashInMoney = 0;
			long kioskCashOutMoney = 0;

			long kioskPcCash = 0;
			long kioskGoodsCash = 0;
			long kioskContentsSaleCash = 0;

			long kioskBankMoney = 0;

			DbConnection dbConnection = new DbConnection();
			QueryManager queryManager = new QueryManager();
			string query = "";
			query = queryManager.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo, null);
			if(query != null)
			{
				var row1_Data = dbConnection.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo }));
				// If several rows are returned, the last row's values win; with no rows the
				// defaults above stay.
				foreach(var row1 in row1_Data)
				{
					prevHandoverNo = HelperCommon.NullVal(row1.HandoverNo, 0);
					startDate = HelperCommon.NullVal(row1.RegDate, "");
					insuMoney = HelperCommon.NullVal(row1.NextMoney, 0);
				}
			}

			query = queryManager.GetQuery(AdminHandoverLogSql.SelectHandoverReportInfo, null);
			if(query != null)
			{
				var row1_Data = dbConnection.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo, StartDate = startDate, EndDate = regDate }));
				foreach(var row1 in row1_Data)
				{
					// PC and goods totals include their refund columns, added as stored.
					pcMoney = (long)(HelperCommon.NullVal(row1.PcMoney, 0) + HelperCommon.NullVal(row1.RefundPcMoney, 0));
					goodsMoney = (long)(HelperCommon.NullVal(row1.GoodsMoney, 0) + HelperCommon.NullVal(row1.RefundGoodsMoney, 0));
					chargeMoney = HelperCommon.NullVal(row1.ChargeMoney, 0);
					pcCash = HelperCommon.NullVal(row1.PcCash, 0);
					goodsCash = HelperCommon.NullVal(row1.GoodsCash, 0);
					chargeCash = HelperCommon.NullVal(row1.ChargeCash, 0);
					cashInMoney = HelperCommon.NullVal(row1.CashInMoney, 0);
					cashOutMoney = HelperCommon.NullVal(row1.CashOutMoney, 0);

					kioskPcMoney = HelperCommon.NullVal(row1.KioskPcMoney, 0);
					kioskGoodsMoney = HelperCommon.NullVal(row1.KioskGoodsMoney, 0);

					kioskPcCash = HelperCommon.NullVal(row1.KioskPcCash, 0);
					kioskGoodsCash = HelperCommon.NullVal(row1.KioskGoodsCash, 0);

					kioskCashInMoney = HelperCommon.NullVal(row1.KioskCashInMoney, 0);
					kioskCashOutMoney = HelperCommon.NullVal(row1.KioskCashOutMoney, 0);
				}
			}

			query = queryManager.GetQuery(AdminHandoverLogSql.SelectKioskContentsSaleInfo, null);
			if(query != null)
			{
				var row1_Data = dbConnection.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo, StartDate = startDate, EndDate = regDate }));
				foreach(var row1 in row1_Data)
				{
					kioskContentsSaleMoney = HelperCommon.NullVal(row1.KioskContentsSaleMoney, 0);
					kioskContentsSaleCash = HelperCommon.NullVal(row1.KioskContentsSaleCash, 0);
				}
			}

			query = queryManager.GetQuery(AdminHandoverLogSql.SelectKioskInfo, null);
			if(query != null)
			{
				var row1_Data = dbConnection.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo }));
				foreach(var row1 in row1_Data)
				{
					int KioskNo = HelperCommon.NullVal(row1.KioskNo, 0);

					int safeCount = 0;
					// The returned safe amount is added for every kiosk. Only when safeCount comes
					// back 0 is the kiosk balance rebuilt from withdraw and sale history below.
					kioskBankMoney += GetRecentKioskSafeMoeny(shopNo, KioskNo, out safeCount);

					if(safeCount == 0)
					{
						string startTime = "2025-01-01 00:00:00";
						long nextMoney = 0;
						query = queryManager.GetQuery(AdminHandoverLogSql.SelectRecentKioskWithdrawInfo, null);
						if(query != null)
						{
							// Looked up against the period start; the row's EndTime and NextMoney
							// seed the kiosk balance rebuild.
							var row2_Data = dbConnection.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo, KioskNo = KioskNo, ChangeDate = startDate }));
							foreach(var row2 in row2_Data)
							{
								startTime = HelperCommon.NullVal(row2.EndTime, "");
								nextMoney = HelperCommon.NullVal(row2.NextMoney, 0);
							}
						}

						long kioskSaleCash = GetKioskSaleCash(shopNo, KioskNo, startTime, startDate);
						int lossMoney = 0;
						long kioskWithdrawMoney = GetKioskWithdrawMoney(shopNo, KioskNo, startDate, regDate, out lossMoney);

						// Carried money plus sales before the period and sales in the period, plus
						// loss, minus withdrawals. For example 10000 + 5000 + 8000 + 0 - 12000 =
						// 11000 is added to kioskBankMoney.
						long kioskContentsSaleCash0 = nextMoney + kioskSaleCash + GetKioskSaleCash(shopNo, KioskNo, startDate, regDate) + lossMoney - kioskWithdrawMoney;

						kioskBankMoney += kioskContentsSaleCash0;
					}
				}
			}

			result.ResCode = 0;
			result.ResMsg = "성공";
			result.FromAdmin = fromAdminName;
			result.ToAdmin = toAdminName;
			result.StartDate = startDate;
			result.RegDate = regDate;
			result.InsuMoney = insuMoney;
			result.PrevHandoverNo = prevHandoverNo;

			result.PcMoney = pcMoney;
			result.GoodsMoney = goodsMoney;
			result.ChargeMoney = chargeMoney;

			result.CashInMoney = cashInMoney;
			result.CashOutMoney = cashOutMoney;

			// Kiosk contents sales come from their own query, so they appear here but are not
			// subtracted from counter sales.
			result.KioskSaleMoney = kioskPcMoney + kioskGoodsMoney + kioskContentsSaleMoney;
			result.KioskBankMoney = kioskBankMoney;

			// Only kiosk PC and goods sales are removed; chargeMoney stays whole. For example
			// 50000 + 20000 + 10000 - 15000 - 5000 = 60000.
			result.CounterSaleMoney = pcMoney + goodsMoney + chargeMoney - kioskPcMoney - kioskGoodsMoney;
			result.CounterCashInOut = cashInMoney + cashOutMoney - kioskCashInMoney - kioskCashOutMoney;

			// Counter cash starts from the amount carried over by the previous handover, adds cash
			// receipts and cash in/out, then removes the kiosk share. For example 100000 + 40000 +
			// 3000 - 12000 - 1000 = 130000.
			long counterBankMoney = insuMoney;
			counterBankMoney += pcCash + goodsCash + chargeCash;
			counterBankMoney += cashInMoney + cashOutMoney;
			counterBankMoney -= kioskPcCash + kioskGoodsCash;
			counterBankMoney -= kioskCashInMoney + kioskCashOutMoney;
			result.CounterBankMoney = counterBankMoney;

			return result;
		}
	}
}
