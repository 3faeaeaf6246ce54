/*
 * Gathers platform-invoke declarations and message constants: GDI drawing and region calls, window
 * messaging and placement, screen metrics, working-set trimming, ShellExecute, and exports of
 * application-specific native libraries for sound, image info, remote access and sign-in. Every
 * member is a static extern, a constant, an enum or a struct, so the class holds no state and
 * callers pass handles and buffers straight through. Handles are declared as IntPtr in some
 * signatures and as int in others, so callers must pass the type each signature asks for.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlviTo;

namespace App.Reporting
{
    class NativeMethods
    {
        /// <summary>
        /// dwRop is a raster operation code. BitBlt copies a block of pixels from hdcSrc to hdcDest
        /// and returns zero on failure.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        [DllImport("gdi32.dll")]
        public static extern int StretchBlt(int hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest, int hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, int dwRop);

        /// <summary>
        /// Sets how StretchBlt treats the pixels it drops when shrinking an image. It applies to
        /// the destination device context, so call it before stretching.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int SetStretchBltMode(IntPtr hdc, int iStretchMode);

        /// <summary>
        /// SendMessage waits until the target window has processed the message and returns its
        /// result. PostMessage only queues the message and returns nonzero once it is queued.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Mirrors the Win32 COPYDATASTRUCT used with WM_COPYDATA. Sequential layout and a
        /// pointer-sized dwData keep the native field offsets on both 32-bit and 64-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            /// <summary>
            /// Byte count of the data behind lpData. Since lpData is marshaled as an ANSI string,
            /// the count refers to those bytes: "abc" is 3 bytes, or 4 if the receiver expects the
            /// terminating null.
            /// </summary>
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        /// <summary>
        /// Overload for WM_COPYDATA. The structure is passed by reference so the receiver gets a
        /// pointer to it, and the marshaled string copy lasts only until the call returns.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        public const int WM_QUIT = 0x0012;
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows treat a
        /// mouse press as one on the title bar, which lets a window be dragged from any point.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        public const int SM_CXSCREEN = 0;  // 화면 디스플레이 측정값
        public const int SM_CYSCREEN = 1;


        [DllImport("user32.dll")]
        public static extern int GetWindowRect(int Hwnd, ref RECT lpRect);

        /// <summary>
        /// CreateRectRgn returns a region handle and CombineRgn merges two regions into a
        /// destination according to nCombineMode. Once SetWindowRgn succeeds the system owns that
        /// region, so only regions not handed to a window are freed with DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int CreateRectRgn(int X1, int Y1, int X2, int Y2);

        [DllImport("gdi32")]
        public static extern int CombineRgn(int hDestRgn, int hSrcRgn1, int hSrcRgn2, int nCombineMode);

        [DllImport("user32")]
        public static extern int SetWindowRgn(int hwnd, int hRgn, bool bRedraw);

        [DllImport("gdi32")]
        public static extern int DeleteObject(int hObject);



        [DllImport("user32")]
        public static extern int MoveWindow(int hwnd, int x, int y, int nWidth, int nHeight, int bRepaint);

        /// <summary>
        /// Called with SM_CXSCREEN or SM_CYSCREEN, this returns the primary display's width or
        /// height in pixels.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        // ALVAFEN LIVE Window로 이벤트 송신시 사용
        public const int WM_USER_METRICCOMPLETE = 0x0401;    //메트릭스 데이터갱신완료
        /// <summary>
        /// Values from WM_USER (0x0400) upward are private to the receiving window class, so sender
        /// and receiver must agree on them. For example, 0x0402 is WM_USER + 2.
        /// </summary>
        public const int WM_USER_DISMETRICCOMPLETE = 0x0402; //거래조회 데이터갱신완료
        public const int WM_USER_PICACASHCOMPLETE = 0x0403;  //팝캐시 잔액조회 갱신완료
        public const int WM_USER_PICAGAMELISTCOMPLETE = 0x0404; //팝게임 리스트 갱신완료
        public const int WM_USER_PICATOOLLISTCOMPLETE = 0x0405; //팝툴 리스트 갱신완료
        public const int WM_USER_TIMESYNCCOMPLETE = 0x0406; //서버타임 갱신완료
        public const int WM_USER_ETC      = 0x0407;   //기타 갱신완료
        public const int WM_USER_GAMETRICSXML = 0x0408; //메트릭스 게임에이징로그 6시간
        public const int WM_USER_STEAMGAMELISTCOMPLETE = 0x0413; // Steam 게임 리스트 갱신완료 
        public const int WM_USER_TABLEDRAW = 0x0501;    //화면재갱신
        public const int WM_USER_WAITGRIDREFRESH = 0x0502; //업무탭 좌석 1시간 1회 갱신
        public const int WM_USER_FLOATINGREFRESH = 0x0503; //상단띠 실시간좌석 1시간 1회 갱신
        
        public const int WM_USER_TABLE_BLINK_LOGIN = 0x0504;     //출석카운터 Table Enter Blink
        public const int WM_USER_TABLE_BLINK_TABLECHANGE = 0x0505;     //자리대체 Table Enter Blink
        public const int WM_USER_TABLE_BLINK_YOUNGALRAM = 0x0506;     //고객연령경고 Table Enter Blink
        public const int WM_USER_TABLE_BLINK_PREPAY = 0x0507;     //선불 Table Enter Blink

        public const int WM_USER_CALL_URL_PCBDATA1H = 0x0508;     //PCB 1시간 데이터 Send URL
        public const int WM_USER_CALL_URL_PCBDATA3H = 0x0509;     //PCB 3시간 데이터 Send URL

        /// <summary>
        /// These values are in hex, so 0x0510 is decimal 1296, seven above 0x0509. Receivers match
        /// the exact value.
        /// </summary>
        public const int WM_USER_CALCGRIDREFRESH = 0x0510; //계산기 테이블 1분 1회 갱신
        public const int WM_USER_UNSOLVEDGRIDREFRESH = 0x0511; //미해결 내역 1분 1회 갱신

        // 윈도우 이벤트 메세지
        public const int WM_TIMECHANGE = 0x001E;
        /// <summary>
        /// Sent through the COPYDATASTRUCT overload of SendMessage. WM_TIMECHANGE, above, is what
        /// top-level windows receive when the system time changes.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;

        
        
        /// <summary>
        /// The values match the Win32 SW_ codes taken by ShellExecute's nShowCmd. Several names
        /// share a value: SW_NORMAL and SW_SHOWNORMAL are both 1, and SW_MAX equals
        /// SW_FORCEMINIMIZE at 11.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }

        /// <summary>
        /// Either argument may be null to match any window. It returns IntPtr.Zero when no
        /// top-level window matches, so check the result before sending messages to it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Exports of an application sound library. Their string parameters use DllImport's default
        /// ANSI marshaling.
        /// </summary>
        [DllImport("PPlayLib.dll")]
        public static extern int InitService(string CurrentDir);

        [DllImport("PPlayLib.dll")]
        public static extern int EndSoundLib();

        [DllImport("PPlayLib.dll")]
        public static extern int makePlayNumber(string ParamName);

        [DllImport("PPlayLib.dll")]
        public static extern int makePlayFile(string ParamName);

        [DllImport("PPlayLib.dll")]
        public static extern int makePlayMent(string ParamName, string sFileName);

        [DllImport("PPlayLib.dll")]
        public static extern int makePlayMentFSC(string ParamName, string sFileName);

        [DllImport("PPlayLib.dll")]
        public static extern int makePlayFileFSC(string ParamName);

        /// <summary>
        /// uFlags combines SND_ flags. Without SND_ASYNC the call blocks until the sound finishes.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern int sndPlaySound(string lpszSoundName, int uFlags);




        [DllImport("pmLibvb.dll")]
       public static extern int SetVNC(string lpPassword, int nPort);

        [DllImport("AlvafenImageInfo.dll")]
        public static extern int SetImageInfo(string sKey, string sSource, string sRetBuffer, int nBufSize);


        [DllImport("AlvafenImageInfo.dll")]
        public static extern int GetImageInfo(string sKey, string sSource, string sRetBuffer, int nBufSize);


         /// <summary>
         /// The native side fills sOutBuffer, so the StringBuilder needs a capacity of at least
         /// nBufferSize. All strings are passed as ANSI.
         /// </summary>
         [DllImport("pmwebau.dll")]
         public static extern int AuthAlvafenUser([MarshalAs(UnmanagedType.LPStr)]string sTimeStampUrl ,
                                               [MarshalAs(UnmanagedType.LPStr)] string sAuthUrl,
                                               [MarshalAs(UnmanagedType.LPStr)] string sUserId ,
                                               [MarshalAs(UnmanagedType.LPStr)] string sPassword,
                                               int nVersionType,
                                               [MarshalAs(UnmanagedType.LPStr)] string sInstaller,
                                               [MarshalAs(UnmanagedType.LPStr), Out()] StringBuilder sOutBuffer, 
                                               int nBufferSize);

        /// <summary>
        /// Both calls ask Windows to trim the process working set; passing -1 for both sizes to
        /// SetProcessWorkingSetSize has the same effect as EmptyWorkingSet. Pages are only moved
        /// out, not freed, so usage can grow back.
        /// </summary>
        [DllImport("psapi")]
        public static extern int EmptyWorkingSet(IntPtr handle);

        [DllImport("kernel32")]
        public static extern bool SetProcessWorkingSetSize(IntPtr handle, int minsize, int maxsize);

        /// <summary>
        /// Returns a value greater than 32 on success, and 32 or less as an error code, so compare
        /// the IntPtr result numerically.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute
        (
            IntPtr hwnd, 
            string lpOperation, 
            string lpFile, 
            string lpParameters,
            string lpDirectory, 
            ShowCommands nShowCmd
        );

    }
}
