/*
 * Declares, as nested members of one static-only holder class, everything needed to talk to a
 * server through a native proxy library. That covers window-message and socket-event constants,
 * message-type and message-ID numbers, an enum that names received IDs, P/Invoke entry points for
 * a proxy DLL and a file-send DLL, two string-matching helpers for IP addresses, and a long run of
 * serializable payload classes. The NPL_MESSAGE struct at the end is the native envelope.
 * PPRXAllocMsg returns one built from a type, an ID, a relay token and an unmanaged data pointer.
 * PPRXSendMsg takes one by reference together with the broker handle that PPRXOpenBroker returned.
 * PPRXReadMsg hands back a pointer to an incoming one. The payload classes hold data only, with no
 * behaviour and no shared state, and outside code reaches them as Win32Api.TypeName.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BRALADOR.Core
{
    /// <summary>
    /// Holds only constants, extern declarations, two static helpers and nested types. There are no
    /// instance fields, so creating an instance gains nothing and no call here depends on another
    /// having run first in managed code.
    /// </summary>
    public class Win32Api
    {
        // 윈도우 메시지
        public const int WM_USER = 1024;
        /// <summary>
        /// 1199 is WM_USER (1024) plus 175, so it sits in the private window-message range at and
        /// above WM_USER and cannot collide with the system-defined messages below 1024.
        /// </summary>
        public const int WM_FPROXY_EVENT = 1199;
        public const int MWP_MAX_ERROR_MSG = 512;
        public const int FP_CONNECT_TIMEOUT = 5000;
        public const int FP_RECEIVE_TIMEOUT = 30000;

        // 소켓 이벤트
        public const int FP_EVENT_CONNECT = 1;
        /// <summary>
        /// Each socket event is a distinct power of two (1, 2, 4, 8), so events combine with
        /// bitwise OR and are tested with AND. A new event would need the next free bit, 16.
        /// </summary>
        public const int FP_EVENT_READ = 2;
        public const int FP_EVENT_WRITE = 4;
        public const int FP_EVENT_CLOSE = 8;
        /// <summary>
        /// FP_EVENT_DEFAULT is 11 = 1 | 2 | 8, meaning CONNECT, READ and CLOSE without WRITE.
        /// FP_EVENT_ALL is 15 = 1 | 2 | 4 | 8, every event bit above.
        /// </summary>
        public const int FP_EVENT_DEFAULT = 11;
        public const int FP_EVENT_ALL = 15;

        // 메시지 타입
        public const int FIT_MSG_TYPE_NOTIFY = 1;
        public const int FIT_MSG_TYPE_REQUEST = 2;
        public const int FIT_MSG_TYPE_RESPONSE = 3;
        /// <summary>
        /// Each relay type is its plain counterpart plus 8: 9 = 1 | 8 for notify, 10 = 2 | 8 for
        /// request, 11 = 3 | 8 for response. Masking with 7 therefore gives the base type, and
        /// testing the 8 bit tells relay from direct.
        /// </summary>
        public const int FIT_MSG_TYPE_RELAY_NOTIFY = 9;
        public const int FIT_MSG_TYPE_RELAY_REQUEST = 10;
        public const int FIT_MSG_TYPE_RELAY_RESPONSE = 11;

        // 메시지 ID
        public const int MSG_NPL_HANDSHAKE = 31000;
        public const int MSG_NPL_LOGIN_ADMIN_LIST = 31001;
        public const int MSG_NPL_LOGIN = 31002;
        public const int MSG_NPL_MAIN_INFO_SETTING_NOTIFY = 31100;
        public const int MSG_NPL_MAIN_INFO_DATA_ALL_NOTIFY = 31101;
        public const int MSG_NPL_MAIN_MONEY_DATA_NOTIFY = 31102;
        public const int MSG_NPL_MAIN_WAITMEMBER_NOTIFY = 31103;
        public const int MSG_NPL_MAIN_CALCMEMBER_NOTIFY = 31104;
        public const int MSG_NPL_MAIN_PC_LIVE_DATA_NOTIFY = 31105;
        public const int MSG_NPL_MAIN_PC_DATA_CHANGE_NOTIFY = 31106;
        public const int MSG_NPL_MAIN_ADMIN_MEMO_NOTIFY = 31107;
        public const int MSG_NPL_MAIN_PC_INFO_DETAIL = 31110;
        public const int MSG_NPL_MAIN_PC_STATE_SET = 31111;
        public const int MSG_NPL_MAIN_PC_COUNTER_ADMIN_LOGIN = 31112;
        public const int MSG_NPL_MAIN_PC_PAUSE = 31113;
        public const int MSG_NPL_MAIN_WAITMEMBER_DELETE = 31115;
        public const int MSG_NPL_MAIN_WAITMEMBER_DRAG_START = 31116;
        public const int MSG_NPL_MAIN_PCBLOCK_POSITION_CHANGE = 31118;
        /// <summary>
        /// The four goods-stock IDs are not contiguous: 31260, 31261 and 31262 are followed by
        /// 31269 for SETTING_SAVE. The member-search and add-waitmember IDs, 31263 and 31264, sit
        /// between them numerically.
        /// </summary>
        public const int MSG_NPL_MAIN_GOODS_STOCK_MGR = 31260;
        public const int MSG_NPL_MAIN_GOODS_STOCK_SAVE = 31261;
        public const int MSG_NPL_MAIN_GOODS_STOCK_SETTING_INFO = 31262;
        public const int MSG_NPL_MAIN_GOODS_STOCK_SETTING_SAVE = 31269;
        public const int MSG_NPL_MAIN_MEMBER_SEARCH = 31263;
        public const int MSG_NPL_MAIN_ADD_WAITMEMBER = 31264;
        public const int MSG_NPL_MAIN_PC_CALC_INFO = 31271;
        public const int MSG_NPL_MAIN_PC_CALC_END = 31272;
        public const int MSG_NPL_MAIN_SAVE_ADMIN_MEMO = 31275;
        public const int MSG_NPL_MAIN_PC_USEPROGRAM_LIST = 31280;
        public const int MSG_NPL_MAIN_PC_USEPROGRAM_CLOSE = 31281;
        public const int MSG_NPL_MAIN_SYSTEMLOG_ADD = 31304;
        public const int MSG_NPL_MAIN_FREE_LOGIN_CHECK = 31309;
        public const int MSG_NPL_MAIN_GET_STARTTIME = 31276;
        public const int MSG_NPL_MAIN_STARTTIME_UPDATE = 31277;
        public const int MSG_NPL_MAIN_FREE_LOGIN = 31278;
        public const int MSG_NPL_MAIN_MEMBER_USE_INFO = 31289;
        public const int MSG_NPL_MAIN_CHATTING_MESSAGE_NOTIFY = 31303;
        public const int MSG_NPL_MAIN_CHATTING_MESSAGE_SEND = 31308;
        public const int MSG_NPL_MAIN_HANDOVER_ADMIN_INFO = 31282;
        public const int MSG_NPL_MAIN_HANDOVER_INFO = 31283;
        public const int MSG_NPL_MAIN_HANDOVER_PAGE = 31284;
        public const int MSG_NPL_MAIN_HANDOVER_SAVE = 31285;
        public const int MSG_NPL_MAIN_HARDWARE_INFO_LIST = 31286;
        public const int MSG_NPL_MAIN_HARDWARE_INFO_SINGLE_NOTIFY = 31307;
        public const int MSG_NPL_MAIN_HARDWARE_INFO_DETAIL = 31312;
        public const int MSG_NPL_MAIN_HARDWARE_INFO_UPDATE = 31311;
        public const int MSG_NPL_MAIN_CHATTING_MULTI_MESSAGE_SEND = 31296;
        /// <summary>
        /// These three calc-member IDs (31117, 31119, 31120) fall numerically inside the 311xx
        /// range beside 31118 (PCBLOCK_POSITION_CHANGE), although they are declared here among the
        /// 312xx and 313xx values.
        /// </summary>
        public const int MSG_NPL_MAIN_CALCMEMBER_CANCEL = 31117;
        public const int MSG_NPL_MAIN_CALCMEMBER_DELETE = 31119;
        public const int MSG_NPL_MAIN_CALCMEMBER_CANCEL_CHECK = 31120;
        public const int MSG_NPL_MAIN_WASTEBASKET_CLEAR = 31310;
        public const int MSG_NPL_MAIN_DEDUCT_LIST = 31273;
        public const int MSG_NPL_MAIN_PC_CONTROL = 31279;
        public const int MSG_NPL_MAIN_PICAPAY_APPROVAL = 31313;
        public const int MSG_NPL_MAIN_PICAPAY_APPROVAL_COMPLETE = 31314;
        public const int MSG_NPL_MAIN_GOODS_SALE_LIST_ALL = 31290;
        public const int MSG_NPL_MAIN_GOODS_SALE_OPTION_LIST_ALL = 31293;
        public const int MSG_NPL_MAIN_GOODS_SALE = 31299;
        public const int MSG_NPL_MAIN_SHOP_PC_USE_INFO = 31315;
        public const int MSG_NPL_MAIN_QUICK_MENU_NOTIFY = 31108;
        public const int MSG_NPL_MAIN_GOODS_ORDER_NOTIFY = 31301;
        public const int MSG_NPL_MAIN_PAYMENT_CANCEL = 31316;
        public const int MSG_NPL_MAIN_PC_SEAT_MOVE = 31317;
        public const int MSG_NPL_MAIN_GOODS_ORDER_LIST_SALE = 31318;
        public const int MSG_NPL_MAIN_KIOSK_DEPOSIT = 31325;
        public const int MSG_NPL_MAIN_KIOSK_UNSENT_SALES_DATA = 31326;
        public const int MSG_NPL_MAIN_KIOSK_UNSENT_SALES_DATA_COMPLETE = 31327;
        public const int MSG_NPL_MAIN_KIOSK_SAFE_STATUS = 31328;
        public const int MSG_NPL_MAIN_KIOSK_WITHDRAWAL = 31329;
        public const int MSG_NPL_MAIN_KIOSK_RECEIPT_REPRINT = 31330;
        public const int MSG_NPL_MAIN_SOUND_PLAY_NOTIFY = 31331;
        public const int MSG_NPL_MAIN_NOTIFICATION_LIST = 31319;
        public const int MSG_NPL_MAIN_NOTIFICATION_COUNT_NOTIFY = 31320;
        public const int MSG_NPL_MAIN_WRONG_CONNECT_LIST = 31321;
        public const int MSG_NPL_MAIN_WRONG_CONNECT_UNCONFIRMED_COUNT_NOTIFY = 31322;
        public const int MSG_NPL_MAIN_JALLAFEN_RESERVE_LIST = 31323;
        public const int MSG_NPL_MAIN_JALLAFEN_RESERVE_COUNT_NOTIFY = 31324;
        public const int MSG_NPL_MAIN_COUNTER_DRAG_SEAT_MOVE = 31332;
        public const int MSG_NPL_MAIN_WRONG_CONNECT_CONFIRM = 31333;
        public const int MSG_NPL_MAIN_COUNTER_CLOSE_SOUND_NOTIFY = 31334;
        public const int MSG_NPL_MAIN_GRADE_ICON_LIST_NOTIFY = 31335;
        public const int MSG_NPL_MAIN_REMOTE_CONTROL = 31336;
        public const int MSG_NPL_MAIN_FILE_TRANSFER_FORM = 31337;
        public const int MSG_NPL_MAIN_FILE_TRANSFER_START = 31338;
        public const int MSG_NPL_MAIN_FILE_TRANSFER_STATE = 31339;
        /// <summary>
        /// FILE_TRANSFER_END (31340) here and USE_PROGRAM_CLOSE (31343) below are the two constants
        /// with no NPL_COMMAND member. Casting either to NPL_COMMAND yields a value with no name,
        /// whose ToString is just the number.
        /// </summary>
        public const int MSG_NPL_MAIN_FILE_TRANSFER_END = 31340;
        public const int MSG_NPL_MAIN_FILE_TRANSFER_RESEND_CANCEL = 31341;
        public const int MSG_NPL_MAIN_ALERT_MESSAGE_NOTIFY = 31342;
        public const int MSG_NPL_MAIN_USE_PROGRAM_CLOSE = 31343;
        public const int MSG_NPL_MAIN_PC_CUSTOM_COLOR_ACTION_NOTIFY = 31344;
        public const int MSG_NPL_MAIN_ADMIN_LOGOUT = 31345;
        public const int MSG_NPL_MAIN_COUNTER_AUTHORITY = 31346;
        public const int MSG_NPL_MAIN_UPDATE_VERSION_NOTIFY = 31347;
        public const int MSG_NPL_MAIN_CONNECTION_ADMIN_LIST = 31348;

        // 수신 메시지 ID (서버 응답/알림은 보낸 메시지와 같은 ID로 온다)
        // CANCEL_USAGE_END, START_TIME_CHANGE, FREE_LOGIN_PCS, GOODS_SALE_SEND 는 같은 뜻의 ID를 다른 이름이 쓰고 있어,
        // 공통 응답 처리(HandleCommonRecv)로 가는 나머지 ID(31119, 31281, 31311, 31341)를 쓴다
        public enum NPL_COMMAND
        {
            /// <summary>
            /// Each member is defined from a constant above rather than from a literal, so
            /// renumbering a constant moves the enum member with it. Member names follow the
            /// receive side and do not always echo the constant; for example NPL_MSG_PC_POWER_RECV
            /// is MSG_NPL_MAIN_PC_CONTROL (31279).
            /// </summary>
            NPL_MSG_HANDSHAKE_RECV = MSG_NPL_HANDSHAKE,
            NPL_MSG_LOGIN_ADMIN_LIST_RECV = MSG_NPL_LOGIN_ADMIN_LIST,
            NPL_MSG_LOGIN_RECV = MSG_NPL_LOGIN,
            NPL_MSG_MAIN_INFO_SETTING_RECV = MSG_NPL_MAIN_INFO_SETTING_NOTIFY,
            NPL_MSG_MAIN_INFO_DATA_ALL_RECV = MSG_NPL_MAIN_INFO_DATA_ALL_NOTIFY,
            NPL_MSG_MAIN_INFO_DATA_MONEY_RECV = MSG_NPL_MAIN_MONEY_DATA_NOTIFY,
            NPL_MSG_MAIN_INFO_DATA_WAITMEMBER_RECV = MSG_NPL_MAIN_WAITMEMBER_NOTIFY,
            NPL_MSG_MAIN_INFO_DATA_CALCMEMBER_RECV = MSG_NPL_MAIN_CALCMEMBER_NOTIFY,
            NPL_MSG_MAIN_PC_LIVE_DATA_RECV = MSG_NPL_MAIN_PC_LIVE_DATA_NOTIFY,
            NPL_MSG_MAIN_PC_DATA_CHANGE_RECV = MSG_NPL_MAIN_PC_DATA_CHANGE_NOTIFY,
            NPL_MSG_MAIN_ADMIN_MEMO_RECV = MSG_NPL_MAIN_ADMIN_MEMO_NOTIFY,
            NPL_MSG_QUICK_MENU_INFO_RECV = MSG_NPL_MAIN_QUICK_MENU_NOTIFY,
            NPL_MSG_PC_INFO_DETAIL_RECV = MSG_NPL_MAIN_PC_INFO_DETAIL,
            NPL_MSG_PC_STATE_SET_RECV = MSG_NPL_MAIN_PC_STATE_SET,
            NPL_MSG_COUNTER_ADMIN_LOGIN_RECV = MSG_NPL_MAIN_PC_COUNTER_ADMIN_LOGIN,
            NPL_MSG_PC_PAUSE_RECV = MSG_NPL_MAIN_PC_PAUSE,
            NPL_MSG_DELETE_GUEST_RECV = MSG_NPL_MAIN_WAITMEMBER_DELETE,
            NPL_MSG_WAITMEMBER_DRAG_START_RECV = MSG_NPL_MAIN_WAITMEMBER_DRAG_START,
            /// <summary>
            /// The similar names map to different IDs: NPL_MSG_CANCEL_CALC_MEMBER_RECV is 31117
            /// (CALCMEMBER_CANCEL), while NPL_MSG_CALCMEMBER_CANCEL_RECV further down is 31120
            /// (CALCMEMBER_CANCEL_CHECK).
            /// </summary>
            NPL_MSG_CANCEL_CALC_MEMBER_RECV = MSG_NPL_MAIN_CALCMEMBER_CANCEL,
            NPL_MSG_VIEW_POSITION_UPDATE_RECV = MSG_NPL_MAIN_PCBLOCK_POSITION_CHANGE,
            NPL_MSG_CANCEL_USAGE_END_RECV = MSG_NPL_MAIN_CALCMEMBER_DELETE,
            NPL_MSG_CALCMEMBER_CANCEL_RECV = MSG_NPL_MAIN_CALCMEMBER_CANCEL_CHECK,
            NPL_MSG_GOODS_STOCK_MGR_RECV = MSG_NPL_MAIN_GOODS_STOCK_MGR,
            NPL_MSG_GOODS_STOCK_SAVE_RECV = MSG_NPL_MAIN_GOODS_STOCK_SAVE,
            NPL_MSG_GOODS_STOCK_SETTING_INFO_RECV = MSG_NPL_MAIN_GOODS_STOCK_SETTING_INFO,
            NPL_MSG_MEMBER_SEARCH_RECV = MSG_NPL_MAIN_MEMBER_SEARCH,
            NPL_MSG_ADD_WAITMEMBER_RECV = MSG_NPL_MAIN_ADD_WAITMEMBER,
            NPL_MSG_GOODS_STOCK_SETTING_SAVE_RECV = MSG_NPL_MAIN_GOODS_STOCK_SETTING_SAVE,
            NPL_MSG_PC_CALC_INFO_RECV = MSG_NPL_MAIN_PC_CALC_INFO,
            NPL_MSG_CALC_END_RECV = MSG_NPL_MAIN_PC_CALC_END,
            NPL_MSG_DEDUCT_LIST_RECV = MSG_NPL_MAIN_DEDUCT_LIST,
            NPL_MSG_ADMIN_MEMO_SAVE_RECV = MSG_NPL_MAIN_SAVE_ADMIN_MEMO,
            NPL_MSG_GET_START_TIME_RECV = MSG_NPL_MAIN_GET_STARTTIME,
            NPL_MSG_START_TIME_UPDATE_RECV = MSG_NPL_MAIN_STARTTIME_UPDATE,
            NPL_MSG_FREE_USE_LOGIN_RECV = MSG_NPL_MAIN_FREE_LOGIN,
            NPL_MSG_PC_POWER_RECV = MSG_NPL_MAIN_PC_CONTROL,
            NPL_MSG_PC_USE_PROGRAM_LIST_RECV = MSG_NPL_MAIN_PC_USEPROGRAM_LIST,
            NPL_MSG_START_TIME_CHANGE_RECV = MSG_NPL_MAIN_PC_USEPROGRAM_CLOSE,
            NPL_MSG_HANDOVER_ADMIN_INFO_RECV = MSG_NPL_MAIN_HANDOVER_ADMIN_INFO,
            NPL_MSG_HANDOVER_INFO_RECV = MSG_NPL_MAIN_HANDOVER_INFO,
            NPL_MSG_HANDOVER_INFO_PAGE_RECV = MSG_NPL_MAIN_HANDOVER_PAGE,
            NPL_MSG_HANDOVER_SAVE_RECV = MSG_NPL_MAIN_HANDOVER_SAVE,
            NPL_MSG_HARDWARE_INFO_LIST_RECV = MSG_NPL_MAIN_HARDWARE_INFO_LIST,
            NPL_MSG_MEMBER_USE_INFO_RECV = MSG_NPL_MAIN_MEMBER_USE_INFO,
            NPL_MSG_GOODS_LIST_ALL_RECV = MSG_NPL_MAIN_GOODS_SALE_LIST_ALL,
            NPL_MSG_GOODS_OPTION_LIST_RECV = MSG_NPL_MAIN_GOODS_SALE_OPTION_LIST_ALL,
            /// <summary>
            /// This member carries the multi-PC chat send ID 31296. NPL_MSG_PC_COMMAND_RECV below
            /// carries the single chat send ID 31308, and both differ from the chat notify ID 31303
            /// bound to NPL_MSG_CHATTING_MESSAGE_NOTIFY.
            /// </summary>
            NPL_MSG_MEMBER_INFO_SEND_RECV = MSG_NPL_MAIN_CHATTING_MULTI_MESSAGE_SEND,
            NPL_MSG_GOODS_SALE_RESULT_RECV = MSG_NPL_MAIN_GOODS_SALE,
            NPL_MSG_GOODS_ORDER_INFO_RECV = MSG_NPL_MAIN_GOODS_ORDER_NOTIFY,
            NPL_MSG_CHATTING_MESSAGE_NOTIFY = MSG_NPL_MAIN_CHATTING_MESSAGE_NOTIFY,
            NPL_MSG_SYSTEM_LOG_NOTIFY = MSG_NPL_MAIN_SYSTEMLOG_ADD,
            NPL_MSG_HARDWARE_INFO_NOTIFY = MSG_NPL_MAIN_HARDWARE_INFO_SINGLE_NOTIFY,
            NPL_MSG_PC_COMMAND_RECV = MSG_NPL_MAIN_CHATTING_MESSAGE_SEND,
            NPL_MSG_FREE_LOGIN_RECV = MSG_NPL_MAIN_FREE_LOGIN_CHECK,
            NPL_MSG_WASTE_BASKET_RECV = MSG_NPL_MAIN_WASTEBASKET_CLEAR,
            NPL_MSG_FREE_LOGIN_PCS_RECV = MSG_NPL_MAIN_HARDWARE_INFO_UPDATE,
            NPL_MSG_HARDWARE_INFO_DETAIL_RECV = MSG_NPL_MAIN_HARDWARE_INFO_DETAIL,
            NPL_MSG_PICAPAY_APPROVAL_RECV = MSG_NPL_MAIN_PICAPAY_APPROVAL,
            NPL_MSG_PICAPAY_APPROVAL_COMPLETE_RECV = MSG_NPL_MAIN_PICAPAY_APPROVAL_COMPLETE,
            NPL_MSG_SHOP_PC_USE_INFO_RECV = MSG_NPL_MAIN_SHOP_PC_USE_INFO,
            NPL_MSG_PAYMENT_CANCEL_RECV = MSG_NPL_MAIN_PAYMENT_CANCEL,
            NPL_MSG_SEAT_MOVE_RECV = MSG_NPL_MAIN_PC_SEAT_MOVE,
            NPL_MSG_GOODS_ORDER_LIST_SALE_RECV = MSG_NPL_MAIN_GOODS_ORDER_LIST_SALE,
            NPL_MSG_NOTIFICATION_LIST_RECV = MSG_NPL_MAIN_NOTIFICATION_LIST,
            NPL_MSG_NOTIFICATION_COUNT_RECV = MSG_NPL_MAIN_NOTIFICATION_COUNT_NOTIFY,
            NPL_MSG_WRONG_CONNECT_LIST_RECV = MSG_NPL_MAIN_WRONG_CONNECT_LIST,
            NPL_MSG_WRONG_CONNECT_UNCONFIRMED_COUNT_RECV = MSG_NPL_MAIN_WRONG_CONNECT_UNCONFIRMED_COUNT_NOTIFY,
            NPL_MSG_JALLAFEN_RESERVE_LIST_RECV = MSG_NPL_MAIN_JALLAFEN_RESERVE_LIST,
            NPL_MSG_JALLAFEN_RESERVE_COUNT_RECV = MSG_NPL_MAIN_JALLAFEN_RESERVE_COUNT_NOTIFY,
            NPL_MSG_KIOSK_DEPOSIT_RECV = MSG_NPL_MAIN_KIOSK_DEPOSIT,
            NPL_MSG_KIOSK_UNSENT_SALES_DATA_RECV = MSG_NPL_MAIN_KIOSK_UNSENT_SALES_DATA,
            NPL_MSG_KIOSK_UNSENT_SALES_DATA_COMPLETE_RECV = MSG_NPL_MAIN_KIOSK_UNSENT_SALES_DATA_COMPLETE,
            NPL_MSG_KIOSK_SAFE_STATUS_RECV = MSG_NPL_MAIN_KIOSK_SAFE_STATUS,
            NPL_MSG_KIOSK_WITHDRAWAL_RECV = MSG_NPL_MAIN_KIOSK_WITHDRAWAL,
            NPL_MSG_KIOSK_RECEIPT_REPRINT_RECV = MSG_NPL_MAIN_KIOSK_RECEIPT_REPRINT,
            NPL_MSG_SOUND_PLAY_NOTIFY = MSG_NPL_MAIN_SOUND_PLAY_NOTIFY,
            /// <summary>
            /// The drag end is bound to COUNTER_DRAG_SEAT_MOVE (31332), whereas the drag start uses
            /// WAITMEMBER_DRAG_START (31116), so the two halves of the drag are not neighbouring
            /// IDs.
            /// </summary>
            NPL_MSG_WAITMEMBER_DRAG_END_RECV = MSG_NPL_MAIN_COUNTER_DRAG_SEAT_MOVE,
            NPL_MSG_WRONG_CONNECT_CONFIRM_RECV = MSG_NPL_MAIN_WRONG_CONNECT_CONFIRM,
            NPL_MSG_COUNTER_CLOSE_SOUND_FLAG_RECV = MSG_NPL_MAIN_COUNTER_CLOSE_SOUND_NOTIFY,
            NPL_MSG_GRADE_ICON_UPDATE_NOTIFY = MSG_NPL_MAIN_GRADE_ICON_LIST_NOTIFY,
            NPL_MSG_REMOTE_CONTROL_RECV = MSG_NPL_MAIN_REMOTE_CONTROL,
            /// <summary>
            /// Three members carry the NPL_MNG_ prefix: this one and the admin-logout and authority
            /// notifications below. They are otherwise ordinary members of the same enum.
            /// </summary>
            NPL_MNG_MSG_FILE_TRANSFER_NOTIFY = MSG_NPL_MAIN_FILE_TRANSFER_FORM,
            NPL_MSG_FILE_TRANSFER_RECV = MSG_NPL_MAIN_FILE_TRANSFER_START,
            NPL_MSG_FILE_TRANSFER_STATE_RECV = MSG_NPL_MAIN_FILE_TRANSFER_STATE,
            NPL_MSG_GOODS_SALE_SEND_RECV = MSG_NPL_MAIN_FILE_TRANSFER_RESEND_CANCEL,
            NPL_MSG_ALERT_MESSAGE_NOTIFY = MSG_NPL_MAIN_ALERT_MESSAGE_NOTIFY,
            NPL_MSG_PC_CUSTOM_COLOR_ACTION_NOTIFY = MSG_NPL_MAIN_PC_CUSTOM_COLOR_ACTION_NOTIFY,
            NPL_MNG_MSG_COUNTER_ADMIN_LOGOUT_NOTIFY = MSG_NPL_MAIN_ADMIN_LOGOUT,
            NPL_MNG_MSG_COUNTER_AUTHORITY_NOTIFY = MSG_NPL_MAIN_COUNTER_AUTHORITY,
            NPL_MSG_UPDATE_VERSION_NOTIFY = MSG_NPL_MAIN_UPDATE_VERSION_NOTIFY,
            NPL_MSG_CONNECTION_ADMIN_LIST_RECV = MSG_NPL_MAIN_CONNECTION_ADMIN_LIST,
        }

        // 파일 전송 라이브러리
        [DllImport("PMFSLib.dll", EntryPoint = "OpenSend")]
        public static extern int OpenSend(int nType);

        /// <summary>
        /// The four PMFSLib imports set neither CallingConvention nor CharSet, so they use the
        /// platform default convention (StdCall on 32-bit Windows). StartFileSend's string is
        /// marshalled as a null-terminated ANSI string in the current code page, so characters that
        /// code page cannot represent do not reach the native side intact.
        /// </summary>
        [DllImport("PMFSLib.dll", EntryPoint = "StartFileSend")]
        public static extern int StartFileSend(string sData);

        /// <summary>
        /// nIndex is passed straight through as an int. This class stores nothing returned by
        /// StartFileSend, so keeping track of which index to end falls on the caller.
        /// </summary>
        [DllImport("PMFSLib.dll", EntryPoint = "EndFileSend")]
        public static extern int EndFileSend(int nIndex);

        /// <summary>
        /// CloseSend takes no argument, so it cannot name which OpenSend it ends, and this class
        /// holds no handle for it either.
        /// </summary>
        [DllImport("PMFSLib.dll", EntryPoint = "CloseSend")]
        public static extern int CloseSend();

        // NPL 프록시 라이브러리
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXGetErrorCode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXGetErrorCode();

        /// <summary>
        /// Every pmNPLProxy import, unlike the PMFSLib ones, names CallingConvention.Cdecl. On
        /// 32-bit Windows a convention that does not match the native export unbalances the stack,
        /// so new entries for this DLL must keep Cdecl.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXSetErrorCode", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPRXSetErrorCode(int errorCode);

        /// <summary>
        /// pBuffer is an [Out] LPArray, so the marshaller passes the caller's byte array to native
        /// code and copies the native writes back into it. The caller allocates the array and
        /// passes its length as count. The bytes come back undecoded, so choosing an encoding and
        /// stopping at the first zero byte are up to the caller.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXGetErrorMsg(int dwErrorCode, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer, int count);

        /// <summary>
        /// Returns the whole NPL_MESSAGE by value. msg_type, msg_id and relay_token are passed as
        /// int although the struct holds them as ushort, ushort and uint. pData is a raw unmanaged
        /// pointer, so a managed byte array must first be copied to unmanaged memory (for example
        /// Marshal.AllocHGlobal plus Marshal.Copy) or pinned, and that memory has to outlive any
        /// native use of it.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXAllocMsg", CallingConvention = CallingConvention.Cdecl)]
        public static extern NPL_MESSAGE PPRXAllocMsg(int msg_type, int msg_id, int relay_token, IntPtr pData, int dwDataSize);

        /// <summary>
        /// The bool return uses default bool marshalling, a 4-byte Win32 BOOL where any non-zero
        /// value becomes true. The parameter is an IntPtr, so it takes a pointer such as the one
        /// PPRXReadMsg yields, not the by-value struct PPRXAllocMsg returns.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXFreeMsg", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool PPRXFreeMsg(IntPtr pMsg);

        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXInitProxy", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXInitProxy();

        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXReleaseProxy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPRXReleaseProxy();

        /// <summary>
        /// address is a raw byte array, so no string conversion or terminating zero is added; the
        /// caller supplies the exact bytes. port is a signed 16-bit short, so ports above 32767
        /// must be passed wrapped: 50000 becomes (short)50000 = -15536, the same 16 bits. IoEvent
        /// is a 64-bit C# long, wide enough for any FP_EVENT_* mask. The IntPtr returned is the hp
        /// handle that the send, read, close and address calls below take.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXOpenBroker", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr PPRXOpenBroker([MarshalAs(UnmanagedType.LPArray)] byte[] address, short port, IntPtr hwndListner, int uNotifyMsg, long IoEvent);

        /// <summary>
        /// msg is passed by ref, so the native side receives a pointer to the struct itself.
        /// data_buf inside it is only a pointer, so the memory it names must still be valid while
        /// this call runs.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXSendMsg", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXSendMsg(IntPtr hp, ref NPL_MESSAGE msg);

        /// <summary>
        /// retMsg comes back as a raw pointer into native memory. Reading it as an NPL_MESSAGE
        /// needs Marshal.PtrToStructure, after which data_buf still points into native memory and
        /// its data_size bytes must be copied out, for example with Marshal.Copy.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXReadMsg", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXReadMsg(IntPtr hp, out IntPtr retMsg);

        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXCloseBroker", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXCloseBroker(IntPtr hp);

        /// <summary>
        /// The caller supplies the IP buffer and its size. pwPort is a ref int, so the port comes
        /// back in a 32-bit slot even though PPRXOpenBroker took the port as a 16-bit short.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXGetRemoteAddr", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXGetRemoteAddr(IntPtr hp, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pRetIpAddr, int size, ref int pwPort);

        /// <summary>
        /// Fills two caller-owned buffers, one for the IP and one for the MAC, each with its own
        /// size argument. As with PPRXGetErrorMsg, the results are raw bytes the caller must
        /// decode.
        /// </summary>
        [DllImport("pmNPLProxy.dll", EntryPoint = "PPRXGetLocalNetInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPRXGetLocalNetInfo(IntPtr hp, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pRetIpAddr, int ip_size, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pRetMacAddr, int mac_size);

        /// <summary>
        /// Splits the dotted address, joins only its first three parts back with dots and compares
        /// that text with a fixed prefix. Any fourth or further part is ignored, so "x.y.z.7" and
        /// "x.y.z.7.9" give the same answer. Fewer than three parts returns false. A null sIP
        /// throws NullReferenceException at Split. Surrounding spaces or zero-padded parts make the
        /// comparison fail.
        /// </summary>
        public static bool IsTestQuareRa(string sIP)
        {
            string[] parts;
            string prefix = "";
            // Split keeps empty entries, so an input with adjacent dots still yields enough parts
            // to pass the length check, with an empty part in the prefix.
            parts = sIP.Split(new char[] { '.' });
            if (parts.Length < 3)
                return false;
            prefix = parts[0] + "." + parts[1] + "." + parts[2];
            // The | operator on bools does not short-circuit, so every comparison is evaluated;
            // the result is the same as with ||.
            return prefix == "203.0.113" | prefix == "203.0.113" | prefix == "203.0.113";
        }

        /// <summary>
        /// Whole-string equality against a fixed list of complete addresses, so unlike
        /// IsTestQuareRa no part of the input is ignored. A trailing space, a port suffix or a
        /// leading zero in any part makes the result false. A null sIP compares unequal to every
        /// literal and returns false rather than throwing.
        /// </summary>
        public static bool IsRealQuareRa(string sIP)
        {
            // result starts false and enters the expression only as an identity for OR, so the
            // comparisons alone decide the return value.
            bool result = false;
            // Each term is evaluated because | does not short-circuit, and term order does not
            // affect the result. Adding an address means appending one more equality term.
            return result | sIP == "203.0.113.61" | sIP == "203.0.113.71" | sIP == "203.0.113.81" | sIP == "203.0.113.85" | sIP == "203.0.113.88" | sIP == "203.0.113.92" | sIP == "203.0.113.99" | sIP == "203.0.113.117" | sIP == "203.0.113.119" | sIP == "203.0.113.125" | sIP == "203.0.113.132" | sIP == "203.0.113.141" | sIP == "203.0.113.110" | sIP == "203.0.113.73" | sIP == "203.0.113.90" | sIP == "203.0.113.95" | sIP == "203.0.113.45" | sIP == "203.0.113.47" | sIP == "203.0.113.48" | sIP == "203.0.113.51" | sIP == "203.0.113.91" | sIP == "203.0.113.97" | sIP == "203.0.113.101" | sIP == "203.0.113.105" | sIP == "203.0.113.115" | sIP == "203.0.113.121" | sIP == "203.0.113.123" | sIP == "203.0.113.143" | sIP == "203.0.113.146" | sIP == "203.0.113.150" | sIP == "203.0.113.151" | sIP == "203.0.113.157" | sIP == "203.0.113.153" | sIP == "203.0.113.76" | sIP == "203.0.113.75" | sIP == "203.0.113.128" | sIP == "203.0.113.135" | sIP == "203.0.113.78" | sIP == "203.0.113.161" | sIP == "203.0.113.162" | sIP == "203.0.113.163" | sIP == "203.0.113.63" | sIP == "203.0.113.113" | sIP == "203.0.113.169" | sIP == "203.0.113.29" | sIP == "203.0.113.31" | sIP == "203.0.113.35" | sIP == "203.0.113.129" | sIP == "203.0.113.66" | sIP == "203.0.113.200";
        }

        /// <summary>
        /// Outbound handshake payload of three strings. Unlike most outbound types here it carries
        /// no ShopNo or CounterNo; the reply type below is the one that carries them.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDSHAKE_SEND
        {
            public string CToken;
            public string Version;
            public string AdminName;
        }

        /// <summary>
        /// Begins with ResCode and ResMsg, the two fields every *_RECV type here starts with, and
        /// is the first type to carry the ShopNo and CounterNo pair that most later requests also
        /// hold.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDSHAKE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int ShopNo;
            public string ProductKey;
            public string ShopName;
            public int CounterNo;
            public string Version;
            public string ServerVersion;
            public string URL;
            public string SessionKey;
            public string SerialNo;
            public string PID;
        }

        /// <summary>
        /// Only ShopNo and CounterNo, without the AdminName and CounterIP pair that most later
        /// requests add after them.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_LOGIN_ADMIN_LIST_SEND
        {
            public int ShopNo;
            public int CounterNo;
        }

        /// <summary>
        /// AdminList uses NPL_MESSAGE_LOGIN_ADMIN_LIST, the same element type as
        /// NPL_MESSAGE_HANDOVER_ADMIN_INFO_RECV, so changing that element changes both replies. A
        /// list member that was never assigned is null, not empty, so readers must check before
        /// iterating.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_LOGIN_ADMIN_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NPL_MESSAGE_LOGIN_ADMIN_LIST> AdminList;
        }

        [Serializable]
        public class NPL_MESSAGE_LOGIN_ADMIN_LIST
        {
            public int AdminNo;
            public string AdminName;
        }

        /// <summary>
        /// Password is a plain string field. The type applies no transformation to it, so whatever
        /// the caller stores is exactly what gets serialized.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_LOGIN_SEND
        {
            public int ShopNo;
            public int CounterNo;
            public string AdminName;
            public string Password;
        }

        [Serializable]
        public class NPL_MESSAGE_LOGIN_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string WToken;
            public string AdminName;
            public int AuthoritySeqNo;
            public int AdminNo;
        }

        /// <summary>
        /// Layout settings arrive as four lists plus five separate TableIcon ints. Because
        /// TableIcon1 to TableIcon5 are distinct fields rather than a list, code that walks them
        /// must name each one.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY
        {
            public int ShopNo;
            public int TotCount;
            public int DisplayType;
            public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> PCZoneInfo;
            public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST> PcPositionList;
            public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST> BlockPositionList;
            public int TableIcon1;
            public int TableIcon2;
            public int TableIcon3;
            public int TableIcon4;
            public int TableIcon5;
            public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_COLORLIST> ColorList;
        }

        /// <summary>
        /// Also used by NPL_MESSAGE_MAIN_PCBLOCK_POSITION_CHANGE_INFO_SEND, so these zone fields
        /// travel outbound as well as inbound, and adding a field here affects both directions.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO
        {
            public int ZoneNo;
            public string ZoneName;
            public int IsUse;
            public int StartPcNo;
            public int EndPcNo;
        }

        /// <summary>
        /// Received PC positions include TableColor. The outbound
        /// NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST has only PcNo, Left and Top, so the color is
        /// not sent back when positions change.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST
        {
            public int PcNo;
            public int Left;
            public int Top;
            public string TableColor;
        }

        /// <summary>
        /// Same fields as NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST, except that the outbound
        /// type adds a leading Type field.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST
        {
            public int BlockNo;
            public int LocationX;
            public int LocationY;
            public int Width;
            public int Height;
            public string Text;
            public int ZoneNo;
        }

        /// <summary>
        /// Color is a string, as is TableColor elsewhere, so turning it into a drawable color value
        /// is left to whatever reads it.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_COLORLIST
        {
            public string Title;
            public int ConditionType;
            public string Color;
        }

        /// <summary>
        /// Snapshot that bundles what narrower notifications carry separately. It has the money
        /// figures of NPL_MESSAGE_MAIN_MONEY_DATA_NOTIFY except TotalMoney, the waiting and calc
        /// member lists, and the per-PC list also carried by
        /// NPL_MESSAGE_MAIN_NOTIFY_PC_DATA_CHANGE.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_DATA_ALL_NOTIFY
        {
            public int ShopNo;
            public int InsuMoney;
            public int BankMoney;
            public int KioskSafeMoney;
            /// <summary>
            /// The member is spelled WaitMemeberList here and in
            /// NPL_MESSAGE_MAIN_WAITMEMBER_DATA_NOTIFY. When a serializer matches members by name,
            /// this spelling is the name it looks for, so renaming it changes what gets read.
            /// </summary>
            public List<NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER> WaitMemeberList;
            public List<NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER> CalcMemberList;
            public int TotCount;
            public int UseCount;
            /// <summary>
            /// UseRate is a double while TotCount and UseCount are ints. The class only carries the
            /// rate and does not compute it from the counts.
            /// </summary>
            public double UseRate;
            public List<NPL_MESSAGE_MAIN_INFO_DATA_TPC> PcInfoList;
        }

        /// <summary>
        /// Element type shared by the full snapshot and the waiting-member notification, so both
        /// deliver waiting members in this one shape.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER
        {
            public int MemNo;
            public string MemName;
            public int GradeNo;
            public string GradeName;
            public string TicketName;
        }

        /// <summary>
        /// Element type shared by the full snapshot and the calc-member notification. CalcTime is a
        /// string while RemainTime is an int.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER
        {
            public int MemNo;
            public string MemName;
            public int GradeNo;
            public int PcNo;
            public string CalcTime;
            public int RemainTime;
        }

        /// <summary>
        /// Per-PC state shared by the full snapshot and the PC-change notification. Many members
        /// are int flags (Connected, AdminLogin, FreeUseFlag, IsBlackList, IsMinorLimit and others)
        /// whose allowed values this type does not restrict, so any int is accepted.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_INFO_DATA_TPC
        {
            public int PcNo;
            public string IP;
            public int Connected;
            public string Color;
            public int MemNo;
            public string MemID;
            public string MemName;
            public string Birth;
            public int GradeNo;
            public string GradeName;
            public int MemRegular;
            public int AgeLevel;
            public string Character;
            public int Reserve;
            public int IsReserveSeat;
            public int AdminLogin;
            public int UseState;
            public int SeatChangeFlag;
            public int FreeUseFlag;
            public int SeatDeductFlag;
            public int WasteBasketFlag;
            public int RemainTime;
            public int UseTime;
            public string UseProcess;
            public int JallaFenAppReserveType;
            public int WrongConnect;
            public int ScreenLockUseFlag;
            public int MemoFlag;
            public int GradeIconNo;
            public int PcControlLock;
            public int IsBlackList;
            public int IsMinorLimit;
        }

        /// <summary>
        /// TotalMoney travels as its own field. Nothing in the type ties it to InsuMoney, BankMoney
        /// or KioskSafeMoney, so consumers read it as sent.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_MONEY_DATA_NOTIFY
        {
            public int ShopNo;
            public int InsuMoney;
            public int BankMoney;
            public int KioskSafeMoney;
            public int TotalMoney;
        }

        /// <summary>
        /// Reuses the waiting-member element. MemInfoChangeOnly is an int flag whose meaning is
        /// left to the handler.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_WAITMEMBER_DATA_NOTIFY
        {
            public int ShopNo;
            public List<NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER> WaitMemeberList;
            public int MemInfoChangeOnly;
        }

        /// <summary>
        /// Mirrors the waiting-member notification for calc members, with the same
        /// MemInfoChangeOnly int flag.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_CALCMEMBER_DATA_NOTIFY
        {
            public int ShopNo;
            public List<NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER> CalcMemberList;
            public int MemInfoChangeOnly;
        }

        /// <summary>
        /// First outbound type with the four-field header ShopNo, AdminName, CounterNo, CounterIP
        /// that most later requests repeat; NPL_MESSAGE_BASE_INFO_SEND is that header alone. It
        /// mixes the outbound position element types with the zone element type taken from the
        /// received settings.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_PCBLOCK_POSITION_CHANGE_INFO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int DisplayType;
            public List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST> PcPositionList;
            public List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST> BlockPositionList;
            public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> PCZoneInfo;
        }

        [Serializable]
        public class NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST
        {
            public int PcNo;
            public int Left;
            public int Top;
        }

        /// <summary>
        /// Type is the one field this outbound block element has beyond the received block position
        /// element. Its values are not constrained here.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST
        {
            public int Type;
            public int BlockNo;
            public int LocationX;
            public int LocationY;
            public int Width;
            public int Height;
            public string Text;
            public int ZoneNo;
        }

        /// <summary>
        /// Same two fields as NPL_MESSAGE_COMMON_RECV, but as a separate class it cannot be used
        /// where that type is expected.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_PCBLOCK_CHANGE_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
        }

        /// <summary>
        /// Per-PC live update that repeats part of NPL_MESSAGE_MAIN_INFO_DATA_TPC (RemainTime,
        /// UseTime, WrongConnect, Connected, IsMinorLimit). It adds the UseCaptionName,
        /// UseFileName, UseClassName and PaidGame strings, which the TPC type does not have.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_LIVE_DATA_NOTIFY
        {
            public int ShopNo;
            public int PcNo;
            public int RemainTime;
            public int UseTime;
            public string UseCaptionName;
            public string UseFileName;
            public string UseClassName;
            public int WrongConnect;
            public int Connected;
            public int IsMinorLimit;
            public string PaidGame;
        }

        /// <summary>
        /// Same fields as NPL_MESSAGE_PC_SEND, but with PcNo placed second instead of last. The
        /// order matters only to a positional format; name-based serializers treat the two alike.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_INFO_DETAIL_SEND
        {
            public int ShopNo;
            public int PcNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
        }

        /// <summary>
        /// Detail reply with two lists, deductions and fee games. StartTime is a string, while
        /// RemainTime, ServiceTime and PauseTime are ints.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_INFO_DETAIL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public string StartTime;
            public int RemainTime;
            public int ServiceTime;
            public int PauseTime;
            public List<NPL_MESSAGE_PC_DETAIL_DEDUCT> DeductList;
            public List<NPL_MESSAGE_PC_DETAIL_FEEGAME> FeeGameList;
            public string UseProcess;
            public string Memo;
        }

        [Serializable]
        public class NPL_MESSAGE_PC_DETAIL_DEDUCT
        {
            public string Type;
            public int DeductTime;
        }

        [Serializable]
        public class NPL_MESSAGE_PC_DETAIL_FEEGAME
        {
            public string FeeGameName;
            public int GameUseTime;
        }

        /// <summary>
        /// Same counters and per-PC list as the full snapshot, without the money figures or member
        /// lists.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MAIN_NOTIFY_PC_DATA_CHANGE
        {
            public int ShopNo;
            public int TotCount;
            public int UseCount;
            public double UseRate;
            public List<NPL_MESSAGE_MAIN_INFO_DATA_TPC> PcInfoList;
        }

        /// <summary>
        /// The single State value applies to every PC in PcList. Each entry is an NPL_MESSAGE_PCNO
        /// object with a PcNo member, not a bare int.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_STATE_SET_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int State;
            public List<NPL_MESSAGE_PCNO> PcList;
        }

        /// <summary>
        /// Used by many requests and replies: state set, counter admin login, pause, free login
        /// check and free login, PC control, multi-PC chat, and the three file-transfer types.
        /// Changing its one field changes all of them.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PCNO
        {
            public int PcNo;
        }

        /// <summary>
        /// The two fields every *_RECV type here begins with, as a standalone type for replies that
        /// carry nothing else.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_COMMON_RECV
        {
            public int ResCode;
            public string ResMsg;
        }

        /// <summary>
        /// Field for field identical to NPL_MESSAGE_PC_PAUSE_SEND; only the class differs. Type's
        /// values are not constrained here.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_COUNTER_ADMIN_LOGIN_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int Type;
            public List<NPL_MESSAGE_PCNO> PcList;
        }

        /// <summary>
        /// Identical fields to the counter-admin-login request; the action applies to each PC
        /// listed in PcList.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_PAUSE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int Type;
            public List<NPL_MESSAGE_PCNO> PcList;
        }

        /// <summary>
        /// Each entry carries MemNo and GradeNo alongside PcNo, unlike the bare NPL_MESSAGE_PCNO
        /// list other PC requests use.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CALC_INFO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public List<NPL_MESSAGE_PCNO_GRADE> PcNoList;
        }

        [Serializable]
        public class NPL_MESSAGE_PCNO_GRADE
        {
            public int PcNo;
            public int MemNo;
            public int GradeNo;
        }

        /// <summary>
        /// The list member is named AlertList, and its elements are NPL_MESSAGE_PC_CALC_INFO.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CALC_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NPL_MESSAGE_PC_CALC_INFO> AlertList;
        }

        /// <summary>
        /// Mixes string times (LoginTime, StartTime, CalcTime) with int durations (RemainTime,
        /// PauseTime, DeductTime, AutoDeductTime, CalcRemainTime), so the two kinds need different
        /// handling.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CALC_INFO
        {
            public int PcNo;
            public int MemNo;
            public string MemName;
            public int GradeNo;
            public string UseTicket;
            public int RemainTime;
            public string LoginTime;
            public string StartTime;
            public int PauseTime;
            public int DeductTime;
            public int AutoDeductTime;
            public int CalcRemainTime;
            public int DischargeMoney;
            public string MemMemo;
            public string CalcTime;
        }

        /// <summary>
        /// CalcTime is set once for the whole request, while each NPL_MESSAGE_CACL_END entry
        /// carries its own PcNo, MemNo, GradeNo and MemMemo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CALC_END_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string CalcTime;
            public List<NPL_MESSAGE_CACL_END> PcNoList;
        }

        [Serializable]
        public class NPL_MESSAGE_CACL_END
        {
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public string MemMemo;
        }

        /// <summary>
        /// Besides the header it has five parameters: SearchType, SearchName, SelectCount,
        /// PageIndex and CallType. Unset ints serialize as 0 and an unset SearchName as null.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MEMBER_SEARCH_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int SearchType;
            public string SearchName;
            public int SelectCount;
            public int PageIndex;
            public int CallType;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_SEARCH_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NPL_MESSAGE_MEMBER_SEARCH_INFO> MemberList;
        }

        /// <summary>
        /// AgeLevel and MemGrade are strings here, while NPL_MESSAGE_MAIN_INFO_DATA_TPC carries
        /// AgeLevel as an int, so values cannot be assigned across the two types without
        /// conversion.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MEMBER_SEARCH_INFO
        {
            public int MemNo;
            public string MemName;
            public string MemID;
            public string MemBirth;
            public string AgeLevel;
            public string MemGrade;
            public int MemRegular;
            public int GradeNo;
            public int TicketNo;
            public string TicketKey;
            public int MemCert;
            public string TicketName;
            public int PcUse;
        }

        /// <summary>
        /// TicketNo, TicketKey and TicketName match NPL_MESSAGE_MEMBER_SEARCH_INFO in name and
        /// type, as do MemNo, MemName, MemID and GradeNo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_ADD_WAITMEMBER_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int MemNo;
            public string MemName;
            public string MemID;
            public int GradeNo;
            public int TicketNo;
            public string TicketKey;
            public string TicketName;
        }

        /// <summary>
        /// Besides the common result fields, the reply returns a single PcNo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_ADD_WAITMEMBER_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
        }

        /// <summary>
        /// Member fields here use MemberNo and MemberName, not the MemNo and MemName used by most
        /// other types.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_WAITMEMBER_DRAG_START_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int MemberNo;
            public string MemberName;
            public int PcNo;
            public int GradeNo;
        }

        /// <summary>
        /// The reply repeats all four of the request's member fields (MemberNo, MemberName, PcNo,
        /// GradeNo) after ResCode and ResMsg.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_WAITMEMBER_DRAG_START_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int MemberNo;
            public string MemberName;
            public int PcNo;
            public int GradeNo;
        }

        /// <summary>
        /// MemberType and MemberNo follow the header. MemberType's values are not constrained here.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_WAITMEMBER_DELETE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int MemberType;
            public int MemberNo;
        }

        /// <summary>
        /// A generic header-plus-PcNo shape with no message-specific fields.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
        }

        /// <summary>
        /// Reply that pairs the PC and member identity with the list of programs reported for that
        /// PC.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_USEPROGRAM_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public int MemberNo;
            public string MemberName;
            public int GradeNo;
            public List<NPL_MESSAGE_PROGRAM_LIST> UseProgramList;
        }

        /// <summary>
        /// Uid and Hwnd are strings, so a window handle arrives as text and is not converted to an
        /// IntPtr here. NPL_MESSAGE_USE_PROGRAM_CLOSE_SEND carries them back as strings of the same
        /// names.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PROGRAM_LIST
        {
            public string Uid;
            public string Hwnd;
            public string ProcessName;
            public string Caption;
            public string ClassName;
        }

        /// <summary>
        /// Program identity travels as strings (Hwnd, ProcessName, Caption, ClassName), together
        /// with the member fields and a string StartTime.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_USEPROGRAM_END_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string Hwnd;
            public int PcNo;
            public int MemberNo;
            public string MemberName;
            public int GradeNo;
            public string StartTime;
            public string ProcessName;
            public string Caption;
            public string ClassName;
        }

        /// <summary>
        /// The notification carries only ShopNo and the memo text.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_ADMIN_MEMO_NOTIFY
        {
            public int ShopNo;
            public string Memo;
        }

        /// <summary>
        /// The save request adds the four-field header in front of the memo text.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_ADMIN_MEMO_SAVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string Memo;
        }

        /// <summary>
        /// Log entry with both a text category (CateStr) and a numeric one (CateNo). RegDate is a
        /// string.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_SYSTEMLOG_ADD_NOTIFY
        {
            public string RegDate;
            public string CateStr;
            public int CateNo;
            public string Contents;
            public string PaymentTypeName;
            public int PcNo;
            public string MemName;
            public string AdminName;
        }

        /// <summary>
        /// Request and reply both use a PcNoList of NPL_MESSAGE_PCNO. Nothing in these types
        /// requires the reply's list to match the request's in count or order.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FREE_LOGIN_CHECK_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        [Serializable]
        public class NPL_MESSAGE_FREE_LOGIN_CHECK_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        /// <summary>
        /// A single FreeUseTime int applies to every PC in PcNoList.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FREE_LOGIN_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int FreeUseTime;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        /// <summary>
        /// StartTime is a string whose format these types do not fix, so parsing it depends on what
        /// the other side sends.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GET_START_TIME_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public int MemNo;
            public string MemName;
            public int GradeNo;
            public string StartTime;
        }

        /// <summary>
        /// Carries FixType plus a string StartTime for one PC and member.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_STARTTIME_UPDATE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public int FixType;
            public string StartTime;
        }

        /// <summary>
        /// Incoming chat carries the sender's header fields, PcNo, MessageType, MemNo, SenderName,
        /// the text and a string RegDate.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CHATTING_MESSAGE_NOTIFY
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int MessageType;
            public int MemNo;
            public string SenderName;
            public string Message;
            public string RegDate;
        }

        /// <summary>
        /// Outgoing chat to one PC, with PcNo and MessageType.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CHATTING_MESSAGE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public string Message;
            public int MessageType;
        }

        /// <summary>
        /// The four-field request header on its own, for requests that need no further arguments.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_BASE_INFO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
        }

        /// <summary>
        /// Reuses NPL_MESSAGE_LOGIN_ADMIN_LIST for AdminList and adds an int TotalWorkTime.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_ADMIN_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int TotalWorkTime;
            public List<NPL_MESSAGE_LOGIN_ADMIN_LIST> AdminList;
        }

        /// <summary>
        /// One Message goes to every PC in PcList, with no MessageType, unlike the single-PC chat
        /// request.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CHATTING_MULTI_MESSAGE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string Message;
            public List<NPL_MESSAGE_PCNO> PcList;
        }

        /// <summary>
        /// Carries two admin names and two passwords as plain strings, with no transformation in
        /// the type.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_INFO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string FromAdminName;
            public string FromAdminPW;
            public string ToAdminName;
            public string ToAdminPW;
        }

        /// <summary>
        /// Every money figure is an int, so amounts are whole units, and sums of them in unchecked
        /// int arithmetic wrap past 2,147,483,647. PrevHandoverNo and NextHandoverNo are ints of
        /// the same type as the HandoverNo in NPL_MESSAGE_HANDOVER_PAGE_SEND.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int HandoverNo;
            public string FromAdmin;
            public string ToAdmin;
            public string StartDate;
            public string RegDate;
            public int PcMoney;
            public int GoodsMoney;
            public int ChargeMoney;
            public int InsuMoney;
            public int CounterSaleMoney;
            public int CashInMoney;
            public int CashOutMoney;
            public int KioskSaleMoney;
            public int KioskBankMoney;
            public int CounterBankMoney;
            public int OutMoney;
            public int NextMoney;
            public string Memo;
            public int PrevHandoverNo;
            public int NextHandoverNo;
            public int CounterCashInOut;
            public int LossMoney;
        }

        /// <summary>
        /// Only three of the reply's money fields are sent: OutMoney, NextMoney and LossMoney. The
        /// names travel as FromAdmin and ToAdmin, not the FromAdminName and ToAdminName forms the
        /// info request uses.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_SAVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string FromAdmin;
            public string ToAdmin;
            public string StartDate;
            public string RegDate;
            public int OutMoney;
            public int NextMoney;
            public int LossMoney;
            public string Memo;
        }

        /// <summary>
        /// After a save, the reply returns an admin identity: AdminName, AdminNo and AdminGradeNo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_SAVE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string AdminName;
            public int AdminNo;
            public int AdminGradeNo;
        }

        /// <summary>
        /// HandoverNo picks the record, alongside the from and to admin names.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HANDOVER_PAGE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int HandoverNo;
            public string FromAdminName;
            public string ToAdminName;
        }

        /// <summary>
        /// The reply below repeats all five member and PC fields of this request after the result
        /// fields.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int GradeNo;
            public int MemberNo;
            public string MemberName;
            public int EndPcNo;
            public int StartPcNo;
        }

        [Serializable]
        public class NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int GradeNo;
            public int MemberNo;
            public string MemberName;
            public int EndPcNo;
            public int StartPcNo;
        }

        /// <summary>
        /// Same fields as the cancel-check request except that MemberName is left out.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CALCMEMBER_CANCEL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int GradeNo;
            public int MemberNo;
            public int EndPcNo;
            public int StartPcNo;
        }

        /// <summary>
        /// ControlType and ExecPath apply to every PC in PcNoList. ExecPath is passed as given.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CONTROL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int ControlType;
            public string ExecPath;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        /// <summary>
        /// Returns one NPL_MESSAGE_HARDWARE_LIST entry per PC; every field except PcNo is a string.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HARDWARE_INFO_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NPL_MESSAGE_HARDWARE_LIST> HardwareList;
        }

        [Serializable]
        public class NPL_MESSAGE_HARDWARE_LIST
        {
            public int PcNo;
            public string OS;
            public string CPU;
            public string RAM;
            public string VGA;
            public string HDD;
            public string BootUpTime;
            public string ClientVersion;
        }

        /// <summary>
        /// Despite the single-notify ID, it carries a list of the same element the list reply uses,
        /// plus a Type int.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HARDWARE_INFO_SINGLE_NOTIFY
        {
            public int ShopNo;
            public int Type;
            public List<NPL_MESSAGE_HARDWARE_LIST> HardwareList;
        }

        /// <summary>
        /// The list member is spelled HardwareDeailList; that name is the one name-based
        /// serializers match.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HARDWARE_INFO_DETAIL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public List<NPL_MESSAGE_HARDWARE_DETAIL> HardwareDeailList;
        }

        /// <summary>
        /// Each change record holds the item name with before and after values as strings, and a
        /// string RegDate.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_HARDWARE_DETAIL
        {
            public string RegDate;
            public string Item;
            public string BeforeHW;
            public string AfterHW;
        }

        /// <summary>
        /// Amount is an int and Barcode a string. Caption is also carried by the approval reply and
        /// by both completion types below.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PICAPAY_APPROVAL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int Amount;
            public string Barcode;
            public string Caption;
        }

        /// <summary>
        /// The approval reply returns ApplNo, which the completion request and reply both carry
        /// again.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PICAPAY_APPROVAL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string ApplNo;
            public string Barcode;
            public string Caption;
        }

        /// <summary>
        /// Adds OID, which first appears at this step, to the ApplNo and Amount from the earlier
        /// approval exchange.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int Amount;
            public string ApplNo;
            public string OID;
            public string Caption;
        }

        /// <summary>
        /// The completion reply repeats Amount, ApplNo, OID and Caption after the result fields.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int Amount;
            public string ApplNo;
            public string OID;
            public string Caption;
        }

        /// <summary>
        /// UseRate is a double next to the int counters. ReportBaseDay is an int while
        /// ReportBaseTime is a string.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_SHOP_PC_USE_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int TotCount;
            public int UseCount;
            public double UseRate;
            public int TotalMoney;
            public int ReportBaseDay;
            public string ReportBaseTime;
        }

        /// <summary>
        /// PaymentType is a string here, while NPL_MESSAGE_GOODS_SALE_SEND holds PaymentType as an
        /// int. InputBarcode has the same name and type as the field in
        /// NPL_MESSAGE_GOODS_LIST_ALL_SEND.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_LIST_ALL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string PaymentType;
            public int GoodsCountView;
            public int PcNo;
            public int AvailableAmount;
            public int AvailableTime;
            public int TicketPayDeductTime;
            public int TicketPayDeductInfo;
            public int TotalTicketMoney;
            public int TotalTicketTime;
            public List<NPL_MESSAGE_GOODS_CATEGORY> GoodsCategoryList;
            public List<NPL_MESSAGE_GOODS_INFO> GoodsList;
            public int IsGoodsMinusStock;
            public string InputBarcode;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_CATEGORY
        {
            public int CategoryNo;
            public string CategoryName;
        }

        /// <summary>
        /// GoodsCount, SetGoodsNo and SetGoodsCount are strings, not ints, so arithmetic on them
        /// needs parsing first. IsPOSPrinter here has no initializer and defaults to 0.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_INFO
        {
            public int CategoryNo;
            public int GoodsNo;
            public string GoodsName;
            public int RealGoodsMoney;
            public int IsOption;
            public int IsEssential;
            public string GoodsCount;
            public string SetGoodsNo;
            public string SetGoodsCount;
            public string Barcode;
            public int IsSale;
            public int IsPOSPrinter;
        }

        /// <summary>
        /// Asks for the options of one GoodsNo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_SALE_OPTION_LIST_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int GoodsNo;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_SALE_OPTION_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int GoodsNo;
            public List<NPL_MESSAGE_GOODS_OPTION_INFO> GoodsOptionList;
        }

        /// <summary>
        /// GoodsCount is again a string, while MaxSelectCount and MaxGoodsCount are ints.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_OPTION_INFO
        {
            public int OptionNo;
            public string OptionName;
            public int SelectType;
            public int MaxSelectCount;
            public int GoodsNo;
            public string GoodsName;
            public int RealGoodsMoney;
            public int MaxGoodsCount;
            public string GoodsCount;
        }

        /// <summary>
        /// Order totals and the payment split are separate ints. Nothing here checks that
        /// TotOrderMoney, DiscountMoney, MoneyToPay, ChangeMoney, Cash, CardMoney and
        /// TicketPayMoney agree, so consistency rests with whoever fills them in.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_SALE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int MemNo;
            public string MemName;
            public int GradeNo;
            public int Type;
            public int TotOrderMoney;
            public int DiscountMoney;
            public int DischargeMoney;
            public int MoneyToPay;
            public int ChangeMoney;
            public int PaymentType;
            public int Cash;
            public int CardMoney;
            public int TicketPayMoney;
            public int TicketPayTime;
            public string RegDate;
            public string ConfirmDate;
            public string ConfirmNum;
            public int TaxAmount;
            public int Installment;
            public string CardCorp;
            public string CardNo;
            public string ApplStoreNo;
            public string PaymentTid;
            public string AlvafenPayBarcode;
            public List<NPL_MESSAGE_GOODS_SALE_INFO> GoodsOrderList;
        }

        /// <summary>
        /// IsPOSPrinter here has no initializer and defaults to 0, whereas
        /// NPL_MESSAGE_GOODS_ORDER_INFO starts it at 1.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_SALE_INFO
        {
            public int OrderIdx;
            public int GoodsNo;
            public string GoodsName;
            public int GoodsMoney;
            public int GoodsCount;
            public int ParentGoodsNo;
            public int IsPOSPrinter;
        }

        /// <summary>
        /// The order index is spelled OrderIDX here but OrderIdx in the sale-item and usage-goods
        /// types. Name-matching serializers that are case-sensitive treat these as different names.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_SALE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int TotOrderMoney;
            public int Type;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public int OrderIDX;
        }

        /// <summary>
        /// ShopNo is a string here, whereas the other types in this class declare ShopNo as an int.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_QUICK_MENU_NOTIFY
        {
            public string ShopNo;
            public List<NPL_MESSAGE_QUICK_MENU_INFO> QuickMenuList;
        }

        [Serializable]
        public class NPL_MESSAGE_QUICK_MENU_INFO
        {
            public string MenuName;
            public string ShortKey;
            public string LinkUrl;
        }

        /// <summary>
        /// Declared with auto-properties, unlike the field-based types around it. Reflection-based
        /// serializers that read only fields, or only properties, handle the two styles
        /// differently.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_ORDER_NOTIFY
        {
            public int ShopNo { get; set; }
            public string Oid { get; set; }
            public int OrderIDX { get; set; }
            public int OrderUpdate { get; set; }
            public int ManlessTime { get; set; }
            public int PcNo { get; set; }
            public string MemID { get; set; }
            public int MemNo { get; set; }
            public int GradeNo { get; set; }
            public string GradeName { get; set; }
            public string MemName { get; set; }
            public int CookState { get; set; }
            public int OrderType { get; set; }
            public string OrderRequest { get; set; }
            public int MoneyToPay { get; set; }
            public int ChangeMoney { get; set; }
            public int TicketPayTime { get; set; }
            public int TicketPayMoney { get; set; }
            public int TotalAmount { get; set; }
            public string RegDate { get; set; }
            public int Status { get; set; }
            public int PaymentType { get; set; }
            public int KioskNo { get; set; }
            public string KioskName { get; set; }
            public List<NPL_MESSAGE_GOODS_ORDER_INFO> GoodsOrderList { get; set; }
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_ORDER_INFO
        {
            public int GoodsNo { get; set; }
            public string GoodsName { get; set; }
            public int GoodsMoney { get; set; }
            public int GoodsCount { get; set; }
            public string RecipeUrl { get; set; }
            public List<NPL_MESSAGE_GOODS_ORDER_OPTION_INFO> GoodsOptionList { get; set; }
            /// <summary>
            /// The initializer makes a newly constructed entry default to 1, so if a deserializer
            /// never assigns it, it stays 1 rather than 0.
            /// </summary>
            public int IsPOSPrinter { get; set; } = 1;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_ORDER_OPTION_INFO
        {
            public int GoodsNo { get; set; }
            public string GoodsName { get; set; }
            public int GoodsMoney { get; set; }
            public int GoodsCount { get; set; }
        }

        /// <summary>
        /// Type selects the kind of seat action for one PcNo; its values are not constrained here.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_SEAT_MOVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int Type;
        }

        /// <summary>
        /// Same card-approval fields as NPL_MESSAGE_GOODS_SALE_SEND, ConfirmDate through
        /// ApplStoreNo, but keyed by OID instead of carrying a goods list.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_ORDER_LIST_SALE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string OID;
            public int PaymentType;
            public string ConfirmDate;
            public string ConfirmNum;
            public int TaxAmount;
            public int Installment;
            public string CardCorp;
            public string CardNo;
            public string ApplStoreNo;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_ORDER_LIST_SALE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string OID;
        }

        /// <summary>
        /// MixPaymentList uses an element type from BRALADOR.Class.NplWebApi, so this payload
        /// depends on that namespace compiling alongside it.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PAYMENT_CANCEL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int ViewType;
            public int CancelType;
            public string OID;
            public int PaymentType;
            public int Status;
            public int Amount;
            public string CancelReason;
            public string ApplNo;
            public string ApplDate;
            public List<BRALADOR.Class.NplWebApi.PaymentAmountInfo> MixPaymentList;
        }

        /// <summary>
        /// Carries both PaymentType and PayType as separate ints, plus the approval identifiers as
        /// strings.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PAYMENT_CANCEL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int ViewType;
            public int CancelType;
            public string OID;
            public int PaymentType;
            public int Amount;
            public string Barcode;
            public int PayType;
            public string ApplNo;
            public string ApplDate;
            public string TerminalNo;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_MGR_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int StorageStockUse;
            public int InventoryManagement;
            public int InventoryCountNotDisplay;
            public List<NPL_MESSAGE_GOODS_STOCK> GoodsStockList;
        }

        /// <summary>
        /// Shared by the stock-manager reply and, twice, by the stock-save reply (GoodsStockList
        /// and FailGoodsList). Changing it changes all three lists.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK
        {
            public int GoodsNo;
            public int GoodsType;
            public string CategoryName;
            public string GoodsName;
            public int OrginGoodsMoney;
            public int PrevGoodsCount;
            public int GoodsCount;
            public int StorageCount;
            public int DisplayCount;
        }

        /// <summary>
        /// One StorageStockUse value for the request, with per-item adjustments in
        /// GoodsStockUpdateList.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_SAVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int StorageStockUse;
            public List<NPL_MESSAGE_GOODS_STOCK_SAVE_LIST> GoodsStockUpdateList;
        }

        /// <summary>
        /// The counts are plain ints with no sign or range check, so a negative value passes
        /// through unchanged.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_SAVE_LIST
        {
            public int GoodsNo;
            public int DisplayCount;
            public int InboundCount;
            public int ReturnCount;
            public int LossCount;
            public string Reason;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_SAVE_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int StorageStockUse;
            public List<NPL_MESSAGE_GOODS_STOCK> GoodsStockList;
            public List<NPL_MESSAGE_GOODS_STOCK> FailGoodsList;
        }

        /// <summary>
        /// The settings reply and the settings save request share the same four setting fields by
        /// name and type, so a reply's values can be assigned one to one into a save request.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_SETTING_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int StorageStockUse;
            public int InboundStockType;
            public int ReturnLossCancelStockType;
            public int IsGoodsMinusStock;
        }

        [Serializable]
        public class NPL_MESSAGE_GOODS_STOCK_SETTING_SAVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int StorageStockUse;
            public int InboundStockType;
            public int ReturnLossCancelStockType;
            public int IsGoodsMinusStock;
        }

        /// <summary>
        /// Query by PC, member, grade, SearchType and a string date range.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public int SearchType;
            public string StartDate;
            public string EndDate;
        }

        /// <summary>
        /// The reply repeats all six query fields and then adds five lists, each of which may be
        /// null if absent.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public int SearchType;
            public string StartDate;
            public string EndDate;
            public List<NPL_MESSAGE_MEMBER_USE_INFO_TICKET> PcMoneyList;
            public List<NPL_MESSAGE_MEMBER_USE_INFO_GAME> GameUseList;
            public List<NPL_MESSAGE_MEMBER_USE_INFO_STARTTIME> StartTimeList;
            public List<NPL_MESSAGE_MEMBER_USE_INFO_PAUSE> PauseInfoList;
            public List<NPL_MESSAGE_MEMBER_USE_INFO_GOODS> GoodsOrderList;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_TICKET
        {
            public string TicketName;
            public int AvailTime;
            public int TicketMoney;
            public int Status;
            public string RegDate;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_GAME
        {
            public string GameName;
            public string StartTime;
            public string EndTime;
            public int UseTime;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_STARTTIME
        {
            public string RegDate;
            public string BeforeStartTime;
            public string AfterStartTime;
            public string RegAdmin;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_PAUSE
        {
            public string StartTime;
            public string EndTime;
            public int PauseTime;
            public string RegAdmin;
        }

        [Serializable]
        public class NPL_MESSAGE_MEMBER_USE_INFO_GOODS
        {
            public string Oid;
            public int OrderIdx;
            public int GoodsNo;
            public string GoodsName;
            public int GoodsMoney;
            public int GoodsCount;
            public int State;
            public int IsOption;
            public string RegDate;
        }

        /// <summary>
        /// Five count fields follow KioskNo. The reply repeats them and adds a string KioskTid.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSK_DEPOSIT_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int KioskNo;
            public int In100Cnt;
            public int In500Cnt;
            public int In1000Cnt;
            public int In5000Cnt;
            public int In10000Cnt;
        }

        [Serializable]
        public class NPL_MESSAGE_KIOSK_DEPOSIT_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int KioskNo;
            public string KioskTid;
            public int In100Cnt;
            public int In500Cnt;
            public int In1000Cnt;
            public int In5000Cnt;
            public int In10000Cnt;
        }

        /// <summary>
        /// Same fields as NPL_MESSAGE_KIOSK_SAFE_STATUS_SEND; only the class name differs.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSKNO_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int KioskNo;
        }

        /// <summary>
        /// Each unsent entry is a KIOSK_UNSENT_SALES_DATA, whose GoodsList element comes from
        /// BRALADOR.Class.NplWebApi.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int KioskNo;
            public List<KIOSK_UNSENT_SALES_DATA> UnsentDataList;
        }

        [Serializable]
        public class KIOSK_UNSENT_SALES_DATA
        {
            public string KioskTid;
            public string SalesDate;
            public int SaleType;
            public string MemberName;
            public int InputMoney;
            public int PaidMoney;
            public int ChangeMoney;
            public int NoReturnMoney;
            public string TicketName;
            public List<BRALADOR.Class.NplWebApi.GoodsNameCount> GoodsList;
        }

        /// <summary>
        /// Names one KioskTid, the same string member each unsent-sales entry carries.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int KioskNo;
            public string KioskTid;
        }

        [Serializable]
        public class NPL_MESSAGE_KIOSKNO_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int KioskNo;
        }

        [Serializable]
        public class NPL_MESSAGE_KIOSK_SAFE_STATUS_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int KioskNo;
        }

        /// <summary>
        /// SafeCheckFlag is a string. The withdrawal request below carries a string SafeCheckFlag
        /// and KioskTid of the same names.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSKNO_SAFE_STATUS_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int KioskNo;
            public int TotalBankMoney;
            public int PcCharge;
            public int GiftCardCharge;
            public int RefundMoney;
            public string KioskTid;
            public string RequestTime;
            public int DepositSafe;
            public int PaperSafe;
            public int CoinSafe;
            public string SafeCheckFlag;
            public int PaperSafe_Coin;
            public int CoinSafe_Coin;
        }

        /// <summary>
        /// RealSafeMoney is the one int amount in the request, next to the string KioskTid and
        /// SafeCheckFlag.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_KIOSK_WITHDRAWAL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int KioskNo;
            public string KioskTid;
            public string SafeCheckFlag;
            public int RealSafeMoney;
        }

        [Serializable]
        public class NPL_MESSAGE_KIOSKNO_WITHDRAWAL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int KioskNo;
            public string KioskTid;
        }

        /// <summary>
        /// A sound notice for one PC, with SoundType and a list of file-name entries.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_SOUND_PLAY_NOTIFY
        {
            public int ShopNo;
            public int SoundType;
            public int PcNo;
            public List<SOUND_FILE_INFO> SoundFileList;
        }

        [Serializable]
        public class SOUND_FILE_INFO
        {
            public string FileName;
        }

        [Serializable]
        public class NPL_MESSAGE_WRONG_CONNECT_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<WRONG_CONNECT_INFO> WrongList;
        }

        /// <summary>
        /// SeqNo and PcNo come first; they are the two fields WRONG_CONNECT_CONFIRM carries back.
        /// </summary>
        [Serializable]
        public class WRONG_CONNECT_INFO
        {
            public int SeqNo;
            public int PcNo;
            public string IP;
            public int MemNo;
            public string MemName;
            public string RegDate;
            public int CheckF;
            public string CheckDate;
            public string CheckAdmin;
        }

        [Serializable]
        public class NPL_MESSAGE_WRONG_CONNECT_UNCONFIRMED_COUNT_NOTIFY
        {
            public int ShopNo;
            public int UnconfirmedCount;
        }

        /// <summary>
        /// Each confirm entry names a record by SeqNo and PcNo only, taken from WRONG_CONNECT_INFO.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_WRONG_CONNECT_CONFIRM_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public List<WRONG_CONNECT_CONFIRM> ConfirmList;
        }

        [Serializable]
        public class WRONG_CONNECT_CONFIRM
        {
            public int SeqNo;
            public int PcNo;
        }

        [Serializable]
        public class NPL_MESSAGE_JALLAFEN_RESERVE_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<JALLAFEN_RESERVE_INFO> ReserveList;
        }

        /// <summary>
        /// Reserve entry with member identity and contact strings, plus an int UseFlag.
        /// </summary>
        [Serializable]
        public class JALLAFEN_RESERVE_INFO
        {
            public int SeqNo;
            public int PcNo;
            public int MemNo;
            public string MemId;
            public string MemName;
            public string Birth;
            public string Mobile;
            public string RegDate;
            public int UseFlag;
        }

        [Serializable]
        public class NPL_MESSAGE_JALLAFEN_RESERVE_COUNT_NOTIFY
        {
            public int ShopNo;
            public int ReserveCount;
        }

        /// <summary>
        /// Two member triples of PcNo, MemNo and GradeNo, one for the source seat and one for the
        /// target seat.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_COUNTER_DRAG_SEAT_MOVE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int FromPcNo;
            public int FromMemNo;
            public int FromGradeNo;
            public int ToPcNo;
            public int ToMemNo;
            public int ToGradeNo;
        }

        [Serializable]
        public class NPL_MESSAGE_NOTIFICATION_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<NOTIFICATION_INFO> NotiList;
        }

        /// <summary>
        /// Used both as the element of NotiList and as the single Noti member of
        /// NPL_MESSAGE_NOTIFICATION_COUNT_NOTIFY.
        /// </summary>
        [Serializable]
        public class NOTIFICATION_INFO
        {
            public int SeqNo;
            public int Cate;
            public string CateStr;
            public string Contents;
            public string LinkUrl;
            public string RegDate;
        }

        /// <summary>
        /// Carries a count plus one NOTIFICATION_INFO; Noti is null if the other side omits it.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_NOTIFICATION_COUNT_NOTIFY
        {
            public int ShopNo;
            public int NotificationCount;
            public NOTIFICATION_INFO Noti;
        }

        [Serializable]
        public class NPL_MESSAGE_COUNTER_CLOSE_SOUND_NOTIFY
        {
            public int ShopNo;
            public int CloseSoundFlag;
        }

        /// <summary>
        /// GradeIconList maps GradeNo to IconNo, one GRADE_ICON_INFO per grade.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GRADE_ICON_LIST_NOTIFY
        {
            public int ShopNo;
            public int NotificationCount;
            public List<GRADE_ICON_INFO> GradeIconList;
        }

        [Serializable]
        public class GRADE_ICON_INFO
        {
            public int GradeNo;
            public int IconNo;
        }

        /// <summary>
        /// RemoteType selects the action for one PcNo. The reply returns an int ResultValue.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_REMOTE_CONTROL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int RemoteType;
        }

        [Serializable]
        public class NPL_MESSAGE_REMOTE_CONTROL_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public int ResultValue;
        }

        /// <summary>
        /// Asks for deductions by PC, member, grade and a string CalcTime.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_DEDUCT_LIST_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public string CalcTime;
        }

        [Serializable]
        public class NPL_MESSAGE_DEDUCT_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public int PcNo;
            public int MemNo;
            public int GradeNo;
            public string MemName;
            public string CalcTime;
            public int TotalDeductTime;
            public List<DEDUCT_INFO> DeductList;
        }

        /// <summary>
        /// A deduction row with string times and int durations, flags (IsEnabled, CalcFlag) and
        /// CashAmount and RemainAmount ints.
        /// </summary>
        [Serializable]
        public class DEDUCT_INFO
        {
            public string UseTicket;
            public string StartTime;
            public string EndTime;
            public int UseTime;
            public int DeductTime;
            public int IsEnabled;
            public int CalcFlag;
            public int DeductType;
            public string DeductTypeName;
            public string GameGroupName;
            public string GameName;
            public int PcNo;
            public string Uid;
            public int MergeCount;
            public string RegDate;
            public int CashAmount;
            public int RemainAmount;
        }

        /// <summary>
        /// A pop-up style notice holding only text fields and ShopNo.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_ALERT_MESSAGE_NOTIFY
        {
            public int ShopNo;
            public string Message;
            public string Caption;
        }

        /// <summary>
        /// Lists target PCs; the reply returns a DownLoadPath and a PcNoList.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FILE_TRANSFER_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public List<NPL_MESSAGE_PCNO> PcList;
        }

        [Serializable]
        public class NPL_MESSAGE_FILE_TRANSFER_RECV
        {
            public int ResCode;
            public string ResMsg;
            public string DownLoadPath;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        /// <summary>
        /// EncryptedData travels as an already prepared string; this type does nothing to it.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FILE_TRANSFER_START_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public string EncryptedData;
            public string DownloadPath;
            public List<NPL_MESSAGE_PCNO> PcNoList;
        }

        /// <summary>
        /// Percent is a string while CurrentCount and TotalCount are ints. A computed percentage
        /// such as CurrentCount * 100 / TotalCount gives 25 for 3 of 12, and a TotalCount of 0
        /// would throw DivideByZeroException.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FILE_TRANSFER_STATE_NOTIFY
        {
            public int ShopNo;
            public int PcNo;
            public int Result;
            public string Message;
            public string FileName;
            public string Percent;
            public int CurrentCount;
            public int TotalCount;
            public int CurrentState;
            public int TotalState;
        }

        /// <summary>
        /// Uid and Hwnd are strings of the same names as in NPL_MESSAGE_PROGRAM_LIST.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_USE_PROGRAM_CLOSE_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public string Uid;
            public string Hwnd;
        }

        /// <summary>
        /// Type chooses between the actions for one PC; its values are not constrained here.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_FILE_TRANSFER_RESEND_CANCEL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public int Type;
        }

        /// <summary>
        /// StartTime is the only DateTime member in these payloads, where others carry times as
        /// strings. If it is absent it stays DateTime.MinValue.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_PC_CUSTOM_COLOR_ACTION_NOTIFY
        {
            public int ShopNo;
            public int PcNo;
            public int NotiType;
            public string TableColor;
            public int TableColorTime;
            public int TableEffect;
            public DateTime StartTime;
        }

        /// <summary>
        /// Each authority entry pairs an int AdminGradeNo with three string fields.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_AUTHORITY
        {
            public int AdminGradeNo;
            public string AuthCode;
            public string Kind;
            public string KindName;
        }

        /// <summary>
        /// ShopNo and a list of NPL_MESSAGE_AUTHORITY entries.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_COUNTER_AUTHORITY_NOTIFY
        {
            public int ShopNo;
            public List<NPL_MESSAGE_AUTHORITY> AuthorityList;
        }

        [Serializable]
        public class NPL_MESSAGE_COUNTER_ADMIN_LOGOUT_NOTIFY
        {
            public int ShopNo;
            public string LogoutMsg;
        }

        /// <summary>
        /// Header plus PcNo and an InputBarcode string.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_GOODS_LIST_ALL_SEND
        {
            public int ShopNo;
            public string AdminName;
            public int CounterNo;
            public string CounterIP;
            public int PcNo;
            public string InputBarcode;
        }

        [Serializable]
        public class NPL_MESSAGE_UPDATE_VERSION_NOTIFY
        {
            public int ShopNo;
            public string Version;
        }

        /// <summary>
        /// Each CONNECTION_ADMIN_INFO entry holds the admin name, connection state and IP as
        /// strings.
        /// </summary>
        [Serializable]
        public class NPL_MESSAGE_CONNECTION_ADMIN_LIST_RECV
        {
            public int ResCode;
            public string ResMsg;
            public List<CONNECTION_ADMIN_INFO> ConnectionAdminList;
        }

        [Serializable]
        public class CONNECTION_ADMIN_INFO
        {
            public string AdminName;
            public string ConnectionState;
            public string IP;
        }

        /// <summary>
        /// The native envelope, with default sequential layout and natural alignment. On 64-bit the
        /// two ushorts, the uint and the int take 12 bytes, 4 bytes of padding follow, then an
        /// 8-byte IntPtr, so Marshal.SizeOf gives 24. On 32-bit there is no padding and the IntPtr
        /// is 4 bytes, giving 16.
        /// </summary>
        [Serializable]
        public struct NPL_MESSAGE
        {
            /// <summary>
            /// Only 16 bits wide, though PPRXAllocMsg takes the type as int; the FIT_MSG_TYPE
            /// values 1 to 11 fit easily.
            /// </summary>
            public ushort msg_type;
            /// <summary>
            /// Also 16 bits; the largest ID declared, 31348, is below the 65535 limit.
            /// </summary>
            public ushort msg_id;
            /// <summary>
            /// Unsigned here but passed to PPRXAllocMsg as a signed int; -1 as int is the same 32
            /// bits as 4294967295 as uint.
            /// </summary>
            public uint relay_token;
            /// <summary>
            /// A signed 32-bit byte count; it is the length to use when copying the bytes at
            /// data_buf.
            /// </summary>
            public int data_size;
            /// <summary>
            /// Points into unmanaged memory, not into a managed array, so its bytes are read with
            /// Marshal.Copy using data_size.
            /// </summary>
            public IntPtr data_buf;
        }
    }
}
