/*
 * Queries and updates goods orders that are waiting for sale, and checks whether any ticket is
 * currently on sale. Each method creates its own DbConnection and QueryManager, binds named Dapper
 * DynamicParameters, and looks up SQL text by key from GoodsSql or CommonSql. The query runs only
 * when that text is non-null. Every exception is caught and discarded, so failures come back as 0
 * or an empty list. No state is shared between calls. GetMemberKioskGoodsOrderList and
 * SetMemberKioskGoodsOrderPcNo bind the same member filter values.
 */
using Dapper;
using VallaVia.Core.SQL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        /// <summary>
        /// 구매대기 수 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public int GetGoodsSaleWaitingCount(int shopNo, int pcNo, string visitKey)
        {
            // Stays 0 when the query text is null or any step throws, so a caller cannot tell an
            // empty result from a failure.
            int iRet = 0;

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                //Params
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("PcNo", pcNo);
                dynamicParameters.Add("VisitKey", visitKey);
                // Dapper matches these entries to the query's parameters by name, so the key
                // strings must stay in step with the SQL text.
                dynamicParameters.Add("Client", GoodsOrderType.Client);
                dynamicParameters.Add("Kiosk", GoodsOrderType.Kiosk);
                dynamicParameters.Add("BeforeSale", GoodsOrderStatus.BeforeSale);
                dynamicParameters.Add("Stanby", GoodsOrderStatus.Stanby);

                // The two null arguments pass no extra WHERE filters, unlike IsTicketOnSale, which
                // supplies a filter list.
                string strQuery = qm.GetQuery(GoodsSql.SelectGoodsOrderWaitingCount, null, null);

                if (strQuery != null)
                {
                    // The single value returned by the scalar call becomes the method's result.
                    iRet = dbCon.ExecuteScalarQuery<int>(strQuery, dynamicParameters);
                }
            }
            catch (Exception)
            {
            }

            return iRet;
        }

        /// <summary>
        /// 구매대기 목록 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public List<string> GetGoodsSaleWaitingList(int shopNo, int pcNo, string visitKey)
        {
            // Created before the try, so the caller always receives a list and never null; it is
            // empty on failure or when the query text is null.
            List<string> lstGoodsOrderList = new List<string>();

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                //Params
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("PcNo", pcNo);
                // Binds the same parameter set as GetGoodsSaleWaitingCount, so the count and the
                // list are computed under identical filter values.
                dynamicParameters.Add("VisitKey", visitKey);
                dynamicParameters.Add("Client", GoodsOrderType.Client);
                dynamicParameters.Add("Kiosk", GoodsOrderType.Kiosk);
                dynamicParameters.Add("BeforeSale", GoodsOrderStatus.BeforeSale);
                dynamicParameters.Add("Stanby", GoodsOrderStatus.Stanby);

                string strQuery = qm.GetQuery(GoodsSql.SelectGoodsOrderWaitingList, null, null);

                if (strQuery != null)
                {
                    var queryResult = dbCon.Query<dynamic>(strQuery, dynamicParameters);

                    foreach (var item in queryResult)
                    {
                        // Each row's Oid goes through HelperCommon.NullVal with an empty-string
                        // fallback, and the list keeps the query's row order.
                        lstGoodsOrderList.Add(HelperCommon.NullVal(item.Oid, ""));
                    }
                }
            }
            catch (Exception)
            {
            }

            return lstGoodsOrderList;
        }

        /// <summary>
        /// 시설조회대상 키오스크 주문내역  리스트 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <returns></returns>
        public List<string> GetMemberKioskGoodsOrderList(int shopNo, int memNo)
        {
            // Returned empty rather than null when nothing matches, the query text is null, or an
            // exception is swallowed.
            List<string> lstGoodsOrderList = new List<string>();

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                //Params
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // The grade number is the literal 1 here and in SetMemberKioskGoodsOrderPcNo, so
                // both methods bind the same member filter.
                dynamicParameters.Add("GuestGradeNo", 1);
                dynamicParameters.Add("Kiosk", GoodsOrderType.Kiosk);
                dynamicParameters.Add("Stanby", GoodsOrderStatus.Stanby);

                string strQuery = qm.GetQuery(GoodsSql.SelectMemberKioskGoodsOrderList, null, null);

                if (strQuery != null)
                {
                    var queryResult = dbCon.Query<dynamic>(strQuery, dynamicParameters);

                    foreach (var item in queryResult)
                    {
                        lstGoodsOrderList.Add(HelperCommon.NullVal(item.Oid, ""));
                    }
                }
            }
            catch (Exception)
            {
            }

            return lstGoodsOrderList;
        }

        /// <summary>
        /// 시설조회대상 키오스크주문내역 포스번호 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="memNo"></param>
        /// <returns></returns>
        public int SetMemberKioskGoodsOrderPcNo(int shopNo, int pcNo, int memNo)
        {
            // Holds whatever Execute returns, and stays 0 if the query text is null or an
            // exception is caught.
            int iRet = 0;

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                //Params
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("PcNo", pcNo);
                dynamicParameters.Add("MemNo", memNo);
                dynamicParameters.Add("GuestGradeNo", 1);
                dynamicParameters.Add("Kiosk", GoodsOrderType.Kiosk);
                dynamicParameters.Add("Stanby", GoodsOrderStatus.Stanby);

                string strQuery = qm.GetQuery(GoodsSql.UpdateMemberKioskGoodsOrderPcNo, null, null);

                if (strQuery != null)
                {
                    // Only this method in the file writes data; the others read.
                    iRet = dbCon.Execute(strQuery, dynamicParameters);
                }
            }
            catch (Exception)
            {
            }

            return iRet;
        }

        /// <summary>
        /// 판매중 이용권 존재여부
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="gradeNo"></param>
        /// <returns></returns>
        public int IsTicketOnSale(int shopNo, int gradeNo)
        {
            // Used as a flag: 1 when at least one ticket row matches and 0 otherwise, including on
            // error.
            int iRet = 0;

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                //WHERE 이용권 판매 조건
                List<string> lstSearchFilter = new List<string>();

                // For example, gradeNo 3 takes member types 0 and 1, limited to grade 0 or 3
                // through @GradeNo. A gradeNo of 1 or lower, including 0 or a negative value,
                // takes member types 0 and 2 with no grade limit.
                if (gradeNo > 1)
                {
                    lstSearchFilter.Add(" ( A.MemberType IN (0, 1) AND B.MemGradeNo IN (0, @GradeNo) ) ");
                }
                else
                {
                    lstSearchFilter.Add(" A.MemberType IN (0, 2) ");
                }

                // Added in both branches, so every query also requires ViewArea to contain the
                // character 1 anywhere, such as "1" or "21".
                lstSearchFilter.Add(" A.ViewArea LIKE '%1%'  ");

                //Params
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                // GradeNo is bound even in the else branch, where the filter text does not
                // reference it.
                dynamicParameters.Add("GradeNo", gradeNo);

                // Only this method passes a filter list as the second argument to GetQuery.
                string strQuery = qm.GetQuery(CommonSql.SelectTicketList, lstSearchFilter, null);

                if (strQuery != null)
                {
                    // Count() enumerates every returned row only to test whether any exist; the
                    // row contents are discarded.
                    int count = dbCon.Query<dynamic>(strQuery, dynamicParameters).Count();

                    if (count > 0)
                    {
                        iRet = 1;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Returns 0 when no ticket is found, the query text is null, or the query fails.
            return iRet;
        }

    }
}
