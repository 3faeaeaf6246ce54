/*
 * Looks up a game's type name for a shop and game ID with a metric-info query, then turns that
 * name into a numeric code. Nine known names map to codes 0 through 8.
 */
using Microsoft.CSharp.RuntimeBinder;
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    /// <summary>
    /// 매장별 회원 정보
    /// </summary>
    public partial class MemberService
    {
        /// <summary>
        /// 게임 Type
        /// </summary>
        public int GetGameType(int shopNo, int gameID)
        {
            string GameType = "";
            int Result = 0;
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("GameID", gameID);

            IEnumerable<dynamic> iResult;
            // If no query text comes back, the database is not called, GameType stays empty, and
            // the method returns 0.
            string selectMetricInfoBQ = queryManager.GetQuery(ProcessSql.SelectMetricInfo, null, null);
            if (selectMetricInfoBQ != null)
            {
                iResult = dbConnection.Query<dynamic>(selectMetricInfoBQ, param);
                foreach (var item in iResult)
                {
                    // Only the first row's GameType is used. A null value is replaced with an
                    // empty string.
                    GameType = (string)HelperCommon.NullVal(item.GameType, "");
                    break;
                }
            }

            // A name not listed here keeps its text unchanged. For example, a stored "3" falls
            // through and still parses to 3.
            switch (GameType)
            {
                case "RPG":
                    GameType = "0";
                    break;
                case "RTS":
                    GameType = "1";
                    break;
                case "보드":
                    GameType = "2";
                    break;
                case "레이싱":
                    GameType = "3";
                    break;
                case "FPS":
                    GameType = "4";
                    break;
                case "아케이드":
                    GameType = "5";
                    break;
                case "스포츠":
                    GameType = "6";
                    break;
                case "고스톱":
                    GameType = "7";
                    break;
                case "포커":
                    GameType = "8";
                    break;
            }
            // If parsing fails, Result is 0. A missing, empty or unknown name therefore returns 0,
            // the same code as "RPG".
            int.TryParse(GameType, out Result);
            return Result;
        }
    }
}
