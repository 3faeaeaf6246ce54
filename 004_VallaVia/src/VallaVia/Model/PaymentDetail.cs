/*
 * Holds one detail line of a payment keyed by Oid, with terminal and approval data, card fields,
 * barcode, installment and discount values, and deduction time settings.
 */
using System;

namespace VallaVia.Model
{
    public class PaymentDetail
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public string Oid { get; set; } = "";
        /// <summary>
        /// Tid and ConfirmDate have no initializer and are null until set, unlike the other strings
        /// here, which start empty.
        /// </summary>
        public string Tid { get; set; }
        public string Detail { get; set; } = "";
        public int Amount { get; set; }
        public int TaxAmount { get; set; }
        public int Status { get; set; }
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// The result defaults match Payment: code "0" with the success text.
        /// </summary>
        public string ResultCode { get; set; } = "0";
        public string ResultMessage { get; set; } = "성공";
        public string ResultMessageEtc { get; set; } = "";
        public string ApplNo { get; set; } = "";
        public string ApplDate { get; set; } = "";
        public string ConfirmDate { get; set; }
        public string CardCorp { get; set; } = "";
        public string CardNo { get; set; } = "";
        public string ApplStoreNo { get; set; } = "";
        public int PaymentType { get; set; } = 1;
        public string MerchantOrderId { get; set; } = "";
        public string Barcode { get; set; } = "";
        public string OTC { get; set; } = "";
        public string VanTid { get; set; } = "";
        /// <summary>
        /// PaymentTypeKind here and DeductType below are nullable, so null means not set, which is
        /// distinct from 0.
        /// </summary>
        public int? PaymentTypeKind { get; set; } = null;
        public int Installment { get; set; } = 0;
        public int PartnerDiscount { get; set; } = 0;

        public int TicketPayTime { get; set; } = 0;
        public int? DeductType { get; set; }
        public int DeductTime { get; set; }
    }
}
