/*
 * Reads a shop's goods-order settings and returns them as a GoodsOrderDefault. It runs the SQL
 * text registered under GoodsSql.SelectGoodsOrderDefault through Dapper, with the shop number as
 * the only parameter. Each column of the first result row passes through HelperCommon.NullVal
 * before it is assigned. Any exception is caught, so the caller always gets an object back.
 */
using Dapper;
using MySql.Data.MySqlClient;
namespace VallaVia.Service
{
    public partial class CommonService
    {
        public VallaVia.Model.GoodsOrderDefault GetConfigGoodsOrder(int shopNo)
        {
            // This is created before the try, so it can be returned even when the query lookup or
            // the database call throws. In that case its values are whatever the model's
            // constructor leaves.
            VallaVia.Model.GoodsOrderDefault o = new VallaVia.Model.GoodsOrderDefault();
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();
                // The name "ShopNo" must match the parameter placeholder in the SQL text returned
                // for SelectGoodsOrderDefault.
                parameters.Add("ShopNo", shopNo);
                string query = queryManager.GetQuery(Core.SQL.GoodsSql.SelectGoodsOrderDefault);
                // If no SQL text is found for the key, no query runs and o is returned unfilled.
                if (query != null) {
                    foreach (dynamic row in dbConnection.Query<dynamic>(query, parameters))
                    {
                        o.UseGoodsOrder = HelperCommon.NullVal(row.UseGoodsOrder, 0);
                        o.GoodsCancelReason = HelperCommon.NullVal(row.GoodsCancelReason, 0);
                        o.UseCash = HelperCommon.NullVal(row.UseCash, 0);
                        o.UseTicketPay = HelperCommon.NullVal(row.UseTicketPay, 0);
                        o.TicketPayDisplay = HelperCommon.NullVal(row.TicketPayDisplay, 0);
                        o.TicketPayDeductInfo = HelperCommon.NullVal(row.TicketPayDeductInfo, 0);
                        o.TicketPayDeductTime = HelperCommon.NullVal(row.TicketPayDeductTime, 0);
                        o.UseCard = HelperCommon.NullVal(row.UseCard, 0);
                        o.UseAlvafenPay = HelperCommon.NullVal(row.UseAlvafenPay, 0);
                        o.UseRenlarenPay = HelperCommon.NullVal(row.UseRenlarenPay, 0);
                        o.UseKakaoPay = HelperCommon.NullVal(row.UseKakaoPay, 0);
                        o.UseRemoteCard = HelperCommon.NullVal(row.UseRemoteCard, 0);
                        o.UseRemoteCardReader = HelperCommon.NullVal(row.UseRemoteCardReader, 0);
                        o.UseRemoteCardAlvafenOrder = HelperCommon.NullVal(row.UseRemoteCardAlvafenOrder, 0);
                        o.UseRemoteCardConvert = HelperCommon.NullVal(row.UseRemoteCardConvert, 0);
                        // AddOrderCount is the only field given 1 rather than 0 as the second
                        // argument to NullVal.
                        o.AddOrderCount = HelperCommon.NullVal(row.AddOrderCount, 1);
                        o.UseOrderMinMoney = HelperCommon.NullVal(row.UseOrderMinMoney, 0);
                        o.OrderMinMoney = HelperCommon.NullVal(row.OrderMinMoney, 0);
                        o.UseOrderTime = HelperCommon.NullVal(row.UseOrderTime, 0);
                        o.OrderBlockTime = HelperCommon.NullVal(row.OrderBlockTime, 0);
                        o.UsePaymentPending = HelperCommon.NullVal(row.UsePaymentPending, 0);
                        // Only the first row is read, and any further rows the query returns are
                        // ignored.
                        break;
                    }
                }
            }
            catch
            {

            }
            // The same object comes back whether it was filled, left unfilled, or an exception was
            // caught.
            return o;
        }
    }
}
