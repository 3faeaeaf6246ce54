using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using VallaVia.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;


namespace VallaVia.Service
{
    /// <summary>
    /// 관리자 인터페이스 서비스
    /// </summary>
    public partial class WebStoreService
    {
        /// <summary>
        /// 관리자 메인화면에서 지정된 키오스크의 다양한 상태 정보를 조회하여 반환합니다.
        /// 1) 키오스크 기본 정보 조회(키오스크 이름 등)
        /// 2) 금고, 지폐 교환기, 동전통 보관 현황 및 총 잔돈 계산
        /// 3) 판매 현황과 콘텐츠 판매 금액을 종합해 최종 데이터를 반환
        ///
        /// 로직 순서:
        /// 1) 전달받은 파라미터(상점, 키오스크 번호, 날짜 등)로 쿼리 실행 준비.
        /// 2) 키오스크의 기본 정보(키오스크 이름 등) 조회.
        /// 3) 마지막 출금 정보를 조회해 조회 시작 시각과 출금 후 보충 수량을 설정.
        /// 4) 보관 정보를 구분값별로 조회 후 금고/지폐 교환기/동전통 수량과 금액, 총 잔돈 계산.
        /// 5) 판매 현황 정보(현금, 카드, 카카오페이, 네이버페이 매출) 조회.
        /// 6) 콘텐츠 판매 금액 조회 후 반환.
        /// </summary>
        /// <param name="shopNo">조회할 상점의 고유 번호</param>
        /// <param name="receiveData">
        /// 관리자 메인화면에서 넘겨주는 요청 데이터. 
        /// KioskNum, SelectDate, SelectTime 등을 포함. 
        /// KioskNum은 키오스크 고유 번호, SelectDate는 조회할 날짜, SelectTime은 조회할 시각
        /// </param>
        /// <returns>
        /// ResultParameter를 통해 키오스크 정보, 잔돈 현황, 매출 현황 등을 포함한 ResultWebStoreHomeKiosk 객체를 전달
        /// </returns>
        public ResultParameter WebStoreHomeKiosk(int shopNo, ReceiveWebStoreHomeKiosk receiveData)
        {
            var rp = new ResultParameter();// 최종 결과를 저장할 객체
            var rp2 = new ResultWebStoreHomeKiosk(); // 관리자 메인화면에 담아줄 최종 결과
            CommonService commonService = new CommonService(); // 공통 로직
            DbConnection connection = new DbConnection();// DB 연결 객체
            QueryManager queryManager = new QueryManager(); // SQL문 조회
            string query;// 실행할 SQL문을 담을 변수

            try
            {
                // 파라미터 구성: 상점번호(ShopNo) 및 키오스크 번호(KioskNo)
                int kioskNo = receiveData.KioskNum;
                string selectDate = receiveData.SelectDate;
                string selectTime = receiveData.SelectTime;
                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("KioskNo", kioskNo);

                // 조회 기간 초기화
                string startTime = "1900-01-01 00:00:01";
                // SelectTime gets ":00" appended, so it is expected as hours and minutes. The
                // result is the inclusive upper bound passed to every query below.
                string endTime = selectDate + " " + selectTime + ":00";
                long totalRamainMoney = 0; // 총 잔돈 금액

                // 금고 정보
                long inSafe50000 = 0, inSafe10000 = 0, inSafe5000 = 0, inSafe1000 = 0, inSafeTotal = 0;
                // 지폐 교환기 정보
                long billChangeSafe10000 = 0, billChangeSafe5000 = 0, billChangeSafe1000 = 0, billChangeSafeTotal = 0;
                // 동전통 정보
                long coinSafe500 = 0, coinSafe100 = 0, coinSafeTotal = 0;
                long insu50000 = 0, insu10000 = 0, insu5000 = 0, insu1000 = 0;
                long insert50000 = 0, insert10000 = 0, insert5000 = 0, insert1000 = 0, totalSafe = 0;
                long paperInsu10000 = 0, paperInsu5000 = 0, paperInsu1000 = 0;
                long paperInsert10000 = 0, paperInsert5000 = 0, paperInsert1000 = 0;
                long paperChange10000 = 0, paperChange5000 = 0, paperChange1000 = 0, paperTotalSafe = 0;
                long coinInsu500 = 0, coinInsu100 = 0, coinInsert500 = 0, coinInsert100 = 0, coinReturn500 = 0, coinReturn100 = 0, totalCoin = 0;
                // 판매 현황
                long totalCash = 0, totalCard = 0, totalKakaoPay = 0, totalRenlarenPay = 0, totalMoney = 0, totalGift = 0;
     
                // 첫 번째 단계: 키오스크의 기본 정보(예: 키오스크 이름 등)를 조회
                KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, kioskNo);

                // 두 번째 단계: 최신 출금 정보를 조회
                KioskWithdrawInfo kioskWithdrawInfo = GetLatestKioskWithdrawInfo(shopNo, kioskNo);

                // 출금 정보가 있다면 마지막 출금 시점부터 조회하고 출금 시 보충 수량을 먼저 대입
                if (kioskWithdrawInfo.KioskNo > 0)
                {
                    // Reached only when a withdrawal row was read (KioskNo > 0). The counts left
                    // in the machines at that withdrawal become opening counts, and the movements
                    // queried below are added on top of them.
                    startTime = kioskWithdrawInfo.EndTime; // 마지막 출금 시점

                    // 금고 보충 수량
                    insu50000 = kioskWithdrawInfo.Deposit50000Cnt;
                    insu10000 = kioskWithdrawInfo.Deposit10000Cnt;
                    insu5000 = kioskWithdrawInfo.Deposit5000Cnt;
                    insu1000 = kioskWithdrawInfo.Deposit1000Cnt;

                    // 지폐 교환기 보충 수량
                    paperInsu10000 = kioskWithdrawInfo.Transfer10000Cnt;
                    paperInsu5000 = kioskWithdrawInfo.Transfer5000Cnt;
                    paperInsu1000 = kioskWithdrawInfo.Transfer1000Cnt;

                    // 동전통 보충 수량
                    coinInsu500 = kioskWithdrawInfo.Transfer500Cnt;
                    coinInsu100 = kioskWithdrawInfo.Transfer100Cnt;
                }

                try
                {
                    // SQL문 조회
                    query = queryManager.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo2, null, null);
                    if (query != null) // SQL문 조회가 성공했다면
                    {
                        // 조회 기간
                        param.Add("StartTime", startTime);
                        param.Add("RegDate", endTime);

                        // Cate 2 coin counts are kept apart and merged after the loop, so the
                        // result does not depend on row order.
                        int coinChange500 = 0, coinChange100 = 0;

                        // SQL문을 실행해서 얻은 데이터를 구분값별로 정리
                        var multi_result1 = connection.Query<dynamic>(query, param);
                        foreach (var item in multi_result1)
                        {
                            // Only Cate 1 and Cate 2 are used. A null Cate becomes 0 and is
                            // ignored, and a repeated Cate overwrites the earlier row's values.
                            switch (HelperCommon.NullVal(item.Cate, 0))
                            {
                                case 1:
                                    insert50000 = HelperCommon.NullVal(item.Insert50000Cnt, 0);
                                    insert10000 = HelperCommon.NullVal(item.Insert10000Cnt, 0);
                                    insert5000 = HelperCommon.NullVal(item.Insert5000Cnt, 0);
                                    insert1000 = HelperCommon.NullVal(item.Insert1000Cnt, 0);
                                    coinInsert500 = HelperCommon.NullVal(item.Insert500Cnt, 0);
                                    coinInsert100 = HelperCommon.NullVal(item.Insert100Cnt, 0);
                                    paperChange10000 = HelperCommon.NullVal(item.Change10000Cnt, 0);
                                    paperChange5000 = HelperCommon.NullVal(item.Change5000Cnt, 0);
                                    paperChange1000 = HelperCommon.NullVal(item.Change1000Cnt, 0);
                                    coinReturn500 = HelperCommon.NullVal(item.Change500Cnt, 0);
                                    coinReturn100 = HelperCommon.NullVal(item.Change100Cnt, 0);
                                    break;

                                case 2:
                                    // Cate 2 rows reuse the Change* columns. Here they fill the
                                    // changer's paperInsert counts rather than paperChange.
                                    paperInsert10000 = HelperCommon.NullVal(item.Change10000Cnt, 0);
                                    paperInsert5000 = HelperCommon.NullVal(item.Change5000Cnt, 0);
                                    paperInsert1000 = HelperCommon.NullVal(item.Change1000Cnt, 0);
                                    coinChange500 = HelperCommon.NullVal(item.Change500Cnt, 0);
                                    coinChange100 = HelperCommon.NullVal(item.Change100Cnt, 0);
                                    break;
                            }
                        }

                        // Coin change counts from Cate 2 are folded into coinInsert, so coin
                        // totals and CoinInsert values include them.
                        coinInsert500 += coinChange500;
                        coinInsert100 += coinChange100;
                    }

                    // 금액 합계
                    inSafeTotal = (insu50000 * 50000) + (insu10000 * 10000) + (insu5000 * 5000) + (insu1000 * 1000) +
                                  (insert50000 * 50000) + (insert10000 * 10000) + (insert5000 * 5000) + (insert1000 * 1000);
                    billChangeSafeTotal = (paperInsu10000 * 10000) + (paperInsu5000 * 5000) + (paperInsu1000 * 1000) +
                                          (paperInsert10000 * 10000) + (paperInsert5000 * 5000) + (paperInsert1000 * 1000) +
                                          (paperChange10000 * 10000) + (paperChange5000 * 5000) + (paperChange1000 * 1000);
                    coinSafeTotal = (coinInsu500 * 500) + (coinInsu100 * 100) + (coinInsert500 * 500) + (coinInsert100 * 100) +
                                    (coinReturn500 * 500) + (coinReturn100 * 100);
                    // The same sums are copied to separately named result fields, so both field
                    // sets always match.
                    totalSafe = inSafeTotal;
                    paperTotalSafe = billChangeSafeTotal;
                    totalCoin = coinSafeTotal;
                    totalRamainMoney = inSafeTotal + billChangeSafeTotal + coinSafeTotal;

                    // 권종별 수량 합계
                    inSafe50000 = insu50000 + insert50000;
                    inSafe10000 = insu10000 + insert10000;
                    inSafe5000 = insu5000 + insert5000;
                    inSafe1000 = insu1000 + insert1000;
                    billChangeSafe10000 = paperInsu10000 + paperInsert10000 + paperChange10000;
                    billChangeSafe5000 = paperInsu5000 + paperInsert5000 + paperChange5000;
                    billChangeSafe1000 = paperInsu1000 + paperInsert1000 + paperChange1000;
                    coinSafe500 = coinInsu500 + coinInsert500 + coinReturn500;
                    coinSafe100 = coinInsu100 + coinInsert100 + coinReturn100;
                }
                catch
                {
                    throw;
                }

