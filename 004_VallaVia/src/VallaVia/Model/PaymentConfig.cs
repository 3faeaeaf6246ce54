/*
 * Gathers six payment-method enable flags and five store, business and serial code strings. Every
 * property also exists on PcbangConfig with the same name and the same defaults of 0 and empty
 * string.
 */
namespace VallaVia.Model
{
    public class PaymentConfig
    {
        public int IsJallaFenIntegrated { get; set; }
        public int IsAlvafenPayEnabled { get; set; }
        public int IsAlvafenCashEnabled { get; set; }
        public int IsKakaoPayEnabled { get; set; }
        public int IsRenlarenPayEnabled { get; set; }
        public int IsPaycoEnabled { get; set; }
        public string KakaoPayStoreCode { get; set; } = "";
        public string KakaoPayBusinessNum { get; set; } = "";
        public string KakaoPaySerialNum { get; set; } = "";
        public string RenlarenPayStoreCode { get; set; } = "";
        public string RenlarenPayBusinessNum { get; set; } = "";
    }
}
