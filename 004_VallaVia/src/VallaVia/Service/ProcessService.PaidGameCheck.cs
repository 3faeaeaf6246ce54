/*
 * Looks up the paid-game settings that match one running process in one shop and returns them as a
 * PaidGameInfo. The shop number and the process's name, window caption and class name are bound as
 * Dapper parameters to the query text that QueryManager returns for
 * ProcessSql.SelectPaidGameCheck. The rows it returns are copied field by field into a single
 * object.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        public PaidGameInfo GetPaidGameCheck(int shopNo, ReceiveClientProcess list)
        {
            PaidGameInfo settingList = new PaidGameInfo();

            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();
            var getQuery = string.Empty;

            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("ProcessName", list.Name);
            param.Add("Caption", list.WindowName);
            param.Add("ClassName", list.ClassName);
            getQuery = qm.GetQuery(ProcessSql.SelectPaidGameCheck);

            // With no query text the database is never queried, and the caller gets a PaidGameInfo
            // still holding its default values.
            if(getQuery != null)
            {
                // Every row overwrites the same object, so if several rows match, only the last
                // row's values remain.
                foreach (var v in db.Query<dynamic>(getQuery, param))
                {
                    settingList.GameID = HelperCommon.NullVal(v.GameID, 0);
                    settingList.ProgramName = HelperCommon.NullVal(v.ProgramName, "");
                    settingList.PaidMoney = HelperCommon.NullVal(v.PaidMoney, 0);
                    settingList.DeductInfo = HelperCommon.NullVal(v.DeductInfo, 0);
                    // DeductUnit is the only numeric field passed 100 as its fallback, while the
                    // other numeric fields are passed 0.
                    settingList.DeductUnit = HelperCommon.NullVal(v.DeductUnit, 100);
                    settingList.DuplExeCount = HelperCommon.NullVal(v.DuplExeCount, 0);
                    settingList.DeductOnlyOne = HelperCommon.NullVal(v.DeductOnlyOne, 0);
                    settingList.DeductType = HelperCommon.NullVal(v.DeductType, 0);
                    settingList.ExceptSameGame = HelperCommon.NullVal(v.ExceptSameGame, 0);
                    settingList.AnotherGameCount = HelperCommon.NullVal(v.AnotherGameCount, 0);
                    settingList.IsDenyMessage = HelperCommon.NullVal(v.IsDenyMessage, 0);
                    settingList.GroupNo = HelperCommon.NullVal(v.GroupNo, 0);
                    settingList.GroupName = HelperCommon.NullVal(v.GroupName, "");
                    settingList.GroupDuplExeCount = HelperCommon.NullVal(v.GroupDuplExeCount, 0);
                    settingList.GroupDeductOnlyOne = HelperCommon.NullVal(v.GroupDeductOnlyOne, 0);
                    settingList.ProgramName_Metric = HelperCommon.NullVal(v.ProgramName_Metric, "");
                }
            }

            return settingList;
        }
    }
}
