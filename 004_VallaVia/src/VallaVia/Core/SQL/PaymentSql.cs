/*
 * Holds the parameterized SQL text for recording, finding and settling payments, exposed as
 * read-only static properties that run nothing themselves. A payment is a header row in
 * bralador_payment_list plus rows in bralador_payment_detail, and the two are tied only by equal
 * ShopNo and Oid, which every join, detail update and detail delete here uses. Header statements
 * often also filter on MemNo, VisitKey or KioskNo, while their detail counterparts do not. The
 * queries treat Status 0 as the only state that may still be claimed or rewritten, and the cancel
 * statements set Status to 2.
 */
namespace VallaVia.Core.SQL
{
    public static class PaymentSql
    {
        #region 결제등록

        /// <summary>
        /// Parameter names mirror the column names one to one, so each of the 32 @ values needs a
        /// binding, including CancelAmount and CancelDate on a payment that has not been cancelled.
        /// </summary>
        public static string InsertPaymentList
        {
            get
            {
                return
                    @"
                INSERT INTO bralador_payment_list (
					ShopNo, Oid, PcNo, VisitKey, TicketKey, Cate
                    , MemNo, MemName, MemGradeNo, MemGradeName
					, GoodsName, TotalAmount, Amount, TaxAmount, DiscountAmount, CancelAmount
					, Status, Detail, RegDate, ConfirmDate, CancelDate
					, ResultCode, ResultMessage
					, PaymentType, PaymentDevice, KioskNo, KioskTid
					, RegAdmin, CounterNo, CounterIp, BaseMonth, BaseDate
				) VALUES (
					@ShopNo, @Oid, @PcNo, @VisitKey, @TicketKey, @Cate
                    , @MemNo, @MemName, @MemGradeNo, @MemGradeName
					, @GoodsName, @TotalAmount, @Amount, @TaxAmount, @DiscountAmount, @CancelAmount
					, @Status, @Detail, @RegDate, @ConfirmDate, @CancelDate
					, @ResultCode, @ResultMessage
					, @PaymentType, @PaymentDevice, @KioskNo, @KioskTid
					, @RegAdmin, @CounterNo, @CounterIp, @BaseMonth, @BaseDate
				)
            ";
            }
        }

        /// <summary>
        /// Each detail row repeats the header's ShopNo and Oid. Later joins and detail updates find
        /// it only through that pair, so it must match the header exactly. The statement has 26
        /// parameters.
        /// </summary>
        public static string InsertPaymentDetail
        {
            get
            {
                return
                    @"
                INSERT INTO bralador_payment_detail (
					ShopNo, Oid, Tid, Amount, TaxAmount
					, Status, Detail, RegDate, ConfirmDate
					, ResultCode, ResultMessage, ResultMessageEtc
					, ApplNo, ApplDate, CardCorp, CardNo, ApplStoreNo
					, PaymentType, PaymentTypeKind, MerchantOrderId
					, Barcode, Installment, OTC, PartnerDiscount, VanTid, TicketPayTime
				) VALUES (
					@ShopNo, @Oid, @Tid, @Amount, @TaxAmount
					, @Status, @Detail, @RegDate, @ConfirmDate
					, @ResultCode, @ResultMessage, @ResultMessageEtc
					, @ApplNo, @ApplDate, @CardCorp, @CardNo, @ApplStoreNo
					, @PaymentType, @PaymentTypeKind, @MerchantOrderId
					, @Barcode, @Installment, @OTC, @PartnerDiscount, @VanTid, @TicketPayTime
				)
            ";
            }
        }
        #endregion

