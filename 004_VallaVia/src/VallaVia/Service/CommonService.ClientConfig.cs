/*
 * Reads one shop's client settings from the database into a ClientConfig, using a query text
 * looked up through QueryManager and run with Dapper. Any exception is caught, and the model built
 * so far is still returned.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        /// <summary>
        /// The result is never null. With no matching row, no query text or a thrown exception, the
        /// caller gets a ClientConfig holding whatever values were assigned before that point.
        /// </summary>
        public ClientConfig GetConfigClient(int shopNo)
        {
            ClientConfig Model = new ClientConfig();
            try
            {
                var dbConnection = new DbConnection();
                var sqlTemp = new QueryManager();
                var param = new DynamicParameters();

                // The shop number is sent as a bound parameter, so the looked-up query must refer
                // to @ShopNo.
                param.Add("@ShopNo", shopNo);

                string sql = sqlTemp.GetQuery(PcbangConfigSql.SelectPcbangConfigClient, null, null);
                // When the lookup gives no query text, the database is not queried and a fresh
                // ClientConfig is returned.
                if (sql != null)
                {
                    // Only the first row is copied, because the break below ends the loop after
                    // one pass.
                    foreach (var item in dbConnection.Query<dynamic>(sql, param))
                    {
                        // Each column is passed through HelperCommon.NullVal with 0 as the second
                        // argument.
                        Model.PcCount = HelperCommon.NullVal(item.PcCount, 0);
                        Model.SeatChange = HelperCommon.NullVal(item.SeatChange, 0);
                        Model.GoodsOrderNotSeatChange = HelperCommon.NullVal(item.GoodsOrderNotSeatChange, 0);
                        Model.SeatChangeReason = HelperCommon.NullVal(item.SeatChangeReason, 0);
                        Model.TicketEndNotify = HelperCommon.NullVal(item.TicketEndNotify, 0);
                        Model.TicketEndWait = HelperCommon.NullVal(item.TicketEndWait, 0);
                        Model.TicketEndWaitCloseTime = HelperCommon.NullVal(item.TicketEndWaitCloseTime, 0);
                        Model.UsingOfflineEndWait = HelperCommon.NullVal(item.UsingOfflineEndWait, 0);
                        Model.UsingOfflineTime = HelperCommon.NullVal(item.UsingOfflineTime, 0);
                        Model.YouthLimitTimeShutdown = HelperCommon.NullVal(item.YouthLimitTimeShutdown, 0);
                        Model.AlramMemberMemo = HelperCommon.NullVal(item.AlramMemberMemo, 0);
                        Model.AlramCreditMember = HelperCommon.NullVal(item.AlramCreditMember, 0);
                        Model.GuestGameBlock = HelperCommon.NullVal(item.GuestGameBlock, 0);
                        Model.MinorLimitRegularOnlyLogin = HelperCommon.NullVal(item.MinorLimitRegularOnlyLogin, 0);
                        Model.GuestLimitRegularOnlyLogin = HelperCommon.NullVal(item.GuestLimitRegularOnlyLogin, 0);
                        break;
                    }
                }

            }
            catch {
               
            }
            return Model;
        }
    }
}
