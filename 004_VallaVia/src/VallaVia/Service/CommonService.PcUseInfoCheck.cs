/*
 * Loads the current usage record of one PC in one shop into a PcInfoDetailCheck, replacing each
 * null column with a fixed default. The query text is looked up by key from QueryManager and run
 * through Dapper with ShopNo and PcNo bound as parameters. On any exception the method still
 * returns the object as filled so far.
 */
using System;
using VallaVia.Core.SQL;
using VallaVia.Model;
using Dapper;
using MySql.Data.MySqlClient;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        public PcInfoDetailCheck GetPcUseInfoCheck(int shopNo, int pcNo)
        {            
            // Created before the try, so the method never returns null, even when no row matches
            // or the query throws.
            PcInfoDetailCheck PcInfo = new PcInfoDetailCheck();
            try
            {
                DbConnection DC = new DbConnection();
                var queryManager = new QueryManager();
                var parames = new DynamicParameters();
                // These names must match the parameter placeholders in the query text.
                parames.Add("ShopNo", shopNo);
                parames.Add("PcNo", pcNo);
                string sql = queryManager.GetQuery(CommonSql.SelectPcUseInfo);
                // With no query text found, nothing runs and the empty object is returned.
                if (sql != null)
                {
                    // Each row overwrites every field, so with several rows the last one wins.
                    foreach (dynamic item in DC.Query<dynamic>(sql, parames))
                    {
                        PcInfo.VisitKey = HelperCommon.NullVal<string>((item?.VisitKey), "");
                        PcInfo.TicketKey = HelperCommon.NullVal<string>((item?.TicketKey), "");
                        PcInfo.MemNo = HelperCommon.NullVal<int>((item?.MemNo), 0);
                        PcInfo.MemID = HelperCommon.NullVal<string>((item?.MemID), "");
                        PcInfo.MemName = HelperCommon.NullVal<string>((item?.MemName), "");
                        PcInfo.GradeNo = HelperCommon.NullVal<int>((item?.GradeNo), 0);
                        PcInfo.GradeName = HelperCommon.NullVal<string>((item?.GradeName), "");
                        // Null Sex becomes 2, and null PayType below becomes 1, not 0.
                        PcInfo.Sex = HelperCommon.NullVal<int>((item?.Sex), 2);
                        PcInfo.Age = HelperCommon.NullVal<int>((item?.Age), 0);
                        PcInfo.PayType = (PcPayType)HelperCommon.NullVal<int>((item?.PayType), 1);
                        PcInfo.UnionMemNo = HelperCommon.NullVal<int>((item?.UnionMemNo), 0);
                        PcInfo.UnionMemID = HelperCommon.NullVal<string>((item?.UnionMemID), "");
                        // The cast is not range-checked, so an unlisted number becomes an unnamed
                        // PcUseState value.
                        PcInfo.UseState = (PcUseState)HelperCommon.NullVal<int>((item?.UseState), 0);
                        PcInfo.ScreenLockUseFlag = HelperCommon.NullVal<int>((item?.ScreenLockUseFlag), 0);
                        PcInfo.JallaFenAppReserveType = HelperCommon.NullVal<int>((item?.JallaFenAppReserveType), 0);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return PcInfo;
        }

    }
}
