/*
 * Shared compile-time constants: member grade numbers with display names, a far-future ticket
 * expiry string, a minimum usage-time value, and text codes for report categories,
 * sales-calculation details and goods categories.
 */
namespace Common
{
	/// <summary>
	/// Every member is const, so each value is compiled into the code that reads it.
	/// </summary>
	class Constants
	{

		/// <summary>
		/// Each grade number pairs with the NAME constant that follows it.
		/// </summary>
		public const int GUEST_GRADE_NUMBER = 1;								//손님
		public const string GUEST_GRADE_NAME = "비회원";
		public const string GUEST_NAME = "손님";
		public const int ADMIN_GRADE_NUMBER = 2;					//관리자
		public const string ADMIN_GRADE_NAME = "관리자";
		public const int NORMAL_GRADE_NUMBER = 3;					//일반회원
		public const string NORMAL_GRADE_NAME = "일반회원";
		/// <summary>
		/// Kept as formatted text because a const cannot hold a DateTime.
		/// </summary>
		public const string TICKET_EXPIREDATE = "2099-12-31 23:59:59";
		public const int DISMETRIC_MIN_USETIME = 2;								//사용시간 차감시간 최소 산정 분

		#region > REPORT_CATE
		/// <summary>
		/// Codes are strings, so any comparison is by exact text.
		/// </summary>
		public const string REPORT_CATE_PC = "101";
		public const string REPORT_CATE_FEEGAME = "102";
		public const string REPORT_CATE_GOODS = "103";
		public const string REPORT_CATE_CREDIT = "104";
		public const string REPORT_CATE_CASHINOUT = "105";
		public const string REPORT_CATE_PICACASH = "106";
		public const string REPORT_CATE_TMONEY = "107";
		public const string REPORT_CATE_ADMIN = "108";
		#endregion


		#region > 매출 계산 기준
		/// <summary>
		/// Two-digit codes, so "01" and "1" are different values.
		/// </summary>
		public const string REPORT_CATE_DETAIL_PREPAY = "01";

		public const string REPORT_CATE_DETAIL_LASTPAY = "02";
		public const string REPORT_CATE_DETAIL_PAYFREE = "03";
		public const string REPORT_CATE_DETAIL_REFUND = "04";
		public const string REPORT_CATE_DETAIL_INMONEY = "05";
		public const string REPORT_CATE_DETAIL_OUTMONEY = "06";
		public const string REPORT_CATE_DETAIL_CHARGING = "07";
		public const string REPORT_CATE_DETAIL_FIXPAY = "08";
		#endregion


		#region > 상품 구분
		/// <summary>
		/// Goods codes share meanings with the detail codes but not values: prepay is "2" here and
		/// "01" above, so they cannot be swapped.
		/// </summary>
		public const string GOODS_CATE_INCOME = "0";	//"매입";
		public const string GOODS_CATE_LOSS = "1";		//"분실";
		public const string GOODS_CATE_PREPAY = "2";		//"선결제";
		public const string GOODS_CATE_LASTPAY = "3";	//"후정산";
		public const string GOODS_CATE_PAYFREE = "4";	//"무료제공";
		public const string GOODS_CATE_REFUND = "5";		//"즉시환불";
		public const string GOODS_CATE_RETURN = "6";		//"반품";
		public const string GOODS_CATE_FIXPAY = "7";		//"수정정산";
		public const string GOODS_CATE_EVENT = "8";      //"이벤트";
		#endregion

	}
}
