/*
 * Holds a shop's goods-order settings as integers: order switches, cancel reason, payment method
 * switches, ticket pay options, remote card options, a minimum order amount, an order block time
 * and payment pending.
 */
namespace VallaVia.Model
{

    public class GoodsOrderDefault
    {
        public int UseGoodsOrder { get; set; }

        /// <summary>
        /// AddOrderCount defaults to 1, while every other setting in this class defaults to 0.
        /// </summary>
        public int AddOrderCount { get; set; } = 1;

        public int GoodsCancelReason { get; set; }

        public int UseCash { get; set; }

        public int UseTicketPay { get; set; }

        public int TicketPayDisplay { get; set; }

        public int TicketPayDeductInfo { get; set; }

        public int TicketPayDeductTime { get; set; }

        public int UseCard { get; set; }

        public int UseAlvafenPay { get; set; }

        public int UseRenlarenPay { get; set; }

        public int UseKakaoPay { get; set; }

        public int UseRemoteCard { get; set; }

        public int UseRemoteCardReader { get; set; }

        public int UseRemoteCardAlvafenOrder { get; set; }

        public int UseRemoteCardConvert { get; set; }

        /// <summary>
        /// UseOrderMinMoney and UseOrderTime are each followed by their value, OrderMinMoney and
        /// OrderBlockTime.
        /// </summary>
        public int UseOrderMinMoney { get; set; }

        public int OrderMinMoney { get; set; }

        public int UseOrderTime { get; set; }

        public int OrderBlockTime { get; set; }

        public int UsePaymentPending { get; set; }
    }
}
