// Stand-in for the native NPL server: does the host's part (handshake, admin list and login, the main screen's
// seat and setting data) and hands every counter command of VallaVia.Interface.ReceiveProtocol to
// BRALADORManager.Cmd in-process, sending the result back as that message's reply.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia;
using VallaVia.Interface;
using VallaVia.Model;
using VallaVia.Service;

namespace NplServer
{
    public class NplHost
    {
        public const int MSG_NPL_HANDSHAKE = 31000;
        public const int MSG_NPL_LOGIN_ADMIN_LIST = 31001;
        public const int MSG_NPL_LOGIN = 31002;
        public const int MSG_NPL_MAIN_INFO_SETTING_NOTIFY = 31100;
        public const int MSG_NPL_MAIN_SYSTEMLOG_ADD = 31304;
        public const int MSG_NPL_MAIN_SHOP_PC_USE_INFO = 31315;
        public const int MSG_NPL_MAIN_FREE_LOGIN_CHECK = 31309;
        public const int MSG_NPL_COUNTER_AUTHORITY_NOTIFY = 31346;
        private const int ZoneCount = 6;

        // Seat fields the counter's seat map reads from the seat's use info (PcInfoDetail).
        private static readonly string[] SeatUseInfoFields = { "MemNo", "MemID", "MemName", "Birth", "GradeNo", "GradeName", "MemRegular",
            "AgeLevel", "UseState", "RemainTime", "UseTime", "JallaFenAppReserveType", "ScreenLockUseFlag", "PcControlLock" };

        private readonly TcpListener listener;
        private readonly List<CounterSession> sessions = new List<CounterSession>();
        private readonly HashSet<int> counterCommands;

        public BRALADORManager Manager { get; } = new BRALADORManager();
        public int ShopNo { get; }
        public string Version { get; }
        public string DownloadUrl { get; }
        // The shop's counter token: a handshake with any other is refused (ResCode 9), as the native server does
        public string CounterToken { get; }
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public NplHost(int port, int shopNo, string version, string downloadUrl, string counterToken)
        {
            CounterToken = counterToken;
            listener = new TcpListener(IPAddress.Loopback, port);
            ShopNo = shopNo;
            Version = version;
            DownloadUrl = downloadUrl;
            counterCommands = new HashSet<int>(typeof(ReceiveProtocol).GetFields()
                .Where(field => field.IsLiteral && field.Name.StartsWith("CMD_COUNTER_"))
                .Select(field => (int)field.GetRawConstantValue()));
        }

        public void Start()
        {
            // The host brings the shop's database to the version of the registered migrations before it serves counters.
            JObject shop = Shop();
            if (shop != null && Manager.DbMigration((string)shop["ProductKey"]) != 0)
                Console.WriteLine($"DbMigration of shop {ShopNo} failed");
            listener.Start();
            new Thread(AcceptCounters) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
                sessions.ToList().ForEach(session => session.Close());
        }

