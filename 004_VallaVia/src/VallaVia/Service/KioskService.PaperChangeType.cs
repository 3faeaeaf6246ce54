/*
 * Builds a text label for paper-note change: the chosen denomination's name, then its note count
 * and total value in brackets.
 */
using Dapper;
using Google.Protobuf;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia.Model;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        public string GetPaperChangeType(int changeType, int change10000Cnt, int change5000Cnt, int change1000Cnt)
        {
            // Any changeType other than 0, 1 or 2 falls through the switch and returns this bare
            // label with no bracketed count.
            string text = "천원권";
            switch (changeType)
            {
                case 0:
                    text = "천원권";
                    // For example, change1000Cnt = 3 gives a value of 3000, which is formatted by
                    // AddComma. The other two counts are ignored.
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
            // Each matched case ends with a trailing space.
            return text;
        }
    }
}
