/*
 * Looks up one PC's state in a shop by running the SelectPcInfoState query with ShopNo and PcNo
 * parameters, then copies the row's columns into a PcInfoState that is returned even when no query
 * text is found or no row comes back.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        public PcInfoState GetPcInfoState(int shopNo, int pcNo)
        {
            PcInfoState state = new PcInfoState();

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager query_manager = new QueryManager();

                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("PcNo", pcNo);

                // A null query text skips the database call, so every field keeps its default.
                string cmd = query_manager.GetQuery(CommonSql.SelectPcInfoState);
                if (cmd != null)
                {
                    // Each row overwrites every field, so with several rows the last one wins.
                    foreach (var data in conn.Query<dynamic>(cmd, param))
                    {
                        state.PcNo = HelperCommon.NullVal(data.PcNo, 0);
                        state.UseState = (PcUseState)HelperCommon.NullVal(data.UseState, 0);
                        // These flags are true only when the value equals 1; a value of 2 gives
                        // false.
                        state.Trouble = HelperCommon.NullVal(data.Trouble, 0) == 1;
                        state.AdminLogin = HelperCommon.NullVal(data.AdminLogin, 0) == 1;
                        state.Reserve = HelperCommon.NullVal(data.Reserve, 0) == 1;
                        state.ReserveType = HelperCommon.NullVal(data.ReserveType, 0) == 1;
                        state.MemberType = HelperCommon.NullVal(data.MemberType, 0);
                    }
                }

            }
            catch
            {
            }

            // The object returned is never null, even after an exception is caught.
            return state;
        }
    }
}