                try
                {
                    // 쿼리 조회 시 사용할 옵션
                    List<string> queryOption = new List<string>() { " KioskNo = @KioskNo " };
                    query = queryManager.GetQuery(WebStoreSql.SelectCurrentSalesStatus, queryOption, null);
                    if (query != null) // 쿼리 조회가 성공했다면
                    {
                        // 조회 기간
                        param.Add("StartDate", startTime);
                        param.Add("EndDate", endTime);

                        // 쿼리 실행
                        var multi_result1 = connection.Query<dynamic>(query, param);
                        foreach (var item in multi_result1)
                        {
                            // 판매 금액
                            totalMoney = HelperCommon.NullVal(item.TotalMoney, 0);
                            totalCash = HelperCommon.NullVal(item.Cash, 0);
                            totalCard = HelperCommon.NullVal(item.Card, 0);
                            totalKakaoPay = HelperCommon.NullVal(item.KakaoPay, 0);
                            totalRenlarenPay = HelperCommon.NullVal(item.RenlarenPay, 0);
                            break;
                        }
                    }

                    // This reuses queryOption and param, so the contents total covers the same
                    // kiosk and period.
                    query = queryManager.GetQuery(AdminHandoverLogSql.SelectKioskContentsSaleInfo, queryOption, null);
                    if (query != null) // 쿼리 조회 성공했다면
                    {
                        var multi_result2 = connection.Query<dynamic>(query, param);
                        foreach (var item in multi_result2)
                        {
                            totalGift = HelperCommon.NullVal(item.KioskContentsSaleCash, 0);
                            break;
                        }
                    }
                }
                catch
                {
                    throw;
                }

