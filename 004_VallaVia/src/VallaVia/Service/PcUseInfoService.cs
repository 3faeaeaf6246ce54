using Dapper;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
        public PcUseInfoService()
        {
        }

        #region  GetPcUseInfo  >  결제하기(상태정보확인)
        /// <summary>
        /// Builds the payment-screen status for one PC. It reads that PC's detail rows as key/value
        /// pairs into a PcInfoDetail. Only when at least one row comes back does it load the
        /// paid-game, metric and dis-metric lists and run the remaining-time calculation. All four
        /// entries are added to the result in every case, so callers always find each key.
        /// </summary>
        public ResultParameter GetPcUseInfo(int shopNo, ReceiveCounter receiveData)
        {
            ResultParameter resultParam = new ResultParameter();
            // These start empty so that when the PC has no detail rows, or the query text is null,
            // the result still holds non-null objects and lists.
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            List<PaidGameUseInfo> paidGameUseList = new List<PaidGameUseInfo>();
            List<MetricUseInfo> metricUseList = new List<MetricUseInfo>();
            List<DisMetricUseInfo> disMetricUseList = new List<DisMetricUseInfo>();

            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string sql;
            bool bIsExistData = false;

            // ShopNo and PcNo are the two bound parameters of the detail query.
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("PcNo", receiveData.PcNo);

            sql = queryManager.GetQuery(Core.SQL.PcUseInfoSql.SelectPcInfoDetail);
            // A null query text skips the lookup entirely, which leaves bIsExistData false and the
            // four result entries empty.
            if (sql != null)
            {
                var results = dbConnection.Query<dynamic>(sql, parameter);
                if (results.Count() > 0)
                {
                    bIsExistData = true;

                    foreach (dynamic dr in results)
                    {
                        // Each row holds one setting: sKey names the property and sValue its
                        // value, with "" given as the fallback. The rows are applied in order to
                        // the same pcUseInfo.
                        SetPcUseInfoProperty(pcUseInfo, dr.sKey, HelperCommon.NullVal(dr.sValue, ""));
                    }
                }
            }

            if (bIsExistData)
            {   //  2023.05.25 데이터 유무에 따른 정보 셋팅
                paidGameUseList = GetPaidGameUseList(shopNo, receiveData.PcNo);
                metricUseList = GetMetricUseList(shopNo, receiveData.PcNo);
                disMetricUseList = GetDisMetricUseList(shopNo, receiveData.PcNo);

                DateTime dTmpDate;
                DayUseTime dtUseTime;

                // The clock is read once here as DateTime.Now. The two out values are never used
                // afterwards, so the only results this call can pass on are through pcUseInfo and
                // paidGameUseList.
                GetPcUseInfoRemainTime(shopNo, receiveData.PcNo, pcUseInfo, paidGameUseList, DateTime.Now, out dTmpDate, out dtUseTime);
            }

            // The property names are the keys callers use to read each part back out of the
            // result.
            resultParam.AddProperty<PcInfoDetail>("PcUseInfo", pcUseInfo);
            resultParam.AddProperty<List<PaidGameUseInfo>>("PaidGameUseList", paidGameUseList);
            resultParam.AddProperty<List<MetricUseInfo>>("MetricUseList", metricUseList);
            resultParam.AddProperty<List<DisMetricUseInfo>>("DisMetricUseList", disMetricUseList);

            return resultParam;
        }
        #endregion

        #region   PC 사용정보 가져오기
        /// <summary>
        /// Runs the same detail query as the payment-status method but only fills the PcInfoDetail.
        /// With no rows, or a null query text, an empty object comes back rather than null.
        /// </summary>
        public PcInfoDetail GetPcUseInfo(int shopNo, int pcNo)
        {
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("PcNo", pcNo);

            string sql = queryManager.GetQuery(Core.SQL.PcUseInfoSql.SelectPcInfoDetail);
            if (sql != null)
            {
                var results = dbConnection.Query<dynamic>(sql, parameter);
                foreach (dynamic dr in results)
                {
                    SetPcUseInfoProperty(pcUseInfo, dr.sKey, HelperCommon.NullVal(dr.sValue, ""));
                }
            }

            return pcUseInfo;
        }
        #endregion

        #region   계산용 PC 사용정보 가져오기
        /// <summary>
        /// Works like the per-PC lookup, but it uses the calculation query keyed by a visit key
        /// instead of a PC number.
        /// </summary>
        public PcInfoDetail GetCalcPcUseInfo(int shopNo, string visitKey)
        {
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("VisitKey", visitKey);

            string sql = queryManager.GetQuery(Core.SQL.PcUseInfoSql.SelectPcInfoDetailCalc);
            if (sql != null)
            {
                var results = dbConnection.Query<dynamic>(sql, parameter);
                foreach (dynamic dr in results)
                {
                    SetPcUseInfoProperty(pcUseInfo, dr.sKey, HelperCommon.NullVal(dr.sValue, ""));
                }
            }

            return pcUseInfo;
        }
        #endregion
        #region   계산용 PC 사용정보 가져오기(visitKey)
        /// <summary>
        /// Looks up the visit key for a member and grade, with the guest grade fixed at 1 as an
        /// extra parameter. It returns "" when the query text is null or no row matches.
        /// </summary>
        public string GetCalcPcUseInfoVisitKey(int shopNo, int memNo, int gradeNo)
        {
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string sql;
            string sVisitKey = "";

            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("MemNo", memNo);
            parameter.Add("GradeNo", gradeNo);
            parameter.Add("GuestGradeNo", 1);
            sql = queryManager.GetQuery(Core.SQL.PcUseInfoSql.SelectPcInfoDetailCalcVisitKey);
            if (sql != null)
            {
                var results = dbConnection.Query<dynamic>(sql, parameter);
                foreach (dynamic dr in results)
                {
                    sVisitKey = HelperCommon.NullVal(dr.VisitKey, "");
                    // Only the first row's VisitKey is kept, so any further rows are ignored.
                    break;
                }
            }

            return sVisitKey;
        }
        #endregion
    }
}
