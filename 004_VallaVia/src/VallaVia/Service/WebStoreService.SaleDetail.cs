/*
 * Builds a paged sales-detail report for one shop and returns it in a ResultParameter under
 * "ResponseData", or under "ResponseError" when the dates cannot be parsed. The method first turns
 * the request's date range into a start and end timestamp using the shop's report configuration.
 * It then builds WHERE conditions and an ORDER BY list that are shared by two queries. The first
 * query reads the overall record count and per-payment amounts, from which rounded percentages are
 * derived. The second reads one page of rows and maps each to a ResultWebStoreSaleData with a sale
 * type, description text, category type and payment type.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// Returns a ResultParameter holding either "ResponseData" with a ResultWebStoreSaleDetail,
        /// or "ResponseError" when the date range cannot be parsed.
        /// </summary>
        public ResultParameter WebStoreSaleDetail(int shopNo, ReceiveWebStoreSaleDetail receiveData)
        {
            ResultParameter rp = new ResultParameter();
            ResultWebStoreSaleDetail rd = new ResultWebStoreSaleDetail();
            // Used only on the date-parse failure path; a successful call never adds it to the
            // response.
            ResultWebStoreError er = new ResultWebStoreError();

            CommonService common = new CommonService();

            DbConnection dbCon = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string queryChek;

            // One parameter bag is passed to both queries, so every value added below (ShopNo,
            // GuestGradeNo, dates, PageCount, Offset) is visible to the count query as well as the
            // list query.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);

            try
            {
                string fromDate = receiveData.FromDate;
                string toDate = receiveData.ToDate;
                string dayKind = receiveData.DayKind.ToString();
                string searchType = receiveData.SearchType;
                string memberType = receiveData.MemberType;
                int pageNo = receiveData.PageNo;
                int searchCount = receiveData.SearchCount;
                int searchSort = receiveData.SearchSort;
                string standardTime = receiveData.StandardTime;
                int saleType = receiveData.SaleType;

                int searchTotalCount = 0;
                int searchCnt = 0;

                List<ResultWebStoreSaleData> resultData = new List<ResultWebStoreSaleData>();

                int cashCnt = 0;
                int cardCnt = 0;
                int remoteCnt = 0;
                int picapayCnt = 0;
                int naverpayCnt = 0;
                int kakaopayCnt = 0;
                double cashPercent = 0.0;
                double cardPercent = 0.0;
                double remotePercent = 0.0;
                double picapayPercent = 0.0;
                double naverpayPercent = 0.0;
                double kakaopayPercent = 0.0;

                DateTime dtStart = DateTime.Now;
                DateTime dtEnd = DateTime.Now;

                // Supplies ReportBaseTime and ReportBaseDay; when StandardTime is "99:00" these
                // values are not used.
                ReportConfig conf = common.GetConfigReport(shopNo);

                try
                {
                    // Any StandardTime other than "99:00" anchors the window at the shop's report
                    // base time rather than at midnight.
                    if (standardTime != "99:00")
                    {
                        dtStart = Convert.ToDateTime(fromDate + " " + conf.ReportBaseTime + ":00");
                        dtEnd = Convert.ToDateTime(toDate + " " + conf.ReportBaseTime + ":00");

                        // With ReportBaseDay 1 the window runs forward, e.g. base "06:00" and days
                        // D to E give D 06:00:00 through E+1 05:59:59, so each business day starts
                        // at the base time on its own date.
                        if (conf.ReportBaseDay == 1)
                        {
                            dtStart = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtStart.AddDays(0)));
                            dtEnd = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtEnd.AddDays(1).AddSeconds(-1)));
                        }
                        else
                        {
                            // Any other ReportBaseDay shifts the window back a day, e.g. base
                            // "06:00" and days D to E give D-1 06:00:00 through E 05:59:59.
                            dtStart = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtStart.AddDays(-1)));
                            dtEnd = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtEnd.AddDays(0).AddSeconds(-1)));
                        }
                    }
                    else
                    {
                        // "99:00" selects plain calendar days, whole days from midnight through
                        // 23:59:59.
                        dtStart = Convert.ToDateTime(fromDate + " " + "00:00:00");
                        dtEnd = Convert.ToDateTime(toDate + " " + "23:59:59");
                    }
                }
                catch
                {
                    // A date or base time that Convert.ToDateTime rejects ends the call here with
                    // error code 3 and no "ResponseData" entry.
                    er.ResCode = 3;
                    er.ResMsg = "잘못된 날짜 입니다.";
                    rp.AddProperty("ResponseError", er);
                    return rp;
                }

                // Conditions collected here are handed to QueryManager for both the count query
                // and the list query, so the totals and the page always use the same filter.
                List<string> lstCondition = new List<string>();

                // SaleType 0 is the union of the category codes for types 1, 2 and 4 and leaves
                // out the 106xx codes of type 3; any value outside 0–4 adds no category filter at
                // all.
                if (saleType == 0)
                {
                    lstCondition.Add(" Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405) ");
                }
                else if (saleType == 1)
                {
                    lstCondition.Add(" Cate IN (10101, 10102, 10104) ");
                }
                else if (saleType == 2)
                {
                    lstCondition.Add(" Cate IN (10301, 10302, 10304, 10308) ");
                }
                else if (saleType == 3)
                {
                    lstCondition.Add(" Cate IN (10601, 10602, 10604) ");
                }
                else if (saleType == 4)
                {
                    lstCondition.Add(" Cate IN (10405) ");
                }

                // "0!1" keeps only GradeNo 1 and "1!0" keeps only grades above 1; any other
                // MemberType adds no grade condition and both groups are returned.
                if (memberType == "0!1")
                {
                    lstCondition.Add(" GradeNo = @GuestGradeNo ");
                    parameters.Add("GuestGradeNo", 1);
                }
                else if (memberType == "1!0")
                {
                    lstCondition.Add(" GradeNo > @GuestGradeNo ");
                    parameters.Add("GuestGradeNo", 1);
                }

                parameters.Add("StartDate", dtStart.ToString("yyyy-MM-dd HH:mm:ss"));
                parameters.Add("EndDate", dtEnd.ToString("yyyy-MM-dd HH:mm:ss"));

                List<string> lstOrder = new List<string>();

                // Only SearchSort 1 gives newest-first; every other value sorts by EndTime
                // ascending.
                if (searchSort == 1)
                {
                    lstOrder.Add(" EndTime DESC ");
                }
                else
                {
                    lstOrder.Add(" EndTime ");
                }

                try
                {
                    // Pages are 1-based, e.g. PageNo 3 with SearchCount 20 gives Offset 40,
                    // skipping the first two pages.
                    int offset = (pageNo - 1) * searchCount;

                    parameters.Add("PageCount", searchCount);
                    parameters.Add("Offset", offset);

                    // The count query takes no ORDER BY, and its result is only run when GetQuery
                    // yields a non-null string.
                    queryChek = queryManager.GetQuery(WebStoreSql.SelectReportLogTotalCount, lstCondition, null);

                    if (queryChek != null)
                    {
                        var result = dbCon.Query<dynamic>(queryChek, parameters);

                        foreach (var item in result)
                        {
                            // Only the first row is read; both exits from this loop are breaks, so
                            // later rows are ignored.
                            searchTotalCount = HelperCommon.NullVal(item.Cnt, 0);

                            int total = HelperCommon.NullVal(item.TotalMoney, 0);
                            cashCnt = HelperCommon.NullVal(item.Cash, 0);
                            cardCnt = HelperCommon.NullVal(item.Card, 0);
                            picapayCnt = HelperCommon.NullVal(item.AlvafenPay, 0);
                            remoteCnt = HelperCommon.NullVal(item.AlvafenOrder, 0);
                            naverpayCnt = HelperCommon.NullVal(item.RenlarenPay, 0);
                            kakaopayCnt = HelperCommon.NullVal(item.KakaoPay, 0);

                            // With a zero or negative total the amounts are kept but every
                            // percentage stays 0, which also avoids dividing by zero.
                            if (total <= 0)
                            {
                                break;
                            }
                            
                            // Each percentage is amount × 100 / total rounded to a whole number
                            // with Math.Round's default to-even rule, e.g. 30000 of 120000 gives
                            // 25; the six values need not add up to 100.
                            cashPercent = Math.Round(Convert.ToDouble(cashCnt * 100d / total));
                            cardPercent = Math.Round(Convert.ToDouble(cardCnt * 100d / total));
                            remotePercent = Math.Round(Convert.ToDouble(remoteCnt * 100d / total));
                            picapayPercent = Math.Round(Convert.ToDouble(picapayCnt * 100d / total));
                            naverpayPercent = Math.Round(Convert.ToDouble(naverpayCnt * 100d / total));
                            kakaopayPercent = Math.Round(Convert.ToDouble(kakaopayCnt * 100d / total));

                            break;
                        }
                    }

                    // The list query reuses the same conditions and adds the sort order; the
                    // paging values were already placed in the shared parameters above.
                    queryChek = queryManager.GetQuery(WebStoreSql.SelectReportLogList, lstCondition, lstOrder);

                    if (queryChek != null)
                    {
                        var result = dbCon.Query<dynamic>(queryChek, parameters);
                        // RecordCount is the number of rows on this page, while TotalRecordCount
                        // comes from the count query.
                        searchCnt = result.Count();
                        foreach (var item in result)
                        {
                            string cate = HelperCommon.NullVal(item.Cate, "");

                            string member = HelperCommon.NullVal(item.RegDate, "");
                            int memNo = HelperCommon.NullVal(item.MemNo, 0);
                            string memName = HelperCommon.NullVal(item.MemName, "");
                            int gradNo = HelperCommon.NullVal(item.GradeNo, 0);
                            int payType = HelperCommon.NullVal(item.PaymentType, 0);
                            int coinAmount = HelperCommon.NullVal(item.Amount, 0);
                            int unMoeny = HelperCommon.NullVal(item.DischargeMoney, 0);

                            string contents = HelperCommon.NullVal(item.Detail, "");

                            int tmpType = 0;
                            string tmpContents = "";
                            int calcPayType = 0;
                            int calcCateType = 0;

                            // The first three digits of Cate decide SaleType: 101 gives 1, 103
                            // gives 2, 106 gives 3 and 104 gives 4; any other prefix leaves
                            // SaleType 0 and empty text.
                            if (cate.Substring(0, 3) == "101")
                            {
                                tmpType = 1;
                                tmpContents = contents;
                            }
                            else if (cate.Substring(0, 3) == "103")
                            {
                                tmpType = 2;
                                // For 103xx rows only the text before the first comma of Detail is
                                // shown, e.g. "A,B,C" becomes "A".
                                tmpContents = contents.Split(',')[0];
                            }
                            else if (cate.Substring(0, 3) == "106")
                            {
                                tmpType = 3;
                                tmpContents = contents;
                            }
                            else if (cate.Substring(0, 3) == "104")
                            {
                                tmpType = 4;
                                tmpContents = "외상상환";
                            }

                            // A positive DischargeMoney appends a fixed suffix to whatever text
                            // the category produced.
                            if (unMoeny > 0)
                            {
                                tmpContents += ", 외상추가";
                            }

                            // Members above grade 1 get their number appended, e.g. name "Kim"
                            // with MemNo 42 becomes "Kim(42)".
                            if (gradNo > 1)
                            {
                                memName = memName + "(" + memNo.ToString() + ")";
                            }

                            // The member name is joined after the category text with a comma, or
                            // stands alone when that text is empty; an empty name adds nothing.
                            if (tmpContents.Length > 0)
                            {
                                if (memName.Length > 0)
                                {
                                    tmpContents = tmpContents + ", " + memName;
                                }
                            }
                            else
                            {
                                tmpContents = memName;
                            }

                            // Raw PaymentType codes are regrouped: 0 and -1 become 0, 1 stays 1, 3
                            // and 9 become 2, 4 becomes 3, 6 becomes 4, 7 and 8 become 5, and 5
                            // becomes 6; any unlisted code such as 2 stays 0.
                            if (payType == 0 || payType == -1)
                            {
                                calcPayType = 0;
                            }
                            else if (payType == 1)
                            {
                                calcPayType = 1;
                            }
                            else if (payType == 3 || payType == 9)
                            {
                                calcPayType = 2;
                            }
                            else if (payType == 4)
                            {
                                calcPayType = 3;
                            }
                            else if (payType == 6)
                            {
                                calcPayType = 4;
                            }
                            else if (payType == 5)
                            {
                                calcPayType = 6;
                            }
                            else if (payType == 7 || payType == 8)
                            {
                                calcPayType = 5;
                            }

                            if (cate.Length > 3)
                            {
                                // Digits four and five of Cate give CateType 1–8, e.g. 10304 gives
                                // 4; any other pair leaves 0.
                                switch (cate.Substring(3, 2))
                                {
                                    case "01":
                                        calcCateType = 1;
                                        break;
                                    case "02":
                                        calcCateType = 2;
                                        break;
                                    case "03":
                                        calcCateType = 3;
                                        break;
                                    case "04":
                                        calcCateType = 4;
                                        break;
                                    case "05":
                                        calcCateType = 5;
                                        break;
                                    case "06":
                                        calcCateType = 6;
                                        break;
                                    case "07":
                                        calcCateType = 7;
                                        break;
                                    case "08":
                                        calcCateType = 8;
                                        break;
                                }
                            }

                            // CalcMoney adds DischargeMoney to Amount, so a row with Amount 5000
                            // and DischargeMoney 2000 reports 7000.
                            ResultWebStoreSaleData data = new ResultWebStoreSaleData()
                            {
                                SaleType = tmpType,
                                RegDate = member,
                                Contents = tmpContents,
                                AdminName = HelperCommon.NullVal(item.RegAdmin, ""),
                                CateType = calcCateType,
                                PayType = calcPayType,
                                CalcMoney = unMoeny + coinAmount,
                            };

                            resultData.Add(data);
                        }
                    }
                }
                catch
                {

                }

                // The response is still assembled when the query block above throws, so it then
                // carries whatever counts, amounts and rows were gathered before the exception.
                rd.TotalRecordCount = searchTotalCount;
                rd.RecordCount = searchCnt;
                rd.PageNo = pageNo;
                rd.SaleDataList = resultData;
                // Each payment summary is sent as "amount!percent", e.g. "30000!25".
                rd.SalesAmountCash = cashCnt.ToString() + "!" + cashPercent.ToString();
                rd.SalesAmountCard = cardCnt.ToString() + "!" + cardPercent.ToString();
                rd.SalesAmountRemote = remoteCnt.ToString() + "!" + remotePercent.ToString();
                rd.SalesAmountPicapay = picapayCnt.ToString() + "!" + picapayPercent.ToString();
                rd.SalesAmountNaverpay = naverpayCnt.ToString() + "!" + naverpayPercent.ToString();
                rd.SalesAmountKakaopay = kakaopayCnt.ToString() + "!" + kakaopayPercent.ToString();

                rp.AddProperty("ResponseData", rd);
            }
            catch
            {

            }
            // When an exception escapes the outer block after the date step, rp is returned
            // without "ResponseData" and without "ResponseError".
            return rp;
        }
    }
}