                // 메인화면에서 보여줄 데이터를 ResultWebStoreHomeKiosk 필드에 전달
                rp2.KioskName = kioskInfo.KioskName; // 키오스크 이름
                rp2.TotalRamainMoney = totalRamainMoney; // 잔돈 총 금액

                rp2.InSafe50000 = inSafe50000;
                rp2.InSafe10000 = inSafe10000;
                rp2.InSafe5000 = inSafe5000;
                rp2.InSafe1000 = inSafe1000;
                rp2.InSafeTotal = inSafeTotal;
                rp2.BillChangeSafe10000 = billChangeSafe10000;
                rp2.BillChangeSafe5000 = billChangeSafe5000;
                rp2.BillChangeSafe1000 = billChangeSafe1000;
                rp2.BillChangeSafeTotal = billChangeSafeTotal;
                rp2.CoinSafe500 = coinSafe500;
                rp2.CoinSafe100 = coinSafe100;
                rp2.CoinSafeTotal = coinSafeTotal;

                rp2.Insu50000 = insu50000;
                rp2.Insu10000 = insu10000;
                rp2.Insu5000 = insu5000;
                rp2.Insu1000 = insu1000;
                rp2.Insert50000 = insert50000;
                rp2.Insert10000 = insert10000;
                rp2.Insert5000 = insert5000;
                rp2.Insert1000 = insert1000;
                rp2.TotlaSafe = totalSafe;

