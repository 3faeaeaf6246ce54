/*
 * Looks up one handover record for a shop by shop number and handover number and builds a result
 * object from it. One parameter set, holding the shop and handover numbers, is passed to two
 * queries obtained from QueryManager. The first query supplies the admin names, dates, money
 * totals and memo; if it yields no row, the method returns code 700 without running the second
 * query. The second query fetches the neighbouring handover numbers. The counter sale and counter
 * cash-in/out totals are derived by taking the kiosk amounts out of the combined figures.
 */
using VallaVia.Core;
using MySql.Data;
using MySql.Data.MySqlClient;
using Dapper;
using System.Security.Cryptography;
using System.IO.Ports;
using Newtonsoft.Json;
using VallaVia.Core.SQL;


namespace VallaVia.Service
{
    public partial class MainService
    {
        #region 인수인계 조회
        public ResultCounterHandoverInfo GetHandoverInfoSearch(int shopNo, int handoverNo)
        {
            // Every field defaults to an empty string or zero, so any column that is null keeps
            // that default instead of failing.
            ResultCounterHandoverInfo resultCounterHandoverInfo = new ResultCounterHandoverInfo();
            int count = 0;
            string FromAdmin = "";
            string ToAdmin = "";
            string StartDate = "";
            string RegDate = "";
            long InsuMoney = 0;
            long PcMoney = 0;
            long GoodsMoney = 0;
            long ChargeMoney = 0;
            long CashInMoney = 0;
            long CashOutMoney = 0;
            long BankMoney = 0;
            long OutMoney = 0;
            long NextMoney = 0;
            long LossMoney = 0;
            long KioskBankMoney = 0;
            long KioskSaleMoney = 0;
            long KioskContentsMoney = 0;
            long KioskCashInOutMoney = 0;
            long KioskLossMoney = 0;
            string Memo = "";
            int PrevHandoverNo = 0;
            int NextHandoverNo = 0;


            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();
            string query = "";           

            // Both the detail query and the neighbour-number query read these same two parameters.
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("ShopNo", shopNo);
            queryParameters.Add("HandoverNo", handoverNo);
            query = qm.GetQuery(AdminHandoverLogSql.SelectHandoverInfo);
            // If the query text is null, the loop is skipped, count stays 0 and the not-found
            // result below is returned.
            if (query != null)
            {
                foreach (dynamic item in db.Query<dynamic>(query, queryParameters))
                {
                    // count records whether any row came back. If several rows are returned, each
                    // one overwrites the fields, so the last row's values are kept.
                    count++;
                    FromAdmin = HelperCommon.NullVal(item.FromAdmin, "");
                    ToAdmin = HelperCommon.NullVal(item.ToAdmin, "");
                    StartDate = HelperCommon.NullVal(item.StartDate, "");
                    RegDate = HelperCommon.NullVal(item.RegDate, "");
                    InsuMoney = HelperCommon.NullVal(item.InsuMoney, 0);
                    PcMoney = HelperCommon.NullVal(item.PcMoney, 0);
                    GoodsMoney = HelperCommon.NullVal(item.GoodsMoney, 0);
                    ChargeMoney = HelperCommon.NullVal(item.ChargeMoney, 0);
                    CashInMoney = HelperCommon.NullVal(item.CashInMoney, 0);
                    CashOutMoney = HelperCommon.NullVal(item.CashOutMoney, 0);
                    BankMoney = HelperCommon.NullVal(item.BankMoney, 0);
                    OutMoney = HelperCommon.NullVal(item.OutMoney, 0);
                    NextMoney = HelperCommon.NullVal(item.NextMoney, 0);
                    LossMoney = HelperCommon.NullVal(item.LossMoney, 0);
                    KioskBankMoney = HelperCommon.NullVal(item.KioskBankMoney, 0);
                    KioskSaleMoney = HelperCommon.NullVal(item.KioskSaleMoney, 0);
                    KioskContentsMoney = HelperCommon.NullVal(item.KioskContentsMoney, 0);
                    KioskCashInOutMoney = HelperCommon.NullVal(item.KioskCashInOutMoney, 0);
                    KioskLossMoney = HelperCommon.NullVal(item.KioskLossMoney, 0);
                    Memo = HelperCommon.NullVal(item.Memo, "");
                }
            }

            // Code 700 marks a missing record. In that case only ResCode and ResMsg are set on the
            // result.
            if (count == 0)
            {
                resultCounterHandoverInfo.ResCode = 700;
                resultCounterHandoverInfo.ResMsg = "인수인계 내역이 없습니다.";
                return resultCounterHandoverInfo;
            }

            query = qm.GetQuery(AdminHandoverLogSql.SelectHandoverInfoNo);
            // If this query is null or returns no row, PrevHandoverNo and NextHandoverNo stay 0.
            if (query != null)
            {
                foreach (dynamic item in db.Query<dynamic>(query, queryParameters))
                {
                    PrevHandoverNo = HelperCommon.NullVal(item.PrevHandoverNo, 0);
                    NextHandoverNo = HelperCommon.NullVal(item.NextHandoverNo, 0);
                }
            }
           
            resultCounterHandoverInfo.ResCode = 0;
            resultCounterHandoverInfo.ResMsg = "성공";
            // HandoverNo echoes the caller's argument rather than a value read from the database.
            resultCounterHandoverInfo.HandoverNo = handoverNo;
            resultCounterHandoverInfo.FromAdmin = FromAdmin;
            resultCounterHandoverInfo.ToAdmin = ToAdmin;
            resultCounterHandoverInfo.StartDate = StartDate;
            resultCounterHandoverInfo.RegDate = RegDate;
            resultCounterHandoverInfo.PcMoney = PcMoney;
            resultCounterHandoverInfo.GoodsMoney = GoodsMoney;
            resultCounterHandoverInfo.ChargeMoney = ChargeMoney;
            resultCounterHandoverInfo.CashInMoney = CashInMoney;
            resultCounterHandoverInfo.CashOutMoney = CashOutMoney;
            resultCounterHandoverInfo.InsuMoney = InsuMoney;
            // Counter sales are the combined sales minus the kiosk's share, excluding kiosk
            // contents. For example, Pc 10000, Goods 5000, Charge 3000, KioskSale 4000 and
            // KioskContents 1000 give 18000 − (4000 − 1000) = 15000.
            resultCounterHandoverInfo.CounterSaleMoney = PcMoney + GoodsMoney + ChargeMoney - (KioskSaleMoney - KioskContentsMoney);
            // Counter cash movement is the sum of cash in and cash out minus the kiosk's part. For
            // example, 2000 + 500 − 700 = 1800.
            resultCounterHandoverInfo.CounterCashInOut = CashInMoney + CashOutMoney - KioskCashInOutMoney;
            resultCounterHandoverInfo.KioskSaleMoney = KioskSaleMoney;
            resultCounterHandoverInfo.KioskBankMoney = KioskBankMoney;
            // BankMoney is passed through unchanged as the counter figure, with no kiosk amount
            // subtracted. The kiosk bank amount is reported separately on the line above.
            resultCounterHandoverInfo.CounterBankMoney = BankMoney;
            resultCounterHandoverInfo.OutMoney = OutMoney;
            resultCounterHandoverInfo.NextMoney = NextMoney;
            resultCounterHandoverInfo.LossMoney = LossMoney;
            resultCounterHandoverInfo.Memo = Memo;
            resultCounterHandoverInfo.PrevHandoverNo = PrevHandoverNo;
            resultCounterHandoverInfo.NextHandoverNo = NextHandoverNo;
       
            return resultCounterHandoverInfo;
        }
        #endregion

    }
}
