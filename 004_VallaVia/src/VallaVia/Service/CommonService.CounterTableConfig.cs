/*
 * Reads per-shop configuration through Dapper: counter table colour settings as a list, and the FC
 * settings as a single object. Both methods build SQL with QueryManager, bind ShopNo as a
 * parameter, and map each dynamic row using HelperCommon.NullVal with a fallback value. Both
 * swallow any exception, so the caller gets an empty or partly filled result instead of an error.
 */
using System.Collections.Generic;
using Dapper;
using Microsoft.Win32;

using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        public List<CounterTableConfig> GetConfigCounterTable(int shopNo, int conditionType = 0)
        {
            List<CounterTableConfig> counterTableConfigs = new List<CounterTableConfig>();
            try
            {
                DbConnection db_conn = new DbConnection();
                QueryManager qm = new QueryManager();

                List<string> cl = new List<string>();
                if (conditionType > 0)
                {
                    cl.Add(" ConditionType = @ConditionType ");
                }

                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                // ConditionType is bound even when no clause references it.
                param.Add("ConditionType", conditionType);

                string sql = qm.GetQuery(PcbangConfigSql.SelectPcbangConfigColor, cl, null);
                // When GetQuery yields null, no query runs and the empty list is returned.
                if (sql != null)
                {
                    var rows = db_conn.Query<dynamic>(sql, param);
                    foreach (var r in rows)
                    {
                        CounterTableConfig counterTableConfig = new CounterTableConfig()
                        {
                            Title = HelperCommon.NullVal(r.Title, ""),
                            ConditionType = HelperCommon.NullVal(r.ConditionType, 0),
                            ConditionValue1 = HelperCommon.NullVal(r.ConditionValue1, ""),
                            CustomColor = HelperCommon.NullVal(r.CustomColor, ""),
                            TableColorTime = HelperCommon.NullVal(r.TableColorTime, 0),
                            TableEffect = HelperCommon.NullVal(r.TableEffect, 0),
                        };

                        counterTableConfigs.Add(counterTableConfig);
                    }
                }
            }
            catch { }
            // Because the catch above discards exceptions, a failure partway through the loop
            // returns only the rows mapped so far.
            return counterTableConfigs;
        }

        public FcConfig GetConfigFc(int shopNo)
        {
            FcConfig fcConfig = new FcConfig();
            try
            {
                DbConnection db_conn = new DbConnection();
                QueryManager qm = new QueryManager();

                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);

                string sql = qm.GetQuery(PcbangConfigSql.SelectPcbangConfigFc, null, null);
                if (sql != null)
                {
                    var rows = db_conn.Query<dynamic>(sql, param);
                    foreach (var r in rows)
                    {
                        fcConfig.FC = HelperCommon.NullVal(r.FC, 0);
                        fcConfig.FcCode = HelperCommon.NullVal(r.FcCode, "");
                        // Only the first row is used; with no rows, the FcConfig keeps its
                        // constructor defaults.
                        break;
                    }
                }
            }
            catch { }
            return fcConfig;
        }
    }
}
