/*
 * Holds SQL for cash in/out bookkeeping: a per-shop register of item names for each Cate and the
 * cash movement records themselves. Items are soft-deleted through IsDelete, and the count query
 * lets a caller check for an active duplicate before inserting.
 */
namespace VallaVia.Core.SQL
{
    public class CashInOutSql
    {
        #region 입출금 항목 관리

        /// <summary>
        /// Returns one row with the number of active items matching shop, Cate and Item exactly; 0
        /// means no active duplicate exists.
        /// </summary>
        public static string SelectCashItemCount
        {
            get {
                return @"
                SELECT COUNT(0) AS CNT
				FROM bralador_cash_item 
				WHERE ShopNo = @ShopNo AND Cate = @Cate AND Item = @Item AND IsDelete = 0 
            ";
            }
        }

        /// <summary>
        /// The {0} slot must be replaced before execution with further conditions or an empty
        /// string.
        /// </summary>
        public static string SelectCashItem
        {
            get {
                return @"
                SELECT SeqNo, Cate, Item
				FROM bralador_cash_item 
				WHERE ShopNo = @ShopNo 
                    AND IsDelete = 0 
                    {0}
            ";
            }
        }

        /// <summary>
        /// New items are written with IsDelete 0, so the queries above include them immediately.
        /// </summary>
        public static string InsertCashItem
        {
            get {
                return @"
                INSERT INTO bralador_cash_item (
					ShopNo, Cate, Item, IsDelete, RegAdmin, RegDate
				) VALUES (
					@ShopNo, @Cate, @Item, 0, @RegAdmin, @RegDate
				)
            ";
            }
        }

        /// <summary>
        /// Kiosk and visit columns are bound like the others, and IsDelete is fixed at 0.
        /// </summary>
        public static string InsertCashInOut
        {
            get {
                return @"
                INSERT INTO bralador_cash_in_out (
					ShopNo, Cate, Item, Money, Detail, InOutDate, IsDelete, RegAdmin, RegDate
                    , VisitKey, TicketKey, KioskNo, KioskTid
				) VALUES (
					@ShopNo, @Cate, @Item, @Money, @Detail, @InOutDate, 0, @RegAdmin, @RegDate
                    , @VisitKey, @TicketKey, @KioskNo, @KioskTid
				)
            ";
            }
        }

        #endregion
    }
}