                rp2.PaperInsu10000 = paperInsu10000;
                rp2.PaperInsu5000 = paperInsu5000;
                rp2.PaperInsu1000 = paperInsu1000;
                rp2.PaperInsert10000 = paperInsert10000;
                rp2.PaperInsert5000 = paperInsert5000;
                rp2.PaperInsert1000 = paperInsert1000;
                rp2.PaperChange10000 = paperChange10000;
                rp2.PaperChange5000 = paperChange5000;
                rp2.PaperChange1000 = paperChange1000;
                rp2.PaperTotalSafe = paperTotalSafe;

                rp2.CoinInsu500 = coinInsu500;
                rp2.CoinInsu100 = coinInsu100;
                rp2.CoinInsert500 = coinInsert500;
                rp2.CoinInsert100 = coinInsert100;
                rp2.CoinReturn500 = coinReturn500;
                rp2.CoinReturn100 = coinReturn100;
                rp2.TotalCoin = totalCoin;
                // Start of the period as yyyy-MM-dd HH:mm, then "!", then the selected date and
                // time exactly as received.
                rp2.KioskRunTime = string.Format("{0:yyyy-MM-dd HH:mm}", Convert.ToDateTime(startTime)) + "!" + selectDate + " " + selectTime;
                rp2.SaleCash = totalCash;
                rp2.SaleCard = totalCard;
                rp2.SaleKakao = totalKakaoPay;
                rp2.SaleRenlaren = totalRenlarenPay;
                rp2.SaleTotal = totalMoney;
                rp2.GiftTotal = totalGift;
                rp.AddProperty<ResultWebStoreHomeKiosk>("ResponseData", rp2); // 모든 정보를 취합해서 반환
            }
            catch
            {
                throw;
            }

            return rp;
        }
    }
}