        private void AcceptCounters()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    return;
                }
                var session = new CounterSession(this, client);
                lock (sessions)
                    sessions.Add(session);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }

        internal void Remove(CounterSession session)
        {
            lock (sessions)
                sessions.Remove(session);
        }

        internal void Handle(CounterSession session, int msgId, uint relayToken, string json)
        {
            Console.WriteLine($"counter {session.CounterNo}: {msgId}");
            JObject request = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
            // A connection whose handshake was not accepted (no counter number given) is served nothing
            if (msgId != MSG_NPL_HANDSHAKE && session.CounterNo == 0)
                return;
            switch (msgId)
            {
                case MSG_NPL_HANDSHAKE:
                    session.Reply(msgId, relayToken, Handshake(session, request));
                    if (session.CounterNo == 0)
                        session.EndSend();   // refused: the connection is closed after the answer
                    break;
                case MSG_NPL_LOGIN_ADMIN_LIST:
                    session.Reply(msgId, relayToken, new JObject { ["ResCode"] = 0, ["ResMsg"] = "", ["AdminList"] = JArray.FromObject(new MainService().GetAdminList(ShopNo)) });
                    break;
                case MSG_NPL_LOGIN:
                    JObject login = Login(session, request);
                    session.Reply(msgId, relayToken, login);
                    if ((int)login["ResCode"] == 0)
                    {
                        NotifyAuthorities(session, (int)login["AuthoritySeqNo"]);
                        session.Notify(MSG_NPL_MAIN_INFO_SETTING_NOTIFY, MainInfoSetting());
                        session.Notify(ReceiveProtocol.CMD_COUNTER_MAIN_INFO_DATA_ALL, MainInfoData());
                    }
                    break;
                case MSG_NPL_MAIN_INFO_SETTING_NOTIFY:
                    session.Reply(msgId, relayToken, MainInfoSetting());
                    break;
                case ReceiveProtocol.CMD_COUNTER_MAIN_INFO_DATA_ALL:
                    session.Reply(msgId, relayToken, MainInfoData());
                    break;
                case MSG_NPL_MAIN_SHOP_PC_USE_INFO:
                    session.Reply(msgId, relayToken, ShopPcUse());
                    break;
                case MSG_NPL_MAIN_FREE_LOGIN_CHECK:
                    // of the asked seats, those free for a free use login: nobody on it, not under repair or in admin login
                    var free = new HashSet<int>(Seats().Where(seat => ((int?)seat["UseState"] ?? 0) == (int)PcUseState.PCEND && (int?)seat["AdminLogin"] != 1).Select(seat => (int)seat["PcNo"]));
                    session.Reply(msgId, relayToken, new JObject { ["ResCode"] = 0, ["ResMsg"] = "",
                        ["PcNoList"] = new JArray(request["PcNoList"]?.Children<JObject>().Where(pc => free.Contains((int)pc["PcNo"]))) });
                    break;
                default:
                    if (!counterCommands.Contains(msgId))
                    {
                        Console.WriteLine($"{msgId}: the native server's own message, not served by this stand-in");
                        break;
                    }
                    JObject reply = null;
                    // A text the counter leaves null (its serializer writes it out) keeps the command's default, as a field left out does.
                    foreach (JProperty unset in request.Descendants().OfType<JProperty>().Where(property => property.Value.Type == JTokenType.Null).ToList())
                        unset.Remove();
                    if (msgId == ReceiveProtocol.CMD_COUNTER_ADMIN_LOGIN && request["State"] == null)
                        request["State"] = request["Type"];     // the counter sends the login type as Type, the command reads State
                    foreach (JObject seatRequest in SeatRequests(request))
                    {
                        JObject answer = JObject.Parse(Manager.Cmd(msgId, ShopNo, WithPcUseInfo(seatRequest).ToString(Formatting.None)));
                        NotifySystemLog(answer["SystemLog"]);
                        reply = Merge(reply, CounterReply(answer));
                    }
                    if (msgId == ReceiveProtocol.CMD_COUNTER_GOODS_SALE_INIT)
                        AddGoods(reply, request);
                    else if (msgId == ReceiveProtocol.CMD_COUNTER_GOODS_SALE)
                        reply["Type"] = request["Type"];    // the counter tells the pre-send's answer from the real send's by it
                    session.Reply(msgId, relayToken, reply);
                    if (msgId == ReceiveProtocol.CMD_COUNTER_HANDOVER_SAVE && (int?)reply["ResCode"] == 0)
                        NotifyAuthorities(session, (int)reply["AdminGradeNo"]);   // the admin who took over works with the authorities of his grade
                    NotifyMainInfo();
                    break;
            }
        }

        // The admin's authorities, those of the admin's grade (31346, the counter's NPL_MNG_MSG_COUNTER_AUTHORITY_NOTIFY)
        private void NotifyAuthorities(CounterSession session, int adminGradeNo) =>
            session.Notify(MSG_NPL_COUNTER_AUTHORITY_NOTIFY, new JObject { ["ShopNo"] = ShopNo, ["AuthorityList"] = new JArray(Rows(
                $"SELECT AdminGradeNo, AuthorityCode AS AuthCode FROM bralador_admin_grade_authority WHERE ShopNo = {ShopNo} AND AdminGradeNo = {adminGradeNo}")) });

        private List<CounterSession> LoggedInSessions()
        {
            lock (sessions)
                return sessions.Where(session => session.AdminName != "").ToList();
        }

        // The seats changed by a command show on every logged-in counter.
        private void NotifyMainInfo()
        {
            List<CounterSession> loggedIn = LoggedInSessions();
            if (loggedIn.Count == 0)
                return;
            JObject mainInfo = MainInfoData();
            loggedIn.ForEach(session => session.Notify(ReceiveProtocol.CMD_COUNTER_MAIN_INFO_DATA_ALL, mainInfo));
        }

        // The system log lines a command wrote go to the system log of every logged-in counter, one message a line.
        private void NotifySystemLog(JToken systemLog)
        {
            if (systemLog == null)
                return;
            foreach (JObject log in systemLog is JArray lines ? lines.Children<JObject>().ToList() : new List<JObject> { (JObject)systemLog })
            {
                var notify = new JObject
                {
                    ["RegDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["CateStr"] = log["CategoryName"], ["CateNo"] = log["CategoryNo"],
                    ["Contents"] = log["Content"], ["PaymentTypeName"] = log["PaymentTypeName"], ["PcNo"] = log["PcNo"], ["MemName"] = log["MemName"],
                    ["AdminName"] = log["RegAdmin"]
                };
                LoggedInSessions().ForEach(session => session.Notify(MSG_NPL_MAIN_SYSTEMLOG_ADD, notify));
            }
        }

        private JObject Handshake(CounterSession session, JObject request)
        {
            JObject shop = Shop();
            if (shop == null)
                return new JObject { ["ResCode"] = 1, ["ResMsg"] = $"매장 {ShopNo} 정보가 없습니다." };
            if (string.IsNullOrEmpty(CounterToken) || (string)request["CToken"] != CounterToken)
                return new JObject { ["ResCode"] = 9, ["ResMsg"] = "카운터 인증토큰이 유효하지 않습니다." };
            session.CounterNo = AssignCounterNo(session);
            string version = string.IsNullOrEmpty(Version) ? (string)request["Version"] : Version;
            return new JObject
            {
                ["ResCode"] = 0, ["ResMsg"] = "", ["ShopNo"] = ShopNo, ["ProductKey"] = shop["ProductKey"], ["ShopName"] = shop["ShopName"],
                ["CounterNo"] = session.CounterNo, ["Version"] = version, ["ServerVersion"] = version, ["URL"] = DownloadUrl,
                ["SessionKey"] = Guid.NewGuid().ToString("N"), ["SerialNo"] = "", ["PID"] = ""
            };
        }

        private JObject Shop() =>
            Rows($"SELECT ShopName, CAST(UNHEX(PKey) AS CHAR) AS ProductKey FROM bralador_nstore WHERE ShopNo = {ShopNo}").FirstOrDefault();

        // The shop's first counter number that no other connection holds.
        private int AssignCounterNo(CounterSession session)
        {
            lock (sessions)
            {
                var used = sessions.Where(other => other != session).Select(other => other.CounterNo).ToList();
                var counters = Rows($"SELECT CounterNo FROM bralador_counter WHERE ShopNo = {ShopNo} AND IsDelete = 0 ORDER BY CounterType DESC, CounterNo")
                    .Select(row => (int)row["CounterNo"]);
                return counters.Concat(Enumerable.Range(1, used.Count + 1)).First(counterNo => !used.Contains(counterNo));
            }
        }

        private JObject Login(CounterSession session, JObject request)
        {
            string adminName = (string)request["AdminName"] ?? "";
            var service = new MainService();
            // bralador_admin.Pwd holds the encoded password, the form in which the counter's handover sends both passwords
            if (!service.GetAdminCheck(ShopNo, adminName, HelperCommon.MD5Encode((string)request["Password"] ?? "")))
                return new JObject { ["ResCode"] = 1, ["ResMsg"] = "관리자 이름 또는 비밀번호가 일치하지 않습니다." };
            AdminInfo admin = service.GetAdminInfo(ShopNo, adminName);
            service.SetAdminAccessDate(ShopNo, admin.AdminName, admin.AdminGradeNo, session.CounterNo);
            session.AdminName = admin.AdminName;
            return new JObject
            {
                ["ResCode"] = 0, ["ResMsg"] = "", ["WToken"] = Guid.NewGuid().ToString("N"), ["AdminName"] = admin.AdminName,
                ["AuthoritySeqNo"] = admin.AdminGradeNo, ["AdminNo"] = admin.AdminNo
            };
        }

        // The goods of the goods sale window, which the native server keeps (goods stock): the shop's goods on sale at the
        // counter, their categories, with the request's seat and barcode. A goods without a stock check has no stock figure.
        private void AddGoods(JObject reply, JObject request)
        {
            string onSale = $"FROM bralador_goods WHERE ShopNo = {ShopNo} AND GoodsType IN (1, 3) AND IsDelete = 0 AND IsSale = 1 AND IsSaleCounter = 1";
            reply["PcNo"] = request["PcNo"];
            reply["InputBarcode"] = request["InputBarcode"];
            reply["GoodsCategoryList"] = new JArray(Rows($"SELECT DISTINCT CategoryNo, CategoryName {onSale} ORDER BY CategoryNo"));
            reply["GoodsList"] = new JArray(Rows($"SELECT CategoryNo, GoodsNo, GoodsName, GoodsMoney AS RealGoodsMoney, IsOption, " +
                $"IF(IsStockCheck = 1, CAST(DisplayCount AS CHAR), '') AS GoodsCount, Barcode, IsSale, IsPOSPrinter {onSale} ORDER BY OrderBy, GoodsNo"));
        }

        // Seat map layout: zones, seat positions, table icons and colours of the shop. The counter has a button for
        // each of the shop's zone slots and reads all of them; a slot without a zone row is not in use.
        private JObject MainInfoSetting()
        {
            var config = new PcbangConfig();
            var values = Rows($"SELECT sKey, sValue FROM bralador_pcbang_config WHERE ShopNo = {ShopNo} AND sKey IN ('DisplayType', 'TableIcon1', 'TableIcon2', 'TableIcon3', 'TableIcon4', 'TableIcon5')")
                .ToDictionary(row => (string)row["sKey"], row => (string)row["sValue"]);
            int Value(string key, int fallback) => values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : fallback;
            List<JObject> pcs = Pcs();
            List<JObject> zones = Rows($"SELECT ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo FROM bralador_zone WHERE ShopNo = {ShopNo} ORDER BY ZoneNo");
            return new JObject
            {
                ["ShopNo"] = ShopNo, ["TotCount"] = pcs.Count, ["DisplayType"] = Value("DisplayType", config.DisplayType),
                ["PCZoneInfo"] = new JArray(Enumerable.Range(1, ZoneCount).Select(zoneNo => zones.FirstOrDefault(zone => (int)zone["ZoneNo"] == zoneNo)
                    ?? new JObject { ["ZoneNo"] = zoneNo, ["ZoneName"] = "", ["IsUse"] = 0, ["StartPcNo"] = 0, ["EndPcNo"] = 0 })),
                ["PcPositionList"] = new JArray(pcs.Select(pc => new JObject { ["PcNo"] = pc["PcNo"], ["Left"] = pc["Left"], ["Top"] = pc["Top"], ["TableColor"] = pc["TableColor"] })),
                ["BlockPositionList"] = new JArray(),
                ["TableIcon1"] = Value("TableIcon1", config.TableIcon1), ["TableIcon2"] = Value("TableIcon2", config.TableIcon2),
                ["TableIcon3"] = Value("TableIcon3", config.TableIcon3), ["TableIcon4"] = Value("TableIcon4", config.TableIcon4),
                ["TableIcon5"] = Value("TableIcon5", config.TableIcon5),
                ["ColorList"] = new JArray(Rows($"SELECT Title, ConditionType, CustomColor AS Color FROM bralador_pcbang_config_color WHERE ShopNo = {ShopNo} AND IsDelete = 0 AND IsUse = 1 ORDER BY SeqNo"))
            };
        }

        // CounterMainInfoData (money, wait and calc lists) with the seats the host keeps: every PC and its use info.
        private JObject MainInfoData()
        {
            JObject data = CounterReply(JObject.Parse(Manager.Cmd(ReceiveProtocol.CMD_COUNTER_MAIN_INFO_DATA_ALL, ShopNo, "{}")));
            JArray pcInfoList = Seats();
            int useCount = pcInfoList.Count(seat => (int?)seat["MemNo"] > 0);
            data["TotCount"] = pcInfoList.Count;
            data["UseCount"] = useCount;
            data["UseRate"] = pcInfoList.Count == 0 ? 0 : useCount * 100.0 / pcInfoList.Count;
            data["PcInfoList"] = pcInfoList;
            return data;
        }

        // The shop's seat use and money for the shop list of the login window.
        private JObject ShopPcUse()
        {
            JObject mainInfo = MainInfoData();
            var config = new PcbangConfig();
            var values = Rows($"SELECT sKey, sValue FROM bralador_pcbang_config WHERE ShopNo = {ShopNo} AND sKey IN ('ReportBaseDay', 'ReportBaseTime')")
                .ToDictionary(row => (string)row["sKey"], row => (string)row["sValue"]);
            return new JObject
            {
                ["ResCode"] = 0, ["ResMsg"] = "", ["TotCount"] = mainInfo["TotCount"], ["UseCount"] = mainInfo["UseCount"], ["UseRate"] = mainInfo["UseRate"],
                ["TotalMoney"] = mainInfo["TotalMoney"],
                ["ReportBaseDay"] = values.TryGetValue("ReportBaseDay", out string day) && int.TryParse(day, out int baseDay) ? baseDay : config.ReportBaseDay,
                ["ReportBaseTime"] = values.TryGetValue("ReportBaseTime", out string time) ? time : config.ReportBaseTime
            };
        }

        private JArray Seats()
        {
            var pcInfoList = new JArray();
            foreach (JObject pc in Pcs())
            {
                JObject useInfo = PcUseInfo((int)pc["PcNo"]);
                var seat = new JObject
                {
                    ["PcNo"] = pc["PcNo"], ["IP"] = pc["IP"], ["Connected"] = pc["Connected"], ["Color"] = pc["TableColor"], ["Character"] = pc["Character"],
                    ["Reserve"] = pc["Reserve"], ["IsReserveSeat"] = pc["IsReserveSeat"], ["AdminLogin"] = pc["AdminLogin"],
                    ["SeatChangeFlag"] = (int?)useInfo["MoveRequest"] ?? 0, ["IsBlackList"] = (int?)useInfo["BlackList"] ?? 0,
                    ["MemoFlag"] = string.IsNullOrEmpty((string)useInfo["Memo"]) ? 0 : 1
                };
                foreach (string field in SeatUseInfoFields.Where(field => useInfo[field] != null))
                    seat[field] = useInfo[field];
                if ((int?)pc["Trouble"] == 1 && ((int?)seat["UseState"] ?? 0) == (int)PcUseState.PCEND)
                    seat["UseState"] = (int)PcUseState.PCTROUBLE;   // a seat under repair that nobody uses shows as such
                pcInfoList.Add(seat);
            }
            return pcInfoList;
        }

        private List<JObject> Pcs() =>
            Rows($"SELECT PcNo, IP, Connected, Trouble, Reserve, IsReserveSeat, AdminLogin, `Character`, `Left`, `Top`, TableColor FROM bralador_pc_info WHERE ShopNo = {ShopNo} ORDER BY PcNo");

        // The seat's use info and paid games: {PcUseInfo, PaidGameUseList, ...}.
        private JObject SeatUseInfo(int pcNo) =>
            JObject.Parse(Manager.Cmd(ReceiveProtocol.CMD_SERVER_PC_USE_INFO, ShopNo, new JObject { ["ShopNo"] = ShopNo, ["PcNo"] = pcNo }.ToString(Formatting.None)));

        private JObject PcUseInfo(int pcNo) => SeatUseInfo(pcNo)["PcUseInfo"] as JObject ?? new JObject();

        // The seat's use info and paid games, which the host keeps, go with every seat command that names a seat.
        private JObject WithPcUseInfo(JObject request)
        {
            if ((int?)request["PcNo"] > 0 && request["PcUseInfo"] == null)
            {
                JObject seat = SeatUseInfo((int)request["PcNo"]);
                request["PcUseInfo"] = seat["PcUseInfo"];
                request["PaidGameUseList"] = seat["PaidGameUseList"];
            }
            return request;
        }

        // A counter message for several seats (PcList / PcNoList) is one command a seat, each with that seat's fields.
        private static IEnumerable<JObject> SeatRequests(JObject request)
        {
            JProperty seats = request.Properties().FirstOrDefault(property => (property.Name == "PcList" || property.Name == "PcNoList") && property.Value is JArray list && list.Count > 0);
            if (seats == null || request["PcNo"] != null)
            {
                yield return request;
                yield break;
            }
            foreach (JObject seat in seats.Value.Children<JObject>())
            {
                var seatRequest = (JObject)request.DeepClone();
                seatRequest[seats.Name] = new JArray(seat.DeepClone());
                foreach (JProperty field in seat.Properties())
                    seatRequest[field.Name] = field.Value.DeepClone();
                yield return seatRequest;
            }
        }

        // The seats' replies as one: the first failure's ResCode/ResMsg, the lists of all seats.
        private static JObject Merge(JObject replies, JObject reply)
        {
            if (replies == null)
                return reply;
            foreach (JProperty list in reply.Properties().Where(property => property.Value is JArray))
                if (replies[list.Name] is JArray earlier)
                    foreach (JToken item in list.Value)
                        earlier.Add(item.DeepClone());
            if ((int?)replies["ResCode"] == 0 && (int?)reply["ResCode"] != 0)
            {
                replies["ResCode"] = reply["ResCode"];
                replies["ResMsg"] = reply["ResMsg"];
            }
            return replies;
        }

        // Cmd answers {ResultCode, ResultMsg, ...}; the counter reads ResponseData when there is one, else the whole answer, with ResCode/ResMsg.
        private static JObject CounterReply(JObject answer)
        {
            if (answer["ResponseData"] is JObject responseData)
                return responseData;
            answer["ResCode"] = answer["ResultCode"];
            answer["ResMsg"] = answer["ResultMsg"];
            return answer;
        }

        private List<JObject> Rows(string query)
        {
            JObject result = JObject.Parse(Manager.GetData(query));
            if ((int)result["ResultCode"] != 0)
                throw new InvalidOperationException((string)result["ResultMsg"]);
            return result["DataValue"].Children<JObject>().ToList();
        }
    }
}
