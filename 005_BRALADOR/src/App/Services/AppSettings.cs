/*
 * Holds the counter's process-wide settings as a lazily created singleton. Zone assignment, card
 * reader and printer switches are read once from Setting.ini beside the executable, on the first
 * access to getInstance. Shop and display values are set later by callers, and the seat layout is
 * replaced as a whole through UpdateViewInfo. CardReceiptIsConnected, IsUsePrinter and
 * isCashReceiptTest answer print decisions from these loaded values.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NPL.Dao;
using static BRALADOR.Core.Win32Api;

namespace App.Services
{
    /// <summary>
    /// 카드리더기 설정 (ReaderType 0: 없음, 1: KIS, 2: KSNET, 3: NicePay)
    /// </summary>
    public class CARD_READER_INFO
    {
        /// <summary>
        /// Filled by the AppSettings constructor; an unparsable ini value becomes 0, because
        /// TryParse writes 0 on failure.
        /// </summary>
        public int ReaderType;
        public int ComPort;
    }

    /// <summary>
    /// 이 카운터가 맡는 구역 (ZoneType 0: 전체, 1: 구역별 - GoodsZone/MessageZone 1이면 담당)
    /// </summary>
    public class LOCAL_ZONE_INFO
    {
        public int ZoneType;
        /// <summary>
        /// There are six slots, indexed 0–5, loaded from the ini keys GoodsZone1 to GoodsZone6
        /// (MessageZone1 to MessageZone6 for the other array).
        /// </summary>
        public int[] GoodsZone = new int[6];
        public int[] MessageZone = new int[6];
    }

    /// <summary>
    /// 카운터 실행 중 설정 (매장 정보, 좌석 배치, 카드리더기, 프린터)
    /// </summary>
    class AppSettings
    {
        private static AppSettings _instance;
        /// <summary>
        /// The first access runs the constructor, which reads Setting.ini; every later access
        /// returns that same instance.
        /// </summary>
        public static AppSettings getInstance => _instance ?? (_instance = new AppSettings());

        /// <summary>
        /// Resolved from Application.StartupPath when the class is first used.
        /// </summary>
        public static string SettingPath = Path.Combine(Application.StartupPath, "Setting.ini");

        public int ShopNo { get; set; }
        public string ShopName { get; set; } = "";
        public int CounterNo { get; set; }
        public string DownloadURL { get; set; } = "";
        public string UpdateVersion { get; set; } = "";
        public string ServerVersion { get; set; } = "";
        public int CounterCloseSoundPlayFlag { get; set; }

        public int TableIcon1 { get; set; }
        public int TableIcon2 { get; set; }
        public int TableIcon3 { get; set; }
        public int TableIcon4 { get; set; }
        public int TableIcon5 { get; set; }
        public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_COLORLIST> Color { get; set; } = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_COLORLIST>();
        public List<NPL_MESSAGE_QUICK_MENU_INFO> QuickMenuList { get; set; } = new List<NPL_MESSAGE_QUICK_MENU_INFO>();

        /// <summary>
        /// These layout values have private setters and change only through UpdateViewInfo.
        /// </summary>
        public int TotalPcCount { get; private set; }
        public int DisplayType { get; private set; }
        public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> ZoneInfoList { get; private set; } = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>();
        public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST> PcPositionList { get; private set; } = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST>();
        public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST> BlockPositionList { get; private set; } = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST>();

        public LOCAL_ZONE_INFO LocalZone { get; set; }
        public CARD_READER_INFO CardReaderInfo { get; set; }

        // 프린터 사용 여부 (PRINTER_KIND 순서)
        public bool[] PrinterUse { get; set; }

        private AppSettings()
        {
            IniFile ini = new IniFile(SettingPath);
            LocalZone = new LOCAL_ZONE_INFO();
            // Fields are passed directly as out arguments, so a missing or non-numeric value
            // leaves the field at 0.
            int.TryParse(ini.Read("ZoneInfo", "ZoneType", "0"), out LocalZone.ZoneType);
            // The bound 6 must match the array lengths in LOCAL_ZONE_INFO, or the indexing below
            // goes out of range.
            for (int i = 0; i < 6; i++)
            {
                int.TryParse(ini.Read("ZoneInfo", "GoodsZone" + (i + 1).ToString(), "0"), out LocalZone.GoodsZone[i]);
                int.TryParse(ini.Read("ZoneInfo", "MessageZone" + (i + 1).ToString(), "0"), out LocalZone.MessageZone[i]);
            }

            CardReaderInfo = new CARD_READER_INFO();
            int.TryParse(ini.Read("CardReader", "ReaderType", "0"), out CardReaderInfo.ReaderType);
            int.TryParse(ini.Read("CardReader", "ComPort", "0"), out CardReaderInfo.ComPort);

            // Index 0 is ServerPrinter and index 1 is ClientPrinter, matching PRINTER_KIND; only
            // the exact text "1" enables a printer.
            PrinterUse = new bool[] { ini.Read("Printer", "ServerPrinter", "0") == "1", ini.Read("Printer", "ClientPrinter", "0") == "1" };
        }

        public void UpdateViewInfo(int totalPcCount, int displayType, List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> zoneInfoList, List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST> pcPositionList, List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST> blockPositionList)
        {
            TotalPcCount = totalPcCount;
            DisplayType = displayType;
            // The lists are stored by reference, so later changes the caller makes to them show
            // here.
            ZoneInfoList = zoneInfoList;
            PcPositionList = pcPositionList;
            BlockPositionList = blockPositionList;
        }

        /// <summary>
        /// 카드 영수증을 단말기로 출력할 수 있는지 (단말기 연결 여부)
        /// </summary>
        public bool CardReceiptIsConnected()
        {
            // Any nonzero reader type counts as connected, including values outside 1–3.
            return CardReaderInfo.ReaderType != 0;
        }

        /// <summary>
        /// 주문서 출력 여부: 해당 프린터 사용 설정
        /// </summary>
        public bool IsUsePrinter(int printerKind, int orderStatus, int orderUpdate)
        {
            // A printerKind outside the PrinterUse array returns false instead of throwing.
            return printerKind >= 0 && printerKind < PrinterUse.Length && PrinterUse[printerKind];
        }

        /// <summary>
        /// 재발행 출력 여부: 99 = 카드 영수증(단말기), 그 외 = 주문서 프린터 (1: 카운터, 2: 키오스크)
        /// </summary>
        public bool isCashReceiptTest(int receiptKind, int orderStatus, int callType)
        {
            // Kind 99 bypasses the printer switches and depends only on the card reader type.
            if (receiptKind == 99)
                return CardReceiptIsConnected();

            // Kind 2 selects the client printer and checks PrinterUse[1]; every other kind,
            // including 1, selects the server printer and checks PrinterUse[0].
            int printerKind = receiptKind == 2 ? (int)PRINTER_KIND.CLIENT_PRINTER : (int)PRINTER_KIND.SERVER_PRINTER;
            return IsUsePrinter(printerKind, orderStatus, 0);
        }
    }
}
