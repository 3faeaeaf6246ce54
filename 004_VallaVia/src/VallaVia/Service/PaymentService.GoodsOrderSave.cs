/*
 * Writes goods sales, goods orders and cash charges for a paying member to the database through
 * Dapper. Each method makes its own DbConnection and QueryManager, looks up a named SQL text and
 * runs it with either a DynamicParameters bag or the model object as parameters. An order copies
 * the shop, member, kiosk and timestamp fields from PaymentMember onto its header, inserts the
 * header and then inserts each detail stamped with the header's keys. The log helpers copy member
 * context onto a log object and pass it to CommonService for storage.
 */
using Dapper;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        #region TB_GOODS UPDATE
        //굿즈판매수량추가
        public void SetGoodsDisplayCountUpdate(int shopNo, int goodsNo, int saleCount, bool isCancel = false)
        {
            // The method returns nothing, and exceptions are caught here rather than passed to the
            // caller, so the caller gets no status.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                string txtQuery;
                DynamicParameters dyParam = new DynamicParameters();
                // One parameter bag feeds whichever query is chosen, so ShopNo, GoodsNo and
                // SaleCount must match the placeholders in both the normal and the cancel SQL.
                dyParam.Add("ShopNo", shopNo);
                dyParam.Add("GoodsNo", goodsNo);
                dyParam.Add("SaleCount", saleCount);

                // With the default false the regular update runs. Passing true selects the cancel
                // query with the same SaleCount, and the SQL decides how that count is applied.
                if (isCancel)
                {
                    txtQuery = queryManager.GetQuery(GoodsSql.UpdateGoodsDisplayCountCancel);
                    

                }
                else
                {
                    txtQuery = queryManager.GetQuery(GoodsSql.UpdateGoodsDisplayCount);
                }

                // The statement runs only when the lookup returned query text.
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, dyParam);
                

            }
            catch (Exception ex)
            {
            }

            
        }
        #endregion
        #region TB_GOODS_ORDER INSERT/DELETE
        /// <summary>
        /// Returns true only when the header insert and the last attempted detail insert both
        /// succeed. Detail inserts stop at the first failure, so details written before it stay in
        /// the table.
        /// </summary>
        public bool SetGoodsOrderInsert(PaymentMember paymentMember, GoodsOrder order, List<GoodsOrderDetail> orderDetailList)
        {
            //굿즈 주문 리스트 로그

            bool result = false;
            bool result2 = false;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                order.ShopNo = paymentMember.ShopNo;
                order.Oid = paymentMember.Oid;
                // The POS order number is assigned before the insert, from GetNextPosOrderNo for
                // this shop.
                order.PosOrderNo = this.GetNextPosOrderNo(paymentMember.ShopNo);
                order.VisitKey = paymentMember.VisitKey;
                order.PcNo = paymentMember.PcNo;
                order.PcNo2 = paymentMember.PcNo;
                order.MemNo = paymentMember.MemNo;
                order.MemName = paymentMember.MemName;
                order.GradeNo = paymentMember.GradeNo;
                order.GradeName = paymentMember.GradeName;
                order.PaymentType = paymentMember.PaymentType;
                order.KioskNo = paymentMember.KioskNo;
                order.KioskTid = paymentMember.KioskTid;
                order.RegDate = paymentMember.RegDate;
                // ModDate and ModAdmin take the registration values, so a new row starts out as
                // last modified at creation by the registering admin.
                order.ModDate = paymentMember.RegDate;
                order.ModAdmin = paymentMember.RegAdmin;

                string txtQuery = queryManager.GetQuery(GoodsSql.InsertGoodsOrderList);
                // Dapper binds order's public properties to the query parameters by name, so the
                // GoodsOrder property names must match the SQL placeholders.
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, order);
                
                result = true;
            }
            catch (Exception ex)
            {
                // The log message reads its keys from paymentMember, which is available even if
                // the failure happened partway through filling order.
                HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsOrder Insert Fail ShopNo={0}, pcNo={1}, OID={2}", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            //굿즈 주문 리스트 성공하면 상세내역 입력
            if (result)
            {
                try
                {
                    // If the list is null, enumerating it throws into the catch below and result2
                    // stays false.
                    foreach (GoodsOrderDetail orderDetail in orderDetailList)
                    {
                        // Each detail takes its ShopNo, Oid and RegDate from order, so the header
                        // fields above must already be filled.
                        result2 = this.SetGoodsOrderDetailInsert(order, orderDetail);

                        if (!result2)
                        {
                            break;
                        }

                    }

                }
                catch (Exception ex)
                {
                }
            }

            // The non-short-circuit & requires both flags. For example, if the header succeeds and
            // the second of three details fails, result2 is false and false is returned, while the
            // first detail is already inserted.
            return result & result2;
        }

        /// <summary>
        /// Values from order overwrite the detail's ShopNo, Oid and RegDate. A standalone call
        /// therefore needs an order that already carries them.
        /// </summary>
        public bool SetGoodsOrderDetailInsert(GoodsOrder order, GoodsOrderDetail orderDetail)
        {
            bool result = false;

            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                orderDetail.ShopNo = order.ShopNo;
                orderDetail.Oid = order.Oid;
                orderDetail.RegDate = order.RegDate;


                string txtQuery = queryManager.GetQuery(GoodsSql.InsertGoodsOrderDetail);
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, orderDetail);
                

                result = true;
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsOrderDetail Insert Fail ShopNo={0}, pcNo={1}, OID={2}, GoodsNo={3}", order.ShopNo, order.PcNo, order.Oid, orderDetail.GoodsNo), "", ex);
            }

            return result;
        }



        /// <summary>
        /// Header rows are deleted first and detail rows second, both with the same ShopNo, Oid,
        /// MemNo and VisitKey bag. If the header delete throws, the detail delete is skipped and
        /// false is returned.
        /// </summary>
        public bool SetGoodsOrderDelete(int shopNo, string oid, int memNo, string visitKey)
        {
            bool result = false;

            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                string txtQuery;

                DynamicParameters dyParam = new DynamicParameters();
                dyParam.Add("ShopNo", shopNo);
                dyParam.Add("Oid", oid);
                dyParam.Add("MemNo", memNo);
                dyParam.Add("VisitKey", visitKey);


                txtQuery = queryManager.GetQuery(GoodsSql.DeleteGoodsOrderList);
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, dyParam);

                //상세 정보 초기화
                txtQuery = queryManager.GetQuery(GoodsSql.DeleteGoodsOrderDetail);
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, dyParam);
                
                result = true;
            }
            catch(Exception ex)
            {

            }

            return result;
        }
        #endregion
        #region TB_DISCHARGE INSERT
        /// <summary>
        /// dischargeMoney fills both TotalMoney and RemainMoney, so a new charge starts unspent.
        /// For example, 10000 with a 1000 discount stores Total 10000, Remain 10000 and Discount
        /// 1000, with Dstatus 0.
        /// </summary>
        public bool SetDischargeInsert(PaymentMember paymentMember, int dischargeMoney, int discountMoney, string memo)
        {
            //캐시 충전 로그

            bool result = false;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();


                Discharge discharge = new Discharge
                {
                    ShopNo = paymentMember.ShopNo,
                    MemNo = paymentMember.MemNo,
                    MemName = paymentMember.MemName,
                    GradeNo = paymentMember.GradeNo,
                    GradeName = paymentMember.GradeName,
                    VisitKey = paymentMember.VisitKey,
                    TicketKey = paymentMember.TicketKey,
                    AdminName = paymentMember.RegAdmin,
                    TotalMoney = dischargeMoney,
                    DiscountMoney = discountMoney,
                    RemainMoney = dischargeMoney,
                    Dstatus = 0,
                    RegDate = paymentMember.RegDate,
                    Memo = memo
                };


                // Dapper binds the Discharge properties built above by name to the InsertDischarge
                // query.
                string txtQuery = queryManager.GetQuery(MemberSql.InsertDischarge);
                if (txtQuery != null)
                    dbConnection.Execute(txtQuery, discharge);
                
                result = true;



            }
            catch(Exception ex)
            {
                // Only failures are logged, with the member and order keys, and false is returned.
                HelperLogger.Log(LogLevel.ERROR, string.Format("Discharge Insert Fail ShopNo={0}, pcNo={1}, OID={2}, MemNo={3}", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid, paymentMember.MemNo), "", ex);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The member context fields on goodsLog are overwritten, replacing any values the caller
        /// set for them, and storage is then delegated to CommonService.SetGoodsLog with no status
        /// returned.
        /// </summary>
        public void SetGoodsLogInsert(PaymentMember paymentMember, GoodsLog goodsLog)
        {
            goodsLog.ShopNo = paymentMember.ShopNo;
            goodsLog.VisitKey = paymentMember.VisitKey;
            goodsLog.TicketKey = paymentMember.TicketKey;
            goodsLog.PcNo = paymentMember.PcNo;
            goodsLog.MemNo = paymentMember.MemNo;
            goodsLog.MemName = paymentMember.MemName;
            goodsLog.MemSex = paymentMember.MemSex;
            goodsLog.MemAge = paymentMember.MemAge;
            goodsLog.GradeNo = paymentMember.GradeNo;
            goodsLog.GradeName = paymentMember.GradeName;
            goodsLog.RegDate = paymentMember.RegDate;
            goodsLog.RegAdmin = paymentMember.RegAdmin;
            goodsLog.Oid = paymentMember.Oid;
            goodsLog.PaymentType = paymentMember.PaymentType;
            goodsLog.KioskNo = paymentMember.KioskNo;
            goodsLog.KioskTid = paymentMember.KioskTid;

            CommonService commService = new CommonService();
            commService.SetGoodsLog(goodsLog);
        }

        /// <summary>
        /// Member, shop-name, kiosk and time fields are copied from paymentMember onto reportLog,
        /// which is then stored through CommonService.SetReportLog.
        /// </summary>
        public void SetReportLogInsert(PaymentMember paymentMember, ReportLog reportLog)
        {
            reportLog.ShopNo = paymentMember.ShopNo;
            reportLog.VisitKey = paymentMember.VisitKey;
            reportLog.PcNo = paymentMember.PcNo;
            reportLog.MemNo = paymentMember.MemNo;
            reportLog.MemName = paymentMember.MemName;
            reportLog.MemSex = paymentMember.MemSex;
            reportLog.MemAge = paymentMember.MemAge;
            reportLog.GradeNo = paymentMember.GradeNo;
            reportLog.GradeName = paymentMember.GradeName;
            // StartTime and EndTime both receive RegDate, so the report entry spans zero time.
            reportLog.StartTime = paymentMember.RegDate;
            reportLog.EndTime = paymentMember.RegDate;
            reportLog.PaymentType = paymentMember.PaymentType;
            reportLog.Oid = paymentMember.Oid;
            reportLog.SalesShopName = paymentMember.ShopName;
            reportLog.RegDate = paymentMember.RegDate;
            reportLog.RegAdmin = paymentMember.RegAdmin;
            reportLog.KioskNo = paymentMember.KioskNo;
            reportLog.KioskTid = paymentMember.KioskTid;
            // TicketKey is filled from the member only when the caller left it as the empty
            // string. A null TicketKey does not equal "" and stays null.
            if (reportLog.TicketKey == "")
            {
                reportLog.TicketKey = paymentMember.TicketKey;
            }

            CommonService commService = new CommonService();
            commService.SetReportLog(reportLog);
        }
    }
}
