/*
 * Turns counter-side requests into JSON messages and pushes them through a native proxy handle to
 * the NPL server. Each sender method fills a request object, serializes it with
 * DataContractJsonSerializer and hands the text to SendNplServerData with message type 2 and its
 * own message id. Most senders take the shop and counter numbers from the AppSettings singleton
 * and the local IP from FormRegistry; the three login-stage senders take theirs from the caller.
 * SendNplServerData copies the UTF-8 bytes into unmanaged memory, calls PPRXSendMsg, frees the
 * buffer and, only on success, writes a masked copy of the payload to the main form's developer
 * log and to Logger. No sender looks at SendNplServerData's bool result, so a failed send never
 * reaches their callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using BRALADOR.Core;
using static BRALADOR.Core.Win32Api;
using BRALADOR.Class;
using static BRALADOR.Class.NplWebApi;

namespace App.Services
{
    /// <summary>
    /// Keeps no connection state of its own: every method takes the proxy handle as hProxy, so one
    /// instance can serve whatever handle the caller passes. No locking is done here, so calls from
    /// several threads reach the native proxy in whatever order they arrive.
    /// </summary>
    internal class NplServerSender
    {
        /// <summary>
        /// Gets the developer log line for every successful send and, in SendPaymentCancel, the
        /// last cancel request. It is set once in the constructor and never replaced.
        /// </summary>
        private BRALADOR.FrmMain mainForm;

        /// <summary>
        /// No null check is made. A null form only fails at the first successful send, when
        /// AddDeveloperLog is called on it, and by then the message has already gone out.
        /// </summary>
        public NplServerSender(BRALADOR.FrmMain frmMain)
        {
            mainForm = frmMain;
        }

        /// <summary>
        /// Builds the handshake with message id 31000. Unlike most later requests, it carries no
        /// shop, counter or IP fields, only the token, version and admin name given by the caller.
        /// </summary>
        public void SendNplServer_MSG_CONNECT(nint hProxy, string sAdminName, string sCToken, string sVersion)
        {
            NPL_MESSAGE_HANDSHAKE_SEND msgSend = new NPL_MESSAGE_HANDSHAKE_SEND();
            // The CToken key ends in Token, which MaskSecrets matches, so the developer log shows
            // its value as "***" while the real token is sent.
            msgSend.CToken = sCToken;
            msgSend.Version = sVersion;
            msgSend.AdminName = sAdminName;

            // The JSON is built in a memory stream and read back as a string because
            // SendNplServerData takes text and encodes it again itself.
            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_HANDSHAKE_SEND)).WriteObject(stream, msgSend);
            // WriteObject leaves the position at the end of the JSON. Rewinding to 0 is what lets
            // ReadToEnd return the text; without it the result would be an empty string, sent as a
            // zero-length payload.
            stream.Position = 0;
            // DataContractJsonSerializer writes UTF-8 and StreamReader reads UTF-8 by default, so
            // non-ASCII names survive the round trip into sJsonBuffer.
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            // The bool result is dropped, as in every sender in this class, so a failed handshake
            // is invisible to the caller. The stream is closed only after the send call has
            // returned.
            SendNplServerData(hProxy, 2, 31000, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Wraps a JSON payload in an NPL_MESSAGE and passes it to the native proxy. It returns
        /// true when PPRXSendMsg gives a non-negative result and false when it gives a negative
        /// one. Logging happens only on the true path, and the logged text goes through MaskSecrets
        /// first, while the bytes sent are the unmasked original.
        /// </summary>
        public bool SendNplServerData(nint hProxy, ushort iMsgType, ushort iMsgID, string sData, bool bEncrypt, uint nRelayToken)
        {
            NPL_MESSAGE pOutgoingMsg;
            // Starting from default(NPL_MESSAGE) zeroes every field that is not set below, so any
            // other header field goes out as zero.
            pOutgoingMsg = default(NPL_MESSAGE);
            // Every caller in this class passes 2 here. msg_id tells the request kinds apart, for
            // example 31002 for the login and 31110 for a PC detail request.
            pOutgoingMsg.msg_type = iMsgType;
            pOutgoingMsg.msg_id = iMsgID;
            // Every caller in this class passes 0 for the relay token.
            pOutgoingMsg.relay_token = nRelayToken;

            // The text is sent as UTF-8 bytes, and data_size below counts bytes, not characters.
            // For example, {"a":"é"} is 9 chars but 10 bytes, because é takes two bytes, so
            // data_size is 10. A null sData makes GetBytes throw ArgumentNullException before any
            // unmanaged memory is taken.
            System.Text.Encoding gb2312 = System.Text.Encoding.UTF8;
            byte[] bs = gb2312.GetBytes(sData);
            string s = gb2312.GetString(bs);
            // An unmanaged copy is used because the native call reads the bytes through a raw
            // pointer, and a managed array could be moved by the garbage collector. Exactly
            // bs.Length bytes are allocated and copied with no terminating zero, so the receiving
            // side can only know where the payload ends from data_size.
            nint structPtr = Marshal.AllocHGlobal(bs.Length);
            Marshal.Copy(bs, 0, structPtr, bs.Length);

            // data_buf and data_size must describe the same block: the pointer from AllocHGlobal
            // and the byte count used for the copy.
            pOutgoingMsg.data_buf = structPtr;
            pOutgoingMsg.data_size = bs.Length;

            int nAddrLen = 0;
            byte[] szIPBuffer = new byte[32];
            Win32Api.PPRXGetRemoteAddr(hProxy, szIPBuffer, 32, ref nAddrLen);

            // Send
            int nRet = Win32Api.PPRXSendMsg(hProxy, ref pOutgoingMsg);
            // The buffer is released as soon as PPRXSendMsg returns, whether the send succeeded or
            // failed, so the native side must be done with data_buf by then.
            Marshal.FreeHGlobal(structPtr);

            // Only a negative return counts as failure; zero and positive values both take the
            // success path and get logged.
            if (nRet < 0)
            {
                int nError = Win32Api.PPRXGetErrorCode();
                // The buffer is 513 bytes but 512 is passed as the limit, which leaves at least
                // one zero byte after whatever text is written into it.
                byte[] ErrorMsg = new byte[513];
                Win32Api.PPRXGetErrorMsg(nError, ErrorMsg, 512);
                string errorMessage = System.Text.Encoding.Default.GetString(ErrorMsg);
                // Failure ends here with no log line, so the developer log and Logger list only
                // messages that PPRXSendMsg accepted.
                return false;
            }
            else
            {
                // Only the log copy is masked. For example, a login payload
                // {"AdminName":"admin","Password":"p1"} is logged as
                // {"AdminName":"admin","Password":"***"}.
                string sLogData = MaskSecrets(sData);
                // Both logs get the same line, of the form "Send : 31002 - " followed by the
                // masked JSON, with the message id written in decimal.
                mainForm.AddDeveloperLog("Send : " + iMsgID.ToString() + " - " + sLogData);
                Logger.Write("Send : " + iMsgID.ToString() + " - " + sLogData, LogLevel.Debug);

            }
            return true;
        }

        /// <summary>
        /// Replaces the string value of any JSON key whose name ends in Password, PW or Token with
        /// "***", keeping the key, the colon and any spaces. The match is case-sensitive, so a key
        /// ending in Pw or token stays visible. Only quoted values are replaced, so "Password":null
        /// or a numeric value is left as it is. Null or empty input is returned unchanged without
        /// running the regex.
        /// </summary>
        private static string MaskSecrets(string sData)
        {
            if (string.IsNullOrEmpty(sData))
                return sData;

            // Group 1 captures the quoted key, the colon and the whitespace, and $1 puts them
            // back. The value part steps over backslash escapes, so a value such as "a\"b" is
            // consumed whole rather than cut at the escaped quote. Example:
            // {"ShopNo":1,"FromAdminPW":"x1","CToken":"t"} becomes
            // {"ShopNo":1,"FromAdminPW":"***","CToken":"***"}.
            return Regex.Replace(sData, "(\"[^\"]*(?:Password|PW|Token)\"\\s*:\\s*)\"(?:[^\"\\\\]|\\\\.)*\"", "$1\"***\"");
        }

        /// <summary>
        /// Requests the admin list for a shop and counter with id 31001. Here the shop and counter
        /// numbers come from the caller rather than from AppSettings, and no admin name or IP is
        /// sent.
        /// </summary>
        public void SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST(nint hProxy, int nShopNo, int nCounterNo)
        {
            NPL_MESSAGE_LOGIN_ADMIN_LIST_SEND msgSend = new NPL_MESSAGE_LOGIN_ADMIN_LIST_SEND();
            msgSend.ShopNo = nShopNo;
            msgSend.CounterNo = nCounterNo;


            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_LOGIN_ADMIN_LIST_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31001, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Login request, id 31002, with shop and counter numbers from the caller. The password
        /// goes out as a plain JSON field with bEncrypt false; only the logged copy is masked,
        /// because the key Password matches MaskSecrets.
        /// </summary>
        public void SendNplServer_MSG_NPL_LOGIN(nint hProxy, int nShopNo, int nCounterNo, string sAdminName, string sPassword)
        {
            NPL_MESSAGE_LOGIN_SEND msgSend = new NPL_MESSAGE_LOGIN_SEND();
            msgSend.ShopNo = nShopNo;
            msgSend.CounterNo = nCounterNo;
            msgSend.AdminName = sAdminName;
            msgSend.Password = sPassword;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_LOGIN_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31002, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Sends the positions of PCs and blocks plus zone info with id 31118. The three lists are
        /// copied into new lists, so later edits to the caller's lists do not change msgSend. A
        /// null list makes AddRange throw ArgumentNullException before anything is sent.
        /// </summary>
        public void SendNplServer_MSG_NPL_MAIN_PCBLOCK_POSITION_CHANGE(nint hProxy, string sAdminName, int displayType, List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST> PcPositionList, List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST> BlockPositionList, List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> PCZoneInfo)
        {
            NPL_MESSAGE_MAIN_PCBLOCK_POSITION_CHANGE_INFO_SEND msgSend = new NPL_MESSAGE_MAIN_PCBLOCK_POSITION_CHANGE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            // CounterIP is fetched from FormRegistry on every call; this class keeps no copy, so
            // each message carries whatever address that call returns at that moment.
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.DisplayType = displayType;
            msgSend.PcPositionList = new List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST>();
            // AddRange copies the element references, not the elements. Until serialization below
            // reads them, the items are shared with the caller.
            msgSend.PcPositionList.AddRange(PcPositionList);
            msgSend.BlockPositionList = new List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST>();
            msgSend.BlockPositionList.AddRange(BlockPositionList);
            msgSend.PCZoneInfo = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>();
            msgSend.PCZoneInfo.AddRange(PCZoneInfo);

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_MAIN_PCBLOCK_POSITION_CHANGE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31118, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Asks for one PC's detail with id 31110. ShopNo and CounterNo come from AppSettings and
        /// CounterIP from FormRegistry, the header pattern most senders below repeat.
        /// </summary>
        internal void SendPcInfoDetail(nint hProxy, int nPcNo, string sAdminName)
        {
            NPL_MESSAGE_PC_INFO_DETAIL_SEND msgSend = new NPL_MESSAGE_PC_INFO_DETAIL_SEND();
            msgSend.PcNo = nPcNo;
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_INFO_DETAIL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31110, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Sets a state on several PCs at once with id 31111. The enum is cast to int for the wire,
        /// so renumbering PcCommands.PcStateSet changes what the server receives. Each number in
        /// pcNoList becomes one NPL_MESSAGE_PCNO in the same order. Duplicates are kept, an empty
        /// list sends an empty PcList, and a null list throws NullReferenceException in the loop
        /// before anything is sent.
        /// </summary>
        internal void SendPcStateSet(nint hProxy, string sAdminName, List<int> pcNoList, PcCommands.PcStateSet state)
        {
            NPL_MESSAGE_PC_STATE_SET_SEND msgSend = new NPL_MESSAGE_PC_STATE_SET_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.State = (int)state;
            msgSend.PcList = new List<NPL_MESSAGE_PCNO>();

            foreach (int num in pcNoList)
            {
                NPL_MESSAGE_PCNO pCNO = new NPL_MESSAGE_PCNO();
                pCNO.PcNo = num;
                msgSend.PcList.Add(pCNO);
            }

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_STATE_SET_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31111, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Has the same shape as SendPcStateSet, with id 31112 and the login kind in Type. The
        /// integer value of PcCommands.PcCounterAdminLogin is what the server sees.
        /// </summary>
        internal void SendPcCounterAdminLogin(nint hProxy, string sAdminName, List<int> pcNoList, PcCommands.PcCounterAdminLogin loginType)
        {
            NPL_MESSAGE_PC_COUNTER_ADMIN_LOGIN_SEND msgSend = new NPL_MESSAGE_PC_COUNTER_ADMIN_LOGIN_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.Type = (int)loginType;
            msgSend.PcList = new List<NPL_MESSAGE_PCNO>();

            foreach (int num in pcNoList)
            {
                NPL_MESSAGE_PCNO pCNO = new NPL_MESSAGE_PCNO();
                pCNO.PcNo = num;
                msgSend.PcList.Add(pCNO);
            }

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_COUNTER_ADMIN_LOGIN_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31112, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Pause command with id 31113. Type takes the integer value of PcCommands.PcPause, and the
        /// PC list is built exactly as in the two methods above, including the empty and null
        /// cases.
        /// </summary>
        internal void SendPcPause(nint hProxy, string sAdminName, List<int> pcNoList, PcCommands.PcPause pauseType)
        {
            NPL_MESSAGE_PC_PAUSE_SEND msgSend = new NPL_MESSAGE_PC_PAUSE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.Type = (int)pauseType;
            msgSend.PcList = new List<NPL_MESSAGE_PCNO>();

            foreach (int num in pcNoList)
            {
                NPL_MESSAGE_PCNO pCNO = new NPL_MESSAGE_PCNO();
                pCNO.PcNo = num;
                msgSend.PcList.Add(pCNO);
            }

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_PAUSE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31113, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// One of four SendFreeLoginCheck overloads, and each sends a different message; the
        /// element type of the list argument decides which one runs. This one takes
        /// NPL_MESSAGE_PCNO_GRADE items, builds NPL_MESSAGE_PC_CALC_INFO_SEND and uses id 31271.
        /// The caller's list is assigned by reference, but it is serialized before the method
        /// returns.
        /// </summary>
        internal void SendFreeLoginCheck(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO_GRADE> pcNoList)
        {
            NPL_MESSAGE_PC_CALC_INFO_SEND msgSend = new NPL_MESSAGE_PC_CALC_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNoList = pcNoList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_CALC_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31271, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// One of two SendPcCalcEnd overloads, picked by a List&lt;NPL_MESSAGE_CACL_END&gt;
        /// argument. It sends NPL_MESSAGE_PC_CALC_END_SEND with id 31272. CalcTime is a string
        /// passed through unchecked, so its format is whatever the caller produced.
        /// </summary>
        internal void SendPcCalcEnd(nint hProxy, string sAdminName, string sCalcTime, List<NPL_MESSAGE_CACL_END> pcNoList)
        {
            NPL_MESSAGE_PC_CALC_END_SEND msgSend = new NPL_MESSAGE_PC_CALC_END_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.CalcTime = sCalcTime;

            msgSend.PcNoList = pcNoList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_CALC_END_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31272, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Member search with id 31263. SelectCount and PageIndex are passed through without range
        /// checks, so zero or negative values reach the server unchanged, and paging is left
        /// entirely to the server.
        /// </summary>
        internal void SendMemberSearch(nint hProxy, string sAdminName, int searchType, string searchName, int selectCount, int pageIndex, int callType)
        {
            NPL_MESSAGE_MEMBER_SEARCH_SEND msgSend = new NPL_MESSAGE_MEMBER_SEARCH_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.SearchType = searchType;
            msgSend.SearchName = searchName;
            msgSend.SelectCount = selectCount;
            msgSend.PageIndex = pageIndex;
            msgSend.CallType = callType;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_MEMBER_SEARCH_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31263, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Adds a member to the waiting list with id 31264. All member and ticket fields pass
        /// through as given, and the serializer writes null strings as JSON null rather than
        /// dropping them.
        /// </summary>
        internal void SendAddWaitMember(nint hProxy, string sAdminName, int memNo, string memName, string memId, int gradeNo, int ticketNo, string ticketKey, string ticketName)
        {
            NPL_MESSAGE_ADD_WAITMEMBER_SEND msgSend = new NPL_MESSAGE_ADD_WAITMEMBER_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.MemNo = memNo;
            msgSend.MemName = memName;
            msgSend.MemID = memId;
            msgSend.GradeNo = gradeNo;
            msgSend.TicketNo = ticketNo;
            msgSend.TicketKey = ticketKey;
            msgSend.TicketName = ticketName;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_ADD_WAITMEMBER_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31264, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Tells the server that a waiting member is being dragged onto a PC, id 31116. It carries
        /// the member's grade, number, name and the target PC number.
        /// </summary>
        internal void SendWaitMemberDragStart(nint hProxy, string sAdminName, int gradeNo, int memberNo, string memberName, int pcNo)
        {
            NPL_MESSAGE_WAITMEMBER_DRAG_START_SEND msgSend = new NPL_MESSAGE_WAITMEMBER_DRAG_START_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.MemberNo = memberNo;
            msgSend.MemberName = memberName;
            msgSend.PcNo = pcNo;
            msgSend.GradeNo = gradeNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_WAITMEMBER_DRAG_START_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31116, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// The only sender whose message id comes from the caller. The same
        /// NPL_MESSAGE_WAITMEMBER_DELETE_SEND body goes out under whatever msgId is passed, so the
        /// caller alone decides which server operation this is.
        /// </summary>
        internal void SendWaitMemberDelete(nint hProxy, string sAdminName, int memberType, int memberNo, ushort msgId)
        {
            NPL_MESSAGE_WAITMEMBER_DELETE_SEND msgSend = new NPL_MESSAGE_WAITMEMBER_DELETE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.MemberType = memberType;
            msgSend.MemberNo = memberNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_WAITMEMBER_DELETE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, msgId, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Requests info for one PC with id 31280. SendPcStatusRequest, SendPcCheckRequest and
        /// SendPcLookupRequest build the identical NPL_MESSAGE_PC_SEND body; only their ids, 31276,
        /// 31312 and 31311, tell them apart.
        /// </summary>
        internal void SendPcInfoRequest(nint hProxy, string sAdminName, int pcNo)
        {
            NPL_MESSAGE_PC_SEND msgSend = new NPL_MESSAGE_PC_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31280, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Saves the admin memo text with id 31275. An empty memo is sent as an empty string and a
        /// null memo as JSON null.
        /// </summary>
        internal void SendAdminMemo(nint hProxy, string sAdminName, string memo)
        {
            NPL_MESSAGE_ADMIN_MEMO_SAVE_SEND msgSend = new NPL_MESSAGE_ADMIN_MEMO_SAVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.Memo = memo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_ADMIN_MEMO_SAVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31275, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Free-login check for a plain PC list, id 31309. SendFreeLoginCheckAlt sends the same
        /// NPL_MESSAGE_FREE_LOGIN_CHECK_SEND body under 31310, so the choice of method, not the
        /// payload, sets the meaning.
        /// </summary>
        internal void SendFreeLoginCheck(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO> pcList)
        {
            NPL_MESSAGE_FREE_LOGIN_CHECK_SEND msgSend = new NPL_MESSAGE_FREE_LOGIN_CHECK_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNoList = pcList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FREE_LOGIN_CHECK_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31309, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Grants free use to the listed PCs with id 31278. freeUseMinute is copied into
        /// FreeUseTime with no conversion, so the server gets the number exactly as passed.
        /// </summary>
        internal void SendFreeLogin(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO> pcList, int freeUseMinute)
        {
            NPL_MESSAGE_FREE_LOGIN_SEND msgSend = new NPL_MESSAGE_FREE_LOGIN_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.FreeUseTime = freeUseMinute;
            msgSend.PcNoList = pcList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FREE_LOGIN_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31278, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Status request for one PC with id 31276, using the same body as SendPcInfoRequest.
        /// </summary>
        internal void SendPcStatusRequest(nint hProxy, string sAdminName, int pcNo)
        {
            NPL_MESSAGE_PC_SEND msgSend = new NPL_MESSAGE_PC_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31276, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Updates the start time of a PC session with id 31277. startTime is a preformatted string
        /// sent as given, and fixType is passed through as an int.
        /// </summary>
        internal void SendStartTimeUpdate(nint hProxy, string sAdminName, int pcNo, int memNo, int gradeNo, int fixType, string startTime)
        {
            NPL_MESSAGE_STARTTIME_UPDATE_SEND msgSend = new NPL_MESSAGE_STARTTIME_UPDATE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;
            msgSend.MemNo = memNo;
            msgSend.GradeNo = gradeNo;
            msgSend.FixType = fixType;
            msgSend.StartTime = startTime;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_STARTTIME_UPDATE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31277, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Sends a chat message to one PC with id 31308. The Message key does not match the masking
        /// pattern, so after a successful send the full text appears in the developer log.
        /// </summary>
        internal void SendChattingMessage(nint hProxy, string sAdminName, int pcNo, string message, int messageType)
        {
            NPL_MESSAGE_CHATTING_MESSAGE_SEND msgSend = new NPL_MESSAGE_CHATTING_MESSAGE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.Message = message;
            msgSend.MessageType = messageType;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_CHATTING_MESSAGE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31308, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Base-info request with id 31282. Ten methods in this class serialize
        /// NPL_MESSAGE_BASE_INFO_SEND with only the header fields set and differ only in message
        /// id. Nine of them use the AppSettings counter number, and SendBaseInfoCounter takes it
        /// from the caller.
        /// </summary>
        internal void SendBaseInfoRequest(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31282, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// This SendPcCalcEnd overload, picked by a message string plus a List&lt;int&gt;, sends a
        /// multi-PC chat message with id 31296. The other overload sends a calc-end message
        /// instead.
        /// </summary>
        internal void SendPcCalcEnd(nint hProxy, string sAdminName, string message, List<int> pcNoList)
        {
            NPL_MESSAGE_CHATTING_MULTI_MESSAGE_SEND msgSend = new NPL_MESSAGE_CHATTING_MULTI_MESSAGE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.Message = message;
            // The projection builds a new list from the PC numbers in order. For example, [3, 7]
            // gives a PcList of two entries with PcNo 3 and PcNo 7. A null pcNoList throws
            // ArgumentNullException from Select.
            msgSend.PcList = pcNoList.Select(pcNo => new NPL_MESSAGE_PCNO() { PcNo = pcNo }).ToList();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_CHATTING_MULTI_MESSAGE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31296, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Handover check with id 31283. Both passwords travel in the JSON as given; the log copy
        /// shows FromAdminPW and ToAdminPW as "***" because those keys end in PW.
        /// </summary>
        internal void SendHandoverInfo(nint hProxy, string sAdminName, string fromAdminName, string fromAdminPw, string toAdminName, string toAdminPw)
        {
            NPL_MESSAGE_HANDOVER_INFO_SEND msgSend = new NPL_MESSAGE_HANDOVER_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.FromAdminName = fromAdminName;
            msgSend.FromAdminPW = fromAdminPw;
            msgSend.ToAdminName = toAdminName;
            msgSend.ToAdminPW = toAdminPw;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_HANDOVER_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31283, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Saves a handover record with id 31285. The three money amounts are ints and both dates
        /// are strings, all passed through without validation.
        /// </summary>
        internal void SendHandoverSave(nint hProxy, string sAdminName, string fromAdmin, string toAdmin, string startDate, string regDate, int outMoney, int nextMoney, int lossMoney, string memo)
        {
            NPL_MESSAGE_HANDOVER_SAVE_SEND msgSend = new NPL_MESSAGE_HANDOVER_SAVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.FromAdmin = fromAdmin;
            msgSend.ToAdmin = toAdmin;
            msgSend.StartDate = startDate;
            msgSend.RegDate = regDate;
            msgSend.OutMoney = outMoney;
            msgSend.NextMoney = nextMoney;
            msgSend.LossMoney = lossMoney;
            msgSend.Memo = memo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_HANDOVER_SAVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31285, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Requests a handover page by its number with id 31284. The from and to admin names are
        /// sent alongside the number.
        /// </summary>
        internal void SendHandoverPage(nint hProxy, string sAdminName, int handoverNo, string fromAdminName, string toAdminName)
        {
            NPL_MESSAGE_HANDOVER_PAGE_SEND msgSend = new NPL_MESSAGE_HANDOVER_PAGE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.FromAdminName = fromAdminName;
            msgSend.ToAdminName = toAdminName;
            msgSend.HandoverNo = handoverNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_HANDOVER_PAGE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31284, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Cancel-check request with id 31120. SendCalcMemberCancel sends the matching cancel with
        /// id 31117 and the same fields, without MemberName.
        /// </summary>
        internal void SendCalcMemberCancelCheck(nint hProxy, string sAdminName, int gradeNo, int memberNo, string memberName, int endPcNo, int startPcNo)
        {
            NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_SEND msgSend = new NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.GradeNo = gradeNo;
            msgSend.MemberNo = memberNo;
            msgSend.MemberName = memberName;
            msgSend.EndPcNo = endPcNo;
            msgSend.StartPcNo = startPcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31120, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Counterpart of SendCalcMemberCancelCheck, sent with id 31117. It carries the same grade,
        /// member and both PC numbers but no member name.
        /// </summary>
        internal void SendCalcMemberCancel(nint hProxy, string sAdminName, int gradeNo, int memberNo, int endPcNo, int startPcNo)
        {
            NPL_MESSAGE_CALCMEMBER_CANCEL_SEND msgSend = new NPL_MESSAGE_CALCMEMBER_CANCEL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.GradeNo = gradeNo;
            msgSend.MemberNo = memberNo;
            msgSend.EndPcNo = endPcNo;
            msgSend.StartPcNo = startPcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_CALCMEMBER_CANCEL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31117, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Builds the same body as the SendFreeLoginCheck that takes List&lt;NPL_MESSAGE_PCNO&gt;,
        /// but sends it under id 31310 instead of 31309.
        /// </summary>
        internal void SendFreeLoginCheckAlt(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO> pcList)
        {
            NPL_MESSAGE_FREE_LOGIN_CHECK_SEND msgSend = new NPL_MESSAGE_FREE_LOGIN_CHECK_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNoList = pcList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FREE_LOGIN_CHECK_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31310, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// PC control command with id 31279. ControlType and ExecPath are not interpreted here;
        /// ExecPath is sent exactly as given, and null becomes JSON null.
        /// </summary>
        internal void SendPcControl(nint hProxy, string sAdminName, int controlType, List<NPL_MESSAGE_PCNO> pcList, string execPath)
        {
            NPL_MESSAGE_PC_CONTROL_SEND msgSend = new NPL_MESSAGE_PC_CONTROL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.ControlType = controlType;
            msgSend.ExecPath = execPath;
            msgSend.PcNoList = pcList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_CONTROL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31279, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Base-info message with id 31286.
        /// </summary>
        internal void SendBaseInfoCheck(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31286, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// PC check request for one PC number, id 31312.
        /// </summary>
        internal void SendPcCheckRequest(nint hProxy, string sAdminName, int pcNo)
        {
            NPL_MESSAGE_PC_SEND msgSend = new NPL_MESSAGE_PC_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31312, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// PC lookup request for one PC number, id 31311.
        /// </summary>
        internal void SendPcLookupRequest(nint hProxy, string sAdminName, int pcNo)
        {
            NPL_MESSAGE_PC_SEND msgSend = new NPL_MESSAGE_PC_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31311, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Payment approval request with id 31313, carrying the amount, barcode and caption. None
        /// of these keys match the masking pattern, so their values are logged as sent.
        /// </summary>
        internal void SendPicapayApproval(nint hProxy, string sAdminName, int amount, string barcode, string caption)
        {
            NPL_MESSAGE_PICAPAY_APPROVAL_SEND msgSend = new NPL_MESSAGE_PICAPAY_APPROVAL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.Amount = amount;
            msgSend.Barcode = barcode;
            msgSend.Caption = caption;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PICAPAY_APPROVAL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31313, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Reports a completed approval with id 31314, carrying the amount, approval number, OID
        /// and caption.
        /// </summary>
        internal void SendPicapayApprovalComplete(nint hProxy, string sAdminName, int amount, string applNo, string oid, string caption)
        {
            NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_SEND msgSend = new NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.Amount = amount;
            msgSend.ApplNo = applNo;
            msgSend.OID = oid;
            msgSend.Caption = caption;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31314, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Requests the whole goods list for a PC with id 31290. inputBarcode is passed through as
        /// it is and may be empty.
        /// </summary>
        internal void SendGoodsListAll(nint hProxy, string sAdminName, int pcNo, string inputBarcode)
        {
            NPL_MESSAGE_GOODS_LIST_ALL_SEND msgSend = new NPL_MESSAGE_GOODS_LIST_ALL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.InputBarcode = inputBarcode;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_LIST_ALL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31290, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Requests the sale option list for one goods number, id 31293.
        /// </summary>
        internal void SendGoodsSaleOptionList(nint hProxy, string sAdminName, int goodsNo)
        {
            NPL_MESSAGE_GOODS_SALE_OPTION_LIST_SEND msgSend = new NPL_MESSAGE_GOODS_SALE_OPTION_LIST_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.GoodsNo = goodsNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_SALE_OPTION_LIST_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31293, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Reuses the caller's sale object as the body and overwrites its four header fields before
        /// sending it with id 31299. If NPL_MESSAGE_GOODS_SALE_SEND is a class, the caller's object
        /// keeps those new values afterwards; if it is a struct, only the local copy changes.
        /// </summary>
        internal void SendGoodsSale(nint hProxy, string sAdminName, NPL_MESSAGE_GOODS_SALE_SEND goodsSale)
        {
            NPL_MESSAGE_GOODS_SALE_SEND msgSend = goodsSale;
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_SALE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31299, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Base-info message with id 31315. It is the only one of these where CounterNo comes from
        /// the argument, so the request can name a counter other than the one in AppSettings.
        /// </summary>
        internal void SendBaseInfoCounter(nint hProxy, string sAdminName, int counterNo)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = counterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31315, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Seat move for one PC with id 31317. moveType is stored in the Type field.
        /// </summary>
        internal void SendPcSeatMove(nint hProxy, string sAdminName, int pcNo, int moveType)
        {
            NPL_MESSAGE_PC_SEAT_MOVE_SEND msgSend = new NPL_MESSAGE_PC_SEAT_MOVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.Type = moveType;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PC_SEAT_MOVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31317, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Records a goods order payment with id 31318. None of these keys end in Password, PW or
        /// Token, so CardNo, ConfirmNum and the other fields appear in the logs just as they were
        /// sent.
        /// </summary>
        internal void SendGoodsOrderListSale(nint hProxy, string sAdminName, string oid, int paymentType, string confirmDate, string confirmNum, int taxAmount, int installment, string cardCorp, string cardNo, string applStoreNo)
        {
            NPL_MESSAGE_GOODS_ORDER_LIST_SALE_SEND msgSend = new NPL_MESSAGE_GOODS_ORDER_LIST_SALE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.OID = oid;
            msgSend.PaymentType = paymentType;
            msgSend.ConfirmDate = confirmDate;
            msgSend.ConfirmNum = confirmNum;
            msgSend.TaxAmount = taxAmount;
            msgSend.Installment = installment;
            msgSend.CardCorp = cardCorp;
            msgSend.CardNo = cardNo;
            msgSend.ApplStoreNo = applStoreNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_ORDER_LIST_SALE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31318, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Payment cancel with id 31316. Whether LastPaymentCancelInfo below shares this object
        /// with the form or holds a copy depends on whether the type is a class or a struct.
        /// </summary>
        internal void SendPaymentCancel(nint hProxy, string sAdminName, int viewType, int cancelType, string oid, int paymentType, List<PaymentAmountInfo> mixPaymentList, int amount, string cancelReason, string applNo, string applDate, int status)
        {
            NPL_MESSAGE_PAYMENT_CANCEL_SEND msgSend = new NPL_MESSAGE_PAYMENT_CANCEL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.ViewType = viewType;
            msgSend.CancelType = cancelType;
            msgSend.OID = oid;
            msgSend.PaymentType = paymentType;
            msgSend.MixPaymentList = mixPaymentList;
            msgSend.Status = status;
            msgSend.Amount = amount;
            msgSend.CancelReason = cancelReason;
            msgSend.ApplNo = applNo;
            msgSend.ApplDate = applDate;

            // Set before serialization and sending, so the form records this request even when the
            // send that follows fails.
            mainForm.LastPaymentCancelInfo = msgSend;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_PAYMENT_CANCEL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31316, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Base-info message with id 31260.
        /// </summary>
        internal void SendBaseInfoQuery(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31260, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Third SendFreeLoginCheck overload, chosen by a
        /// List&lt;NPL_MESSAGE_GOODS_STOCK_SAVE_LIST&gt; argument. It sends goods stock updates as
        /// NPL_MESSAGE_GOODS_STOCK_SAVE_SEND with id 31261.
        /// </summary>
        internal void SendFreeLoginCheck(nint hProxy, string sAdminName, List<NPL_MESSAGE_GOODS_STOCK_SAVE_LIST> goodsStockList)
        {
            NPL_MESSAGE_GOODS_STOCK_SAVE_SEND msgSend = new NPL_MESSAGE_GOODS_STOCK_SAVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.GoodsStockUpdateList = goodsStockList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_STOCK_SAVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31261, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Base-info message with id 31262.
        /// </summary>
        internal void SendBaseInfoMember(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31262, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Saves stock settings with id 31269. The four settings are ints sent unchanged. They are
        /// assigned in a different order from the parameter list, which does not affect the JSON,
        /// since the serializer, not the assignment order, decides member order.
        /// </summary>
        internal void SendGoodsStockSetting(nint hProxy, string sAdminName, int storageStockUse, int isGoodsMinusStock, int inboundStockType, int returnLossCancelStockType)
        {
            NPL_MESSAGE_GOODS_STOCK_SETTING_SAVE_SEND msgSend = new NPL_MESSAGE_GOODS_STOCK_SETTING_SAVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.StorageStockUse = storageStockUse;
            msgSend.InboundStockType = inboundStockType;
            msgSend.ReturnLossCancelStockType = returnLossCancelStockType;
            msgSend.IsGoodsMinusStock = isGoodsMinusStock;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_GOODS_STOCK_SETTING_SAVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31269, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Member usage query with id 31289. startDate and endDate are preformatted strings, and no
        /// check is made that the start comes before the end.
        /// </summary>
        internal void SendMemberUseInfo(nint hProxy, string sAdminName, int pcNo, int memNo, int gradeNo, int searchType, string startDate, string endDate)
        {
            NPL_MESSAGE_MEMBER_USE_INFO_SEND msgSend = new NPL_MESSAGE_MEMBER_USE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.MemNo = memNo;
            msgSend.GradeNo = gradeNo;
            msgSend.SearchType = searchType;
            msgSend.StartDate = startDate;
            msgSend.EndDate = endDate;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_MEMBER_USE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31289, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Kiosk deposit with id 31325. It copies the kiosk number and the five denomination counts
        /// from depositReq field by field, so a null depositReq, where its type allows one, throws
        /// NullReferenceException before anything is sent.
        /// </summary>
        internal void SendKioskDeposit(nint hProxy, string sAdminName, BRALADOR.Class.NplWebApi.KioskDepositReq depositReq)
        {
            NPL_MESSAGE_KIOSK_DEPOSIT_SEND msgSend = new NPL_MESSAGE_KIOSK_DEPOSIT_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = depositReq.KioskNo;
            msgSend.In100Cnt = depositReq.In100Cnt;
            msgSend.In500Cnt = depositReq.In500Cnt;
            msgSend.In1000Cnt = depositReq.In1000Cnt;
            msgSend.In5000Cnt = depositReq.In5000Cnt;
            msgSend.In10000Cnt = depositReq.In10000Cnt;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSK_DEPOSIT_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31325, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Asks for a kiosk's unsent sales with id 31326; only KioskNo is taken from salesDataReq.
        /// SendKioskNoRequest sends the same NPL_MESSAGE_KIOSKNO_SEND body, built from a plain int,
        /// under 31328.
        /// </summary>
        internal void SendKioskUnsentSalesRequest(nint hProxy, string sAdminName, BRALADOR.Class.NplWebApi.KioskUnSentSalesDataReq salesDataReq)
        {
            NPL_MESSAGE_KIOSKNO_SEND msgSend = new NPL_MESSAGE_KIOSKNO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = salesDataReq.KioskNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSKNO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31326, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Marks a kiosk's unsent sales as complete with id 31327. SendKioskSalesComplete builds
        /// the identical body from separate arguments and sends it as 31330.
        /// </summary>
        internal void SendKioskUnsentSalesComplete(nint hProxy, string sAdminName, BRALADOR.Class.NplWebApi.KioskUnSentSalesDataCompleteReq completeReq)
        {
            NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND msgSend = new NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = completeReq.KioskNo;
            msgSend.KioskTid = completeReq.KioskTid;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31327, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Kiosk-number request with id 31328.
        /// </summary>
        internal void SendKioskNoRequest(nint hProxy, string sAdminName, int kioskNo)
        {
            NPL_MESSAGE_KIOSKNO_SEND msgSend = new NPL_MESSAGE_KIOSKNO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = kioskNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSKNO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31328, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Kiosk withdrawal with id 31329. SafeCheckFlag is a string passed through as given, and
        /// realSafeMoney is an int with no range check.
        /// </summary>
        internal void SendKioskWithdrawal(nint hProxy, string sAdminName, int kioskNo, string kioskTid, string safeCheckFlag, int realSafeMoney)
        {
            NPL_MESSAGE_KIOSK_WITHDRAWAL_SEND msgSend = new NPL_MESSAGE_KIOSK_WITHDRAWAL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = kioskNo;
            msgSend.KioskTid = kioskTid;
            msgSend.SafeCheckFlag = safeCheckFlag;
            msgSend.RealSafeMoney = realSafeMoney;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSK_WITHDRAWAL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31329, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Same body as SendKioskUnsentSalesComplete, but with id 31330.
        /// </summary>
        internal void SendKioskSalesComplete(nint hProxy, string sAdminName, int kioskNo, string kioskTid)
        {
            NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND msgSend = new NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.KioskNo = kioskNo;
            msgSend.KioskTid = kioskTid;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_COMPLETE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31330, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Base-info message with id 31321.
        /// </summary>
        internal void SendBaseInfoPing(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31321, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Fourth SendFreeLoginCheck overload, chosen by a List&lt;WRONG_CONNECT_CONFIRM&gt;
        /// argument. It sends the confirm list as NPL_MESSAGE_WRONG_CONNECT_CONFIRM_SEND with id
        /// 31333.
        /// </summary>
        internal void SendFreeLoginCheck(nint hProxy, string sAdminName, List<WRONG_CONNECT_CONFIRM> confirmList)
        {
            NPL_MESSAGE_WRONG_CONNECT_CONFIRM_SEND msgSend = new NPL_MESSAGE_WRONG_CONNECT_CONFIRM_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.ConfirmList = confirmList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_WRONG_CONNECT_CONFIRM_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31333, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Base-info message with id 31323.
        /// </summary>
        internal void SendBaseInfoSync(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31323, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Seat move by drag with id 31332. Both the source and target sides carry PC, member and
        /// grade numbers in one message.
        /// </summary>
        internal void SendCounterDragSeatMove(nint hProxy, string sAdminName, int fromPcNo, int fromMemNo, int fromGradeNo, int toPcNo, int toMemNo, int toGradeNo)
        {
            NPL_MESSAGE_COUNTER_DRAG_SEAT_MOVE_SEND msgSend = new NPL_MESSAGE_COUNTER_DRAG_SEAT_MOVE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.FromPcNo = fromPcNo;
            msgSend.FromMemNo = fromMemNo;
            msgSend.FromGradeNo = fromGradeNo;
            msgSend.ToPcNo = toPcNo;
            msgSend.ToMemNo = toMemNo;
            msgSend.ToGradeNo = toGradeNo;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_COUNTER_DRAG_SEAT_MOVE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31332, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Asks for the table layout using the base-info body with id 31100.
        /// </summary>
        internal void RequestTableLayout(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31100, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Base-info message with id 31319.
        /// </summary>
        internal void SendBaseInfoAlt(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31319, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Remote control request for one PC with id 31336. remoteType is passed as an int without
        /// checks.
        /// </summary>
        internal void SendRemoteControl(nint hProxy, string sAdminName, int pcNo, int remoteType)
        {
            NPL_MESSAGE_REMOTE_CONTROL_SEND msgSend = new NPL_MESSAGE_REMOTE_CONTROL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.RemoteType = remoteType;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_REMOTE_CONTROL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31336, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Requests the deduction list for a PC session with id 31273. calcTime is a string sent as
        /// given.
        /// </summary>
        internal void SendDeductList(nint hProxy, string sAdminName, int pcNo, int memNo, int gradeNo, string calcTime)
        {
            NPL_MESSAGE_DEDUCT_LIST_SEND msgSend = new NPL_MESSAGE_DEDUCT_LIST_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;
            msgSend.MemNo = memNo;
            msgSend.GradeNo = gradeNo;
            msgSend.CalcTime = calcTime;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_DEDUCT_LIST_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31273, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// File transfer request for the listed PCs with id 31337. The caller's list is serialized
        /// directly, without a copy.
        /// </summary>
        internal void SendFileTransfer(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO> pcList)
        {
            NPL_MESSAGE_FILE_TRANSFER_SEND msgSend = new NPL_MESSAGE_FILE_TRANSFER_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcList = pcList;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FILE_TRANSFER_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31337, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// Starts a file transfer with id 31338. encryptedData is carried as an ordinary JSON
        /// string while the message itself is sent with bEncrypt false. Its key does not match the
        /// masking pattern, so it is logged in full.
        /// </summary>
        internal void SendFileTransferStart(nint hProxy, string sAdminName, List<NPL_MESSAGE_PCNO> pcNoList, string encryptedData, string downloadPath)
        {
            NPL_MESSAGE_FILE_TRANSFER_START_SEND msgSend = new NPL_MESSAGE_FILE_TRANSFER_START_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNoList = pcNoList;
            msgSend.EncryptedData = encryptedData;
            msgSend.DownloadPath = downloadPath;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FILE_TRANSFER_START_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31338, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Asks for a program on a PC to be closed, id 31343. Uid and Hwnd are strings passed
        /// through, so any handle value must already be formatted by the caller.
        /// </summary>
        internal void SendUseProgramClose(nint hProxy, string sAdminName, int pcNo, string uid, string hwnd)
        {
            NPL_MESSAGE_USE_PROGRAM_CLOSE_SEND msgSend = new NPL_MESSAGE_USE_PROGRAM_CLOSE_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            msgSend.PcNo = pcNo;
            msgSend.Uid = uid;
            msgSend.Hwnd = hwnd;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_USE_PROGRAM_CLOSE_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31343, sJsonBuffer, false, 0);
            stream.Close();
        }
        /// <summary>
        /// File transfer resend or cancel for one PC with id 31341. type is sent as an int without
        /// checks.
        /// </summary>
        internal void SendFileTransferResendCancel(nint hProxy, string sAdminName, int type, int pcNo)
        {
            NPL_MESSAGE_FILE_TRANSFER_RESEND_CANCEL_SEND msgSend = new NPL_MESSAGE_FILE_TRANSFER_RESEND_CANCEL_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();
            msgSend.PcNo = pcNo;
            msgSend.Type = type;

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_FILE_TRANSFER_RESEND_CANCEL_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31341, sJsonBuffer, false, 0);
            stream.Close();
        }

        /// <summary>
        /// Base-info message with id 31348.
        /// </summary>
        internal void SendBaseInfoServer(nint hProxy, string sAdminName)
        {
            NPL_MESSAGE_BASE_INFO_SEND msgSend = new NPL_MESSAGE_BASE_INFO_SEND();
            msgSend.ShopNo = AppSettings.getInstance.ShopNo;
            msgSend.AdminName = sAdminName;
            msgSend.CounterNo = AppSettings.getInstance.CounterNo;
            msgSend.CounterIP = FormRegistry.GetLocalIPAddress();

            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(NPL_MESSAGE_BASE_INFO_SEND)).WriteObject(stream, msgSend);
            stream.Position = 0;
            string sJsonBuffer = new StreamReader(stream).ReadToEnd();

            SendNplServerData(hProxy, 2, 31348, sJsonBuffer, false, 0);
            stream.Close();
        }
    }
}
