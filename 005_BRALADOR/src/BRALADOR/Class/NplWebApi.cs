using App.Services;
using Microsoft.Web.WebView2.WinForms;
using static BRALADOR.Core.Win32Api;
using BRALADOR.CustomControl;
using NPL.Dao;
using NPL.Popup;
using NPL.Popup.Auth;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace BRALADOR.Class
{
	public class NplWebApi
	{
		public class MemberInfo
		{
			[JsonPropertyName("mnm")]
			public string MemberName2 { get; set; }
			[JsonPropertyName("mno")]
			public int MemberNo { get; set; }
			[JsonPropertyName("gno")]
			public int GradeNo { get; set; }
			[JsonPropertyName("pcno")]
			public int PcNo3 { get; set; }
		}
		#region 공통프로토콜 Header 구조체
		//받은 메세지 구조체
		public class WebMessageReqHeader<T>
		{
			public int MsgID { get; set; }
			public T Data { get; set; }
		}
		//보낼 메세지 구조체
		public class WebMessageResHeader<T>
		{
			public int MsgID { get; set; }
			public int ResCode { get; set; }
			public string ResMessage { get; set; }
			public T Data { get; set; }
		}
		#endregion 공통프로토콜 Header 구조체


		#region PC좌석 연결상태 정보
		public class ClientConnectedInfo
		{
			[JsonPropertyName("pno")]
			public int PcNo2 { get; set; }    //PC번호
			[JsonPropertyName("con")]
			public int Connected { get; set; }    //좌석연결상태 (0 : 꺼짐, 1 : 꺼지는 중, 2 : 부팅 중, 3 : 프로그램 미실행, 4 : 연결 중, 5 : 연결중지, 99 : 기타오류)          
		}

		public class ChatMessage
		{
			public int PcNo { get; set; }
			public int MemNo { get; set; }
			public string MemName { get; set; }
			public string Message { get; set; }
			public string RegDate { get; set; }
		}
		public class ChatMessageSend
		{
			public int PcNo { get; set; }           //보내는 고객 pc no (관리자라면 0)
			public string Message { get; set; }
		}

		public class CardApprovalReq
		{
			public int Amount { get; set; }     //승인금액 (단위 원)
		}

		public class CardApprovalResp
		{
			public int Amount { get; set; }     //승인금액 (단위 원)
			public int TaxAmount { get; set; }  //부가세 (단위 원)
			public int Installment { get; set; }//할부개월수
			public string ApplNo { get; set; }  //승인번호
			public string ApplDate { get; set; }//승인일
			public string CardCorp { get; set; }//카드사
			public string CardNo { get; set; }  //카드번호
			public string ConfirmDate { get; set; }    //신용카드 승인결과에서 승인일자(YYMMDD)
			public string ApplStoreNo { get; set; } //가맹점번호(신한, 롯데 단말기 승인 시에만 전달 됨)
		}

		public class CardCancelReq
		{
			public int Amount { get; set; }     //승인금액 (단위 원)
			public string ApplNo { get; set; }  //승인번호
			public string ApplDate { get; set; }//승인일
			public string Oid { get; set; }     //주문번호
		}

		public class CardCancelResp
		{
			public int Amount { get; set; }     //승인금액 (단위 원)
			public string CancelDate { get; set; }  //승인일
			public string Oid { get; set; }     //주문번호
		}

		public class AlvafenPayApprovalResp
		{
			public string ApplNo { get; set; }  //승인번호
			public string Barcode { get; set; } //사용된 바코드
		}

		public class AlvafenPayApprovalCompleteReq
		{
			public int Amount { get; set; }     //승인금액 (단위 원)
			public string ApplNo { get; set; }  //승인번호
			public string Oid { get; set; }     //주문번호
		}

		public class MenuNameInfo
		{
			public string MenuName { get; set; }     //메뉴명
		}

		public class GoodsOrderListSaleReq
		{
			public int Amount { get; set; }			//결제금액 (입금액 - 거스름돈)
			public string Oid { get; set; }         //주문번호
			public int PaymentType { get; set; }    //0 - 현금결제, 1 - 카드결제, 2 - 지문결제                                  
		}

		public class GoodsOrderListSaleResp
		{
			public string Oid { get; set; }         //주문번호
		}

		//결제 취소
		public class PaymentCancelReq
		{
			public int TotalAmount { get; set; }	//결제금액
			public string Oid { get; set; }         //주문번호
			public int PaymentType { get; set; }    //0 - 현금결제, 1 - 카드결제, 2 - 지문결제, 3 - 혼합결제 
			public string ApplNo { get; set; }      //승인번호
			public string ApplDate { get; set; }    //승인시간
			public string CancelReason { get; set; } //취소사유
			public int Status { get; set; }         //상태값(0 : 시작(거래성립), 1 : 카드승인 성공, 2 : 카드승인 실패, 3 : 취소(거래중단))
			public List<PaymentAmountInfo> MixPaymentList { get; set; }         //혼합결제 정보(PaymentType == 3 일때에만 유효함)
		}

		public class PaymentAmountInfo
		{
			public int PaymentType { get; set; }    //0 - 현금결제, 1 - 카드결제, 2 - 지문결제, 3 - 충전금 결제, 4 - 기타결제
			public int Amount { get; set; }    //승인금액
		}

		public class CardReceiptReprintReq
		{
			public int PaymentState { get; set; }   //결제상태 (0: 승인, 1: 승인실패, 3: 취소)
			public string ShopName { get; set; }    //매장명
			public string BusinessNo { get; set; }  //사업자만호
			public string TelePhone { get; set; }   //대표번호
			public string Address { get; set; }     //매장주소
			public int Amount { get; set; }         //승인금액
			public int Installment { get; set; }    //할부개월수
			public string ConfirmDate { get; set; } //승인일시
			public string ApplNo { get; set; }      //승인번호
			public string ApplDate { get; set; }    //승인시간
			public string CardCorp { get; set; }    //카드사명
			public string CardNo { get; set; }      //카드번호
			public string ApplStoreNo { get; set; } //가맹점번호
		}

		public class GoodsOrderCountReq
		{
			public int GoodsOrderCount { get; set; }//statu가 0(주문완료)인 주문 갯수
		}

		public class CardReaderAuthInfoResp
		{
			public int Type { get; set; } //카드리더기 타입 (0: 없음, 1:KIS_Plus, 2:Ksnet_Lite}
		}
		public class KakaoPayAuthInfoResp
		{
			public string BusinessNo { get; set; } //사업자번호
			public string SerialNo { get; set; } //시리얼번호
			public string TerminalNo { get; set; } //단말기번호
		}
		public class KakaoPayAuthSettingReq
		{
			public int UseFlag { get; set; } //사용여부
			public string BusinessNo { get; set; } //사업자번호
			public string TerminalNo { get; set; } //단말기번호
		}
		public class KakaoPayAuthSettingResp
		{
			public int UseFlag { get; set; } //사용여부
		}
		public class RenlarenPayAuthInfoResp
		{
			public string BusinessNo { get; set; } //사업자번호
			public string TerminalNo { get; set; } //단말기번호
		}

		/// <summary>
		/// 키오스 지폐입금 보고
		/// </summary>
		public class KioskDepositReq
		{
			public int KioskNo { get; set; } //키오스크
			public int In100Cnt { get; set; } //100원 갯수
			public int In500Cnt { get; set; } //500원 갯수
			public int In1000Cnt { get; set; } //1000원 갯수
			public int In5000Cnt { get; set; } //5000원 갯수
			public int In10000Cnt { get; set; } //10000원 갯수
		}
		/// <summary>
		/// 키오스 지폐입금 보고 응답
		/// </summary>
		public class KioskDepositResp
		{
			public int KioskNo { get; set; } //키오스크
			public string KioskTid { get; set; } //키오스크
			public int In100Cnt { get; set; } //100원 갯수
			public int In500Cnt { get; set; } //500원 갯수
			public int In1000Cnt { get; set; } //1000원 갯수
			public int In5000Cnt { get; set; } //5000원 갯수
			public int In10000Cnt { get; set; } //10000원 갯수
		}

		/// <summary>
		/// 미전송된 정산 리스트 조회
		/// </summary>
		public class KioskUnSentSalesDataReq
		{
			public int KioskNo { get; set; } //키오스크
		}
		public class KioskUnSentSalesDataResp
		{
			public int KioskNo { get; set; } //키오스크
			public List<UnSentSalesData> UnsentDataList { get; set; }
		}

		public class UnSentSalesData
		{
			public string KioskTid { get; set; } //키오스크 TID
			public string SalesDate { get; set; }  //날짜
			public int SaleType { get; set; } //판매종류(0: 시간권, 1: 상품, 2:충전금)
			public string MemberName { get; set; } //고객정보(없으면 빈값)
			public int InputMoney { get; set; } //확인한 금액
			public int PaidMoney { get; set; } //지급금액
			public int ChangeMoney { get; set; } //환불금액
			public int NoReturnMoney { get; set; } //미반환금액
			public string TicketName { get; set; }     //시간권명(판매종류가 상품일 경우에는 빈값)
			public List<GoodsNameCount> GoodsList { get; set; }     //상품명 리스트(판매종류가 시간권일 경우에는 빈값)
		}

		public class GoodsNameCount
		{
			public string GoodsName { get; set; }     //상품명
			public int GoodsCount { get; set; }       //수량
			public List<GoodsOptionNameCount>OptionList { get; set; }       //옵션 리스트
		}

		public class GoodsOptionNameCount
		{
			public string GoodsName { get; set; }     //옵션명
			public int GoodsCount { get; set; }       //수량
		}

		/// <summary>
		/// 미전송된 정산 전송 완료
		/// </summary>
		public class KioskUnSentSalesDataCompleteReq
		{
			public int KioskNo { get; set; } //키오스크
			public string KioskTid { get; set; } //키오스크 TID
		}

		public class KioskNoResp
		{
			public int KioskNo { get; set; } //키오스크
		}

		public class KioskSafeStatusResp
		{
			public int KioskNo { get; set; } //키오스크
			public int TotalBankMoney { get; set; } //입수금액
			public int PcCharge { get; set; } //충전금(PC충전)
			public int GiftCardCharge { get; set; } //기프트카드 충전비
			public int RefundMoney { get; set; } //환불금
			public string KioskTid { get; set; } //키오스크 TID
			public string RequestTime { get; set; } //정산 요청 시간
			public int DepositSafe { get; set; } //입수안내보관함(1000원)
			public int PaperSafe { get; set; } //지폐보관함(1000원)
			public int CoinSafe { get; set; } //동전보관함(500원)
			public string SafeCheckFlag { get; set; } //미반환금액 진행여부(Y,N)
			public int PaperSafe_Coin {get;set;} //지폐보관함(500원) 키오스크 정산기 수납금액
			public int CoinSafe_Coin { get; set;}//동전보관함(100원) 키오스크 정산기 수납금액
		}

		public class KioskWithdrawalReq
		{
			public int KioskNo { get; set; } //키오스크
			public string KioskTid { get; set; } //키오스크 TID
			public string SafeCheckFlag { get; set; } //미반환금액 진행여부(Y,N)
			public int RealSafeMoney { get; set; } //실 보관금액
		}

		public class SoundPalyReq
		{
			public string FileName { get; set; }  //재생할 사운드 파일명
		}
		public class ProgramRegistResp
		{
			public string ProcessName { get; set; }
			public string CaptionName { get; set; }
			public string ClassName { get; set; }
		}

		public class ShopListResp
		{
			public List<ShopInfo> ShopList { get; set; }
		}

		public class ShopInfo
		{
			public string ProductKey { get; set; }
			public string ShopName { get; set; }
		}

		public class ShopUseDataResp
		{
			public string ProductKey { get; set; }
			public string ShopName { get; set; }
			public double UseRate { get; set; }
			public int PcUseCount { get; set; }
			public int PcTotalCount { get; set; }
			public int TotalMoney { get; set; }
			public int ReportBaseDay { get; set; }
			public string ReportBaseTime { get; set; }
		}

		public class ProductKeyInfo
		{
			public string ProductKey { get; set; }
		}

		public class ServiceTime
		{
			public string ProductKey { get; set; }
		}

		public class DeductInfoList
		{
			public string CalcTime { get; set; }
			public int TotalDeductTime { get; set; }
			public List<DeductInfo> DeductList { get; set; }
		}

		public class DeductInfo
		{
			public string UseTicket { get; set; }
			public string StartTime { get; set; }
			public string EndTime { get; set; }
			public int UseTime { get; set; }
			public int DeductTime { get; set; }
			public int IsEnabled { get; set; }
			public int CalcFlag { get; set; }
			public int DeductType { get; set; }
			public string DeductTypeName { get; set; }
			public string GameGroupName { get; set; }
			public string GameName { get; set; }
			public int PcNo { get; set; }
			public string Uid { get; set; }
			public int MergeCount { get; set; }
			public string RegDate { get; set; }
			public int CashAmount { get; set; }
			public int RemainAmount { get; set; }
		}

		public class ConnectionAdminListResp
		{
			public List<ConnectionAdminInfo> ConnectionAdminList { get; set; }
		}
		public class ConnectionAdminInfo
		{
			public string AdminName { get; set; }
			public string ConnectionState { get; set; }
			public string IP { get; set; }
		}

		public class IpInfo
		{
			public string IP { get; set; }
		}
		#endregion 구조체

		public const int MSG_NPL_WEB_PC_CONNECT_STATE = 1001;       //pc연결상태정보
		public const int MSG_NPL_WEB_FORM_CLOSE = 1002;             //form창 닫기
		public const int MSG_NPL_WEB_CHAT_MESSAGE = 1003;           //pc와 챗 메세지 전송할 때
		public const int MSG_NPL_WEB_CHAT_MESSAGE_SEND = 1004;      //pccommserver로 챗 메세지 보낼 때
		public const int MSG_NPL_WEB_CARD_APPROVAL = 1005;          //카드승인
		public const int MSG_NPL_WEB_CARD_CANCEL = 1006;            //카드취소
		public const int MSG_NPL_WEB_PICAPAY_APPROVAL = 1007;       //바코드결제 승인
		public const int MSG_NPL_WEB_PICAPAY_APPROVAL_COMPLETE = 1008;       //바코드결제 승인 완료(취소)
		public const int MSG_NPL_WEB_MENU_NAME = 1009;              //메뉴명 받기
		public const int MSG_NPL_WEB_GOODS_STOCK_WINDOW_SHOW = 1010;//구매내역창 보이기
		public const int MSG_NPL_WEB_GOODS_STOCK_WINDOW_HIDE = 1011;//구매내역창 숨기기
		public const int MSG_NPL_WEB_CARDREADER_AUTH_INFO = 1012;              //카드리더기 인증 정보
		public const int MSG_NPL_WEB_CARDREADER_AUTH_INFO_FORM = 1013; //카드리더기 인증 팝업 호출(웹에게 카드리더기 인증 정보를 요청을 받아 폼을 호출함)
		public const int MSG_NPL_WEB_GOODS_ORDER_INFO = 1014;    //상품 주문
		public const int MSG_NPL_WEB_GOODS_ORDER_LIST_SALE = 1015;   //결제
		public const int MSG_NPL_WEB_PAGE_LOAD_COMPLETE = 1016;  //페이지 로드가 완료되었을 때
		public const int MSG_NPL_WEB_PAYMENT_CANCEL = 1017;         //결제취소
		public const int MSG_NPL_WEB_GOODS_ORDER_LIST_GOODS_RECEIPT_REPRINT = 1018;  //상품 주문 영수증 재발행
		public const int MSG_NPL_WEB_CARD_RECEIPT_REPRINT = 1019;  //카드 결제 영수증 재발행
		public const int MSG_NPL_WEB_GOODS_ORDER_LIST_COUNT = 1020;    //주문완료(접수)상태의 주문건 갯수
		public const int MSG_NPL_WEB_KAKAOPAY_AUTH_FORM_CALL = 1021;   //카카오페이 인증번호 요청
		public const int MSG_NPL_WEB_KAKAOPAY_AUTH_SETTING_CALL = 1022;   //카카오페이 세팅 갱신
		public const int MSG_NPL_WEB_KIOSK_DEPOSIT = 1023; //키오스크 지폐 입금 정보 보고
		public const int MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA = 1024;    //키오스크 미전송된 정산 리스트 요청
		public const int MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA_COMPLETE = 1025;    //키오스크 미전송된 정산 전송 완료
		public const int MSG_NPL_WEB_KIOSK_SAFE_STATUS = 1026;   //입수금액 및 기프트카드 충전, 환불금 조회
		public const int MSG_NPL_WEB_KIOSK_WITHDRAWAL = 1027;   //정산기 투입금액 입력 완료
		public const int MSG_NPL_WEB_KIOSK_RECEIPT_REPRINT = 1028;   //정산 영수증 출력
		public const int MSG_NPL_WEB_SOUND_PLAY = 1029; //사운드 출력
		public const int MSG_NPL_WEB_NAVERPAY_AUTH_FORM_CALL = 1030;  //네이버페이 인증번호 요청
		public const int MSG_NPL_WEB_NAVERPAY_AUTH_SETTING_CALL = 1031;   //네이버페이 세팅 갱신
		public const int MSG_NPL_WEB_LOG_OUT = 1032;             //로그아웃
		public const int MSG_NPL_WEB_SHOP_LIST = 1033; //매장리스트 가져오기
		public const int MSG_NPL_WEB_SHOP_DATA = 1034; //매장 데이터 가져오기
		public const int MSG_NPL_WEB_ADMIN_CHANGE = 1035; //관리자 변경
		public const int MSG_NPL_WEB_SHOP_DELETE = 1036; //매장 제거
		public const int MSG_NPL_WEB_SHOP_ADD = 1040; //매장 추가
		public const int MSG_NPL_WEB_GOODS_STOCK_WINDOW_CLOSE = 1037;//구매내역창 닫기
		public const int MSG_NPL_WEB_PROGRAM_REGIST = 1038;             //프로세스 탈부착
		public const int MSG_NPL_WEB_SERVICE_TIME = 1039;             //서비스시간 지급 또는 차감표시
		public const int MSG_NPL_WEB_DEDUCT_LIST = 1041;             //차감내역 보기
		public const int MSG_NPL_WEB_DIF_SHOP_CONNECT = 1042;             //다른 매장 연결
		public const int MSG_NPL_WEB_CONNECTION_ADMIN_LIST = 1044;	//연결된 관리자목록 보기
		public const int MSG_NPL_WEB_KIOSK_REMOTE = 1046;	//키오스크 원격연결
		/// <summary>
		/// 웹에서 Msg를 받으면 처리하는 메서드
		/// </summary>
		/// <param name="callForm">호출한 폼</param>
		/// <param name="wvTopMenuPage">웹View컨트롤</param>
		/// <param name="req">수신된 Msg의 Serialize된 값(요청)</param>
		internal static void HandleWebMessage(FrmMain frmMain, Form callForm, String processNo, WebView2 wvTopMenuPage, NplWebApi.WebMessageReqHeader<JsonElement> req)
		{
			try
			{
				string data = string.Empty;
				if (req.Data.ValueKind != JsonValueKind.Undefined && req.Data.ValueKind != JsonValueKind.Null)
				{
					data = req.Data.GetRawText();
				}
#if DEBUG
				frmMain.AddDeveloperLog(string.Format("Web Recv : {0} - {1}", req.MsgID, data));
				Logger.Write(string.Format("Web Recv : {0} - {1}", req.MsgID, data), LogLevel.Debug);
#else
				frmMain.AddDeveloperLog(string.Format("Web Recv : {0}", req.MsgID));
				Logger.Write(string.Format("Web Recv : {0}", req.MsgID), LogLevel.Debug);
#endif
			}
			catch (Exception ex)
			{
				Logger.Write(ex, LogLevel.Error);
			}

			switch (req.MsgID)
			{
				case MSG_NPL_WEB_PC_CONNECT_STATE:
				{
					var pcConState = new List<ClientConnectedInfo>();

					foreach (var entry in frmMain.TpcInfoList)
						pcConState.Add(new ClientConnectedInfo() { PcNo2 = entry.Key, Connected = entry.Value.Connected});

					SendJsonToJavaScript(wvTopMenuPage, pcConState);
				}
				break;
				case MSG_NPL_WEB_FORM_CLOSE:
				{
					callForm.Close();
				}
				break;
				case MSG_NPL_WEB_CHAT_MESSAGE_SEND:
				{
					ChatMessageSend chatMessage = JsonSerializer.Deserialize<ChatMessageSend>(req.Data.GetRawText());

					if (chatMessage.PcNo != 0)
						frmMain.SendPcCommandWithCount(int.Parse(processNo), chatMessage.Message, 1);
					else
						frmMain.SendPcCommandWithCount(int.Parse(processNo), chatMessage.Message, 0);
				}
				break;
				case MSG_NPL_WEB_CARD_APPROVAL:
				{
					CardApprovalReq cardApprovalReq = JsonSerializer.Deserialize<CardApprovalReq>(req.Data.GetRawText());

					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmCardApproval(1, cardApprovalReq.Amount, "", ""), (childForm) =>
						{
							FrmCardApproval frmCardApproval = (FrmCardApproval)childForm;

							if (frmCardApproval.CardApprovalResp != null)
							{
								NplWebApi.CardApprovalResp data = frmCardApproval.CardApprovalResp;
								SendJsonToJavaScript(wvTopMenuPage, data);
							}
						});
					}
				}

				break;
			case MSG_NPL_WEB_CARD_CANCEL:
			{
                CardCancelReq cardCancelReq = JsonSerializer.Deserialize<CardCancelReq>(req.Data.GetRawText());

                if (callForm is FrmBasePopup frmBasePopup)
                {
                    ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmCardApproval(2, cardCancelReq.Amount, cardCancelReq.ApplNo, cardCancelReq.ApplDate), (childForm) =>
                    {
                        FrmCardApproval frmCardApproval = (FrmCardApproval)childForm;

                        if (frmCardApproval.CardCancelResp != null)
                        {
                            NplWebApi.CardCancelResp data = frmCardApproval.CardCancelResp;
                            data.Oid = cardCancelReq.Oid;
                            SendJsonToJavaScript(wvTopMenuPage, data);
                        }
                    });
                }
            }
				break;
				case MSG_NPL_WEB_PICAPAY_APPROVAL:
				{
					CardApprovalReq alvafenApprovalReq = JsonSerializer.Deserialize<CardApprovalReq>(req.Data.GetRawText());

					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmAlvafenPayApproval(frmMain, callForm.Text, alvafenApprovalReq.Amount), (childForm) =>
						{
							FrmCardApproval frmCardApproval = (FrmCardApproval)childForm;
						});
					}
				}

				break;
				case MSG_NPL_WEB_PICAPAY_APPROVAL_COMPLETE:
				{
					AlvafenPayApprovalCompleteReq alvafenApprovalCompleteReq = JsonSerializer.Deserialize<AlvafenPayApprovalCompleteReq>(req.Data.GetRawText());

					frmMain.SendPcCommandWithTwoTexts(alvafenApprovalCompleteReq.Amount, alvafenApprovalCompleteReq.ApplNo, alvafenApprovalCompleteReq.Oid, callForm.Text);
				}
				break;
				case MSG_NPL_WEB_MENU_NAME:
				{
					MenuNameInfo menuNameInfo = JsonSerializer.Deserialize<MenuNameInfo>(req.Data.GetRawText());

					if (callForm is FrmWebView frmWebView)
					{
						frmWebView.SetMenuName(menuNameInfo.MenuName);
					}
				}
				break;
				case MSG_NPL_WEB_GOODS_STOCK_WINDOW_SHOW:
				{
					if (callForm is FrmWebView frmWebView)
					{
						frmWebView.SetContinueClose(true);
						SendJsonToJavaScript(wvTopMenuPage, MSG_NPL_WEB_GOODS_STOCK_WINDOW_SHOW);
					}
				}
				break;
				case MSG_NPL_WEB_GOODS_ORDER_LIST_SALE:
				{
					GoodsOrderListSaleReq goodsOrderListSaleReq = JsonSerializer.Deserialize<GoodsOrderListSaleReq>(req.Data.GetRawText());
					string sConfirmDate = "";
					string sConfirmNum = "";
					int nTaxAmount = 0;
					int nInstallment = 0;
					string sCardCorp = "";
					string sCardNo = "";
					string sApplStoreNo = "";

					if (goodsOrderListSaleReq.PaymentType == 1)
					{
						if (callForm is FrmBasePopup frmBasePopup)
						{
							ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmCardApproval(1, goodsOrderListSaleReq.Amount, "", ""), (childForm) =>
							{
								FrmCardApproval frmCardApproval = (FrmCardApproval)childForm;
								if (frmCardApproval.CardApprovalResp != null)
								{
									NplWebApi.CardApprovalResp respCardApproval = frmCardApproval.CardApprovalResp;
									sConfirmDate = respCardApproval.ApplDate;
									sConfirmNum = respCardApproval.ApplNo;
									nTaxAmount = respCardApproval.TaxAmount;
									nInstallment = respCardApproval.Installment;
									sCardCorp = respCardApproval.CardCorp;
									sCardNo = respCardApproval.CardNo;
									sApplStoreNo = respCardApproval.ApplStoreNo;

									frmMain.SendNplServer_MSG_NPL_GOODS_ORDER_LIST_SALE(goodsOrderListSaleReq.Oid, goodsOrderListSaleReq.PaymentType, sConfirmDate, sConfirmNum, nTaxAmount, nInstallment, sCardCorp, sCardNo, sApplStoreNo);
								}
							});
						}
					}
					else
					{
						frmMain.SendNplServer_MSG_NPL_GOODS_ORDER_LIST_SALE(goodsOrderListSaleReq.Oid, goodsOrderListSaleReq.PaymentType, sConfirmDate, sConfirmNum, nTaxAmount, nInstallment, sCardCorp, sCardNo, sApplStoreNo);
					}
				}
				break;
				case MSG_NPL_WEB_PAGE_LOAD_COMPLETE:
				{
					FrmWebViewPopup frmWebViewPopup = callForm as FrmWebViewPopup;

					if (frmWebViewPopup != null)
					{
						frmWebViewPopup.isWebViewLoaded = true;

						if (frmWebViewPopup.Tag.ToString() == "서비스시간 지급" || frmWebViewPopup.Tag.ToString() == "차감내역")
						{
							frmWebViewPopup.Send_PostData(frmWebViewPopup.Tag.ToString());
						}
						else if (frmWebViewPopup.Tag.ToString() == "메시지 보내기")
						{
							frmWebViewPopup.StartMessageQueue();
						}
					}
				}
				break;
				case MSG_NPL_WEB_PAYMENT_CANCEL:
				{
					PaymentCancelReq paymentCancelReq = JsonSerializer.Deserialize<PaymentCancelReq>(req.Data.GetRawText());
                    int DealType = 0; //0 - 구매내역, 1 - 결제처리, 2 - 결제내역조회
					switch(((string)callForm.Text))
                    {
						case "주문내역":
							DealType = 0;
							break;
						case "결제":
							DealType = 1;
							 break;
						case "회원정보":
						case "회원":
							DealType = 2;
							break;
					}

					if (paymentCancelReq.PaymentType == 3)
					{
						if(AppSettings.getInstance.CardReaderInfo.ReaderType == 0)
                        {
							FrmMessageBox.MsgBox("신용카드 단말기와 연결되어 있지 않습니다.\n오더센터를 통해 취소해 주세요.", callForm, "알림", MessageBoxButtons.OK);
							break;
						}
						else if (AppSettings.getInstance.CardReaderInfo.ReaderType == 1) //KIS
                        {
							if (paymentCancelReq.Status == 1 || paymentCancelReq.Status == 3)
							{
								FrmMessageBox.MsgBox("오더센터를 통해 취소해 주세요.", callForm, "알림", MessageBoxButtons.OK);
								break;
							}
						}
					}

					frmMain.SendNplServer_MSG_NPL_PAYMENT_CANCEL(DealType, 0, paymentCancelReq.Oid, paymentCancelReq.PaymentType, paymentCancelReq.MixPaymentList, paymentCancelReq.TotalAmount, paymentCancelReq.CancelReason, paymentCancelReq.ApplNo, paymentCancelReq.ApplDate, paymentCancelReq.Status);
				}
				break;
				case MSG_NPL_WEB_GOODS_ORDER_LIST_GOODS_RECEIPT_REPRINT:
				{
					NPL_MESSAGE_GOODS_ORDER_NOTIFY goodsOrderInfo = JsonSerializer.Deserialize<NPL_MESSAGE_GOODS_ORDER_NOTIFY>
																 (req.Data.GetRawText().Replace("\"posOrderNo\"", "\"OrderIDX\"")
																					   .Replace("\"oid\"", "\"Oid\"")
																					   .Replace("\"pcNo\"", "\"PcNo\"")
																					   .Replace("\"memNo\"", "\"MemNo\"")
																					   .Replace("\"memID\"", "\"MemID\"")
																					   .Replace("\"memName\"", "\"MemName\"")
																					   .Replace("\"gradeNo\"", "\"GradeNo\"")
																					   .Replace("\"gradeName\"", "\"GradeName\"")
																					   .Replace("\"status\"", "\"Status\"")
																					   .Replace("\"cookState\"", "\"CookState\"")
																					   .Replace("\"orderRequest\"", "\"OrderRequest\"")
																					   .Replace("\"orderType\"", "\"OrderType\"")
																					   .Replace("\"moneyToPay\"", "\"MoneyToPay\"")
																					   .Replace("\"totalAmount\"", "\"TotalAmount\"")																	   
																					   .Replace("\"paymentType\"", "\"PaymentType\"")
																					   .Replace("\"kioskNo\"", "\"KioskNo\"")
																					   .Replace("\"regDate\"", "\"RegDate\"")
																					   .Replace("\"orderList\"", "\"GoodsOrderList\"")
																					   .Replace("\"goodsNo\"", "\"GoodsNo\"")
																					   .Replace("\"goodsName\"", "\"GoodsName\"")
																					   .Replace("\"goodsCount\"", "\"GoodsCount\"")
																					   .Replace("\"goodsMoney\"", "\"GoodsMoney\"")
																					   .Replace("\"orderOptionList\"", "\"GoodsOptionList\"")
																					   .Replace("\"recipeUrl\"", "\"RecipeUrl\"")
																					   .Replace("\"ticketPayTime\"", "\"TicketPayTime\"")
																					   .Replace("\"ticketPayMoney\"", "\"TicketPayMoney\""));

					string sRecipt = "";

					if (AppSettings.getInstance.isCashReceiptTest(goodsOrderInfo.KioskNo > 0 ? 2 : 1, goodsOrderInfo.Status, 2))
					{
						sRecipt = frmMain.GetKitchenReceiptPrintData(goodsOrderInfo, callForm);
					}
					else if(!AppSettings.getInstance.CardReceiptIsConnected())
					{
						FrmMessageBox.MsgBox("신용카드 단말기와 연결되어 있지 않습니다.", callForm, "알림", MessageBoxButtons.OK);
					}

					if (sRecipt != "")
					{
						frmMain.PrintDataInsertQueue(sRecipt, 0);
					}
				}
				break;
				case MSG_NPL_WEB_CARD_RECEIPT_REPRINT:
				{
					CardReceiptReprintReq cardReceiptReprint = JsonSerializer.Deserialize<CardReceiptReprintReq>(req.Data.GetRawText());
					string sRecipt = "";

					if (AppSettings.getInstance.isCashReceiptTest(99, 0, 0))
					{
						sRecipt = frmMain.GetCardReceiptPrintData(cardReceiptReprint, callForm);
					}
					else if(!AppSettings.getInstance.CardReceiptIsConnected())
					{
						FrmMessageBox.MsgBox("신용카드 단말기와 연결되어 있지 않습니다.", callForm, "알림", MessageBoxButtons.OK);
					}

					if (sRecipt != "")
					{
						frmMain.PrintDataInsertQueue(sRecipt, 0);
					}
				}
				break;
				case MSG_NPL_WEB_GOODS_ORDER_LIST_COUNT:
				{
					GoodsOrderCountReq goodsOrderCountReq = JsonSerializer.Deserialize<GoodsOrderCountReq>(req.Data.GetRawText());

					frmMain.SetGoodsOrderCountAlarm(goodsOrderCountReq.GoodsOrderCount);
				}
				break;
				case MSG_NPL_WEB_CARDREADER_AUTH_INFO:  //카드리더기 인증 정보
				{
					CardReaderAuthInfoResp readerTypeResp = new CardReaderAuthInfoResp();
					readerTypeResp.Type = AppSettings.getInstance.CardReaderInfo.ReaderType;

					SendJsonToJavaScript(wvTopMenuPage, readerTypeResp);
				}
				break;
				case MSG_NPL_WEB_CARDREADER_AUTH_INFO_FORM: //카드리더기 인증 팝업
				{
					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmCardReaderAuth(frmMain), (childForm) =>
						{
							FrmCardReaderAuth frmCardReaderAuth = (FrmCardReaderAuth)childForm;

							NplWebApi.CardReaderAuthInfoResp resp = new NplWebApi.CardReaderAuthInfoResp();
							resp.Type = AppSettings.getInstance.CardReaderInfo.ReaderType;

							SendJsonToJavaScript(wvTopMenuPage, resp);
						});
					}
				}
				break;
				case MSG_NPL_WEB_KAKAOPAY_AUTH_FORM_CALL: //카카오페이 인증 요청 팝업
				{
					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmKakaoPayAuth(frmMain), (childForm) =>
						{
							FrmKakaoPayAuth frmKakaoPayAuth = (FrmKakaoPayAuth)childForm;

							NplWebApi.KakaoPayAuthInfoResp resp = new NplWebApi.KakaoPayAuthInfoResp();
							resp.BusinessNo = frmKakaoPayAuth.BusinessNo;
							resp.SerialNo = frmKakaoPayAuth.SerialNo;
							resp.TerminalNo = frmKakaoPayAuth.TerminalNo;

							NplWebApi.SendJsonToJavaScript(wvTopMenuPage, resp);
						});
					}
				}
				break;
				case MSG_NPL_WEB_KAKAOPAY_AUTH_SETTING_CALL: //카카오페이 인증 팝업
				{
					KakaoPayAuthSettingReq req1 = JsonSerializer.Deserialize<KakaoPayAuthSettingReq>(req.Data.GetRawText());

					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmKakaoPayAuthSetting(frmMain, req1.UseFlag, req1.BusinessNo, req1.TerminalNo), (childForm) =>
						{
							FrmKakaoPayAuthSetting frmAuth = (FrmKakaoPayAuthSetting)childForm;

							NplWebApi.KakaoPayAuthSettingResp resp = new NplWebApi.KakaoPayAuthSettingResp();
							resp.UseFlag = frmAuth.UseFlag;

							NplWebApi.SendJsonToJavaScript_KAKAOPAY_AUTH_SETTING(wvTopMenuPage, resp);
						});
					}
				}
				break;
				case MSG_NPL_WEB_NAVERPAY_AUTH_FORM_CALL: //네이버페이 인증 요청 팝업
				{
					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmRenlarenPayAuth(frmMain), (childForm) =>
						{
							FrmRenlarenPayAuth frmRenlarenPayAuth = (FrmRenlarenPayAuth)childForm;

							NplWebApi.RenlarenPayAuthInfoResp resp = new NplWebApi.RenlarenPayAuthInfoResp();
							resp.BusinessNo = frmRenlarenPayAuth.BusinessNo;
							resp.TerminalNo = frmRenlarenPayAuth.TerminalNo;

							NplWebApi.SendJsonToJavaScript(wvTopMenuPage, resp);
						});
					}
				}
				break;
				case MSG_NPL_WEB_NAVERPAY_AUTH_SETTING_CALL: //네이버페이 인증 팝업
				{
					KakaoPayAuthSettingReq req1 = JsonSerializer.Deserialize<KakaoPayAuthSettingReq>(req.Data.GetRawText());

					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmRenlarenPayAuthSetting(frmMain, req1.UseFlag, req1.BusinessNo, req1.TerminalNo), (childForm) =>
						{
							FrmRenlarenPayAuthSetting frmAuth = (FrmRenlarenPayAuthSetting)childForm;

							NplWebApi.KakaoPayAuthSettingResp resp = new NplWebApi.KakaoPayAuthSettingResp();
							resp.UseFlag = frmAuth.UseFlag;

							NplWebApi.SendJsonToJavaScript(wvTopMenuPage, resp);
						});
					}
				}
				break;
				case MSG_NPL_WEB_KIOSK_DEPOSIT: //키오스크 지폐 입금 요청
				{
					KioskDepositReq kioskDepositReq = JsonSerializer.Deserialize<KioskDepositReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_KIOSK_DEPOSIT(kioskDepositReq);
				}
				break;
				case MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA:
				{
					KioskUnSentSalesDataReq unSentSalesDataReq = JsonSerializer.Deserialize<KioskUnSentSalesDataReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_UNSENT_SALES_DATA(unSentSalesDataReq);
				}
				break;
				case MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA_COMPLETE:
				{
					KioskUnSentSalesDataCompleteReq unSentSalesDataReq = JsonSerializer.Deserialize<KioskUnSentSalesDataCompleteReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_UNSENT_SALES_DATA_COMPLETE(unSentSalesDataReq);
				}
				break;
				case MSG_NPL_WEB_KIOSK_SAFE_STATUS:
				{
					KioskUnSentSalesDataReq req1 = JsonSerializer.Deserialize<KioskUnSentSalesDataReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_SAFE_STATUS(req1);
				}
				break;
				case MSG_NPL_WEB_KIOSK_WITHDRAWAL:
				{
					KioskWithdrawalReq req1 = JsonSerializer.Deserialize<KioskWithdrawalReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_WITHDRAWAL_RESULT(req1);
				}
				break;
				case MSG_NPL_WEB_KIOSK_RECEIPT_REPRINT:
				{
					KioskUnSentSalesDataCompleteReq req1 = JsonSerializer.Deserialize<KioskUnSentSalesDataCompleteReq>(req.Data.GetRawText());

					frmMain.SendNplServer_MSG_NPL_KIOSK_RECEIPT_REPRINT(req1);
				}
				break;
				case MSG_NPL_WEB_SOUND_PLAY:
				{
					SoundPalyReq req1 = JsonSerializer.Deserialize<SoundPalyReq>(req.Data.GetRawText());

					frmMain.PlaySound(req1.FileName, false);
				}
				break;
				case MSG_NPL_WEB_LOG_OUT:
				{
					frmMain.LogOut();
				}
				break;
				case MSG_NPL_WEB_SHOP_ADD:
				{
					if (callForm is FrmBasePopup frmBasePopup)
					{
						ClsWebViewModalHelper.RunModalWithWebViewOwner((FrmBasePopup)frmBasePopup, () => new FrmShopAddAuth(frmMain), (childForm) =>
						{
							FrmShopAddAuth frmShopAddAuth = (FrmShopAddAuth)childForm;

							if (frmShopAddAuth.resProxyConnectionInfo != null) {
								frmMain.ConnectToServer(frmShopAddAuth.resProxyConnectionInfo.ServerIp, frmShopAddAuth.resProxyConnectionInfo.ServerPort, frmShopAddAuth.resProxyConnectionInfo.ProductKey, false);

								NplWebApi.ShopInfo resp = new NplWebApi.ShopInfo();
								resp.ShopName = frmShopAddAuth.resProxyConnectionInfo.ShopName;
								resp.ProductKey = frmShopAddAuth.resProxyConnectionInfo.ProductKey;

								NplWebApi.SendJsonToJavaScript(wvTopMenuPage, resp);
							}
						});
					}
				}
				break;
				case MSG_NPL_WEB_ADMIN_CHANGE:
				{
					frmMain.SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST();
				}
				break;
				case MSG_NPL_WEB_SHOP_LIST:
				{
					if (callForm is FrmWebView frmWebView)
					{
						ShopListResp shopListResp = new ShopListResp();
						shopListResp.ShopList = frmMain.GetShopList();

						SendJsonToJavaScript(wvTopMenuPage, shopListResp);
					}
				}
				break;
				case MSG_NPL_WEB_SHOP_DATA: //매장 데이터 가져오기
				{
					if (callForm is FrmWebView frmWebView)
					{
						frmMain.ConnectToAllSubServers();
					}
				}
				break;
				case MSG_NPL_WEB_SHOP_DELETE: //매장 제거
				{
					ProductKeyInfo productKeyInfo = JsonSerializer.Deserialize<ProductKeyInfo>(req.Data.GetRawText());

					if (callForm is FrmWebView frmWebView)
					{
						string ShopName = "";
						if (frmMain.ShopConnectDelete(productKeyInfo.ProductKey, ref ShopName))
                        {
							ShopInfo shopInfo = new ShopInfo();
							shopInfo.ProductKey = productKeyInfo.ProductKey;
							shopInfo.ShopName = ShopName;
							SendJsonToJavaScript_SHOP_DELETE(wvTopMenuPage, shopInfo);
						}
					}
				}
				break;
				case MSG_NPL_WEB_PROGRAM_REGIST: //프로세스 목록 정보
				{
					FrmWebViewPopup frmWebViewPopup = callForm as FrmWebViewPopup;

					if (frmWebViewPopup != null)
                    {
						string strClassName = frmWebViewPopup.GetClassName();

						if(strClassName != "")
                        {
							ProgramRegistResp registResp = new ProgramRegistResp();
							string[] infos = strClassName.Split('|');
							registResp.ProcessName = infos[0];
							registResp.CaptionName = infos[1];
							registResp.ClassName = infos[2];
						
							SendJsonToJavaScript(wvTopMenuPage, registResp);
						}

					}
				}
				break;
				case MSG_NPL_WEB_GOODS_STOCK_WINDOW_CLOSE:
				{
					FrmWebView PageLoadedWebVeiw;

					PageLoadedWebVeiw = callForm as FrmWebView;

					if (PageLoadedWebVeiw != null)
					{
						if (PageLoadedWebVeiw.SetContinueClose(false))
						{
							SendJsonToJavaScript(wvTopMenuPage);
						}
					}
				}
				break;
				case MSG_NPL_WEB_DIF_SHOP_CONNECT: //다른 매장 연결
				{
					ProductKeyInfo keyInfo = JsonSerializer.Deserialize<ProductKeyInfo>(req.Data.GetRawText());
					frmMain.ShopConnection(keyInfo.ProductKey);
				}
				break;
				case MSG_NPL_WEB_CONNECTION_ADMIN_LIST:
				{
					frmMain.SendNplServer_MSG_NPL_CONNECTION_ADMIN_LIST();
				}
				break;
				case MSG_NPL_WEB_KIOSK_REMOTE: //키오스크 원격연결
				{
					IpInfo keyInfo = JsonSerializer.Deserialize<IpInfo>(req.Data.GetRawText());
					frmMain.KioskRemote(keyInfo.IP);
				}
				break;
			}
		}

		#region Server Response WebView로 전송
		//JSON 형태로 Web으로 Msg전송
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, string data)
		{
#if DEBUG
			Logger.Write("Web Send : " + data, LogLevel.Debug);
#endif
			wvTopMenuPage.CoreWebView2.PostWebMessageAsJson(data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, ShopInfo data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<ShopInfo>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_SHOP_ADD,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript_SHOP_DELETE(WebView2 wvTopMenuPage, ShopInfo data) {
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<ShopInfo>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_SHOP_DELETE,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendShopUseData(WebView2 wvTopMenuPage, int ShopCount, string ProductKey, double UseRate, int PcUseCount, int PcTotalCount, int TotalMoney, int ReportBaseDay, string ReportBaseTime) {
			ShopUseDataResp data = new ShopUseDataResp();
			data.ProductKey = ProductKey;
			data.UseRate = UseRate;
			data.PcUseCount = PcUseCount;
			data.PcTotalCount = PcTotalCount;
			data.TotalMoney = TotalMoney;
			data.ReportBaseDay = ReportBaseDay;
			data.ReportBaseTime = ReportBaseTime;

			string _data = JsonSerializer.Serialize(new NplWebApi.WebMessageResHeader<ShopUseDataResp>
			{
				MsgID = MSG_NPL_WEB_SHOP_DATA,
				ResCode = 1000,
				ResMessage = "Success",
				Data = data
			}
			);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, ShopListResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<ShopListResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_SHOP_LIST,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, ProgramRegistResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<ProgramRegistResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_PROGRAM_REGIST,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<AlvafenPayApprovalCompleteReq>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_GOODS_STOCK_WINDOW_CLOSE,
						ResCode = 1000,
						ResMessage = "Success",
						Data = null
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, KakaoPayAuthSettingResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KakaoPayAuthSettingResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_NAVERPAY_AUTH_SETTING_CALL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, RenlarenPayAuthInfoResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<RenlarenPayAuthInfoResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_NAVERPAY_AUTH_FORM_CALL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript_KAKAOPAY_AUTH_SETTING(WebView2 wvTopMenuPage, KakaoPayAuthSettingResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KakaoPayAuthSettingResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_KAKAOPAY_AUTH_SETTING_CALL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, int Msgid, int Result, string Message)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KakaoPayAuthInfoResp>
					{
						MsgID = Msgid,
						ResCode = Result,
						ResMessage = Message,
						Data = null
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, KakaoPayAuthInfoResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KakaoPayAuthInfoResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_KAKAOPAY_AUTH_FORM_CALL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, CardReaderAuthInfoResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<CardReaderAuthInfoResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_CARDREADER_AUTH_INFO,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, int Msgid)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<AlvafenPayApprovalCompleteReq>
					{
						MsgID = Msgid,
						ResCode = 1000,
						ResMessage = "Success",
						Data = null
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		public static void SendJsonToJavaScriptAlvafenPayApprovalCompleteResp(WebView2 wvTopMenuPage, AlvafenPayApprovalCompleteReq data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<AlvafenPayApprovalCompleteReq>
					{
						MsgID = MSG_NPL_WEB_PICAPAY_APPROVAL_COMPLETE,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		public static void SendJsonToJavaScriptAlvafenPayApprovalResp(WebView2 wvTopMenuPage, AlvafenPayApprovalResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<AlvafenPayApprovalResp>
					{
						MsgID = MSG_NPL_WEB_PICAPAY_APPROVAL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, List<ClientConnectedInfo> data)
		{
			//MsgId 1001번으로 웹에게 PC 연결 정보 JSON 형태로 전송 
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<List<ClientConnectedInfo>>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_PC_CONNECT_STATE,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, CardApprovalResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<CardApprovalResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_CARD_APPROVAL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		private static void SendJsonToJavaScript(WebView2 wvTopMenuPage, CardCancelResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<CardCancelResp>
					{
						MsgID = NplWebApi.MSG_NPL_WEB_CARD_CANCEL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		internal static void SendGoodsOrderInfo(WebView2 wvTopMenuPage, NPL_MESSAGE_GOODS_ORDER_NOTIFY data)
		{
			//MsgID 1014번으로 웹에게 주문내역 정보 JSON 형태로 전송 
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<NPL_MESSAGE_GOODS_ORDER_NOTIFY>
					{
						MsgID = MSG_NPL_WEB_GOODS_ORDER_INFO,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			_data = _data.Replace("\"OrderIDX\"", "\"posOrderNo\"")
						 .Replace("\"Oid\"", "\"oid\"")
						 .Replace("\"PcNo\"", "\"pcNo\"")
						 .Replace("\"MemNo\"", "\"memNo\"")
						 .Replace("\"MemID\"", "\"memID\"")
						 .Replace("\"MemName\"", "\"memName\"")
						 .Replace("\"GradeNo\"", "\"gradeNo\"")
						 .Replace("\"GradeName\"", "\"gradeName\"")
						 .Replace("\"Status\"", "\"status\"")
						 .Replace("\"CookState\"", "\"cookState\"")
						 .Replace("\"OrderRequest\"", "\"orderRequest\"")
						 .Replace("\"OrderType\"", "\"orderType\"")
						 .Replace("\"MoneyToPay\"", "\"moneyToPay\"")
						 .Replace("\"TotalAmount\"", "\"totalAmount\"")
						 .Replace("\"PaymentType\"", "\"paymentType\"")
						 .Replace("\"KioskNo\"", "\"kioskNo\"")
						 .Replace("\"KioskName\"", "\"kioskName\"")
						 .Replace("\"RegDate\"", "\"regDate\"")
						 .Replace("\"GoodsOrderList\"", "\"orderList\"")
						 .Replace("\"GoodsNo\"", "\"goodsNo\"")
						 .Replace("\"GoodsName\"", "\"goodsName\"")
						 .Replace("\"GoodsCount\"", "\"goodsCount\"")
						 .Replace("\"GoodsMoney\"", "\"goodsMoney\"")
						 .Replace("\"GoodsOptionList\"", "\"orderOptionList\"")
						 .Replace("\"RecipeUrl\"", "\"recipeUrl\"")
						 .Replace("\"TicketPayTime\"", "\"ticketPayTime\"")
						 .Replace("\"TicketPayMoney\"", "\"ticketPayMoney\"");

			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendGoodsOrderListSale(WebView2 wvTopMenuPage, string OID, int CallType)
		{
			GoodsOrderListSaleResp data = new GoodsOrderListSaleResp();
			data.Oid = OID;

			int MsgID = MSG_NPL_WEB_GOODS_ORDER_LIST_SALE;
			if (CallType == 2)
			{
				MsgID = MSG_NPL_WEB_PAYMENT_CANCEL;
			}
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<GoodsOrderListSaleResp>
					{
						MsgID = MsgID,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendKioskDeposit(WebView2 wvTopMenuPage, KioskDepositResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskDepositResp>
					{
						MsgID = MSG_NPL_WEB_KIOSK_DEPOSIT,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendKioskUnSentSalesData(WebView2 wvTopMenuPage, KioskUnSentSalesDataResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskUnSentSalesDataResp>
					{
						MsgID = MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendKioskUnSentSalesDataComplete(WebView2 wvTopMenuPage, int KioskNo, string KioskTid)
		{
			KioskUnSentSalesDataCompleteReq data = new KioskUnSentSalesDataCompleteReq();
			data.KioskNo = KioskNo;
			data.KioskTid = KioskTid;

			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskUnSentSalesDataCompleteReq>
					{
						MsgID = MSG_NPL_WEB_KIOSK_UNSENT_SALES_DATA_COMPLETE,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendKioskSafeStatus(WebView2 wvTopMenuPage, KioskSafeStatusResp data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskSafeStatusResp>
					{
						MsgID = MSG_NPL_WEB_KIOSK_SAFE_STATUS,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		internal static void SendKioskWithdrawal(WebView2 wvTopMenuPage, KioskUnSentSalesDataCompleteReq data)
		{
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskUnSentSalesDataCompleteReq>
					{
						MsgID = MSG_NPL_WEB_KIOSK_WITHDRAWAL,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		internal static void SendKioskReceiptReprint(WebView2 wvTopMenuPage, int KioskNo)
		{
			KioskNoResp data = new KioskNoResp();
			data.KioskNo = KioskNo;
			string _data = JsonSerializer.Serialize
				(
					new NplWebApi.WebMessageResHeader<KioskNoResp>
					{
						MsgID = MSG_NPL_WEB_KIOSK_RECEIPT_REPRINT,
						ResCode = 1000,
						ResMessage = "Success",
						Data = data
					}
				);
			SendJsonToJavaScript(wvTopMenuPage, _data);
		}
		internal static void SendJsonToJavaScript(WebView2 wvTopMenuPage, List<CONNECTION_ADMIN_INFO> data)
		{
			var adminInfo = new ConnectionAdminListResp
			{
				ConnectionAdminList = data.Select(a => new ConnectionAdminInfo
				{
					AdminName = a.AdminName,
					ConnectionState = a.ConnectionState,
					IP = a.IP
				}).ToList()
			};

			string _data = JsonSerializer.Serialize(
				new WebMessageResHeader<ConnectionAdminListResp>
				{
					MsgID = MSG_NPL_WEB_CONNECTION_ADMIN_LIST,
					ResCode = 1000,
					ResMessage = "Success",
					Data = adminInfo
				}
			);

			SendJsonToJavaScript(wvTopMenuPage, _data);
		}

		#endregion Server Response
	}
}
