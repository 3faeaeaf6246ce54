/*
 * Holds static data and helper types for the main form: a flag, a fixed table of grade icons, a
 * class that bundles one proxy connection's settings with its reconnect timer, and two delegate
 * types.
 */
using System;
using System.Windows.Forms;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        // 등급아이콘
        private static bool IsConnectErrorShown = false;
        /// <summary>
        /// Icons come in five families of five, so an index maps to family index/5 and level
        /// index%5+1; for example, index 7 gives the third Medal icon.
        /// </summary>
        private static readonly System.Drawing.Image[] GradeIconImages = new[]
        {
            Properties.Resources.Grade_Jewelry1_L, Properties.Resources.Grade_Jewelry2_L, Properties.Resources.Grade_Jewelry3_L, Properties.Resources.Grade_Jewelry4_L, Properties.Resources.Grade_Jewelry5_L, // 0, 1, 2, 3, 4
            Properties.Resources.Grade_Medal1_L, Properties.Resources.Grade_Medal2_L, Properties.Resources.Grade_Medal3_L, Properties.Resources.Grade_Medal4_L, Properties.Resources.Grade_Medal5_L, // 5, 6, 7, 8, 9
            Properties.Resources.Grade_Badge1_L, Properties.Resources.Grade_Badge2_L, Properties.Resources.Grade_Badge3_L, Properties.Resources.Grade_Badge4_L, Properties.Resources.Grade_Badge5_L, // 10, 11, 12, 13, 14
            Properties.Resources.Grade_Star1_L, Properties.Resources.Grade_Star2_L, Properties.Resources.Grade_Star3_L, Properties.Resources.Grade_Star4_L, Properties.Resources.Grade_Star5_L, // 15, 16, 17, 18, 19
            Properties.Resources.Grade_Sentiment_Satisfied_L, Properties.Resources.Grade_Smile_L, Properties.Resources.Grade_bland_L, Properties.Resources.Grade_Mood_L, Properties.Resources.Grade_Angry_L                // 20, 21, 22, 23, 24
        };

        /// <summary>
        /// Groups one connection's window handle, server address, shop and key details, and its own
        /// reconnect timer in a single object.
        /// </summary>
        public class ProxyConnectionInfo
        {
            public IntPtr Handle;
            public int Type;    // 0: 원격, 1: 보조
            public string ServerIp;
            public int ServerPort;
            public string Domain;
            public string ShopName;
            public string ProductKey;
            public string Token;
            public string RegDate;
            /// <summary>
            /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not on the form's UI
            /// thread.
            /// </summary>
            public System.Timers.Timer ReconnectTimer;
        }

        /// <summary>
        /// Its parameters are a command code, a proxy handle, a relay token and the received text.
        /// </summary>
        private delegate void ReceiveMessageHandler2(int nCmd, IntPtr hProxy, uint nRelayToken, string strRecvMsg);

        private delegate void SimpleNotifier();
    }
}
