using Dapper;
using Google.Protobuf;
using KIOSKSERVICE_CS;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia.Gun;
using VallaVia.Gun.KIOSK;
using VallaVia.Model;
using VallaVia.Repository;
using VallaVia.Repository.B2B;
using VallaVia.Repository.BOSS;
using VallaVia.Repository.Cleaning;
using VallaVia.Repository.Kiosk;
using VallaVia.Repository.KIOSK;
using VallaVia.Repository.logDatabase;
using VallaVia.Repository.BRALADORDatabase;
using VallaVia.Repository.bellaRiaDatabase;
using VallaVia.Repository.Price;
using VallaVia.Repository.PrintHistory;
using VallaVia.Repository.Print_AI;
using VallaVia.Repository.PrintSafeDatabase;
using VallaVia.Repository.Sale;
using VallaVia.Repository.SettleQR;
using VallaVia.Repository.Ticket;
using VallaVia.Repository.User;
using VallaVia.Repository.Voucher;
using VallaVia.Repository.WEB;
using VallaVia.Repository.ZeroPay;
using QuickGUN;
using QuickGUN.KIOSK;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        public string GetPaperChangeType(int changeType, int change10000Cnt, int change5000Cnt, int change1000Cnt)
        {
            string text = "천원권";
            switch (changeType)
            {
                case 0:
                    text = "천원권";
                    text = text + "[" + change1000Cnt + "매, " + HelperCommon.AddComma((long)(change1000Cnt * 1000)) + "] ";
                    break;
                case 1:
                    text = "오천원권";
                    text = text + "[" + change5000Cnt + "매, " + HelperCommon.AddComma((long)(change5000Cnt * 5000)) + "] ";
                    break;
                case 2:
                    text = "만원권";
                    text = text + "[" + change10000Cnt + "매, " + HelperCommon.AddComma((long)(change10000Cnt * 10000)) + "] ";
                    break;
            }
            return text;
        }
    }
}
