/*
 * Builds one table notification for each of a shop's configured spending thresholds that a PC's
 * running total has just crossed.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System.Collections.Generic;
using System.Web;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        public List<ResultNotify> CheckTableNotifyOnUseMoney(int shopNo, int pcNo, long totUseMoney, long prevTotUseMoney)
        {
            List<ResultNotify> result = new List<ResultNotify>();
            try
            {
                // Each returned row's ConditionValue1 holds a threshold amount.
                var configCounterTable = GetConfigCounterTable(shopNo, 11);
                if (configCounterTable != null && configCounterTable.Count > 0)
                {
                    foreach (var item in configCounterTable)
                    {
                        bool isNoti = false;
                        int condValue = int.Parse(item.ConditionValue1);
                        // Fires only on the crossing itself: with a threshold of 10000, prev 9000
                        // and total 10000 notify, but prev 10000 does not, so a threshold fires
                        // once.
                        if (prevTotUseMoney < condValue && totUseMoney >= condValue)
                            isNoti = true;
                        if (isNoti)
                        {
                            // Colour, colour duration and effect are copied from the matched row.
                            result.Add(new ResultNotify { PcNo = pcNo, PositionType = 0, NotiType = 4, TableColor = item.CustomColor, TableColorTime = item.TableColorTime, TableEffect = item.TableEffect });
                        }
                    }
                }
            }
            catch { }
            // Any exception, such as an unparsable ConditionValue1, stops the loop and returns the
            // notifications gathered so far.
            return result;
        }
    }
}