        #region 결제삭제
        /// <summary>
        /// The header delete also requires MemNo and VisitKey to match. If either differs, no row
        /// is removed, even though the detail delete below would still match on ShopNo and Oid.
        /// </summary>
        public static string DeletePaymentList
        {
            get
            {
                return @"
                DELETE FROM bralador_payment_list 
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
                    AND MemNo = @MemNo
                    AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Matches on ShopNo and Oid only, so it removes every detail row of the order in one
        /// statement, whatever their Tid or Status.
        /// </summary>
        public static string DeletePaymentDetail
        {
            get
            {
                return @"
                DELETE FROM bralador_payment_detail 
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
            ";
            }
        }
        #endregion

        #region 결제 취소

        /// <summary>
        /// Status is written as the literal 2 rather than a parameter, and the amount and time of
        /// the cancel are kept only on the header row.
        /// </summary>
        public static string UpdatePaymentListCancel
        {
            get
            {
                return @"
                UPDATE bralador_payment_list 
                SET Status = 2, CancelAmount = @CancelAmount, CancelDate = @CancelDate
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
                    AND MemNo = @MemNo
                    AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Flags every detail row of the order as 2 with no Tid filter. No cancel amount or date is
        /// written on the detail rows.
        /// </summary>
        public static string UpdatePaymentDetailCancel
        {
            get
            {
                return @"
                UPDATE bralador_payment_detail 
                SET Status = 2
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
            ";
            }
        }
        #endregion

        #region 결제 결과(금액 지불이 살제 발생시)

        /// <summary>
        /// The caller chooses the new Status, and the WHERE keys match the cancel and delete header
        /// statements. Pairing it with UpdatePaymentDetailStatus, using the same Status and
        /// ConfirmDate, keeps header and details in step.
        /// </summary>
        public static string UpdatePaymentListStatus
        {
            get
            {
                return @"
                UPDATE bralador_payment_list 
                SET Status = @Status, ConfirmDate = @ConfirmDate
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
                    AND MemNo = @MemNo
                    AND VisitKey = @VisitKey
            ";
            }
        }
        /// <summary>
        /// Like the detail cancel, this touches all detail rows that share ShopNo and Oid.
        /// </summary>
        public static string UpdatePaymentDetailStatus
        {
            get
            {
                return @"
                UPDATE bralador_payment_detail 
                SET Status = @Status, ConfirmDate = @ConfirmDate
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
            ";
            }
        }
        #endregion

        #region 결제 거래로그
        /// <summary>
        /// Log rows have no Oid. They are tied to a transaction only through Tid, MerchantOrderId
        /// and TerminalNumber, so they are not found by any of the joins above.
        /// </summary>
        public static string InsertPaymentLog
        {
            get
            {
                return
                    @"
                INSERT INTO bralador_payment_log (
					ShopNo, PcNo, PaymentType, Tid, Detail
                    , MerchantOrderId, TerminalNumber, RegDate

				) VALUES (
					@ShopNo, @PcNo, @PaymentType, @Tid, @Detail
                    , @MerchantOrderId, @TerminalNumber, @RegDate
				)
            ";
            }
        }
        #endregion

        #region 결제 조회
        /// <summary>
        /// The INNER JOIN yields one row per detail row, and no row at all if the header has no
        /// detail yet. ConfirmDate comes back as text in year-month-day hour:minute:second form. A
        /// NULL KioskNo is reported as 0.
        /// </summary>
        public static string SelectPaymentInfo
        {
            get
            {
                return @"
                SELECT P.ShopNo, P.Oid, P.PcNo, P.VisitKey, P.TicketKey, P.Cate
                    , P.MemNo, P.MemName, P.MemGradeNo, P.MemGradeName
                    , P.PaymentType, P.TotalAmount, P.Amount, P.Status
                    , DATE_FORMAT(P.ConfirmDate, '%Y-%m-%d %H:%i:%S') AS ConfirmDate
                    , PD.ApplNo, PD.ApplDate, IFNULL(P.KioskNo, 0) KioskNo
                FROM bralador_payment_list P 
				    INNER JOIN bralador_payment_detail PD ON P.ShopNo = PD.ShopNo AND P.Oid = PD.Oid
                WHERE P.ShopNo = @ShopNo
				    AND P.Oid = @Oid
            ";
            }
        }

        /// <summary>
        /// Reads the header alone, so it finds a kiosk payment before any detail row exists. Unlike
        /// SelectPaymentInfo, a NULL KioskNo stays NULL here.
        /// </summary>
        public static string SelectKioskPaymentInfo 
        {
            get
            {
                return @"
                SELECT P.ShopNo, P.Oid, P.PcNo, P.VisitKey,	P.TicketKey, P.Cate
                    , P.MemNo, P.MemName, P.MemGradeNo, P.MemGradeName
                    , P.PaymentType, P.TotalAmount, P.Amount, P.Status
                    , DATE_FORMAT(P.ConfirmDate, '%Y-%m-%d %H:%i:%S') AS ConfirmDate
                    , P.KioskNo
                FROM bralador_payment_list P 
                WHERE P.ShopNo = @ShopNo
				    AND P.KioskNo = @KioskNo
                    AND P.KioskTid = @KioskTid
            ";
            }
        }

        /// <summary>
        /// Rows follow detail insertion order through PD.SeqNo. ConfirmDate is taken from the
        /// header, so every row of one order shows the same time. Missing text columns come back as
        /// '' and a missing PaymentTypeKind as 0, while TicketPayTime is passed through unchanged.
        /// </summary>
        public static string SelectPaymentDetail
        {
            get
            {
                return @"
                SELECT P.ShopNo, P.Oid, PD.Tid, PD.Amount, PD.TaxAmount, PD.Status
                    , DATE_FORMAT(P.ConfirmDate, '%Y-%m-%d %H:%i:%S') AS ConfirmDate
                    , PD.PaymentType, IFNULL(PD.PaymentTypeKind, 0) AS PaymentTypeKind
                    , IFNULL(PD.ApplNo, '') AS ApplNo, IFNULL(PD.ApplDate, '') AS ApplDate
                    , IFNULL(PD.Barcode, '') AS Barcode
                    , IFNULL(PD.MerchantOrderId, '') AS MerchantOrderId, IFNULL(PD.OTC, '') AS OTC
                    , IFNULL(PD.VanTid, '') AS VanTid, PD.TicketPayTime
                FROM bralador_payment_list P 
				    INNER JOIN bralador_payment_detail PD ON P.ShopNo = PD.ShopNo AND P.Oid = PD.Oid
                WHERE P.ShopNo = @ShopNo
				    AND P.Oid = @Oid
                ORDER BY PD.SeqNo
            ";
            }
        }

        /// <summary>
        /// Only detail rows still at Status 0 qualify. When several headers match the same Tid,
        /// MerchantOrderId and PaymentType, ORDER BY P.SeqNo DESC with LIMIT 1 returns just the
        /// newest one.
        /// </summary>
        public static string SelectRenlarenPayPaymentInfo
        {
            get
            {
                return @"
                SELECT P.ShopNo, P.Oid, P.PcNo, P.VisitKey, P.TicketKey, P.Cate
                        , P.MemNo, P.MemName, P.MemGradeNo, P.MemGradeName, P.PaymentType
                        , P.TotalAmount, P.Amount, P.KioskNo, P.KioskTid
                FROM bralador_payment_list P 
                    INNER JOIN bralador_payment_detail PD ON P.ShopNo = PD.ShopNo AND P.Oid = PD.Oid
                WHERE P.ShopNo = @ShopNo
                    AND PD.Tid = @Tid
                    AND PD.MerchantOrderId = @MerchantOrderId
                    AND PD.PaymentType = @PaymentType
                    AND PD.Status = 0
                ORDER BY P.SeqNo DESC
                LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Returns at most one KioskTid, and no row when ShopNo, Oid and KioskNo do not all match.
        /// </summary>
        public static string SelectPaymentKioskTid
        {
            get
            {
                return @"
                SELECT KioskTid
                FROM bralador_payment_list
                WHERE ShopNo = @ShopNo
	                AND Oid = @Oid
                    AND KioskNo = @KioskNo
                LIMIT 1
            ";
            }
        }
        #endregion

        #region Renlaren 결제 등록

        public static string UpdateClientRenlarenPayPaymentList
        {
            get
            {
                return @"
                UPDATE bralador_payment_list 
                SET 
                    Oid = @Oid, Cate = @Cate, Status = @Status
                    , TotalAmount = @TotalAmount, Amount = @Amount, TaxAmount = @TaxAmount
                    , ConfirmDate = @ConfirmDate, PaymentType = @PaymentType, GoodsName = @GoodsName, Detail = @Detail
                    , VisitKey = @VisitKey, TicketKey = @TicketKey
				WHERE ShopNo = @ShopNo 
					AND Oid = @RenlarenPayOid 
                    AND MemNo = @MemNo
                    AND Status = 0
            ";
            }
        }

        /// <summary>
        /// The detail counterpart of the client header rewrite. It narrows to one Tid and likewise
        /// matches only while Status is 0.
        /// </summary>
        public static string UpdateClientRenlarenPayPaymentDetail
        {
            get
            {
                return @"
                UPDATE bralador_payment_detail 
                SET Oid = @Oid, Status = @Status, ConfirmDate = @ConfirmDate
				WHERE ShopNo = @ShopNo 
					AND Oid = @RenlarenPayOid 
                    AND Tid = @Tid
	                AND Status = 0
            ";
            }
        }

        /// <summary>
        /// Unlike the client variant, the Oid is kept and the row is located by KioskNo. This
        /// statement also records the PcNo.
        /// </summary>
        public static string UpdateKioskRenlarenPayPaymentList
        {
            get
            {
                return @"
                UPDATE bralador_payment_list 
                SET 
                    Cate = @Cate, Status = @Status, ConfirmDate = @ConfirmDate
                    , GoodsName = @GoodsName, Detail = @Detail, VisitKey = @VisitKey, TicketKey = @TicketKey
                    , PcNo = @PcNo
				WHERE ShopNo = @ShopNo 
					AND Oid = @RenlarenPayOid 
                    AND KioskNo = @KioskNo
                    AND Status = 0
            ";
            }
        }

        /// <summary>
        /// Sets status and confirm time on the one pending detail row with this Tid, leaving its
        /// Oid unchanged.
        /// </summary>
        public static string UpdateKioskRenlarenPayPaymentDetail
        {
            get
            {
                return @"
                UPDATE bralador_payment_detail 
                SET Status = @Status, ConfirmDate = @ConfirmDate
				WHERE ShopNo = @ShopNo 
					AND Oid = @RenlarenPayOid 
                    AND Tid = @Tid
	                AND Status = 0
            ";
            }
        }
        #endregion

        #region 비회원 결제

        /// <summary>
        /// Attaches a member only to a still-pending header whose MemNo is 0. Once MemNo is set,
        /// running it again updates no row.
        /// </summary>
        public static string UpdatePaymentMember
        {
            get
            {
                return @"
                UPDATE bralador_payment_list 
                SET MemNo = @MemNo, MemName = @MemName
				WHERE ShopNo = @ShopNo 
					AND Oid = @Oid 
                    AND Status = 0
                    AND MemNo = 0
            ";
            }
        }
        #endregion
    }
}
