/*
 * Copies a shop's data from a legacy source database, read through MyDbConn, into the npl_ tables
 * of a target database, written through MyMDBConn. ConvertStart works through six guarded stages
 * in a fixed order: seats, zones and rules; members, grades and credit; tickets and prepaid
 * balances; paid games; goods; and admins plus settings. Most sections read a source table and,
 * only when it has rows, empty the matching target table and insert one row per source row through
 * a reused ClsMakeQuery builder stamped with m_nShopNo. GetMemberData builds a short member
 * preview, and RectangleScaler rescales seat positions.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace MiveRo
{
    /// <summary>
    /// AlvafenNes PE -> NPL DB 변환
    /// </summary>
    public class ClsConvert
    {
        /// <summary>
        /// Connection to the legacy source database. Every Select of the old tables goes through
        /// it, and so do the few writes back to the source: the memo cleanup and the MemNo merges
        /// in DupMemUpdate. ConvertStart opens it with DbConnection before any section runs. If
        /// that call returns false, the conversion ends at once with sMsg as DbConnection left it.
        /// </summary>
        ClsDBConnect MyDbConn = new ClsDBConnect();
        /// <summary>
        /// Shared connection to the target database. Every Delete and Insert on the npl_ tables
        /// runs here. NewGradeNo, DupMemUpdate and the rest-time numbering read rows back through
        /// it that this same run has already written, so those reads see converted data rather than
        /// source data.
        /// </summary>
        ClsMyDBConn MyMDBConn = ClsMyDBConn.getInstance;
        /// <summary>
        /// Shared helper used for NullVal fallbacks, quoting with QStr, progress captions through
        /// GetProcessForm, and the birth-date, time and money formatting calls in the member, goods
        /// and preview code.
        /// </summary>
        ClsCommon MyCmm = ClsCommon.getInstance;
        /// <summary>
        /// Shared helper that reads legacy settings with GetDbProfile, in a two-argument form and a
        /// section-qualified three-argument form. It writes the converted settings with
        /// WriteDbProfile and also supplies grade names, ticket keys, the duplicate ticket key
        /// check and member types.
        /// </summary>
        ClsDBFunc MyDBFunc = ClsDBFunc.getInstance;
        /// <summary>
        /// 생성자
        /// </summary>
        public ClsConvert() { }
        /// <summary>
        /// Backing field for getInstance; it stays null until the property is first read.
        /// </summary>
        private static ClsConvert _clsconvert;
        /// <summary>
        /// Lazily created shared instance. The first get builds it and later gets return the same
        /// object, so m_nShopNo and m_nTimeMoney set through it are seen by later calls through it.
        /// The public constructor still allows separate instances, each with its own fields and its
        /// own ClsDBConnect.
        /// </summary>
        public static ClsConvert getInstance
        {
            get
            {
                // The null test and the assignment are not guarded against two threads reading the
                // property at the same moment, so callers should first touch it from one thread.
                if (_clsconvert == null)
                {
                    _clsconvert = new ClsConvert();
                }
                return _clsconvert;
            }
        }
        /// <summary>
        /// Shop number written into the ShopNo column of every inserted row except those of
        /// npl_cut_off_metric, and passed to every WriteDbProfile call. It must be set before
        /// ConvertStart, because the default 0 is written as is.
        /// </summary>
        public int m_nShopNo = 0;
        /// <summary>
        /// Money charged per 60 minutes of remaining prepaid time, used when ConvertStart values
        /// unused balances. The value -1 switches to a proportional formula based on what the
        /// member actually paid. For example, 1000 with 450 minutes left values the balance at
        /// 7500. GetMemberData takes the same setting as a parameter that hides this field.
        /// </summary>
        public int m_nTimeMoney = 0;

        /// <summary>
        /// Returns true only when all six stages finish. Each stage has its own catch that puts a
        /// stage-specific prefix, the current strTable label and the exception text into sMsg and
        /// returns false, so no later stage runs. Rows already written by earlier statements stay
        /// in the target, since nothing in this method removes them. The source connection is
        /// opened first, and a failed open returns false before any caption is shown.
        /// </summary>
        public bool ConvertStart(ref string sMsg)
        {                        
            //----------------------------------------------------------------------
            if (!MyDbConn.DbConnection(ref sMsg)) { return false; }            
            //----------------------------------------------------------------------
            bool bRes = false;
            // One query builder is reused for most inserts. Each row starts with RemoveQuery, sets
            // TableName, adds columns and ends with MakeInsertQuery. Several sections replace the
            // builder with a new instance first, but it is the RemoveQuery at the start of each
            // row that keeps the previous row's columns out of the next statement.
            ClsMakeQuery cq = new ClsMakeQuery();
            string sSql = "";
            // The number is the progress percentage shown with the caption. The stages pass 10
            // here, then 20, 60, 70, 90 and 95, and 100 at the end. Per-row captions inside the
            // loops all pass 20.
            MyCmm.GetProcessForm().WriteProcessCaption("메인, 매장정보 변환중", 10);
            // Blocks the calling thread for one second before the first source read.
            System.Threading.Thread.Sleep(1000);

            // Taken once for the whole run, so all rows that have no source date of their own
            // share one identical RegDate.
            DateTime rDate = DateTime.Now;
            // Formatted as year-month-day and 24-hour time, the same pattern used for the source
            // dates copied below, so converted dates and generated dates have one text format.
            string strNowDate = $"{rDate:yyyy-MM-dd HH:mm:ss}";

            // Label of the section now running, shown in every catch message. Each section sets it
            // before its first query, so an exception names the table pair that was being
            // converted.
            string strTable = "";
            try
            {
                strTable = "PcInfo => npl_pc_info";
                // Height-to-width ratio of a seat tile. The value equals 67/85, so with the
                // default width of 85 the computed height is 67.
                double tableRatio = 0.7882352941176471; // 기존 pc 테이블 크기
                // Width comes from the TABLEWIDTH setting, with 85 as the default. double.Parse
                // throws on non-numeric text, and the first stage's catch then reports the PcInfo
                // label.
                double stdWidth = double.Parse(MyDBFunc.GetDbProfile("TABLEWIDTH", "85")); // 전체 가로
                double stdHeight = stdWidth * tableRatio; // 전체 세로
                // A fixed reference size of 80 by 60 that, together with stdWidth and stdHeight,
                // sets the scale factors applied to every seat position.
                double oldWidth = 80;
                double oldHeight = 60;
                // Reused for every row; each iteration overwrites both values before they are
                // scaled and written.
                int nLeft = 0;
                int nTop = 0;
                //----------------------------------------------------------------------
                sSql = "Select IP, PcNo, sCharacter, nLeft, nTop, MacAddr, Trouble, Reserve, AdminLogin, Connected, ReserveSeat, ClientVersion, TableColor " +
                    " from PcInfo ";
                // Each section fills a fresh DataSet, and the code always reads Tables[0], the
                // first result table of the query.
                DataSet ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                // The target table is cleared only when the source has rows, so an empty PcInfo
                // leaves existing npl_pc_info rows in place. Most later sections use the same
                // guard.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 pc 데이터 삭제
                    sSql = "Delete From npl_pc_info ";
                    // Deleting all rows first makes a rerun replace the seat list rather than add
                    // duplicates. Rows of other shops in this table are deleted too, since the
                    // statement has no ShopNo filter.
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();
                    //수정 쿼리
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {

                        // Clears the columns added for the previous seat; without this the builder
                        // would carry the earlier columns into the new statement.
                        cq.RemoveQuery();
                        // TableName must be set again after RemoveQuery because the same builder
                        // also serves other tables in later sections.
                        cq.TableName = "npl_pc_info";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // Text values go through Qstr so they are written as quoted literals,
                        // while numeric values are passed bare. The false argument is used the
                        // same way on almost every column in this file.
                        cq.AddInsertQuery("IP", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["IP"], "")), false);
                        // int.Parse runs on the column's text before NullVal sees it. A NULL PcNo
                        // has empty text and raises FormatException, which the stage catch turns
                        // into a false result with the PcInfo label. The same holds wherever
                        // int.Parse is applied directly to a column's text below.
                        cq.AddInsertQuery("PcNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["PcNo"].ToString()), "0"), false);
                        // Character, Left and Top are wrapped in backticks so the target takes
                        // them as column names; the source column sCharacter feeds Character.
                        cq.AddInsertQuery("`Character`", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["sCharacter"], "")), false);

                        // Original seat coordinates. They are rescaled below before being stored,
                        // so the stored Left and Top are not the source values.
                        nLeft = MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["nLeft"].ToString()), 0);
                        nTop = MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["nTop"].ToString()), 0);

                        // The arguments (stdWidth, stdHeight, 80, 60) land in the parameters named
                        // oldWidth, oldHeight, newWidth and newHeight, so the factors are 80 /
                        // stdWidth and 60 / stdHeight. With the default width of 85 these are
                        // about 0.941 and 0.896, and a seat at (100, 100) moves to about (94.1,
                        // 89.6). The inputs never change inside the loop, so every row gets the
                        // same factors.
                        ClsConvert.RectangleScaler rectangleScaler = new ClsConvert.RectangleScaler(stdWidth, stdHeight, oldWidth, oldHeight);

                        (double newX, double newY) = rectangleScaler.ConvertPoint(nLeft, nTop);

                        // The cast truncates toward zero, so (94.1, 89.6) is stored as (94, 89).
                        // Negative coordinates also move toward zero.
                        nLeft = (int)newX;
                        nTop = (int)newY;

                        cq.AddInsertQuery("`Left`", nLeft.ToString(), false);
                        cq.AddInsertQuery("`Top`", nTop.ToString(), false);
                        // MacAddr, ClientVersion and the status flags are copied from the source
                        // row, while the reserve-seat flag lands in IsReserveSeat.
                        cq.AddInsertQuery("MacAddr", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MacAddr"], "")), false);
                        cq.AddInsertQuery("Trouble", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["Trouble"].ToString()), "0"), false);
                        cq.AddInsertQuery("Reserve", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["Reserve"].ToString()), "0"), false);
                        cq.AddInsertQuery("AdminLogin", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["AdminLogin"].ToString()), "0"), false);
                        cq.AddInsertQuery("Connected", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["Connected"].ToString()), "0"), false);
                        cq.AddInsertQuery("IsReserveSeat", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["ReserveSeat"].ToString()), "0"), false);
                        cq.AddInsertQuery("ClientVersion", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ClientVersion"], "")), false);
                        // Fixed values for columns that have no source counterpart: lock screen,
                        // member type and reserve type are 0 for every seat.
                        cq.AddInsertQuery("UseLockScreen", "0", false);
                        cq.AddInsertQuery("MemberType", "0", false);
                        cq.AddInsertQuery("ReserveType", "0", false);
                        // Every seat is given the same TableColor constant, whatever its source
                        // TableColor holds.
                        cq.AddInsertQuery("TableColor", ExtensionMethod.Qstr("#363636"), false);

                        // Builds the insert from the columns added since RemoveQuery and runs it
                        // on the target right away, so each row is written before the next one is
                        // read.
                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }

                }
                // Frees the seat result before ds is given a new DataSet for the zone section.
                ds.Dispose();
                strTable = "MultiCounterInfo => npl_zone";
                //----------------------------------------------------------------------
                // Zone Info Update
                sSql = "Select count(MultiID) as ct "+
                   " from MultiCounterInfo Where UseFlag = 1 And PCNoFlag = 1 ";

                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                // The zone layout depends on how many counters in MultiCounterInfo have both
                // UseFlag and PCNoFlag set to 1. The count is compared as text, and when it is "0"
                // a default layout is written instead of reading counter rows.
                if ( MyCmm.NullVal(ds.Tables[0].Rows[0]["ct"].ToString(), "0") == "0")
                {
                    //기존 npl zone 데이터 삭제
                    sSql = "Delete From npl_zone ";
                    // In this branch the zones are always rebuilt, even though the source has no
                    // usable counter rows.
                    MyMDBConn.ExeCuteQuery(sSql);
                    //수정 쿼리
                    string strzoneName = "";
                    int iuse = 0;
                    string StartPcNo = "1";
                    string EndPcNo = ""; ;
                    // Default layout: six zones numbered 1 to 6. Only zone 1 is active and covers
                    // PCs 1 up to the PcCount setting; the other zones are inactive with the range
                    // 0 to 0. With PcCount 40, zone 1 spans PCs 1 to 40.
                    for (int nCnt = 1; nCnt < 7; nCnt++)
                    {
                        if (nCnt == 1)
                        {
                            iuse = 1;
                            StartPcNo = "1";
                            // The range end comes straight from the PcCount setting text; its
                            // default here is "0".
                            EndPcNo = MyDBFunc.GetDbProfile("PcCount", "0"); ;
                        }
                        else
                        { 
                            iuse = 0;
                            StartPcNo = "0";
                            EndPcNo = "0";
                        }

                        // The zone name is a fixed counter prefix followed by the zone number, so
                        // zone 3 ends in "3".
                        strzoneName = ("카운터" + nCnt.ToString());

                        // The builder still holds the last seat row's columns at this point;
                        // RemoveQuery clears them before the zone columns are added.
                        cq.RemoveQuery();
                        cq.TableName = "npl_zone";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // In this branch the loop index is already 1-based, so it serves as ZoneNo
                        // directly.
                        cq.AddInsertQuery("ZoneNo", (nCnt).ToString(), false);
                        cq.AddInsertQuery("ZoneName", ExtensionMethod.Qstr(strzoneName), false);
                        cq.AddInsertQuery("IsUse", iuse.ToString(), false);
                        cq.AddInsertQuery("StartPcNo", StartPcNo, false);
                        cq.AddInsertQuery("EndPcNo", EndPcNo, false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                else
                {
                    // Second count: counters with CounterType above 0 among those with both flags
                    // set. Counter rows are copied only when this count is positive. If the first
                    // count is positive but this one is zero, npl_zone is left as it was.
                    sSql = "Select count(MultiID) as ct " +
                  "from MultiCounterInfo Where CounterType > 0 And UseFlag = 1 and PCNoFlag = 1";
                    DataSet ds1 = new DataSet();
                    MyDbConn.GetSelectQuery(sSql, ds1);
                    // Here NullVal is called with an int default, so the count is compared as a
                    // number rather than as text.
                    if (MyCmm.NullVal(ds1.Tables[0].Rows[0]["ct"], 0) > 0)
                    {
                        ds1.Dispose();
                        // Reads every counter with CounterType above 0, without the flag filters
                        // used in the two counts, and uses each row's own UseFlag and PC range.
                        sSql = "Select MultiID, MultiName, UseFlag, StartPcNo, EndPcNo from MultiCounterInfo Where CounterType > 0";
                        ds = new DataSet();
                        MyDbConn.GetSelectQuery(sSql, ds);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            //기존 npl zone 데이터 삭제
                            sSql = "Delete From npl_zone ";
                            MyMDBConn.ExeCuteQuery(sSql);
                            cq = new ClsMakeQuery();
                            //수정 쿼리
                            string strzoneName = "";
                            int iuse = 0;
                            string StartPcNo = "1";
                            string EndPcNo = "";
                            int value = 0;

                            // Seven zones are written. Zones 1 to 4 take the first four result
                            // rows in query order, and zones 5 to 7 are inactive with the range 0
                            // to 0.
                            for (int nCnt = 0; nCnt < 7; nCnt++)
                            {
                                if (nCnt < 4)
                                {
                                    // The source UseFlag becomes IsUse, and the start and end PC
                                    // numbers pass through an int so that NULL values become 0
                                    // before they are written as text.
                                    iuse = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UseFlag"], 0);
                                    value = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["StartPcNo"], 0);
                                    StartPcNo = value.ToString();
                                    value = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["EndPcNo"], 0);
                                    EndPcNo = value.ToString();
                                }
                                else
                                {
                                    iuse = 0;
                                    StartPcNo = "0";
                                    EndPcNo = "0";
                                }

                                // Zone numbers and names are 1-based here, so loop index 0 becomes
                                // zone 1.
                                strzoneName = ("카운터" + (nCnt+1).ToString());

                                cq.RemoveQuery();
                                cq.TableName = "npl_zone";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("ZoneNo", (nCnt+1).ToString(), false);
                                cq.AddInsertQuery("ZoneName", ExtensionMethod.Qstr(strzoneName), false);
                                cq.AddInsertQuery("IsUse", iuse.ToString(), false);
                                cq.AddInsertQuery("StartPcNo", StartPcNo, false);
                                cq.AddInsertQuery("EndPcNo", EndPcNo, false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                            }
                        }
                        // Disposed only in this branch; the count-only DataSet ds1 was already
                        // disposed before the counter rows were read.
                        ds.Dispose();
                    }
                }


                //----------------------------------------------------------------------
                // 게임 차단 기능
                strTable = "CutOffGameInfo => npl_game_rating";
                // Blocked-game list: each CutOffGameInfo row becomes an npl_game_rating row with a
                // remapped ID and an age rating.
                sSql = "Select GameID, ProgramName, ProcessName, Caption, ClassName, CheckType, RegDate, AgeLevel, GameType from CutOffGameInfo ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_game_rating ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    // A fresh builder for this section; RemoveQuery at the top of each row still
                    // does the clearing.
                    cq = new ClsMakeQuery();

                    //수정 쿼리
                    int nAgeLevel = 2;
                    // nRating is declared outside the loop, so a row whose AgeLevel is not 2, 3 or
                    // 4 keeps the previous row's rating, or 12 for the first row.
                    int nRating = 12;
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_game_rating";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);

                        int nGameId = 0;
                        // Rows with GameType 1 get 7000 added to their GameID, so GameID 15 is
                        // stored as 7015. Other types keep their ID. The paid game section applies
                        // the same 7000 shift to IDs above 3000.
                        if (ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GameType"], 0) == 1)
                        {
                            nGameId = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GameID"], 0) + 7000; //넥슨게임
                        }
                        else {
                            nGameId = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GameID"], 0);                        
                        }
                        
                        cq.AddInsertQuery("GameID", nGameId.ToString(), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"], "")), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"], "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        // The source ClassName column is stored in the target column CN.
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ClassName"], "")), false);
                        cq.AddInsertQuery("CheckType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], "0"), false);
                        // AgeLevel values 2, 3 and 4 are turned into the ratings 12, 15 and 19,
                        // which are written to the AgeLevel column.
                        nAgeLevel = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["AgeLevel"], 0);
                        if ( nAgeLevel == 2 )
                            nRating = 12;
                        else if (nAgeLevel == 3)
                            nRating = 15;
                        else if (nAgeLevel == 4)
                            nRating = 19;
                        cq.AddInsertQuery("AgeLevel", nRating.ToString(), false);
                        // GameType is stored as the raw number via the builder overload without
                        // the false flag.
                        cq.AddInsertQuery("GameType", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GameType"], 0));
                        // RegDate is the run timestamp, and RegAdmin is a fixed label, as in most
                        // sections below.
                        cq.AddInsertQuery("RegDate",  ExtensionMethod.Qstr( strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        
                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                // 좌석 가산 정보
                strTable = "PcAddPayment => npl_deduct_seat";
                // Per-seat surcharge. PcNo, Money and UseFlag are copied, with DeductInfo fixed at
                // 0 and DeductUnit at 10 for every seat.
                sSql = "Select PcNo, Money, UseFlag from PcAddPayment ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_deduct_seat ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_deduct_seat";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // ExtensionMethod.NullVal with an int default turns NULL into 0 before
                        // ToString, so these numeric columns never receive empty text.
                        cq.AddInsertQuery("PcNo", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["PcNo"], 0).ToString(), false);
                        cq.AddInsertQuery("SeatMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Money"], 0).ToString(), false);
                        cq.AddInsertQuery("DeductInfo", "0", false);
                        cq.AddInsertQuery("DeductUnit", "10", false);
                        cq.AddInsertQuery("IsUse", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["UseFlag"], 0).ToString(), false);
                        // Every converted surcharge starts as not deleted.
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", ExtensionMethod.Qstr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                // 요일 가산 정보
                strTable = "DayAddPayment => npl_deduct_weekday";
                // Per-grade weekday surcharge. The seven source columns Day0 to Day6 go to target
                // columns Day1 to Day7 in the same order, so source Day0 lands in Day1 and source
                // Day6 in Day7.
                sSql = "Select GradeNo, UseFlag, Day0, Day1, Day2, Day3, Day4, Day5, Day6, DayAddDesc from DayAddPayment ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_deduct_weekday ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_deduct_weekday";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // GradeNo and UseFlag pass through int.Parse first, so their fallbacks of
                        // 1 and 0 apply only after the parse has succeeded.
                        cq.AddInsertQuery("GradeNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["GradeNo"].ToString()), "1"), false);
                        cq.AddInsertQuery("IsUse", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["UseFlag"].ToString()), "0"), false);
                        // As for seat surcharges, DeductInfo is 0 and DeductUnit is 10 for every
                        // grade.
                        cq.AddInsertQuery("DeductInfo", "0", false);
                        cq.AddInsertQuery("DeductUnit", "10", false);
                        cq.AddInsertQuery("Day1", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day0"], 0).ToString(), false);
                        cq.AddInsertQuery("Day2", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day1"], 0).ToString(), false);
                        cq.AddInsertQuery("Day3", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day2"], 0).ToString(), false);
                        cq.AddInsertQuery("Day4", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day3"], 0).ToString(), false);
                        cq.AddInsertQuery("Day5", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day4"], 0).ToString(), false);
                        cq.AddInsertQuery("Day6", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day5"], 0).ToString(), false);
                        cq.AddInsertQuery("Day7", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Day6"], 0).ToString(), false);
                        cq.AddInsertQuery("RegDate", ExtensionMethod.Qstr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------

                strTable = "HardWareInfo => npl_hardware_info";

                //----------------------------------------------------------------------

            }
            catch (Exception ex)
            {
                // First-stage failure. sMsg names the section from strTable and carries the
                // exception text, and none of the later stages run.
                sMsg = "메인, 매장 컨버팅 중 - " + strTable + ": [" + ex.Message + "]";
                return false;
            }
            //----------------------------------------------------------------------
            // 회원 테이블 변환
            int iMemNo = 0;
            // Second stage: members, then member grades, then outstanding credit. Credit rows look
            // up each member's converted grade, so they must come last.
            try
            {
                MyCmm.GetProcessForm().WriteProcessCaption("회원정보 변환중", 20);
                // iMemNo, declared just above, is set per member so that this stage's catch can
                // name the member being converted.
                strTable = "MemberInfo => npl_member";

                sSql = "Update memberinfo set memo = '' Where memo = '\\' ";
                // Changes the source database itself. Memos that consist of a single backslash are
                // emptied before the members are read, so such a memo reaches the target as an
                // empty string.
                MyDbConn.ExeCuteQuery(sSql);

                // Only members with State 1 are read, and one fixed placeholder member name is
                // excluded by the filter below.
                sSql = "Select MemNo, MemName,MemID,Pwd,Birth,BirthType,Sex,ZipCode,Address1,Address2,Hp,Tel,Email,SmsReceive,EmailReceive,Memo,RegDate,RecentDate, ";
                sSql += "     GradeNo,LoginBlock,TotUseTime,TotUseMoney,RestFixTime,CreditMoney,VisitCount,State,RealName,GradeUseTime,LastUseTime,LastUseMoney,LastGradeNo," +
                    "     LastGradeUseTime,ApproveDate,LeaveDate,AgeLevel,Hp1,Hp2,BirthYear,Search_ID,Search_Email,PrivateReceive, RealHP,LastUpdateDate,UnionMemNo,RemainTimeSend,JallaFenAgree,BlackList,Regular ";
                sSql += " from MemberInfo ";
                sSql += " Where State = 1  ";
                sSql += "     And MemName <> 'JALLAFEN 회원' ";
                
                DataSet ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                // When no member qualifies, the stage skips straight to grades and npl_member
                // keeps its old rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_member ";
                    // All target members are removed before the loop, so DupMemUpdate below finds
                    // only members inserted earlier in this same run.
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    // Each member's MemID is checked against members already inserted. A repeated
                    // MemID is not inserted again; instead, its source coupon and credit rows are
                    // moved to the first member's MemNo.
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {

                        cq.RemoveQuery();
                        cq.TableName = "npl_member";
                        // ShopNo, MemID and MemNo are added before the duplicate check. When the
                        // member is skipped, these columns are simply discarded by the next
                        // RemoveQuery.
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("MemID", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemID"], "")), false);
                        cq.AddInsertQuery("MemNo", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0).ToString(), false);

                        // Stored in a variable declared outside the try, so both the catch and the
                        // encoding-failure message can report the member being converted.
                        iMemNo = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0);                        
                        // DupMemUpdate returns true only when a member with this MemID already
                        // exists in npl_member. On any error it returns false, which lets the row
                        // be inserted.
                        if (!DupMemUpdate(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemID"], ""), ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0)))
                        {
                            // Backslashes are stripped from the name before quoting.
                            string strMemName = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemName"], "").Replace("\\","");
                            cq.AddInsertQuery("MemName", MyCmm.QStr(strMemName), false);
                            string strPwd = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Pwd"], "");
                            // Output buffer for the encoded password: 256 * 8 = 2048 characters.
                            // The same number is passed both as the StringBuilder capacity and as
                            // the size argument.
                            const uint SIZE = 256 * 8;
                            System.Text.StringBuilder newPwd = new System.Text.StringBuilder((int)SIZE);
                            // The source Pwd text is encoded with NPL128Encode before storage.
                            // Only a return of -1 counts as failure; any other return takes the
                            // encoded text from newPwd.
                            int nRes = PmCryptDLL.PmCryptDLL.NPL128Encode(strPwd, newPwd, SIZE);
                            if (nRes != -1)
                            {
                                strPwd = newPwd.ToString();
                            }
                            else
                            {
                                // An encoding failure ends the whole conversion at once, outside
                                // the catch, with a message that names the member number.
                                sMsg = "회원 컨버팅 중 오류 - MEMNO: " + iMemNo + ", " + strTable + ": [암호화 실패]";
                                return false;
                            }
                            // Only the encoded form is written; the source text is not stored in
                            // the target.
                            cq.AddInsertQuery("MemPassword", MyCmm.QStr(strPwd), false);
                            int nStatus = 1;
                            // A LoginBlock of 1 becomes MemStatus 9, and every other value becomes
                            // 1. A NULL LoginBlock fails in int.Parse instead.
                            if ( MyCmm.NullVal(int.Parse( ds.Tables[0].Rows[nCnt]["LoginBlock"].ToString()), "0") == "1")
                            {
                                nStatus = 9;
                            }
                            cq.AddInsertQuery("MemStatus", nStatus.ToString(), false);
                            //
                            int nAge = 1;
                            // AgeLevel falls back to 1 when NULL. The value 0 is stored as 5, and
                            // every other value is stored as read.
                            nAge = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["AgeLevel"], 1);
                            if (nAge == 0)
                            {
                                nAge = 5;
                            }
                            cq.AddInsertQuery("MemAgeGroup", nAge.ToString(), false);
                            // Target grade numbers are the source GradeNo plus one, so source
                            // grade 2 is stored as 3. Promotion and demotion targets and prepaid
                            // balance rows use the same +1 shift.
                            cq.AddInsertQuery("MemGrade", (ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GradeNo"], 0)+1).ToString(), false);
                            
                            int nType = 0;
                            // A member with a UnionMemNo above 0 gets MemType 1; all others get 0.
                            if ( MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UnionMemNo"], 0) > 0 )
                            {
                                nType = 1;
                            }            
                            cq.AddInsertQuery("MemType", nType.ToString(), false);
                            cq.AddInsertQuery("MemRegular", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Regular"], 0).ToString(), false);

                            // MemCert takes the source RealName value, and MemRegular the source
                            // Regular value, both as numbers with 0 for NULL.
                            cq.AddInsertQuery("MemCert", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["RealName"], 0).ToString(), false);

                            // The interpolated format applies only when the value is a DateTime. A
                            // NULL date is DBNull, whose text is empty, so the column receives an
                            // empty quoted string.
                            cq.AddInsertQuery("MemRecentVisit", MyCmm.QStr($"{ds.Tables[0].Rows[nCnt]["RecentDate"]:yyyy-MM-dd HH:mm:ss}"), false);
                            cq.AddInsertQuery("MemRegDate", MyCmm.QStr($"{ds.Tables[0].Rows[nCnt]["RegDate"]:yyyy-MM-dd HH:mm:ss}"), false);
                            // The stored birth value first passes through MemberInfos with false.
                            // An 8-character result such as 19990105 is rewritten as 1999-01-05,
                            // any other length is kept, and the result passes through MemberInfos
                            // with true before storage.
                            string strBirthDay = MyCmm.MemberInfos(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Birth"], ""), false);
                            if (strBirthDay.Length == 8)
                            {
                                strBirthDay = strBirthDay.Substring(0, 4) + "-" + strBirthDay.Substring(4, 2) + "-" + strBirthDay.Substring(6, 2);
                            }
                            cq.AddInsertQuery("MemBirth", ExtensionMethod.Qstr(MyCmm.MemberInfos(strBirthDay.Trim(), true)), false);
                            // An empty BirthYear is stored as 1900. NULL takes the fallback "0"
                            // and is stored as 0.
                            cq.AddInsertQuery("MemBirthYear", (MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["BirthYear"], "0") == "" ? "1900" : MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["BirthYear"], "0")), false);
                            cq.AddInsertQuery("MemSex", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Sex"], "")), false);
                            cq.AddInsertQuery("MemHP", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Hp"], "")), false);
                            // Zip code and the three address fields are written as empty strings
                            // for every member.
                            cq.AddInsertQuery("MemZip", ExtensionMethod.Qstr(""), false);
                            cq.AddInsertQuery("MemAddr1", ExtensionMethod.Qstr(""), false);
                            cq.AddInsertQuery("MemAddr2", ExtensionMethod.Qstr(""), false);
                            cq.AddInsertQuery("MemAddr3", ExtensionMethod.Qstr(""), false);
                            // The SMS consent flag is copied as a number, with 0 for NULL.
                            cq.AddInsertQuery("MemSms", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["SmsReceive"], 0).ToString(), false);
                            cq.AddInsertQuery("MemMemo", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Memo"], "")), false);
                            // New rows start neither deleted nor temporary, and both admin columns
                            // take the fixed label.
                            cq.AddInsertQuery("IsDelete", "0", false);
                            cq.AddInsertQuery("IsTemp", "0", false);
                            cq.AddInsertQuery("ModifyAdmin", ExtensionMethod.Qstr("사장님"), false);
                            cq.AddInsertQuery("DelAdmin", ExtensionMethod.Qstr("사장님"), false);

                            // Visit count and lifetime time and money totals are copied as
                            // numbers, with NULL becoming 0. The grade money totals are written as
                            // 0.
                            cq.AddInsertQuery("TotVisitCount", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["VisitCount"], 0).ToString(), false);
                            cq.AddInsertQuery("TotUseTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TotUseTime"], 0).ToString(), false);
                            cq.AddInsertQuery("TotUseMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TotUseMoney"], 0).ToString(), false);

                            cq.AddInsertQuery("GradeUseTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["LastGradeUseTime"], 0).ToString(), false);
                            cq.AddInsertQuery("GradeUseMoney", "0", false);
                            cq.AddInsertQuery("LastGradeNo", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["LastGradeNo"], 0).ToString(), false);
                            cq.AddInsertQuery("LastGradeUseTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GradeUseTime"], 0).ToString(), false);
                            cq.AddInsertQuery("LastGradeUseMoney", "0", false);

                            cq.AddInsertQuery("IsBlackList", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["BlackList"], 0).ToString(), false);
                            cq.AddInsertQuery("UnionMemNo", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["UnionMemNo"], 0).ToString(), false);
                            // The search copies of ID and phone parts are carried over as quoted
                            // text, so lookups in the target can use them without recomputing.
                            cq.AddInsertQuery("Search_MemID", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Search_ID"], "")), false);
                            cq.AddInsertQuery("Search_MemHp1", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Hp1"], "")), false);
                            cq.AddInsertQuery("Search_MemHp2", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Hp2"], "")), false);
                            // ParentHP is filled from the source Tel column.
                            cq.AddInsertQuery("ParentHP", MyCmm.QStr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Tel"], "")), false);
                            int nPrivacyAgree = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["PrivateReceive"], 0);
                            cq.AddInsertQuery("IsPrivacyAgree", nPrivacyAgree.ToString(), false);
                            // The agreement-date columns are added only when the matching flag is
                            // positive. Both use the source ApproveDate, and a flag of 0 leaves
                            // the column out of the insert entirely.
                            if (nPrivacyAgree > 0)
                            {
                                cq.AddInsertQuery("PrivacyAgreeDate", ExtensionMethod.Qstr($"{ds.Tables[0].Rows[nCnt]["ApproveDate"]:yyyy-MM-dd HH:mm:ss}"), false);
                            }
                            int nJallaFenAgree = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["JallaFenAgree"], 0);
                            cq.AddInsertQuery("IsJallaFenAgree", nJallaFenAgree.ToString(), false);
                            if (nJallaFenAgree > 0)
                            {
                                cq.AddInsertQuery("JallaFenAgreeDate", ExtensionMethod.Qstr($"{ds.Tables[0].Rows[nCnt]["ApproveDate"]:yyyy-MM-dd HH:mm:ss}"), false);
                            }

                            sSql = cq.MakeInsertQuery();
                            MyMDBConn.ExeCuteQuery(sSql);
                            // Shown only after an insert, numbered by position among all members
                            // read, so skipped duplicates leave gaps in the sequence, e.g. 14/200
                            // followed by 16/200.
                            MyCmm.GetProcessForm().WriteProcessCaption("회원정보 변환중 ("+(nCnt + 1) + "/" + ds.Tables[0].Rows.Count+")", 20);
                        }
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                // 회원 등급
                strTable = "Grade => npl_member_grade";
                // Member grades, excluding the two built-in grade names for guests and ordinary
                // members. They are read in GradeNo order so that the new numbers follow the
                // source order.
                sSql = "Select GradeNo, GradeName, LevelUp, NextGrade, UseTime, SaleRate, SeatPayment, Memo, Icon, GoodsOrder, "+
                    "PrepayStop, AlvafenPayUseFlag, BeforeGrade, UnUseDate, LevelDown " +
                    " from Grade ";
                sSql += " Where GradeName != '비회원' And GradeName != '일반회원' "; 
                sSql += " Order by GradeNo ";
                ds = new DataSet();

                string strLevelDownNotice = "";
                // The level-down notice setting is read once and used as IsAlertPopup on every
                // grade row.
                strLevelDownNotice = MyDBFunc.GetDbProfile("LevelDownNotice", "0");

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    //기존 데이터 삭제
                    sSql = "Delete From npl_member_grade";
                    // Only target grades above 3 are removed, so grades 1 to 3 in the target
                    // survive the conversion untouched.
                    sSql += " Where GradeNo > 3 ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    // Converted grades are renumbered from 4 in read order: the first source grade
                    // becomes 4, the second 5, and so on. OrderBy takes the same number.
                    int nNewGradeNo = 3;
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        nNewGradeNo++;
                        cq.RemoveQuery();
                        cq.TableName = "npl_member_grade";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("GradeNo", nNewGradeNo.ToString(), false);
                        cq.AddInsertQuery("GradeName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GradeName"], "")), false);                        
                        // Icon and promotion amount are not carried over; every grade starts with
                        // 0 for both.
                        cq.AddInsertQuery("IconNo", "0", false);
                        cq.AddInsertQuery("PromoteAmount", "0", false);
                        // Promotion and demotion fields stay at 0 unless the matching LevelUp or
                        // LevelDown flag is 1.
                        int nLevelUp = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["LevelUp"], 0);
                        int nPromoteTime = 0;
                        int nPromotGrade = 0;
                        int nLevelDown = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["LevelDown"], 0);
                        int nDemoteDay = 0;
                        int nDemoteGrade = 0;
                        // NPL 등급 시간 정책 분리
                        if ( nLevelUp == 1)
                        {
                            // Promotion uses the source UseTime threshold and NextGrade + 1, so
                            // NextGrade 2 targets grade 3.
                            nPromoteTime = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["UseTime"], 0);
                            nPromotGrade = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["NextGrade"], 0) + 1;
                        }
                        cq.AddInsertQuery("PromoteTime", nPromoteTime.ToString(), false);
                        cq.AddInsertQuery("PromoteGrade", nPromotGrade.ToString(), false);
                        if ( nLevelDown == 1)
                        {
                            // Demotion uses the UnUseDate day count and BeforeGrade + 1.
                            nDemoteDay = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["UnUseDate"], 0);
                            nDemoteGrade = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["BeforeGrade"], 0) + 1;
                        }
                        cq.AddInsertQuery("DemoteDay", nDemoteDay.ToString(), false);
                        cq.AddInsertQuery("DemoteGrade", nDemoteGrade.ToString(), false);

                        // Written as raw text, so the value must be numeric for the statement to
                        // hold a valid number.
                        cq.AddInsertQuery("IsAlertPopup", strLevelDownNotice, false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        if (ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["GradeName"], "") == "일반회원")
                        {
                            cq.AddInsertQuery("AvailModify", "0", false);
                        }
                        else
                            { cq.AddInsertQuery("AvailModify", "1", false); }
                        
                        // Every converted grade can be deleted, and only grades not named for
                        // ordinary members are marked modifiable.
                        cq.AddInsertQuery("AvailDelete", "1", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        cq.AddInsertQuery("OrderBy", nNewGradeNo.ToString(), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                    }
                    // Sets the notice flag on every row of npl_member_grade, including the kept
                    // grades 1 to 3 that the loop did not insert.
                    sSql = "Update npl_member_grade set IsAlertPopup = " + strLevelDownNotice ;
                    MyMDBConn.ExeCuteQuery(sSql);

                }
                ds.Dispose();
                //----------------------------------------------------------------------
                // 외상 금액 넣어주기...
                strTable = "DisCharge => npl_discharge";
                // Credit conversion shares this stage's catch, so its errors also carry the
                // member-stage prefix.
                MyCmm.GetProcessForm().WriteProcessCaption("외상정보 변환중", 20);
                
                // Declared outside the loop, and NewGradeNo assigns them only when the member and
                // the grade are found. A MemNo missing from npl_member therefore keeps the
                // previous credit row's grade, or 0 and empty for the first row.
                int nGradeID = 0;
                string strGradeName = "";
                int nMemNo = 0;
                // Outstanding credit per member: the sum of DisChargeMoney minus ChargeMoney, kept
                // only when positive. Discharges of 5000 and 3000 with a charge of 2000 give 6000.
                // DupMemUpdate has already merged MemNo values in DisChargeLog, so credit of
                // duplicate IDs is summed under one member.
                sSql = "Select MemNo, MemName, Sum(DisChargeMoney-ChargeMoney) as TotDisChargeMoney from DisChargeLog ";
                sSql += " group by MemNo, MemName ";
                sSql += " having Sum(DisChargeMoney-ChargeMoney) > 0 ";
                ds = new DataSet();
                
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_discharge ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_discharge";
                        // The source MemNo is used directly, because converted members keep their
                        // source numbers.
                        nMemNo = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0);
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("MemNo", nMemNo.ToString(), false);
                        cq.AddInsertQuery("MemName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemName"], "")), false);
                        // Reads the grade just written to npl_member and its name from
                        // npl_member_grade, so this must run after both of those sections.
                        NewGradeNo(nMemNo, ref nGradeID, ref strGradeName);
                        cq.AddInsertQuery("GradeNo", nGradeID.ToString(), false);
                        cq.AddInsertQuery("GradeName", ExtensionMethod.Qstr(strGradeName), false);
                        cq.AddInsertQuery("AdminName", ExtensionMethod.Qstr("사장님"), false);

                        // Total and remaining amounts are the same sum, with nothing repaid or
                        // discounted, and Dstatus starts at 0.
                        cq.AddInsertQuery("TotalMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TotDisChargeMoney"], 0).ToString(), false);
                        cq.AddInsertQuery("RepayMoney", "0", false);
                        cq.AddInsertQuery("DiscountMoney", "0", false);
                        cq.AddInsertQuery("RemainMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TotDisChargeMoney"], 0).ToString(), false);
                        cq.AddInsertQuery("Dstatus", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        MyCmm.GetProcessForm().WriteProcessCaption("외상정보 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }


            }
            catch (Exception ex)
            {
                // Second-stage failure. iMemNo is the last member number reached in the member
                // loop and keeps that value during the grade and credit sections, or 0 if the loop
                // never ran.
                sMsg = "회원 컨버팅 중 오류 - MEMNO: " + iMemNo + ", " + strTable + ": [" + ex.Message + "]";
                return false;
            }
            //----------------------------------------------------------------------
            // 요금제
            try
            {
                // Third stage: ticket plans, their grade links, prepaid balances and the paid-time
                // defaults.
                MyCmm.GetProcessForm().WriteProcessCaption("요금제 변환중", 60);

                cq = new ClsMakeQuery();
                strTable = "MemberFix, NormalFix => npl_ticket";
                sSql = "";
                // Ticket plans. MemberFix rows are tagged IsAccum 1 and NormalFix rows 0, both
                // filtered to SetFlag 0, and the two sets are combined with UNION ALL, so no plan
                // is dropped as a duplicate.
                sSql = " Select x.* From ";
                sSql += " (Select '1' IsAccum, * from MemberFix Where SetFlag = 0";
                sSql += "  Union all ";
                sSql += "  Select '0' IsAccum, * from NormalFix Where SetFlag = 0";
                sSql += " ) x ";


                DataSet ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    int nCPNo = 0;
                    string strSql = "";

                    //기존 데이터 삭제
                    sSql = "Delete From npl_ticket ";
                    // Tickets, their grade links and their usage times are cleared together, so no
                    // link row is left pointing at an old ticket number.
                    MyMDBConn.ExeCuteQuery(sSql);
                    sSql = "Delete From npl_ticket_member_grade ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    sSql = "Delete From npl_ticket_usage_time ";
                    MyMDBConn.ExeCuteQuery(sSql);

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        // Ticket numbers are reassigned from 1 in read order, and the same number
                        // is used for the grade links and for OrderBy. The source CpNo is used
                        // only for lookups.
                        nCPNo++;
                        sSql = "";
                        cq.RemoveQuery();
                        cq.TableName = "npl_ticket";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("TicketNo", nCPNo.ToString(), false);
                        cq.AddInsertQuery("TicketType", "1", false);
                        // The plan name comes from CpName; TicketType is 1 for every converted
                        // plan.
                        cq.AddInsertQuery("TicketName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["CpName"], "")), false);

                        int nCouponTypeNo = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["CpNo"], 0);

                        // Looks up the plan type in FixPaymentGrade, filtering on CpType equal to
                        // the row's IsAccum. The result is therefore that same value, or 0 when no
                        // grade row exists, so an accumulating plan with no grade rows gets
                        // nCpType 0.
                        strSql = "Select CpType From FixPaymentGrade ";
                        strSql += " Where CpNo = " + nCouponTypeNo;
                        strSql += "    And  CpType = " + ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["IsAccum"], 0);
                        DataSet mds = new DataSet();
                        MyDbConn.GetSelectQuery(strSql, mds);

                        int nCpType = 0;
                        if (mds.Tables[0].Rows.Count > 0)
                        {
                            nCpType = ExtensionMethod.NullVal(mds.Tables[0].Rows[0]["CpType"], 0);
                        }
                        mds.Dispose();

                        int nMemberType = 0;
                        // The member type comes from GetMemberType, using the resolved type and
                        // the source plan number.
                        nMemberType = MyDBFunc.GetMemberType(nCpType, nCouponTypeNo);

                        cq.AddInsertQuery("MemberType", nMemberType.ToString(), false);
                        // AvailTime is the plan's UseTime and TicketMoney its Money, both with 0
                        // for NULL; DiscountMoney is 0.
                        cq.AddInsertQuery("AvailTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["UseTime"], 0).ToString(), false);
                        cq.AddInsertQuery("TicketMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Money"], 0).ToString(), false);
                        cq.AddInsertQuery("DiscountMoney", "0", false);
                        // An ExpireDate of -1 is stored as an ExpirePeriod of 0; other values are
                        // stored as read.
                        int nDays = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ExpireDate"], 0);
                        if (nDays == -1)
                            nDays = 0;
                        cq.AddInsertQuery("ExpirePeriod", nDays.ToString(), false);
                        cq.AddInsertQuery("IsAccum", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["IsAccum"], 0).ToString(), false);
                        // Every plan is buyable with no proportional deduction.
                        cq.AddInsertQuery("Buyable", "1", false);
                        cq.AddInsertQuery("PropDeductMoney", "0", false);

                        //쿠폰 사용 매장 지정(기존 1,2번 카운터만 사용함)
                        string strValues = "1,2";
                        // Every ticket is shown in areas 1 and 2.
                        cq.AddInsertQuery("ViewArea", ExtensionMethod.Qstr(strValues), false);

                        strValues = "";
                        //키오스크결제방법
                        // SaleType = 0 > Card & Cash // SaleType = 1 > Cash // SaleType = 2 > Card
                        int nSaleType = ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["SaleType"], 0);
                        // SaleType 0, 1 and 2 become the method lists "1,2", "1" and "2". Any
                        // other value leaves an empty list.
                        if ( nSaleType == 0)
                        {
                            strValues = "1,2";
                        }
                        else if (nSaleType == 1)
                        {
                            strValues = "1";
                        }
                        else if (nSaleType == 2)
                        {
                            strValues = "2";
                        }
                        cq.AddInsertQuery("KioskPayMethod", ExtensionMethod.Qstr(strValues), false);
                        // Goods and usage-time restrictions are off for every converted plan, so
                        // npl_ticket_usage_time stays empty after the delete above.
                        cq.AddInsertQuery("UseGoods", "0", false);
                        cq.AddInsertQuery("orderBy", nCPNo.ToString(), false);
                        cq.AddInsertQuery("UseUsage", "0", false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                        //----- 회원등급 
                        strTable = "FixPaymentGrade => npl_ticket_member_grade";
                        // Grade links for this plan: only grade rows with UseFlag 1 for the
                        // resolved type and plan number are copied.
                        sSql = "Select CpType, CpNo, GradeNo From FixPaymentGrade";
                        sSql += " Where CpType = " + nCpType;
                        sSql += "     And CpNo = " + nCouponTypeNo;
                        sSql += "     And UseFlag = 1";
                        DataSet mid = new DataSet();

                        MyDbConn.GetSelectQuery(sSql, mid);
                        if (mid.Tables[0].Rows.Count > 0)
                        {
                            int nGradeNo = 0;
                            for (int nGubun = 0; nGubun < mid.Tables[0].Rows.Count; nGubun++)
                            {
                                // Grade 1 keeps its number while every other grade gains one,
                                // matching the member grade shift: 1 stays 1, 2 becomes 3, 3
                                // becomes 4. A NULL grade defaults to 1.
                                nGradeNo = ExtensionMethod.NullVal(mid.Tables[0].Rows[nGubun]["GradeNo"], 1);
                                if (nGradeNo != 1)
                                { nGradeNo++; }
                                
                                sSql = "";
                                cq.RemoveQuery();
                                cq.TableName = "npl_ticket_member_grade";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("TicketNo", nCPNo.ToString(), false);
                                cq.AddInsertQuery("MemGradeNo", nGradeNo.ToString(), false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                                cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);

                            }
                        }


                    }

                }
                ds.Dispose();
                //----------------------------------------------------------------------
                //적립금 요금제 변환
                strTable = "CouponPublishLog => npl_sales_ticket";
                
                // Member details for the prepaid balance rows, refilled for each row from
                // MemberInfo.
                string strGradeNm = "";
                int nMNo = 0, nGNo = 0;
                string strMemName = "";
                string strVisitKey = "";
                // Two ways of valuing unused prepaid time, both grouped per member over open
                // records (Complete below 2) with GradeNo above 1.
                if (m_nTimeMoney == -1)
                {
                    sSql = " Select ";
                    sSql += "     MemNo, Sum(CouponTime + ServiceTime - UseTime) as RemainTime, ";
                    // Proportional value: remaining time over total time, rounded to two decimals,
                    // times all money paid. With 600 minutes bought, 150 used and 10000 paid,
                    // 450/600 = 0.75 and the value is 7500. Card and other payment amounts count
                    // as 0 when NULL.
                    sSql += "     ROUND(CAST(Sum(CouponTime + ServiceTime - UseTime) AS FLOAT) / Sum(CouponTime + ServiceTime), 2) * Sum(CouponMoney + Isnull(CardMoney, 0) + Isnull(AlvafenPayMoney, 0)) as TicketMoney ";
                    sSql += " from CouponPublishLog ";
                    sSql += " Where GradeNo > 1 ";
                    sSql += "     and Complete < 2 ";
                    sSql += " group by MemNo ";
                } else
                {
                    sSql = " SELECT ";
                    sSql += "     MemNo, ";
                    sSql += "     SUM(CouponTime + ServiceTime - UseTime) RemainTime, ";
                    // Rate-based value: remaining minutes / 60 times m_nTimeMoney, rounded down to
                    // a multiple of 10. With 100 minutes left at a rate of 1000: 100/60*1000 =
                    // 1666.67, divided by 10 = 166.67, floored to 166, times 10 = 1660.
                    sSql += "     FLOOR(SUM(CouponTime + ServiceTime - UseTime) / 60.0 * " + m_nTimeMoney + " / 10.0) * 10 AS TicketMoney ";
                    sSql += " FROM CouponPublishLog ";
                    sSql += " WHERE Complete < 2 ";
                    sSql += "     AND GradeNo > 1 ";
                    sSql += " GROUP BY MemNo ";
                }
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_sales_ticket ";
                    // Existing prepaid rows are replaced only when some member has open balance
                    // records.
                    MyMDBConn.ExeCuteQuery(sSql);

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        // Each balance is matched to its member again. With no matching MemberInfo
                        // row the balance is skipped by the continue below.
                        sSql = "Select MemNo, MemName, GradeNo From MemberInfo ";
                        sSql += " Where MemNo = " + ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0);

                        DataSet sds = new DataSet();
                        MyDbConn.GetSelectQuery(sSql, sds);
                        if (sds.Tables[0].Rows.Count > 0)
                        {
                            // The grade name is looked up with the source grade number, while the
                            // stored GradeNo below is shifted by one.
                            strGradeNm = MyDBFunc.GetGradeName(ExtensionMethod.NullVal(sds.Tables[0].Rows[0]["GradeNo"], 0));
                            nMNo = ExtensionMethod.NullVal(sds.Tables[0].Rows[0]["MemNo"], 0);
                            strMemName = ExtensionMethod.NullVal(sds.Tables[0].Rows[0]["MemName"], "");
                            nGNo = ExtensionMethod.NullVal(sds.Tables[0].Rows[0]["GradeNo"], 0);
                        }
                        else
                        {
                            sds.Dispose();
                            continue;
                        }
                        sds.Dispose();

                        // A fresh builder per balance row; RemoveQuery further down still clears
                        // it.
                        cq = new ClsMakeQuery();

                        // Draws a key from GetTicketKey using the row index modulo 1000, and draws
                        // again while DuplicateTicKeyKey reports the key as taken, for at most
                        // four draws. The fourth key is used whatever its check returns. The same
                        // key is stored as both TicketKey and VisitKey.
                        strVisitKey = MyDBFunc.GetTicketKey(nCnt % 1000);
                        if (MyDBFunc.DuplicateTicKeyKey(strVisitKey))
                        {
                            strVisitKey = MyDBFunc.GetTicketKey(nCnt % 1000);
                            if (MyDBFunc.DuplicateTicKeyKey(strVisitKey))
                            {
                                strVisitKey = MyDBFunc.GetTicketKey(nCnt % 1000);
                                if (MyDBFunc.DuplicateTicKeyKey(strVisitKey))
                                {
                                    strVisitKey = MyDBFunc.GetTicketKey(nCnt % 1000);
                                    MyDBFunc.DuplicateTicKeyKey(strVisitKey);
                                }
                            }
                        }

                        cq.RemoveQuery();
                        cq.TableName = "npl_sales_ticket";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("TicketKey", ExtensionMethod.Qstr(strVisitKey), false);
                        cq.AddInsertQuery("VisitKey", ExtensionMethod.Qstr(strVisitKey), false);
                        cq.AddInsertQuery("PcNo", "0", false);
                        // MemNo goes through the builder overload without the false flag.
                        cq.AddInsertQuery("MemNo", nMNo);
                        cq.AddInsertQuery("MemName", ExtensionMethod.Qstr(strMemName), false);
                        // The grade number is shifted by one as for members, and the name belongs
                        // to the source grade number.
                        cq.AddInsertQuery("GradeNo", (nGNo+1).ToString(), false);
                        cq.AddInsertQuery("GradeName", ExtensionMethod.Qstr(strGradeNm), false);
                        // Every balance becomes ticket number 99999 of type 3 with a fixed name,
                        // which keeps it apart from the plans numbered from 1.
                        cq.AddInsertQuery("TicketNo", "99999", false);
                        cq.AddInsertQuery("TicketType", "3", false);
                        cq.AddInsertQuery("TicketName", ExtensionMethod.Qstr("관리자요금"), false);
                        // Available and remaining time both hold the unused minutes computed
                        // above.
                        cq.AddInsertQuery("AvailTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["RemainTime"], 0).ToString(), false);
                        cq.AddInsertQuery("TicketMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TicketMoney"], 0).ToString(), false);
                        cq.AddInsertQuery("RemainTime", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["RemainTime"], 0).ToString(), false);

                        // Balances are stored as accumulating and buyable, with goods and usage
                        // restrictions off.
                        cq.AddInsertQuery("IsAccum", "1", false);
                        cq.AddInsertQuery("Buyable", "1", false);
                        // PropDeductMoney is the same computed value as TicketMoney.
                        cq.AddInsertQuery("PropDeductMoney", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["TicketMoney"], 0).ToString(), false);
                        cq.AddInsertQuery("UseGoods", "0", false);
                        cq.AddInsertQuery("UseUsage", "0", false);

                        cq.AddInsertQuery("Status", "0", false);
                        // Status and payment type start at 0, and the selling shop is this shop.
                        cq.AddInsertQuery("PaymentType", "0", false);
                        cq.AddInsertQuery("SalesShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        // A fixed far-future expiry is written for every balance.
                        cq.AddInsertQuery("ExpireDate", MyCmm.QStr("2099-12-31 23:59:59"), false);
                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                        MyCmm.GetProcessForm().WriteProcessCaption("요금제 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }


                //----------------------------------------------------------------------
                strTable = "PaymentOption, CounterOption) - npl_paid_default";
                // 유료게임 옵션 정보
                sSql = "Delete From npl_paid_default ";
                // This delete and insert run unconditionally, unlike the table sections, so
                // npl_paid_default always ends up with one row for the shop.
                MyMDBConn.ExeCuteQuery(sSql);
                cq = new ClsMakeQuery();
                cq.RemoveQuery();
                cq.TableName = "npl_paid_default";
                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                // Each value pair follows one rule: when the flag setting is "1" the companion
                // value setting is written, otherwise 0. A MaxServiceTime flag of "1" with a value
                // setting of 30 writes 30.
                cq.AddInsertQuery("DeductTime", MyDBFunc.GetDbProfile("MemberFixLogin", "0") == "1" ? MyDBFunc.GetDbProfile("MemberFixMinTime", "0") : "0", false);
                // DeductNotice copies BaseTimePopup as is, with no flag check.
                cq.AddInsertQuery("DeductNotice", MyDBFunc.GetDbProfile("BaseTimePopup", "0"), false);
                cq.AddInsertQuery("MaxServiceTime", MyDBFunc.GetDbProfile("MaxServiceTime", "0") == "1" ? MyDBFunc.GetDbProfile("MaxServiceTimeValue", "0") : "0", false);
                cq.AddInsertQuery("MaxFreeStart", MyDBFunc.GetDbProfile("MaxFreeMember", "0") == "1" ? MyDBFunc.GetDbProfile("MaxFreeMemberCnt", "0") : "0", false);
                cq.AddInsertQuery("CancelTime", MyDBFunc.GetDbProfile("CalcCancelTime", "0") == "1" ? MyDBFunc.GetDbProfile("CalcCancelTimeValue", "0") : "0", false);
                cq.AddInsertQuery("PrePaidExpire", MyDBFunc.GetDbProfile("FixRemainTime", "0") == "1" ? MyDBFunc.GetDbProfile("FixRemainTimeValue", "0") : "0", false);

                sSql = cq.MakeInsertQuery();
                MyMDBConn.ExeCuteQuery(sSql);

            }
            catch (Exception ex)
            {
                // Third-stage failure; the label tells whether tickets, grade links, balances or
                // defaults were being written.
                sMsg = "요금제 컨버팅 중 오류 - " + strTable + ": [" + ex.Message + "]";
                return false;
            }

            //----------------------------------------------------------------------
            try
            {
                // Fourth stage: the paid game group, paid games, game lists and the paid game
                // defaults.
                MyCmm.GetProcessForm().WriteProcessCaption("유료게임 변환중", 70);

                strTable = "FeeGameCheck => npl_paid_game_group , 넥슨 게임 그룹화 필요 FeeGameCheck => npl_paid_game_group(유료게임 게임 그룹에 등록 시켜줌)";

                string sNexonGameIds = "";

                // When the section-qualified group duplicate count is above 0, every game in
                // FeeGameCheck is put in paid game group 1 and its ID is collected for use below.
                // int.Parse throws on non-numeric text.
                if (int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "NexonFeeGameDupCount", "0")) > 0)
                {

                    sSql = "Select GameID, ProgramName, ProcessName " +
                        " from FeeGameCheck ";
                    DataSet ds1 = new DataSet();
                    MyDbConn.GetSelectQuery(sSql, ds1);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        // 기존 npl fee game group 데이터 삭제
                        sSql = "Delete From npl_paid_game_group ";
                        MyMDBConn.ExeCuteQuery(sSql);

                        cq = new ClsMakeQuery();

                        cq.RemoveQuery();
                        cq.TableName = "npl_paid_game_group";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("GroupNo", "1", false);
                        cq.AddInsertQuery("GroupName", ExtensionMethod.Qstr("넥슨게임"), false);
                        // PaidGameCount is the number of FeeGameCheck rows, and DuplExeCount is
                        // the same setting tested above.
                        cq.AddInsertQuery("PaidGameCount", ds1.Tables[0].Rows.Count.ToString(), false);
                        cq.AddInsertQuery("DuplExeCount", MyDBFunc.GetDbProfile("PaymentOption", "NexonFeeGameDupCount", "0"), false);
                        cq.AddInsertQuery("DeductOnlyOne", "1", false);
                        // The group is written with DeductOnlyOne 1 and IsUse 0.
                        cq.AddInsertQuery("IsUse", "0", false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        cq.AddInsertQuery("OrderBy", "1", false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                        for (int nCnt = 0; nCnt < ds1.Tables[0].Rows.Count; nCnt++)
                        {
                            // IDs are joined with a trailing comma: 12 and 40 give "12,40,", which
                            // Split later turns into 12, 40 and an empty entry.
                            sNexonGameIds += MyCmm.NullVal(ds1.Tables[0].Rows[nCnt]["GameID"], "0");
                            sNexonGameIds += ",";
                        }
                    }
                    ds1.Dispose();
                }
                
                strTable = "FeeGameInfo => npl_paid_game";
                sSql = "Select GameID, ProgramName, ProcessName, Caption, ClassName, CheckType, PayType, RegDate, " +
                    " BaseTime, MultiFlag, MultiCount, OnePay, OnePayCount, PrivateSetting from FeeGameInfo ";
                DataSet ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_paid_game ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    // 설정 값 가져오기(Default)
                    bool bUseNexon = false;
                    bool bNexon = false;
                    // Defaults used when no shop-wide setting applies: 60 for the base time and 0
                    // for the money.
                    int nBaseTime = 60;
                    int nPaidMoney = 0;
                    bool bSetInfo = false;
                    // A non-empty ID list switches the group on. If the group option is 1, base
                    // time and money come from the group settings and bSetInfo stays false, so
                    // games outside the group use their own values. Otherwise, as with no list, a
                    // FeeGameApartCharge of 3 sets bSetInfo with shop-wide values.
                    if (sNexonGameIds.Length > 0)
                    {
                        bUseNexon = true;
                        bNexon = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "NexonOption", "0")) == 1;
                        if (bNexon)
                        {
                            nBaseTime = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "NexonFeegameBaseTime", "0"));
                            nPaidMoney = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "NexonFeeGameTimeMoney", "0"));
                        }
                        else
                        {
                            if (int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameApartCharge", "0")) == 3)
                            {
                                bSetInfo = true;
                                nBaseTime = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameBaseTime", "0"));
                                nPaidMoney = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameTimeMoney", "0"));
                            }
                        }
                    }
                    else
                    {
                        if (int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameApartCharge", "0")) == 3)
                        {
                            bSetInfo = true;
                            nBaseTime = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameBaseTime", "0"));
                            nPaidMoney = int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameTimeMoney", "0"));
                        }
                    }

                    string sGameId = "";
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_paid_game";
                        
                        // NULL GameIDs fall back to "0".
                        sGameId = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GameID"], "0");
                        int nRegType = 1;
                        // IDs above 3000 are shifted by 7000 and marked RegType 2, so 3005 is
                        // stored as 10005. Smaller IDs keep RegType 1.
                        if ( int.Parse(sGameId) > 3000)
                        {
                            sGameId = (int.Parse(sGameId) + 7000).ToString();
                            nRegType = 2;
                        }
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("GameID", sGameId, false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"], "")), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"], "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ClassName"], "")), false);
                        // DeductUnit is the section-qualified FeeGameTimeMoney setting, or 100
                        // when that setting is 0.
                        cq.AddInsertQuery("DeductUnit", (int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameTimeMoney", "0")) != 0 ? int.Parse(MyDBFunc.GetDbProfile("PaymentOption", "FeeGameTimeMoney", "0")) : 100).ToString(), false);

                        // Group membership is tested with the unshifted source GameID, so shifted
                        // games still match the collected IDs.
                        if (bUseNexon && bNexon &&
                            sNexonGameIds.Split(',').Contains(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GameID"], "0")))
                        {
                            // Group games take the group money and base time and the group's
                            // duplicate count, with DeductOnlyOne 1 and GroupNo 1.
                            cq.AddInsertQuery("PaidMoney", nPaidMoney.ToString(), false);
                            cq.AddInsertQuery("DeductInfo", nBaseTime.ToString(), false);
                            cq.AddInsertQuery("DuplExeCount", MyDBFunc.GetDbProfile("PaymentOption", "NexonFeeGameDupCount", "0"), false);
                            cq.AddInsertQuery("DeductOnlyOne", "1", false);
                            cq.AddInsertQuery("GroupNo", "1", false);
                            cq.AddInsertQuery("RegType", nRegType.ToString(), false);
                        } else
                        {
                            // Outside the group, shop-wide values apply when bSetInfo is set.
                            // Otherwise each game's own TimeMoney from FeeGamePayment (0 when
                            // absent) and its own BaseTime are used.
                            if ( bSetInfo)
                            {
                                cq.AddInsertQuery("PaidMoney", nPaidMoney.ToString(), false);
                                cq.AddInsertQuery("DeductInfo", nBaseTime.ToString(), false);
                                // DuplExeCount takes OnePayCount when it is non-zero, otherwise
                                // the FeeGameUseTwinID setting from the payment section.
                                cq.AddInsertQuery("DuplExeCount", (ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePayCount"],0) != 0 ? ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePayCount"], 0).ToString() : MyDBFunc.GetDbProfile("PaymentOption", "FeeGameUseTwinID", "0")), false);
                                cq.AddInsertQuery("DeductOnlyOne", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePay"],0).ToString(), false);
                                cq.AddInsertQuery("RegType", nRegType.ToString(), false);
                            }
                            else
                            {
                                sSql = "Select GameID, TimeMoney from FeeGamePayment";
                                sSql += " Where GameID = " + MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GameID"], "0");
                                DataSet mds = new DataSet();
                                MyDbConn.GetSelectQuery(sSql, mds);
                                int nFeeGameTimeMoney = 0;
                                if (mds.Tables[0].Rows.Count > 0)
                                {
                                    nFeeGameTimeMoney = ExtensionMethod.NullVal(mds.Tables[0].Rows[0]["TimeMoney"], 0);
                                }
                                mds.Dispose();
                            
                                cq.AddInsertQuery("PaidMoney", nFeeGameTimeMoney.ToString(), false);
                                cq.AddInsertQuery("DeductInfo", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["BaseTime"], 0).ToString(), false);
                                cq.AddInsertQuery("DuplExeCount", (ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePayCount"],0) != 0 ? ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePayCount"], 0).ToString() : MyDBFunc.GetDbProfile("PaymentOption", "FeeGameUseTwinID", "0")), false);
                                cq.AddInsertQuery("DeductOnlyOne", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["OnePay"],0).ToString(), false);
                                cq.AddInsertQuery("RegType", nRegType.ToString(), false);
                            }
                        }

                        // CheckType is read as text, and its second and third characters become
                        // CaptionUseType and CNUseType, so "101" gives 0 and 1. NULL falls back to
                        // "100", giving 0 and 0. Text shorter than three characters makes
                        // Substring throw, which ends the stage.
                        cq.AddInsertQuery("CaptionUseType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], "100").Substring(1, 1), false);
                        cq.AddInsertQuery("CNUseType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], "100").Substring(2, 1), false);
                        // OrderBy follows read order starting at 1.
                        cq.AddInsertQuery("OrderBy", (nCnt+1).ToString(), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        // The caption prefix differs per game list, numbered 1 to 4 across these
                        // sections.
                        MyCmm.GetProcessForm().WriteProcessCaption("게임정보1 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "DisMetric => npl_dis_metric";
                // Exception-list games are copied field for field, keeping their IDs.
                sSql = "Select ID, ProcessName, ProgramName, Caption, DIR, CN, CheckType, NewCheckType from DisMetric ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_dis_metric ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_dis_metric";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("ID", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ID"], "0").ToString(), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"], "")), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"], "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        cq.AddInsertQuery("Dir", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["DIR"], "")), false);
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["CN"], "")), false);
                        cq.AddInsertQuery("CheckType", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], ""), false);
                        cq.AddInsertQuery("NewCheckType", ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["NewCheckType"], ""), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        MyCmm.GetProcessForm().WriteProcessCaption("게임정보2 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "Metric => npl_metric";
                // Metric rows keep their IDs. Text columns are quoted and numeric ones passed
                // bare, with PMT falling back to 1 and the other numbers to 0.
                sSql = "Select ID, ProcessName, ProgramName, Caption, UseTime, CN, CheckType, Dir, CC, PU, UP, PMT, EPTYPE, NewCheckType, GameType from Metric ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_metric ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_metric";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("ID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ID"], "0"), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"].ToString(), "")), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"].ToString(), "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Caption"].ToString(), "")), false);
                        cq.AddInsertQuery("UseTime", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UseTime"], "0"), false);
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CN"].ToString(), "")), false);
                        cq.AddInsertQuery("CheckType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], "0"), false);
                        cq.AddInsertQuery("Dir", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["DIR"], "")), false);
                        cq.AddInsertQuery("CC", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CC"], "0"), false);
                        cq.AddInsertQuery("PU", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["PU"], "")), false);
                        cq.AddInsertQuery("UP", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UP"], "0"), false);
                        cq.AddInsertQuery("PMT", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["PMT"], "1"), false);
                        cq.AddInsertQuery("EPTYPE", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["EPTYPE"], "0"), false);
                        cq.AddInsertQuery("NewCheckType", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["NewCheckType"].ToString(), "")), false);
                        cq.AddInsertQuery("GameType", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GameType"].ToString(), "")), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        MyCmm.GetProcessForm().WriteProcessCaption("게임정보3 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "AlvafenGameList => npl_paid_game_recommend";
                // Recommended paid games are copied field for field, keeping their IDs.
                sSql = "Select ID, Caption, CC, CheckType, CN, Dir, ProcessName, ProgramName, UseTime, NewCheckType from AlvafenGameList ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_paid_game_recommend ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_paid_game_recommend";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("ID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ID"], "0"), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        cq.AddInsertQuery("CC", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CC"], "0"), false);
                        cq.AddInsertQuery("CheckType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CheckType"], "0"), false);
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CN"], "")), false);
                        cq.AddInsertQuery("Dir", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["DIR"], "")), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"], "")), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"], "")), false);
                        cq.AddInsertQuery("UseTime", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UseTime"], "0"), false);
                        cq.AddInsertQuery("NewCheckType", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["NewCheckType"], "")), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        MyCmm.GetProcessForm().WriteProcessCaption("게임정보4 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                        
                    }
                }
                ds.Dispose();
                // ==============
                //기존 데이터 삭제
                sSql = "Delete From npl_paid_game_default ";
                // Unconditional replacement of the paid game defaults, as with npl_paid_default,
                // so the row exists even with empty source lists.
                MyMDBConn.ExeCuteQuery(sSql);

                // FeeGameApartCharge maps to two target fields. 0 gives DeductType 0 and
                // ExceptSameGame 1; 1 gives 0 and 0; 2 gives DeductType 1 and ExceptSameGame 0.
                // Any other value, such as 3, goes to DeductType unchanged with ExceptSameGame 0.
                int nConvType = int.Parse(MyDBFunc.GetDbProfile("FeeGameApartCharge", "0"));
                
                int nDeductType = 0;
                if (nConvType == 0)
                { 
                    nDeductType = 1;
                    nConvType = 0;
                }
                else if (nConvType == 1)
                {
                    nDeductType = 0;
                    nConvType = 0;
                }
                else if (nConvType == 2)
                {
                    nDeductType = 0; 
                    nConvType = 1;
                }

                // AnotherGameCount is the FeeGameUseTwinIDValue setting only when FeeGameUseTwinID
                // is "1"; otherwise it is 0.
                int nUseTime2 = 0;
                if ( MyDBFunc.GetDbProfile("FeeGameUseTwinID", "0") == "1" )
                {
                    nUseTime2 = int.Parse(MyDBFunc.GetDbProfile("FeeGameUseTwinIDValue", "0"));
                }
                int nUseTwoMessage = int.Parse(MyDBFunc.GetDbProfile("FeeGameTwinIDMsgFalg", "0"));

                // DeductInfo holds FeeGameMinusPrepayTime only when FeeGameMinusPrepayValue is 1;
                // otherwise it is 0.
                int nPrepayValue = int.Parse(MyDBFunc.GetDbProfile("FeeGameMinusPrepayValue", "0"));
                int nMinusPrepayTime = 0;
                if (nPrepayValue == 1)
                {
                    nMinusPrepayTime = int.Parse(MyDBFunc.GetDbProfile("FeeGameMinusPrepayTime", "0"));
                }
                // DeductUnit comes from FeeGameUnitMoney, with 10 as the default.
                int nDeductMin = int.Parse(MyDBFunc.GetDbProfile("FeeGameUnitMoney", "10"));
                // Reuses the builder left by the last list section; RemoveQuery resets it.
                cq.RemoveQuery();
                cq.TableName = "npl_paid_game_default";
                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                cq.AddInsertQuery("DeductType", nConvType.ToString(), false);
                cq.AddInsertQuery("DeductInfo", nMinusPrepayTime.ToString(), false);
                cq.AddInsertQuery("DeductUnit", nDeductMin.ToString(), false);
                cq.AddInsertQuery("ExceptSameGame", nDeductType.ToString(), false);
                cq.AddInsertQuery("AnotherGameCount", nUseTime2.ToString(), false);
                cq.AddInsertQuery("IsDenyMessage", nUseTwoMessage.ToString(), false);
                cq.AddInsertQuery("ModifyAdmin", ExtensionMethod.Qstr("사장님"), false);

                sSql = cq.MakeInsertQuery();
                MyMDBConn.ExeCuteQuery(sSql);
            }
            catch (Exception ex)
            {
                // Fourth-stage failure; earlier stages' rows stay in the target.
                sMsg = "유료게임 컨버팅 중 오류 - " + strTable + ": [" + ex.Message + "]";
                return false;
            }
            try
            {
                // Fifth stage: goods, sets, categories, recommendations, options, rest times,
                // unattended-sale windows and order lists.
                MyCmm.GetProcessForm().WriteProcessCaption("상품정보 변환중", 90);
                strTable = "MenuGoodsInfo => npl_goods";
                sSql = "Select GoodsNo,GoodsName,GoodsBarCode,GoodsPrice,GoodsCount,TotSaleCount,TotSalePrice,RegDate,EditDate,SortNum,GoodsCate,GoodsCateName,BaseCount,BaseUnitCount,BaseFlag,SaleFlag,";
                sSql += "     Detail,GoodsBasePrice,SetFlag,BoxUnitCount,BaseDisplayCount,DisplayCount,AdminID,MetricID,ImageURL,CounterSaleFlag,POSPrinterUseFlag,Character1,Character2,TotalFlag,OptionCode1,";
                sSql += "     OptionCode2,OptionCode3,ServiceTime,StockCheck,OptionCode1Use,OptionCode2Use,OptionCode3Use,OptionFlag,RecommendGoodsUse,SoldOutFlag,ShowTime,ShowDay,ShowType ";
                sSql += " from MenuGoodsInfo ";

                DataSet ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_goods ";
                    MyMDBConn.ExeCuteQuery(sSql);

                    // Option links and sale times are cleared together with the goods, because
                    // each goods row inserts its own links below.
                    sSql = "Delete From npl_goods_option_select ";
                    MyMDBConn.ExeCuteQuery(sSql);

                    sSql = "Delete From npl_goods_saletime ";
                    MyMDBConn.ExeCuteQuery(sSql);

                    cq = new ClsMakeQuery();



                    for (int nCnt1 = 0; nCnt1 < ds.Tables[0].Rows.Count; nCnt1++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // GoodsNo passes through int.Parse, so a NULL number ends the stage.
                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt1]["GoodsNo"].ToString()), "0"), false);
                        //상품 타입
                        int nGoodsType = 0; //단품구분
                        int nToolType = 1; // 상품타입
                        // Goods type: OptionFlag 1 gives 2, otherwise SetFlag 1 gives 3, otherwise
                        // 1. An option item that is also a set is therefore stored as 2.
                        int nOptionFlag = MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt1]["OptionFlag"].ToString()), 0);
                        nGoodsType = MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt1]["SetFlag"].ToString()), 0);
                        if (nOptionFlag == 1)
                        {
                            nToolType = 2;
                        }
                        else
                        {
                            if (nGoodsType == 1)
                            { nToolType = 3; }
                        }
                        cq.AddInsertQuery("GoodsType", nToolType.ToString(), false);
                        cq.AddInsertQuery("GoodsName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsName"], "")), false);
                        // The category number and name are copied onto each goods row as well as
                        // into npl_goods_category below.
                        cq.AddInsertQuery("CategoryNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsCate"].ToString(), "0"), false);
                        cq.AddInsertQuery("CategoryName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsCateName"], "")), false);
                        //상품 속성
                        int nGoodsCharecter = 0;
                        // Character1 values 1 to 5 map to 2, 3, 5, 4 and 1; any other value is
                        // stored as 0.
                        int nGoodsChar = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["Character1"], 0);
                        if (nGoodsChar == 1) { nGoodsCharecter = 2; }  // 음식
                        else if (nGoodsChar == 2) { nGoodsCharecter = 3; } // 음료
                        else if (nGoodsChar == 3) { nGoodsCharecter = 5; } // 간식
                        else if (nGoodsChar == 4) { nGoodsCharecter = 4; } // 식사
                        else if (nGoodsChar == 5) { nGoodsCharecter = 1; } // 기타

                        cq.AddInsertQuery("GoodsCharacter", nGoodsCharecter.ToString(), false);
                        // GoodsMoney is passed as a number through the builder overload without
                        // the false flag.
                        cq.AddInsertQuery("GoodsMoney", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsPrice"], 0));
                        cq.AddInsertQuery("Barcode", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsBarCode"], "")), false);
                        cq.AddInsertQuery("IsSale", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["SaleFlag"], "0"), false);
                        //판매지점
                        int nSaleCounter = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["CounterSaleFlag"], 0);        // 계산대 0/1
                        int nSaleClient = 0;
                        int nSaleKiosk = 0;
                        // CounterSaleFlag 0 writes counter 0 with client and kiosk 1. Flag 1
                        // writes counter 1 with client and kiosk 0.
                        if (nSaleCounter == 0) { nSaleClient = 1; nSaleKiosk = 1; }
                        cq.AddInsertQuery("IsSaleCounter", nSaleCounter.ToString(), false);
                        cq.AddInsertQuery("IsSaleClient", nSaleClient.ToString(), false);
                        cq.AddInsertQuery("IsSaleKiosk", nSaleKiosk.ToString(), false);
                        // StockCheck is inverted: "0" becomes 1 and any other text 0.
                        cq.AddInsertQuery("IsStockCheck", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["StockCheck"], "0") == "0" ? "1" : "0", false);
                        cq.AddInsertQuery("GoodsCount", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsCount"], "0"), false);
                        cq.AddInsertQuery("DisplayCount", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["DisplayCount"], "0"), false);
                        // OrgGoodsMoney repeats GoodsPrice, so original and current price start
                        // equal.
                        cq.AddInsertQuery("OrgGoodsMoney", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsPrice"], "0"), false);
                        cq.AddInsertQuery("IsSoldOut", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["SoldOutFlag"], "0"), false);
                        cq.AddInsertQuery("IsPOSPrinter", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["POSPrinterUseFlag"], "0"), false);

                        int nOptionFlag2 = 0;

                        int nOptionCode1 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode1"], 0);
                        int nOptionCodeV1 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode1Use"], 0);

                        int nOptionCode2 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode2"], 0);
                        int nOptionCodeV2 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode2Use"], 0);

                        int nOptionCode3 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode3"], 0);
                        int nOptionCodeV3 = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["OptionCode3Use"], 0);

                        // IsOption is 1 when at least one of the three option codes is above 0
                        // with its use flag set to 1. The same three conditions decide which
                        // option links are inserted below.
                        nOptionFlag2 = ((nOptionCode1 > 0 && nOptionCodeV1 == 1) || (nOptionCode2 > 0 && nOptionCodeV2 == 1) || (nOptionCode3 > 0 && nOptionCodeV3 == 1)) ? 1 : 0;

                        cq.AddInsertQuery("IsOption", nOptionFlag2.ToString(), false);

                        // Weekday and time sale limits start off; the sale-time rows inserted
                        // below are empty.
                        cq.AddInsertQuery("IsSaleWeekday", "0", false);
                        cq.AddInsertQuery("IsSaleTime", "0", false);
                        cq.AddInsertQuery("Detail", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["Detail"], "")), false);
                        cq.AddInsertQuery("ImageURL", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["ImageURL"], "")), false);
                        cq.AddInsertQuery("MetricID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["MetricID"], "0"), false);

                        // RegDate and EditDate are cast to DateTime, so a NULL in either raises
                        // InvalidCastException and ends the stage with the goods label.
                        DateTime argDate = (DateTime)ds.Tables[0].Rows[nCnt1]["RegDate"];                                                
                        var sregDate = $"{argDate:yyyy-MM-dd HH:mm:ss}";
                        cq.AddInsertQuery("RegDate", ExtensionMethod.Qstr(sregDate), false);

                        argDate = (DateTime)ds.Tables[0].Rows[nCnt1]["EditDate"];
                        var seditDate = $"{argDate:yyyy-MM-dd HH:mm:ss}";
                        cq.AddInsertQuery("ModDate", ExtensionMethod.Qstr(seditDate), false);

                        // RegAdmin is the source AdminID rather than the fixed label used
                        // elsewhere.
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["AdminID"], "")), false);
                        // OrderBy keeps the source sort number, and OrderBy2 starts at 0.
                        cq.AddInsertQuery("OrderBy", MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["SortNum"], "0"), false);
                        cq.AddInsertQuery("OrderBy2", "0", false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                        //npl_goods_option_selects
                        int nGoodsNo = MyCmm.NullVal(ds.Tables[0].Rows[nCnt1]["GoodsNo"], 0);

                        // One npl_goods_option_select row per active option code, so at most three
                        // per goods item.
                        if (nOptionFlag2 == 1 )
                        {
                            // 옵션
                            if ( nOptionCode1 > 0 && nOptionCodeV1 == 1)
                            {
                                cq.RemoveQuery();
                                cq.TableName = "npl_goods_option_select";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("GoodsNo", nGoodsNo.ToString(), false);
                                cq.AddInsertQuery("OptionNo", nOptionCode1.ToString(), false);
                                cq.AddInsertQuery("IsDelete", "0", false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                            }
                            if (nOptionCode2 > 0 && nOptionCodeV2 == 1)
                            {
                                cq.RemoveQuery();
                                cq.TableName = "npl_goods_option_select";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("GoodsNo", nGoodsNo.ToString(), false);
                                cq.AddInsertQuery("OptionNo", nOptionCode2.ToString(), false);
                                cq.AddInsertQuery("IsDelete", "0", false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                            }
                            if (nOptionCode3 > 0 && nOptionCodeV3 == 1)
                            {
                                cq.RemoveQuery();
                                cq.TableName = "npl_goods_option_select";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("GoodsNo", nGoodsNo.ToString(), false);
                                cq.AddInsertQuery("OptionNo", nOptionCode3.ToString(), false);
                                cq.AddInsertQuery("IsDelete", "0", false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                            }
                        }

                        //npl_goods_saletimes

                        for (int nSaleGubun = 0; nSaleGubun < 2; nSaleGubun++)
                        {
                            // Two sale-time rows per item, SaleType 0 and 1, each with an empty
                            // SaleValue.
                            cq.RemoveQuery();
                            cq.TableName = "npl_goods_saletime";
                            cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                            cq.AddInsertQuery("GoodsNo", nGoodsNo.ToString(), false);
                            cq.AddInsertQuery("SaleType", nSaleGubun.ToString(), false);
                            cq.AddInsertQuery("SaleValue", ExtensionMethod.Qstr(""), false);
                            cq.AddInsertQuery("IsDelete", "0", false);
                            cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                            sSql = cq.MakeInsertQuery();
                            MyMDBConn.ExeCuteQuery(sSql);
                        }
                        MyCmm.GetProcessForm().WriteProcessCaption("상품정보 변환중 (" + (nCnt1 + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }

                    //기본 이미지 C/S 변경
                    sSql = " UPDATE npl_goods ";
                    // After all goods are in, one update rewrites a fixed host prefix in every
                    // ImageUrl to another host, leaving the rest of each URL unchanged. It runs
                    // only when goods were converted.
                    sSql += " SET ImageUrl = REPLACE(ImageUrl, 'http://file.legacy-files.example', 'https://file.current-files.example') ";
                    MyMDBConn.ExeCuteQuery(sSql);

                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "MenuGoodsSetInfo => npl_goods_set_product";
                // Set components: PGoodsNo is the set and SetGoodsNo the item inside it.
                sSql = "Select PGoodsNo, SetOrderIDX, SetGoodsNo, GoodsPrice From MenuGoodsSetInfo ";

                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_goods_set_product ";
                    MyMDBConn.ExeCuteQuery(sSql);

                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_set_product";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("SetGoodsNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["PGoodsNo"], "0"), false);
                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["SetGoodsNo"], "0"), false);
                        cq.AddInsertQuery("GoodsMoney", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsPrice"], "0"), false);
                        // Each component is stored with count 1, whatever the source held.
                        cq.AddInsertQuery("GoodsCount", "1", false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "GoodsCate => npl_goods_category";
                // Categories keep their source numbers, names and sort order, and are all exposed.
                sSql = "Select GoodsCate, GoodsCateName, SortNum from GoodsCate ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    //기존 데이터 삭제
                    sSql = "Delete From npl_goods_category ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_category";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("CategoryNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsCate"], "0"), false);
                        cq.AddInsertQuery("CategoryName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsCateName"], "")), false);
                        cq.AddInsertQuery("OrderBy", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["SortNum"], "0"), false);
                        cq.AddInsertQuery("IsExposure", "1", false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                sSql = "Select RecommandUGoodsNo, RecommandDGoodsNo, UseFlag from MenuRecommandGoodsInfo Where UseFlag = 1 ";
                // Recommendation pairs with UseFlag 1. strTable is not changed before this query,
                // so errors here are reported with the category label.
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_goods_recommend ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_recommend";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        // The first goods number passes through int.Parse and the recommended
                        // number is copied as text.
                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["RecommandUGoodsNo"].ToString()), "0"), false);
                        cq.AddInsertQuery("RecommendGoodsNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["RecommandDGoodsNo"], ""), false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "MenuOptionInfo => npl_goods_option";
                // Option groups keep their source codes as OptionNo.
                sSql = "Select OptionMenuCode, OptionMenuName, OptionEssential, OptionMenuCount from MenuOptionInfo ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sSql = "Delete From npl_goods_option ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_option";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("OptionNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["OptionMenuCode"].ToString()), "0"), false);
                        cq.AddInsertQuery("OptionName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["OptionMenuName"], "")), false);
                        int nOption = 1;
                        // OptionEssential 1 makes SelectType 2; any other value makes it 1.
                        if (MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["OptionEssential"].ToString()), "0") == "1")
                        {
                            nOption = 2;
                        }

                        cq.AddInsertQuery("SelectType", nOption.ToString(), false);
                        // MaxSelectCount is OptionMenuCount plus one, so a count of 0 allows 1.
                        cq.AddInsertQuery("MaxSelectCount", (int.Parse(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["OptionMenuCount"], "0")) + 1).ToString(), false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "MenuOptionGoodsList => npl_goods_option_product";
                // Option members link a group code to a goods number, with no discount, a maximum
                // order of 1 and the source SortNo as OrderBy.
                sSql = "Select OptionMenuCode, GoodsNo, UseFlag, SortNo from MenuOptionGoodsList ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sSql = "Delete From npl_goods_option_product ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_option_product";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("OptionNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["OptionMenuCode"].ToString()), "0"), false);
                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["GoodsNo"].ToString()), "0"), false);
                        cq.AddInsertQuery("DiscountMoney", "0", false);
                        cq.AddInsertQuery("MaxOrderCount", "1", false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        cq.AddInsertQuery("OrderBy", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["SortNo"].ToString()), "0"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "RestTime => npl_goods_resttime";
                // Rest times become one target row per selected weekday of each source row.
                sSql = "Select Idx, RestTimeNM, UseFlag, StartTime, EndTime, Mon, Tue, Wed, Thu, Fri, Sat, Sun from RestTime ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sSql = "Delete From npl_goods_resttime ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        string sWeek = "";
                        // Day flags are joined Sunday first, so position 0 is Sunday and the
                        // weekday number is the position plus 1. The loop walks the joined text,
                        // so each column must render as one character for positions to match days.
                        sWeek = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Sun"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Mon"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Tue"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Wed"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Thu"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Fri"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Sat"].ToString(), "0");
                        int nWeekDay, nSTime, nETime;
                        int nRestTimeNo;
                        for (int nGubun = 0; nGubun < sWeek.Length; nGubun++)
                        {
                            // Weekday base value: position 2 (Tuesday) gives 3000000.
                            nWeekDay = ((nGubun + 1) * 1000000);
                            if (sWeek.Substring(nGubun, 1) == "1")
                            {
                                // Start and end pass through SimpleTime and lose their colons
                                // before parsing.
                                nSTime = int.Parse(MyCmm.SimpleTime(int.Parse(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["StartTime"], "0")), false).Replace(":", ""));
                                nETime = int.Parse(MyCmm.SimpleTime(int.Parse(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["EndTime"], "0")), false).Replace(":", ""));
                                nRestTimeNo = 0;
                                // The next number is read from the target table itself. An empty
                                // table returns a NULL maximum, which becomes 0, then 1, then is
                                // incremented, so the first row is 2. Later rows take the current
                                // maximum plus one.
                                sSql = "Select max(RestTimeNo) as MaxNum From npl_goods_resttime ";
                                DataSet hds = new DataSet();
                                MyMDBConn.GetSelectQuery(sSql, hds);
                                if (hds.Tables[0].Rows.Count > 0)
                                {
                                    nRestTimeNo = MyCmm.NullVal(hds.Tables[0].Rows[0]["MaxNum"], 0);
                                    if (nRestTimeNo == 0) { nRestTimeNo = 1; }
                                    nRestTimeNo++;
                                }
                                hds.Dispose();
                                cq.RemoveQuery();
                                cq.TableName = "npl_goods_resttime";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                // Because the number is recomputed per insert, each weekday row of
                                // a rest time gets its own number.
                                cq.AddInsertQuery("RestTimeNo", nRestTimeNo.ToString(), false);
                                cq.AddInsertQuery("RestTimeName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["RestTimeNM"], "")), false);
                                cq.AddInsertQuery("StartWeekDay", (nGubun + 1).ToString(), false);
                                cq.AddInsertQuery("StartTime", nSTime.ToString(), false);
                                cq.AddInsertQuery("EndWeekDay", (nGubun + 1).ToString(), false);
                                cq.AddInsertQuery("EndTime", nETime.ToString(), false);
                                // Usage times combine weekday and time: Tuesday (3) with 1430
                                // gives 3000000 + 143000 = 3143000.
                                cq.AddInsertQuery("StartUsageTime", nWeekDay + nSTime * 100);
                                cq.AddInsertQuery("EndUsageTime", nWeekDay + nETime * 100);
                                cq.AddInsertQuery("IsUse", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["UseFlag"].ToString(), "0"), false);
                                cq.AddInsertQuery("IsDelete", "0", false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                                cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                            }
                        }
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "ManlessTime => npl_goods_self_manage";
                // nRes numbers every unattended-sale window per day and is declared outside the
                // loops, so numbers keep rising across source rows.
                int nRes = 0;
                sSql = "Select Idx, ManlessTimeNM, GoodsCates, UseFlag, StartTime, EndTime, Mon, Tue, Wed, Thu, Fri, Sat, Sun  from ManlessTime ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sSql = "Delete From npl_goods_self_manage ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    // Product links are cleared with the windows because they are rebuilt per
                    // window number below.
                    sSql = "Delete From npl_goods_self_manage_product ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();
                    int nManlessTimeIdx = 0;
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        string sWeek = "";
                        sWeek = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Sun"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Mon"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Tue"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Wed"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Thu"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Fri"].ToString(), "0");
                        sWeek += MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Sat"].ToString(), "0");
                        // The source Idx is kept only to find the window's goods; it is not
                        // stored.
                        nManlessTimeIdx = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Idx"], 0);
                        int nSTime, nETime;
                        for (int nGubun = 0; nGubun < sWeek.Length; nGubun++)
                        {
                            // nRes rises for every day position, selected or not. A window
                            // selected only on Monday in the first source row gets number 2, and
                            // the next row's days start at 8.
                            nRes++;
                            if (sWeek.Substring(nGubun, 1) == "1")
                            {
                                nSTime = int.Parse(MyCmm.SimpleTime(int.Parse(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["StartTime"], "0")), false).Replace(":", ""));
                                nETime = int.Parse(MyCmm.SimpleTime(int.Parse(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["EndTime"], "0")), false).Replace(":", ""));
                                cq.RemoveQuery();
                                cq.TableName = "npl_goods_self_manage";
                                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                cq.AddInsertQuery("SelfManageNo", nRes.ToString(), false);
                                cq.AddInsertQuery("SelfManageName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ManlessTimeNM"], "")), false);
                                cq.AddInsertQuery("StartWeekDay", (nGubun + 1).ToString(), false);
                                // Here the start and end times are stored quoted, unlike the
                                // rest-time table.
                                cq.AddInsertQuery("StartTime", ExtensionMethod.Qstr(nSTime.ToString()), false);
                                cq.AddInsertQuery("EndWeekDay", (nGubun + 1).ToString(), false);
                                cq.AddInsertQuery("EndTime", ExtensionMethod.Qstr(nETime.ToString()), false);
                                // Same weekday-and-time encoding as rest times: Monday (2) with
                                // 900 gives 2090000.
                                cq.AddInsertQuery("StartUsageTime", ((nGubun + 1) * 1000000 + nSTime * 100).ToString(), false);
                                cq.AddInsertQuery("EndUsageTime", ((nGubun + 1) * 1000000 + nETime * 100).ToString(), false);
                                cq.AddInsertQuery("IsUse", MyCmm.NullVal(int.Parse(ds.Tables[0].Rows[nCnt]["UseFlag"].ToString()), "0"), false);
                                cq.AddInsertQuery("IsDelete", "0", false);
                                cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                                cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                                sSql = cq.MakeInsertQuery();
                                MyMDBConn.ExeCuteQuery(sSql);
                                //----------------------------------------------------------------------
                                strTable = "ManlessTimeGoodsInfo => npl_goods_self_manage_product";
                                // The window's goods are reread for every selected day and linked
                                // to that day's number, so a window on three days produces three
                                // copies of its product list.
                                sSql = "Select ManlessTimeIdx, GoodsNo from ManlessTimeGoodsInfo ";
                                sSql += " Where  ManlessTimeIdx = " + nManlessTimeIdx.ToString();

                                DataSet vds = new DataSet();
                                MyDbConn.GetSelectQuery(sSql, vds);
                                if (vds.Tables[0].Rows.Count > 0)
                                {
                                    cq = new ClsMakeQuery();
                                    for (int nGubun1 = 0; nGubun1 < vds.Tables[0].Rows.Count; nGubun1++)
                                    {
                                        cq.RemoveQuery();
                                        cq.TableName = "npl_goods_self_manage_product";
                                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                                        cq.AddInsertQuery("SelfManageNo", nRes.ToString(), false);
                                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(vds.Tables[0].Rows[nGubun1]["GoodsNo"], "0"), false);
                                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                                        sSql = cq.MakeInsertQuery();
                                        MyMDBConn.ExeCuteQuery(sSql);
                                    }
                                }
                                vds.Dispose();
                            }
                        }
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "GoodsOrderInfo => npl_goods_order_info";
                // Only order entries with GoodsOrderType 0 are copied, keeping GoodsOrderNum as
                // OrderBy.
                sSql = "Select GoodsNo, GoodsOrderNum, GoodsImageUrl,GoodsName,GoodsDetail,GoodsPrice,GoodsOrderType from GoodsOrderInfo Where GoodsOrderType = 0 ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    sSql = "Delete From npl_goods_order_info ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_order_info";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("GoodsNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsNo"], "0"), false);
                        cq.AddInsertQuery("OrderBy", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsOrderNum"], "0"), false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                        MyCmm.GetProcessForm().WriteProcessCaption("추천상품정보 변환중 (" + (nCnt + 1) + "/" + ds.Tables[0].Rows.Count + ")", 20);
                    }
                }
                ds.Dispose();

                //=====
                strTable = "GoodsRecommendInfo => npl_goods_metric";
                // Recommended goods metadata keeps MetricID, with OrderRank set to 0.
                sSql = "Select MetricID, GoodsName, GoodsBarCode, GoodsImgUrl, GoodsMemo from GoodsRecommendInfo ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_goods_metric ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_goods_metric";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("MetricID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MetricID"], "0"), false);
                        cq.AddInsertQuery("GoodsName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsName"], "")), false);
                        cq.AddInsertQuery("GoodsBarCode", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsBarCode"], "")), false);
                        cq.AddInsertQuery("GoodsImgUrl", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsImgUrl"], "")), false);
                        cq.AddInsertQuery("GoodsMemo", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GoodsMemo"], "")), false);
                        cq.AddInsertQuery("OrderRank", "0", false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);

                    }
                }
                ds.Dispose();
            }
            catch (Exception ex)
            {
                // Fifth-stage failure with the goods-section label.
                sMsg = "상품 컨버팅 중 오류 - " + strTable + ": [" + ex.Message + "]";
                return false;
            }
            //----------------------------------------------------------------------
            // 기타
            try
            {
                // Sixth stage: admins, memos, cash items, program blocks, receipt info, time
                // limits, and the two settings groups.
                MyCmm.GetProcessForm().WriteProcessCaption("기타항목 변환중", 95);
                strTable = "AdminInfo => npl_admin";
                // Admin passwords are copied as the stored source text; AdminID becomes AdminName.
                sSql = "Select AdminID, Pwd, RegDate, LastAccess , AdminGradeNo, Hp, EditDate, LastAccess from AdminInfo ";
                DataSet ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_admin ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_admin";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("AdminName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["AdminID"], "")), false);
                        cq.AddInsertQuery("Pwd", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Pwd"], "")), false);
                        cq.AddInsertQuery("AdminGradeNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["AdminGradeNo"], "0"), false);
                        cq.AddInsertQuery("Hp", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Hp"], "")), false);
                        // Dates are cast to DateTime before formatting, so a NULL RegDate,
                        // EditDate or LastAccess raises InvalidCastException and ends the stage.
                        object argDate = ds.Tables[0].Rows[nCnt]["RegDate"];
                        cq.AddInsertQuery("RegDate", ExtensionMethod.Qstr($"{(DateTime)argDate:yyyy-MM-dd HH:mm:ss}"), false);
                        argDate = ds.Tables[0].Rows[nCnt]["EditDate"];
                        cq.AddInsertQuery("ModDate", ExtensionMethod.Qstr($"{(DateTime)argDate:yyyy-MM-dd HH:mm:ss}"), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        argDate = ds.Tables[0].Rows[nCnt]["LastAccess"];
                        cq.AddInsertQuery("LastAccessDate", ExtensionMethod.Qstr($"{(DateTime)argDate:yyyy-MM-dd HH:mm:ss}"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "AdminGrade => npl_admin_grade";
                // Admin grades keep their numbers and authority levels.
                sSql = "Select GradeNo, GradeName, RegDate, EditDate, GradeAuthLevel from AdminGrade ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_admin_grade ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_admin_grade";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("GradeNo", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GradeNo"], "0"), false);
                        cq.AddInsertQuery("GradeName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GradeName"], "")), false);
                        cq.AddInsertQuery("GradeAuthLevel", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GradeAuthLevel"], "0"), false);
                        object argDate = ds.Tables[0].Rows[nCnt]["RegDate"];
                        cq.AddInsertQuery("RegDate", ExtensionMethod.Qstr($"{(DateTime)argDate:yyyy-MM-dd HH:mm:ss}"), false);
                        argDate = ds.Tables[0].Rows[nCnt]["EditDate"];
                        cq.AddInsertQuery("ModDate", ExtensionMethod.Qstr($"{(DateTime)argDate:yyyy-MM-dd HH:mm:ss}"), false);
                        
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "AdminMemo => npl_admin_memo 메모 내용을 하나의 칼럼으로 저장 함";
                sSql = "Select AdminID, Memo, RegDate from AdminMemo ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_admin_memo ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    string sMemo = "";
                    // All admin memos are joined into one text, separated by a dot with none after
                    // the last: a, b and c become a.b.c. One row is inserted for the shop.
                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        if (nCnt == ds.Tables[0].Rows.Count - 1)
                        {
                            sMemo += ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Memo"], "");
                        }
                        else
                        {
                            sMemo += ExtensionMethod.NullVal(ds.Tables[0].Rows[nCnt]["Memo"], "") + ".";
                        }
                    }
                    cq.RemoveQuery();
                    cq.TableName = "npl_admin_memo";
                    cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                    cq.AddInsertQuery("Memo", ExtensionMethod.Qstr(sMemo), false);
                    cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                    cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                    sSql = cq.MakeInsertQuery();
                    MyMDBConn.ExeCuteQuery(sSql);
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "현금출납항목 - CashItem";
                // Cash items keep their category and text and start undeleted.
                sSql = "Select Cate, Item from CashItem ";
                ds = new DataSet();

                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_cash_item ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_cash_item";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("Cate", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Cate"], "0"), false);
                        cq.AddInsertQuery("Item", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Item"], "")), false);
                        cq.AddInsertQuery("IsDelete", "0", false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                //ProgramBlockSetting (WatchList, CutOffMetric)
                strTable = "WatchList, CutOffMetric => npl_program_block";
                // Watched programs are read in Idx order; Idx becomes MetricID, and Msg is stored
                // as CaptionUseType.
                sSql = "Select Idx, Program, Process, Caption, Msg from WatchList ";
                sSql += "Order by Idx ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_program_block ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_program_block";
                        cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                        cq.AddInsertQuery("MetricID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Idx"], "0"), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Program"], "")), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Process"], "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        cq.AddInsertQuery("CaptionUseType", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Msg"], "0"), false);
                        cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                        cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "CutOffMetric => npl_cut_off_metric";
                sSql = "Select ID, ProcessName, ProgramName, Caption, CN, NewCheckType from CutOffMetric ";
                ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_cut_off_metric ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();

                    for (int nCnt = 0; nCnt < ds.Tables[0].Rows.Count; nCnt++)
                    {
                        cq.RemoveQuery();
                        cq.TableName = "npl_cut_off_metric";
                        // Unlike the other rows, this insert has no ShopNo column.
                        cq.AddInsertQuery("ID", MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ID"], ""), false);
                        cq.AddInsertQuery("ProcessName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProcessName"], "0")), false);
                        cq.AddInsertQuery("ProgramName", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["ProgramName"], "")), false);
                        cq.AddInsertQuery("Caption", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Caption"], "")), false);
                        cq.AddInsertQuery("CN", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["CN"], "")), false);
                        cq.AddInsertQuery("NewCheckType", ExtensionMethod.Qstr(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["NewCheckType"], "")), false);

                        sSql = cq.MakeInsertQuery();
                        MyMDBConn.ExeCuteQuery(sSql);
                    }
                }
                ds.Dispose();
                //----------------------------------------------------------------------
                strTable = "가맹점 정보 => npl_receipt_info";
                //===========================================================================
                sSql = "Delete From npl_receipt_info ";
                // Receipt info is always replaced, whether or not the settings hold values.
                MyMDBConn.ExeCuteQuery(sSql);
                cq.RemoveQuery();
                cq.TableName = "npl_receipt_info";
                cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                // Shop name, address, business number and phone come from settings, each empty
                // when unset.
                cq.AddInsertQuery("PcbangName", ExtensionMethod.Qstr(MyDBFunc.GetDbProfile("STOREINFONAME","")), false);
                cq.AddInsertQuery("Address1", ExtensionMethod.Qstr(MyDBFunc.GetDbProfile("STOREINFOADDRESS", "")), false);
                cq.AddInsertQuery("BusinessNumber", ExtensionMethod.Qstr(MyDBFunc.GetDbProfile("STOREINFOBUSINESSNO", "")), false);
                cq.AddInsertQuery("TelNo", ExtensionMethod.Qstr(MyDBFunc.GetDbProfile("STOREINFOTELEPHONE", "")), false);

                sSql = cq.MakeInsertQuery();
                MyMDBConn.ExeCuteQuery(sSql);
                //----------------------------------------------------------------------
                strTable = "제한 시간 설정(미성년자 비회원등) npl_pcbang_time_limit";
                // Start and end come from HH:MM settings with ":00" appended, so the default
                // becomes 00:00:00.
                string strStartTime = MyDBFunc.GetDbProfile("YouthLimitStartTime", "00:00") +":00";
                string strEndTime = MyDBFunc.GetDbProfile("YouthLimitEndTime", "00:00") + ":00";
                string strMinor = MyDBFunc.GetDbProfile("GuestLogin", "0");
                string strMinorLimit = MyDBFunc.GetDbProfile("MinorEntryTimeLogin", "0");
                
                // When both times are 00:00:00, nothing is deleted or written and existing limits
                // stay. Otherwise two rows share the window: type 1 uses the MinorEntryTimeLogin
                // flag and type 2 the GuestLogin flag.
                if ( ! ( strStartTime == "00:00:00" && strEndTime == "00:00:00" ) )
                {
                    //기존 데이터 삭제
                    sSql = "Delete From npl_pcbang_time_limit ";
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq = new ClsMakeQuery();
                    cq.RemoveQuery();
                    cq.TableName = "npl_pcbang_time_limit";
                    cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                    cq.AddInsertQuery("Type", "1", false);   // 1 : 미성년자
                    cq.AddInsertQuery("IsUse", strMinorLimit, false);
                    cq.AddInsertQuery("StartDate", ExtensionMethod.Qstr(strStartTime), false);
                    cq.AddInsertQuery("EndDate", ExtensionMethod.Qstr(strEndTime), false);
                    sSql = cq.MakeInsertQuery();
                    MyMDBConn.ExeCuteQuery(sSql);
                    cq.RemoveQuery();
                    cq.TableName = "npl_pcbang_time_limit";
                    cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                    cq.AddInsertQuery("Type", "2", false); // 2 : 비회원
                    cq.AddInsertQuery("IsUse", strMinor, false);
                    cq.AddInsertQuery("StartDate", ExtensionMethod.Qstr(strStartTime), false);
                    cq.AddInsertQuery("EndDate", ExtensionMethod.Qstr(strEndTime), false);
                    sSql = cq.MakeInsertQuery();
                    MyMDBConn.ExeCuteQuery(sSql);

                }
                //----------------------------------------------------------------------
                strTable = " npl_goods_order_default 정보";

                string strGoodsAddOrderCount = MyDBFunc.GetDbProfile("MenuAddOrderCount", "1");
                string strGoodsCancelReason = MyDBFunc.GetDbProfile("GoodsCancelReason", "0");
                // The recommended goods type is stored one higher than the setting, so 1 becomes
                // 2; the layout below works the same way, with 0 becoming 1.
                int nRecommendGoodsType = int.Parse(MyDBFunc.GetDbProfile("RECOMMENDGOODSTYPE", "1"));
                nRecommendGoodsType += 1;
                string strGoodsOrderType = nRecommendGoodsType.ToString();

                string strMenuOpen = MyDBFunc.GetDbProfile("MenupanAutoOpen", "0");
                int nLayout = int.Parse(MyDBFunc.GetDbProfile("LAYOUTTYPE", "0")) + 1;
                string strMenuLayout = nLayout.ToString();

                string strNoticeRegAdmin1 = MyDBFunc.GetDbProfile("PCBREGNOTICEADMIN1", "");
                string strNoticeRegAdmin2 = MyDBFunc.GetDbProfile("PCBREGNOTICEADMIN2", "");
                string strNoticeRegAdmin3 = MyDBFunc.GetDbProfile("PCBREGNOTICEADMIN3", "");
                string strNoticeRegAdmin4 = MyDBFunc.GetDbProfile("PCBREGNOTICEADMIN4", "");
                string strNoticeRegAdmin5 = MyDBFunc.GetDbProfile("PCBREGNOTICEADMIN5", "");
                string strNoticeRegDate1 = MyDBFunc.GetDbProfile("PCBREGNOTICEDATE1", "");
                string strNoticeRegDate2 = MyDBFunc.GetDbProfile("PCBREGNOTICEDATE2", "");
                string strNoticeRegDate3 = MyDBFunc.GetDbProfile("PCBREGNOTICEDATE3", "");
                string strNoticeRegDate4 = MyDBFunc.GetDbProfile("PCBREGNOTICEDATE4", "");
                string strNoticeRegDate5 = MyDBFunc.GetDbProfile("PCBREGNOTICEDATE5", "");
                string strNooticeText1 = MyDBFunc.GetDbProfile("PCBREGNOTICETEXT1", "");
                string strNooticeText2 = MyDBFunc.GetDbProfile("PCBREGNOTICETEXT2", "");
                string strNooticeText3 = MyDBFunc.GetDbProfile("PCBREGNOTICETEXT3", "");
                string strNooticeText4 = MyDBFunc.GetDbProfile("PCBREGNOTICETEXT4", "");
                string strNooticeText5 = MyDBFunc.GetDbProfile("PCBREGNOTICETEXT5", "");
                string strNooticeUse1 = MyDBFunc.GetDbProfile("PCBREGNOTICEUSE1", "");
                string strNooticeUse2 = MyDBFunc.GetDbProfile("PCBREGNOTICEUSE2", "");
                string strNooticeUse3 = MyDBFunc.GetDbProfile("PCBREGNOTICEUSE3", "");
                string strNooticeUse4 = MyDBFunc.GetDbProfile("PCBREGNOTICEUSE4", "");
                string strNooticeUse5 = MyDBFunc.GetDbProfile("PCBREGNOTICEUSE5", "");
                string strOrderTime = MyDBFunc.GetDbProfile("OrderTime", "0");
                string strOrderBtnViewFlag = MyDBFunc.GetDbProfile("ORDERBTNVIEWFLAG", "0");
                string strOrderMinMoney = MyDBFunc.GetDbProfile("OrderMinMoney", "0");
                string strOrderRequest = MyDBFunc.GetDbProfile("UserOrderMsg", "0");
                string strOrderCompleteTime = MyDBFunc.GetDbProfile("MenuOrderMinute", "0");
                string strOrderWaitTime = "0";
                // MenuOrderMinute codes 0 to 3 map to wait times 0, 5, 10 and 15; any other code
                // keeps 0.
                switch (strOrderCompleteTime)
                {
                    case "0":
                        strOrderWaitTime = "0";
                        break;
                    case "1":
                        strOrderWaitTime = "5";
                        break;
                    case "2":
                        strOrderWaitTime = "10";
                        break;
                    case "3":
                        strOrderWaitTime = "15";
                        break;
                }

                string strShowSoldOut = MyDBFunc.GetDbProfile("MenuSoldOutDisplay", "0");
                string strPaidBaseType = MyDBFunc.GetDbProfile("GoodsFixPayType", "1");
                string strPaidBaseTime = MyDBFunc.GetDbProfile("GoodsFixPayMinute", "0");
                // "0" becomes 1 and any other value 2.
                string strPaidBaseAble = MyDBFunc.GetDbProfile("GoodsFixPayManlessOnly", "0") == "0" ? "1" : "2";
                // The card and several payment flags are fixed at "0" rather than read from
                // settings.
                string strUseCard = "0";
                string strUseCash = MyDBFunc.GetDbProfile("GoodsCash", "");
                // An EtcGoodsOrder value above 0 switches goods ordering on.
                string strUseGoodsOrder = int.Parse(MyDBFunc.GetDbProfile("EtcGoodsOrder", "0")) > 0 ? "1" : "0";
                string strUseKakaoPay = "0";
                string strUseRenlarenPay = "0";
                string strUseOrderMinMoney = MyDBFunc.GetDbProfile("OrderMinMoneyYN", "0");
                string strUseOrderTime = MyDBFunc.GetDbProfile("OrderTimeYN", "0");
                string strUsePaymentPending = MyDBFunc.GetDbProfile("GOODSPAYSTANBYUSE", "0");
                string strUseAlvafenPay = "0";
                string strUsePopupGoods = "0";
                string strUseRemoteCard = MyDBFunc.GetDbProfile("REMOTECARDREADERUSE", "0");
                string strUseRemoteCardConvert = MyDBFunc.GetDbProfile("REMOTECARDCONVERT", "0");
                string strUseRemoteCardAlvafenOrder = MyDBFunc.GetDbProfile("RemoteCardAlvafenOrderUse", "0");
                string strUseRemoteCardReader = MyDBFunc.GetDbProfile("REMOTECARDREADERUSE", "0");
                string strUsePaidBase = MyDBFunc.GetDbProfile("GoodsFixPay", "0");

                string strTicketEndWait = MyDBFunc.GetDbProfile("PaymentEndWait", "0");
                string sCloseTime = MyDBFunc.GetDbProfile("PaymentCloseTime", "0");

                //제어 시스템
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "AddOrderCount", strGoodsAddOrderCount, m_nShopNo);
                // Each value is written as a key under the npl_goods_order_default group for this
                // shop. UseRemoteCard and UseRemoteCardReader both come from REMOTECARDREADERUSE.
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "GoodsCancelReason", strGoodsCancelReason, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "GoodsOrderType", strGoodsOrderType, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "MenupanAutoOpen", strMenuOpen, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "MenupanLayout", strMenuLayout, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegAdmin1", strNoticeRegAdmin1, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegAdmin2", strNoticeRegAdmin2, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegAdmin3", strNoticeRegAdmin3, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegAdmin4", strNoticeRegAdmin4, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegAdmin5", strNoticeRegAdmin5, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegDate1", strNoticeRegDate1, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegDate2", strNoticeRegDate2, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegDate3", strNoticeRegDate3, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegDate4", strNoticeRegDate4, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeRegDate5", strNoticeRegDate5, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeText1", strNooticeText1, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeText2", strNooticeText2, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeText3", strNooticeText3, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeText4", strNooticeText4, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeText5", strNooticeText5, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeUse1", strNooticeUse1, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeUse2", strNooticeUse2, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeUse3", strNooticeUse3, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeUse4", strNooticeUse4, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "NoticeUse5", strNooticeUse5, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "OrderBlockTime", strOrderTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "OrderBtnViewFlag", strOrderBtnViewFlag, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "OrderMinMoney", strOrderMinMoney, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "OrderRequest", strOrderRequest, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "OrderWaitTime", strOrderWaitTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "SoldOutDisplay", strShowSoldOut, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "TicketPayDeductInfo", strPaidBaseType, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "TicketPayDeductTime", strPaidBaseTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "TicketPayDisplay", strPaidBaseAble, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseCard", strUseCard, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseCash", strUseCash, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseGoodsOrder", strUseGoodsOrder, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseKakaoPay", strUseKakaoPay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseRenlarenPay", strUseRenlarenPay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseOrderMinMoney", strUseOrderMinMoney, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseOrderTime", strUseOrderTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UsePaymentPending", strUsePaymentPending, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseAlvafenPay", strUseAlvafenPay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UsePopupGoods", strUsePopupGoods, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseRemoteCard", strUseRemoteCard, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseRemoteCardConvert", strUseRemoteCardConvert, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseRemoteCardAlvafenOrder", strUseRemoteCardAlvafenOrder, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseRemoteCardReader", strUseRemoteCardReader, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_goods_order_default", "UseTicketPay", strUsePaidBase, m_nShopNo);

                //----------------------------------------------------------------------
                strTable = " npl_pcbang_config 정보";
                // The config values are gathered first and written in one block further down.
                string strAnswer = MyDBFunc.GetDbProfile("Answer", "1");
                string strUseTime = MyDBFunc.GetDbProfile("DispUseTime", "1");
                string strPause = MyDBFunc.GetDbProfile("PausePc", "1");
                string strScreenLock = MyDBFunc.GetDbProfile("LeftSeat", "0");
                string strSeatChange = MyDBFunc.GetDbProfile("MovePc", "1");
                string strGoodsOrderNotSeatChange = MyDBFunc.GetDbProfile("GoodsOrderNotSeatChange", "0");
                string strSeatChangeReason = MyDBFunc.GetDbProfile("MoveRequest", "0");
                string strLogOutDelayAutoEnd = MyDBFunc.GetDbProfile("UseLogOutDelayAutoEnd", "0");
                string strLogOutDelayAutoEndTime = "0";
                // Auto-end delay codes 0 to 3 map to 1, 3, 5 and 10, but only when the feature
                // flag is "1"; otherwise the value is 0.
                if (strLogOutDelayAutoEnd == "1" )
                {
                    string strtime = MyDBFunc.GetDbProfile("UseLogOutDelayAutoEndTime", "0");
                    if (strtime == "0")
                        strLogOutDelayAutoEndTime = "1";
                    else if (strtime == "1")
                        strLogOutDelayAutoEndTime = "3";
                    else if (strtime == "2")
                        strLogOutDelayAutoEndTime = "5";
                    else if (strtime == "3")
                        strLogOutDelayAutoEndTime = "10";
                }
                string strTicketEndNotify = MyDBFunc.GetDbProfile("FixEndNotify", "0");
                string strEditMemberinclient = MyDBFunc.GetDbProfile("EditMemberInfoClient", "1");
                string strEditPwd = MyDBFunc.GetDbProfile("EditPwd", "1");
                string strEditHP = MyDBFunc.GetDbProfile("EditHP", "1");
                string strEditAddr = MyDBFunc.GetDbProfile("EditAddr", "1");
                // MemberFixLogin, also used for the paid default DeductTime, becomes IsDeductInfo,
                // with an empty default.
                string strUseTicketInfo = MyDBFunc.GetDbProfile("MemberFixLogin", ""); // 회원정보에 사용하고 있는 정액권 정보 자동 선택
                string strUseGamePaid = "0";
                string strUseSeat = "0";
                string strUseWeek = "0";
                string strUseGoods = "0";
                string strRegTel = MyDBFunc.GetDbProfile("DispTel", "");
                string strRegAddr = MyDBFunc.GetDbProfile("DispAddr", "");
                string strIsCert = MyDBFunc.GetDbProfile("RealName", "1");
                string strCertType = MyDBFunc.GetDbProfile("RealNameType", "0");
                string strSelectCert = MyDBFunc.GetDbProfile("RealNameTypeSelect", "0");
                // CertType "0" forces IsCert to 0, and any other type forces the selection flag to
                // 0, so at most one of the two keeps its setting value.
                if (strCertType == "0")
                {
                    strIsCert = "0";
                }
                else
                {
                    strSelectCert = "0";
                }

                string strFindID = MyDBFunc.GetDbProfile("UseFindID", "0");
                string strCertFindID = MyDBFunc.GetDbProfile("RealNameFindMemberInfo", "1");
                string strSendFile = "0";
                string strSendFileAutoRun = MyDBFunc.GetDbProfile("UseSendFile", "0");
                // Backslashes in the send path are doubled: C:\Files becomes C:\\Files.
                string strSendFilePath = MyDBFunc.GetDbProfile("SendFilePath", "").Replace("\\", "\\\\");
                string strCalcScreenMode = MyDBFunc.GetDbProfile("CalcScreenMode", "1"); // 멀티
                string strMoveScreenMode = MyDBFunc.GetDbProfile("MoveScreenMode", "1");
                string strPouseScreenMode = MyDBFunc.GetDbProfile("PauseScreenMode", "1");
                // Screen mode 4 becomes 2; 1 and 3 are kept, as is any other value. The two blocks
                // below apply the same rule.
                if (strCalcScreenMode == "1")
                {
                    strCalcScreenMode = "1";
                }
                else if (strCalcScreenMode == "3")
                {
                    strCalcScreenMode = "3";
                }
                else if (strCalcScreenMode == "4")
                {
                    strCalcScreenMode = "2";
                }

                if (strMoveScreenMode == "1")
                {
                    strMoveScreenMode = "1";
                }
                else if (strMoveScreenMode == "3")
                {
                    strMoveScreenMode = "3";
                }
                else if (strMoveScreenMode == "4")
                {
                    strMoveScreenMode = "2";
                }

                if (strPouseScreenMode == "1")
                {
                    strPouseScreenMode = "1";
                }
                else if (strPouseScreenMode == "3")
                {
                    strPouseScreenMode = "3";
                }
                else if (strPouseScreenMode == "4")
                {
                    strPouseScreenMode = "2";
                }

                string strWait = MyDBFunc.GetDbProfile("PaymentOfflineEndWait", "0");
                string strWaitTime = MyDBFunc.GetDbProfile("PaymentOfflineTime", "5");
                string strYouthLimitTimeShutDown = MyDBFunc.GetDbProfile("YOUTHLIMITTIMESHUTDOWN", "0");
                // Login tab order, QR preference and the regular-only limits are fixed rather than
                // read.
                string strLoginTabOrder = "1";
                string strQRLoginPreferred = "0";
                string strLoginCreditMember = MyDBFunc.GetDbProfile("LoginCreditMember", "0");
                string strLoginMaxCredit = MyDBFunc.GetDbProfile("LoginMaxCredit", "0");
                string strLoginAdminButton = MyDBFunc.GetDbProfile("DispAdminButton", "0");
                string strMinorLimitRegularOnly = "0";
                string strGuestLimit = "0";


                // Drive and control panel restrictions are copied one to one. Several have no
                // source setting and are written as 0.
                string strHideDrive = MyDBFunc.GetDbProfile("AccessDrive", "");
                string strpMenuDisplay = MyDBFunc.GetDbProfile("CtrlStartMenu", "0");
                string strpRegister = MyDBFunc.GetDbProfile("CtrlRegist", "0");
                string strpTaskManager = MyDBFunc.GetDbProfile("CtrlTaskManager", "0");
                string strpMsconfig = MyDBFunc.GetDbProfile("CtrlMsconfig", "0");
                string strpPcLock = MyDBFunc.GetDbProfile("CtrlPcLock", "0");
                string strpProperty = MyDBFunc.GetDbProfile("CtrlComputerProperty", "0");
                string strpWinLogoff = MyDBFunc.GetDbProfile("CtrlWinLogoff", "0");
                string strpPnlUser = MyDBFunc.GetDbProfile("CtrlPnlUserAccount", "0");
                string strpWinPwd = MyDBFunc.GetDbProfile("CtrlLockWindowPwd", "0");
                string strpDOSCmd = MyDBFunc.GetDbProfile("CtrlDosCommand", "0");
                string strpWindrive = "0";
                string strpRemotezero = "0";

                string strpPnlWINFirewall = MyDBFunc.GetDbProfile("CtrlPnlFireWall", "0");
                string strpPnlManagetool = MyDBFunc.GetDbProfile("CtrlPnlManageTool", "0");
                string strpPnlLocation = MyDBFunc.GetDbProfile("CtrlPnlRegionalLang", "0");
                string strpPnlFont = MyDBFunc.GetDbProfile("CtrlPnlFont", "0");
                string strpPnlDefault = "0";
                string strpPnlNetwork = MyDBFunc.GetDbProfile("CtrlNetwork", "0");
                string strpPnlSyncCenter = MyDBFunc.GetDbProfile("CtrlPnlSyncCenter", "0");
                string strpPnlMouse = MyDBFunc.GetDbProfile("CtrlMouse", "0");
                string strpPnlMitegration = "0";
                string strpPnlBackup = MyDBFunc.GetDbProfile("CtrlPnlBackupRecover", "0");
                string strpPnlSecurity = MyDBFunc.GetDbProfile("CtrlPnlSecurity", "0");
                string strpPnlRecover = MyDBFunc.GetDbProfile("CtrlPnlRecover", "0");
                string strpPnlUserAccount= MyDBFunc.GetDbProfile("CtrlPnlUserAccount", "0");
                string strpPnlColor = MyDBFunc.GetDbProfile("CtrlPnlColorManager", "0");
                string strpPnlIndex = "0";
                string strpPnlSound = MyDBFunc.GetDbProfile("CtrlPnlSound", "0");
                string strpPnlSystem = MyDBFunc.GetDbProfile("CtrlPnlSystem", "0");
                string strpPnlVoice = MyDBFunc.GetDbProfile("CtrlPnlVoice", "0");
                string strpPnlInternet = MyDBFunc.GetDbProfile("CtrlPnlInternet", "0");
                string strpPnlQualBower = MyDBFunc.GetDbProfile("CtrlPnlQualiManager", "0");
                string strpPnlAutoplay = MyDBFunc.GetDbProfile("CtrlPnlAutoExec", "0");
                string strpPnlStartmenu = MyDBFunc.GetDbProfile("CtrlPnlStartMenu", "0");
                string strpPnlDevice = MyDBFunc.GetDbProfile("CtrlEquipment", "0");
                // Both device settings take the CtrlEquipment value.
                string strpPnlDeviceSaving = MyDBFunc.GetDbProfile("CtrlEquipment", "0");
                string strpPnlSaving = "0";
                string strpPnlPower = MyDBFunc.GetDbProfile("CtrlPnlPower", "0");
                string strpPnlModem = MyDBFunc.GetDbProfile("CtrlPnlTel", "0");
                string strpPnlAccesser = MyDBFunc.GetDbProfile("CtrlPnlMyOption", "0");
                string strpPnlOnedrive = "0";
                string strpPnlKeyboard = MyDBFunc.GetDbProfile("CtrlPnlKeyBoard", "0");
                string strpPnlFolder = MyDBFunc.GetDbProfile("CtrlPnlFolderOption", "0");
                string strpPnlFilehistory = "0";
                string strpPnlRemove = MyDBFunc.GetDbProfile("CtrlPnlProgramAdd", "0");
                string strpPnlDirectx = MyDBFunc.GetDbProfile("CtrlPnlGameCtrl", "0");
                string strpPnlPersonalize = MyDBFunc.GetDbProfile("CtrlPnlPrivateSet", "0");
                string strpPnlDisplay = MyDBFunc.GetDbProfile("CtrlDisplay", "0");
                string strpPnlDevicetools = "0";
                string strpPnlAutoupdate = MyDBFunc.GetDbProfile("CtrlPnlAutoUpdate", "0");
                string strNetworkCheck = MyDBFunc.GetDbProfile("NetWorkWrong", "0");

                //((톱니)) 시스템/관리자/로그인/전광판(navtest)
                string strBlink_Login = MyDBFunc.GetDbProfile("BlinkLogin", "0");
                // Blink durations default to 5, and table-change blinking defaults to on.
                string strBlink_Login_Time = MyDBFunc.GetDbProfile("BlinkLoginTime", "5");
                string strBlink_Prepay = MyDBFunc.GetDbProfile("BlinkPrepay", "0");
                string strBlink_Prepay_Time = MyDBFunc.GetDbProfile("BlinkPrepayTime", "5");
                string strBlink_NewMemberIcon = MyDBFunc.GetDbProfile("BlinkNewMemberIcon", "0");
                string strBlink_NewMemberIcon_Time = MyDBFunc.GetDbProfile("BlinkNewMemberIconTime", "5");
                string strBlink_TableChange = MyDBFunc.GetDbProfile("BlinkTableChange", "1");
                string strBlink_TableChange_Time = MyDBFunc.GetDbProfile("BlinkTableChangeTime", "5");

                string strMemo = MyDBFunc.GetDbProfile("MEMBERMEMOALERT", "1");
                string strCreditMoney = MyDBFunc.GetDbProfile("AlramCreditMoney", "0");
                // The PcCount default here is "57", unlike the "0" used for the zone range.
                string strPcCount = MyDBFunc.GetDbProfile("PcCount", "57");
                string strTableType = MyDBFunc.GetDbProfile("DisplayType", "1"); //이 설정은 기존과 동일하게 설정하고 기본상태로 두는걸로

                // The five table icon numbers are fixed.
                string strTableIcon1 = "10"; // {이용자 리스트 아이콘 1 : 초등생 아이콘}
                string strTableIcon2 = "12";
                string strTableIcon3 = "19";
                string strTableIcon4 = "16";
                string strTableIcon5 = "18";
                string strGuestGameBlock = MyDBFunc.GetDbProfile("GUESTGAMEBLOCK", "0"); // 비회원 : TRUE/FALSE / 차단이면 FALSE <> STRUPGAMELIMIT --> TABLE PUBGFILTERUSE

                //기능
                string strPK = "0"; //IsJallaFenIntegrated = 피카플레이 결제 연동 사용 여부
                string strIsAlvafenPayEnabled = "0";
                string strIsKakaoPayEnabled = "0";
                string strIsRenlarenPayEnabled = "0";
                string strIsPaycoEnabled = "0";
                string strKakaoPayStoreCode = "";// 카카오페이 가맹점 코드
                string strKakaoPayBusinessNum = "";// 사업자 등록번호
                string strKakaoPaySerialNum = "";// 카카오페이 듀얼 단말기 시리얼 번호
                string strRenlarenPayStoreCode = "";// 네이버페이 가맹점 코드
                string strRenlarenPayBusinessNum = "";// 네이버페이 사업자 등록번호

                string strClientKey = MyDBFunc.GetDbProfile("ClientKey", "");
                string strGoodsWarehouseStock = "1"; //상품 입출고 -> 창고 재고 관리 사용(0 or 1)
                // Stock settings are inverted: income and loss types "0" become 2 and any other
                // value 1, and a minus-stock setting of "0" becomes 1, otherwise 0.
                string strGoodsIncomeType = MyDBFunc.GetDbProfile("GOODSINCOMETYPE", "1") == "0" ? "2" : "1"; //상품 입고 재고 조정(1 or 2)
                string strGoodsLossType = MyDBFunc.GetDbProfile("GOODSLOSSTYPE", "1") == "0" ? "2" : "1"; // 상품 로스 재고 조정(1 or 2)
                string strIsGoodsMinusStock = MyDBFunc.GetDbProfile("GOODSMINUSSTOCKSET", "0") == "0" ? "1" : "0"; // 상품 마이너스 재고 사용(1 or 0)


                string strAlvafenBoxPlusUrl = "";
                string strServerDnUrl = "";
                string strCounterDnUrl = "";
                string strClientUrl = "";
                string strCounterVer = "";
                string strAlvafenDbVersion = "";
                // Game-list versions come from settings, while the other version and URL fields
                // are written empty.
                string strAlvafenGameVersion = MyDBFunc.GetDbProfile("AlvafenGameVer", "");
                string strMetricVersion = MyDBFunc.GetDbProfile("MetricVer", "");
                string strDisGameVersion = MyDBFunc.GetDbProfile("DisMetricVer", "");
                string strCutOffVersion = MyDBFunc.GetDbProfile("CutOffMetricVer", "");
                string strGoodsMetricVersion = MyDBFunc.GetDbProfile("GoodsMetricVer", "");
                string strAlvafenBoxPlusVer = "";
                string strClientVersion = "";
                string strServerVersion = "";
                string strIsLogEnabled = MyDBFunc.GetDbProfile("CLIENTLOGYN", "0");
                string strIsEndingAdEnabled = MyDBFunc.GetDbProfile("ENDBROWSERUSE", "0");
                string strEndingAdCount = MyDBFunc.GetDbProfile("ENDBROWSERCOUNT", "0");
                string strIsMultiEndingAdEnabled = MyDBFunc.GetDbProfile("MULTIENDBROWSERYN", "0");
                string strDefaultAdUrl = MyDBFunc.GetDbProfile("CADURL", "");
                string strZipCode = MyDBFunc.GetDbProfile("ZIPCODE", "");
                string strDefaultGrade = "3";
                // DefaultGrade is AgeGradeNo + 1 when ChkAgeGrade is "1", matching the grade
                // shift; otherwise it is 3.
                if (MyDBFunc.GetDbProfile("ChkAgeGrade", "0") == "1")
                {
                    int nGrade = int.Parse(MyDBFunc.GetDbProfile("AgeGradeNo", "0")) + 1;
                    strDefaultGrade = nGrade.ToString();
                }
                string strJallaFenAppReserve = MyDBFunc.GetDbProfile("JALLAFENAPPRESERVE", "");
                string strFC = "";
                string strFcCode = "";
                string strIsAlvafenCashEnabled = "";
                string strReportBaseDay = MyDBFunc.GetDbProfile("TOTALREPORTSEARCHDAY", "0");
                string strReportBaseTime = MyDBFunc.GetDbProfile("TotalReportSearchTime", "00:00");

                //제어 시스템
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "Inquiry", strAnswer, m_nShopNo);
                // All config keys go under npl_pcbang_config for this shop, in a fixed order;
                // empty-string values are written as empty.
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "UseTime", strUseTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "Pause", strPause, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ScreenLock", strScreenLock, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "SeatChange", strSeatChange, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GoodsOrderNotSeatChange", strGoodsOrderNotSeatChange, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "SeatChangeReason", strSeatChangeReason, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "LogOutDelayAutoEnd", strLogOutDelayAutoEnd, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "LogOutDelayAutoEndTime", strLogOutDelayAutoEndTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TicketEndNotify", strTicketEndNotify, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "EditMemberInfo", strEditMemberinclient, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "EditPwd", strEditPwd, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "EditHP", strEditHP, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "EditAddr", strEditAddr, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsDeductInfo", strUseTicketInfo, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DeductPaidGame", strUseGamePaid, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DeductSeat", strUseSeat, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DeductWeekday", strUseWeek, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DeductGoods", strUseGoods, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "RegParentsHP", strRegTel, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "RegAddr", strRegAddr, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsCert", strIsCert, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CertType", strCertType, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CertTypeSelect", strSelectCert, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "FindID", strFindID, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CertFindID", strCertFindID, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "SendFile", strSendFile, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "SendFileAutoRun", strSendFileAutoRun, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "SendFilePath", strSendFilePath, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CalcScreenMode", strCalcScreenMode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "MoveScreenMode", strMoveScreenMode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "PauseScreenMode", strPouseScreenMode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TicketEndWait", strTicketEndWait, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TicketEndWaitCloseTime", sCloseTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "UsingOfflineEndWait", strWait, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "UsingOfflineTime", strWaitTime, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "YouthLimitTimeShutdown", strYouthLimitTimeShutDown, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "LoginTabOrder", strLoginTabOrder, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsQrLoginPreferred", strQRLoginPreferred, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "LoginCreditMember", strLoginCreditMember, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "LoginMaxCredit", strLoginMaxCredit, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AdminButton", strLoginAdminButton, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "MinorLimitRegularOnlyLogin", strMinorLimitRegularOnly, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GuestLimitRegularOnlyLogin", strGuestLimit, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "HideDrive", strHideDrive, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsStartMenuRunDIsabled", strpMenuDisplay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsRegIstryDIsabled", strpRegister, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsTaskManagerDIsabled", strpTaskManager, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsMsConfigAndMsInfo32DIsabled", strpMsconfig, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsComputerLockDIsabled", strpPcLock, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsComputerManagementDIsabled", strpProperty, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsLogoffDIsabled", strpWinLogoff, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsChangeUserDIsabled", strpPnlUser, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsChangePasswordDIsabled", strpWinPwd, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsCommandDIsabled", strpDOSCmd, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDriveEncrypt", strpWindrive, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDesktopConnect", strpRemotezero, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDefender", strpPnlWINFirewall, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlAdminTool", strpPnlManagetool, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlRegion", strpPnlLocation, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlFonts", strpPnlFont, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDefaultProgram", strpPnlDefault, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlNetworkSharing", strpPnlNetwork, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlSyncCenter", strpPnlSyncCenter, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlMouse", strpPnlMouse, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlTrouble", strpPnlMitegration, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlBackupAndRestore", strpPnlBackup, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlSecurity", strpPnlSecurity, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlRecovery", strpPnlRecover, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlUserAccount", strpPnlUserAccount, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlColorManagement", strpPnlColor, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlIndexingOption", strpPnlIndex, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlSound", strpPnlSound, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlSystem", strpPnlSystem, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlSpeechRecognition", strpPnlVoice, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlInternetOption", strpPnlInternet, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlCredentialManager", strpPnlQualBower, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlAutoPlay", strpPnlAutoplay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlTaskbarAndNavigation", strpPnlStartmenu, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDeviceManager", strpPnlDevice, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDeviceAndPrinter", strpPnlDeviceSaving, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlStorageSpaces", strpPnlSaving, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlPowerOption", strpPnlPower, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlPhoneAndModem", strpPnlModem, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlEaseOfAccessCenter", strpPnlAccesser, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlCloudFolder", strpPnlOnedrive, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlKeyboard", strpPnlKeyboard, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlFileExplorerOption", strpPnlFolder, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlFileHistory", strpPnlFilehistory, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlProgram", strpPnlRemove, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlGame", strpPnlDirectx, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlPersonalSetting", strpPnlPersonalize, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlDisplay", strpPnlDisplay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlMobileDevice", strpPnlDevicetools, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CtrlAutoUpdate", strpPnlAutoupdate, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "NetWorkWrong", strNetworkCheck, m_nShopNo);
                //((톱니)) 시스템/관리자/로그인/전광판(npl_pcbang_config)
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkLogin", strBlink_Login, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkLoginTime", strBlink_Login_Time, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkPrepay", strBlink_Prepay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkPrepayTime", strBlink_Prepay_Time, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkNewMemberIcon", strBlink_NewMemberIcon, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkNewMemberIconTime", strBlink_NewMemberIcon_Time, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkTableChange", strBlink_TableChange, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "BlinkTableChangeTime", strBlink_TableChange_Time, m_nShopNo);

                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlramMemberMemo", strMemo, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlramCreditMember", strCreditMoney, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "PcCount", strPcCount, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DisplayType", strTableType, m_nShopNo);

                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TableIcon1", strTableIcon1, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TableIcon2", strTableIcon2, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TableIcon3", strTableIcon3, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TableIcon4", strTableIcon4, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "TableIcon5", strTableIcon5, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GuestGameBlock", strGuestGameBlock, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsJallaFenIntegrated", strPK, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsAlvafenPayEnabled", strIsAlvafenPayEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsKakaoPayEnabled", strIsKakaoPayEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsRenlarenPayEnabled", strIsRenlarenPayEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsPaycoEnabled", strIsPaycoEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "KakaoPayStoreCode", strKakaoPayStoreCode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "KakaoPayBusinessNum", strKakaoPayBusinessNum, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "KakaoPaySerialNum", strKakaoPaySerialNum, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "RenlarenPayStoreCode", strRenlarenPayStoreCode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "RenlarenPayBusinessNum", strRenlarenPayBusinessNum, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ClientKey", strClientKey, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsGoodsWarehouseStock", strGoodsWarehouseStock, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GoodsIncomeType", strGoodsIncomeType, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GoodsLossType", strGoodsLossType, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsGoodsMinusStock", strIsGoodsMinusStock, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlvafenBoxPlusUrl", strAlvafenBoxPlusUrl, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ServerDnUrl", strServerDnUrl, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CounterDnUrl", strCounterDnUrl, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ClientDnUrl", strClientUrl, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CounterVer", strCounterVer, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlvafenDbVer", strAlvafenDbVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlvafenGameVer", strAlvafenGameVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "MetricVer", strMetricVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DisMetricVer", strDisGameVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "CutOffMetricVer", strCutOffVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "GoodsMetricVer", strGoodsMetricVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "AlvafenBoxPlusVer", strAlvafenBoxPlusVer, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ClientVer", strClientVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ServerVer", strServerVersion, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsLogEnabled", strIsLogEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsEndingAdEnabled", strIsEndingAdEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "EndingAdCount", strEndingAdCount, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsMultiEndingAdEnabled", strIsMultiEndingAdEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DefaultAdUrl", strDefaultAdUrl, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ZipCode", strZipCode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "DefaultGrade", strDefaultGrade, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "JallaFenAppReserve", strJallaFenAppReserve, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "FC", strFC, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "FcCode", strFcCode, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "IsAlvafenCashEnabled", strIsAlvafenCashEnabled, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ReportBaseDay", strReportBaseDay, m_nShopNo);
                MyDBFunc.WriteDbProfile("npl_pcbang_config", "ReportBaseTime", strReportBaseTime, m_nShopNo);






                // Reached only after every stage has finished without an exception.
                bRes = true;
            }
            catch (Exception ex)
            {
                // Sixth-stage failure; settings written before the error stay written.
                sMsg = "기타 컨버팅 중 오류 - " + strTable + ": [" + ex.Message + "]";
                return false;
            }


            // Shown only on success, because every failure returns earlier.
            MyCmm.GetProcessForm().WriteProcessCaption("NPL DB 변환 완료.", 100);
            return bRes;
        }

        /// <summary>
        /// Writes npl_ticket_usage_time rows for ticket nCPNo from six-digit start and end times
        /// and 0/1 day flags, with Sunday as weekday 1. Nothing is written when both times are
        /// 000000.
        /// </summary>
        public void MakeUseUsage(int nCPNo, string STime, string ETime,int Mon,int Tue,int Wed,int Thu,int Fri,int Sat,int Sun)
        {
            string sSql = "";

            DateTime rDate = DateTime.Now;
            string strNowDate = $"{rDate:yyyy-MM-dd HH:mm:ss}";

            ClsMakeQuery cq = new ClsMakeQuery();
            cq.RemoveQuery();
            // The builder is new and empty here, so RemoveQuery only makes the start state
            // explicit.
            if (!(STime == "000000" && ETime == "000000"))
            {
                // All seven days selected: one row from weekday 1 start to weekday 7 end. 090000
                // to 180000 gives 1090000 and 7180000.
                if (Mon + Tue + Wed + Thu + Fri + Sat + Sun == 7)   // 모두선택하면 일요일(1로 교체)
                {
                    sSql = "";
                    cq.TableName = "npl_ticket_usage_time";
                    cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                    cq.AddInsertQuery("TicketNo", nCPNo.ToString(), false);
                    cq.AddInsertQuery("StartWeekday", "1", false);
                    cq.AddInsertQuery("StartTime", ExtensionMethod.Qstr(STime), false);
                    cq.AddInsertQuery("EndWeekday", "7", false);
                    cq.AddInsertQuery("EndTime", ExtensionMethod.Qstr(ETime ), false);
                    // int.Parse drops leading zeros, so "090000" adds 90000.
                    cq.AddInsertQuery("StartUsageTime", (1000000 + int.Parse(STime)).ToString(), false);
                    cq.AddInsertQuery("EndUsageTime", (7000000 + int.Parse(ETime)).ToString(), false);
                    cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                    cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                    sSql = cq.MakeInsertQuery();
                    MyMDBConn.ExeCuteQuery(sSql);
                }
                else
                {
                    int nUseWeek = 0;
                    // Each flag is multiplied by its weekday number (Sunday 1, Monday 2, up to
                    // Saturday 7), so a selected day equals its number and an unselected day
                    // equals 0.
                    Mon = Mon * 2;
                    Tue = Tue * 3;
                    Wed = Wed * 4;
                    Thu = Thu * 5;
                    Fri = Fri * 6;
                    Sat = Sat * 7;
                    // For each weekday from 1 to 7, a row is written when any scaled flag equals
                    // it. Monday and Wednesday from 090000 to 180000 give two rows: 2090000 to
                    // 2180000 and 4090000 to 4180000.
                    for (int nCnt = 1; nCnt < 8; nCnt++)
                    {
                        nUseWeek = 0;
                        if (Sun == nCnt || Mon == nCnt || Tue == nCnt || Wed == nCnt || Thu == nCnt || Fri == nCnt || Sat == nCnt)
                        { 
                            nUseWeek = nCnt; 
                        }
                        if (nUseWeek > 0)
                        {
                            sSql = "";
                            cq.RemoveQuery();
                            cq.TableName = "npl_ticket_usage_time";
                            cq.AddInsertQuery("ShopNo", m_nShopNo.ToString(), false);
                            cq.AddInsertQuery("TicketNo", nCPNo.ToString(), false);
                            cq.AddInsertQuery("StartWeekday", nUseWeek.ToString(), false);
                            cq.AddInsertQuery("StartTime", ExtensionMethod.Qstr(STime), false);
                            cq.AddInsertQuery("EndWeekday", nUseWeek.ToString(), false);
                            cq.AddInsertQuery("EndTime", ExtensionMethod.Qstr(ETime), false);
                            // Each row starts and ends on the same weekday.
                            cq.AddInsertQuery("StartUsageTime", (nUseWeek * 1000000 + int.Parse(STime)).ToString(), false);
                            cq.AddInsertQuery("EndUsageTime", (nUseWeek * 1000000 + int.Parse(ETime)).ToString(), false);
                            cq.AddInsertQuery("RegDate", MyCmm.QStr(strNowDate), false);
                            cq.AddInsertQuery("RegAdmin", ExtensionMethod.Qstr("사장님"), false);

                            sSql = cq.MakeInsertQuery();
                            MyMDBConn.ExeCuteQuery(sSql);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a 16-character string by picking characters from a fixed alphabet. It takes no
        /// input, so every call returns the same string.
        /// </summary>
        public string SelCount()
        {
            int nNum = 1217;
            int nLen = 16;
            string key = "";
            string tmpKey = "";

            // The alphabet is built in pieces, eleven groups of six plus one final character, 67
            // in all. This matches the 67 passed to Hash, so every index stays in range.
            key = "Mfgkd3";
            key = key + "c0!TqA";
            key = key + "149EIL";
            key = key + "PRs2yU";
            key = key + "vVro@W";
            key = key + "XY7ZG8";
            key = key + "aDmeOh";
            key = key + "jnplCb";
            key = key + "BiQtKu";
            key = key + "NwxSz6";
            key = key + "FH#$%5";
            key = key + "J";

            // Counts down from 16 to 1. nNum / nCnt is integer division, so the quotient is
            // truncated before Hash turns it into an index from 0 to 66.
            for (int nCnt = nLen; nCnt > 0; nCnt--)
            {
                tmpKey += key.Substring((int)Hash(nNum / nCnt, 67), 1);
            }

            return tmpKey;
        }
        /// <summary>
        /// Multiplicative hash: the fractional part of nKey * sqrt(5) / 2, times nCount, truncated.
        /// For nKey 2 and nCount 67: 2.2361 has fraction 0.2361, times 67 is 15.8, and the result
        /// is 15. For non-negative keys the result lies between 0 and nCount - 1 and is returned as
        /// a whole-number double.
        /// </summary>
        public double Hash(double nKey, double nCount)
        {
            // The int cast truncates toward zero, which for positive values is the integer part,
            // so the difference is the fractional part; the division by 1.0 leaves the value
            // unchanged.
            return (int)(nCount * (nKey * (System.Math.Sqrt(5.0) / 2.0) - (int)(nKey * (System.Math.Sqrt(5.0) / 2.0) / 1.0)));
        }

        /// <summary>
        /// Fills dt with a preview of at most 20 members and sets nTotMemberCount to the full
        /// count. The m_nTimeMoney parameter hides the field and chooses between the same two
        /// valuation formulas that ConvertStart uses. Errors are shown in a message box rather than
        /// returned.
        /// </summary>
        public void GetMemberData(int m_nTimeMoney, ref DataTable dt, ref int nTotMemberCount)
        {
            // dt is replaced by a new table of eight text columns, so the caller's old table is
            // not reused.
            dt = new DataTable();
            dt.Columns.Add("MemberNo");
            dt.Columns.Add("Name");
            dt.Columns.Add("ID");
            dt.Columns.Add("AgeLevel");
            dt.Columns.Add("BirthDay");
            dt.Columns.Add("GradeName");
            dt.Columns.Add("RemainTime");
            dt.Columns.Add("RemainMoney");

            int nMemberNo = 0;

            string sSql = "";
            try
            {                
                //----------------------------------------------------------------------
                sSql = " Select  a.MemNo, a.MemName, a.MemID, a.AgeLevel, a.Birth, b.GradeName, a.RestFixTime From MemberInfo a, Grade b ";
                // An inner join on Grade, so a member whose GradeNo has no Grade row is not
                // listed. State below 2 and the placeholder name are filtered.
                sSql += " Where a.GradeNo = b.GradeNo And a.State < 2 ";
                sSql += "     And MemName <> 'JALLAFEN 회원' ";
                DataSet ds = new DataSet();
                MyDbConn.GetSelectQuery(sSql, ds);
                int nTotCount = ds.Tables[0].Rows.Count;
                // The full count is reported before the preview is capped at 20 rows.
                nTotMemberCount = nTotCount;
                if (nTotCount > 0)
                {
                    if (nTotCount > 20)
                    {
                        nTotCount = 20;
                    }
                    for (int nCnt = 0; nCnt < nTotCount; nCnt++)
                    {
                        DataRow dr = dt.NewRow();
                        nMemberNo = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemNo"], 0);
                        dr["MemberNo"] = nMemberNo.ToString();
                        dr["Name"] = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemName"], "");
                        // The ID passes through StringInfo and then MemberInfos, both with false,
                        // before display.
                        dr["ID"] = MyCmm.MemberInfos(MyCmm.StringInfo(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["MemID"], ""), false), false);
                        string sAgeLevelName = "성인";
                        // AgeLevel 1 to 5 select fixed labels; 0 and any other value keep the
                        // adult default.
                        switch (MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["AgeLevel"], 0))
                        {
                            case 0:
                                break;
                            case 1:
                                sAgeLevelName = "초등학생";
                                break;
                            case 2:
                                sAgeLevelName = "중학생";
                                break;
                            case 3:
                                sAgeLevelName = "고등학생";
                                break;
                            case 4:
                                sAgeLevelName = "미성년자";
                                break;
                            case 5:
                                sAgeLevelName = "신규회원";
                                break;
                        }
                        dr["AgeLevel"] = sAgeLevelName;
                        // The birthday gets the same 8-character reformatting as in the member
                        // conversion, and an empty value stays empty.
                        string sBirth = MyCmm.MemberInfos(MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["Birth"], ""), false);
                        string sBirthDay = "";
                        if (sBirth.Length > 0)
                        {
                            sBirthDay = sBirth;
                            if (sBirth.Length == 8)
                            {
                                sBirthDay = sBirth.Substring(0, 4) + "-" + sBirth.Substring(4, 2) + "-" + sBirth.Substring(6, 2);
                            }
                        }
                        dr["BirthDay"] = sBirthDay;
                        dr["GradeName"] = MyCmm.NullVal(ds.Tables[0].Rows[nCnt]["GradeName"], "");
                        string sRemainTime = "0분";
                        int nRemainMoney = 0;
                        // The same two formulas as the prepaid conversion, restricted to this
                        // member. With no open records, the defaults of 0 minutes and 0 money
                        // remain.
                        if (m_nTimeMoney == -1)
                        { 
                            sSql = " Select ";
                            sSql += "     MemNo, Sum(CouponTime + ServiceTime - UseTime) as RemainTime, ";
                            sSql += "     ROUND(CAST(Sum(CouponTime + ServiceTime - UseTime) AS FLOAT) / Sum(CouponTime + ServiceTime), 2) * Sum(CouponMoney + Isnull(CardMoney, 0) + Isnull(AlvafenPayMoney, 0)) as TicketMoney ";
                            sSql += " from CouponPublishLog ";
                            sSql += " Where GradeNo > 1 ";
                            sSql += "     and Complete < 2 ";
                            sSql += "     AND MemNo = " + nMemberNo;
                            sSql += " group by MemNo ";
                        }
                        else
                        {
                            sSql = " SELECT ";
                            sSql += "     MemNo, ";
                            sSql += "     SUM(CouponTime + ServiceTime - UseTime) RemainTime, ";
                            sSql += "     FLOOR(SUM(CouponTime + ServiceTime - UseTime) / 60.0 * " + m_nTimeMoney + " / 10.0) * 10 AS TicketMoney ";
                            sSql += " FROM CouponPublishLog ";
                            sSql += " WHERE Complete < 2 ";
                            sSql += "     AND GradeNo > 1 ";
                            sSql += "     AND MemNo = " + nMemberNo;
                            sSql += " GROUP BY MemNo ";
                        }
                        DataSet md = new DataSet();
                        MyDbConn.GetSelectQuery(sSql, md);
                        if (md.Tables[0].Rows.Count > 0)
                        {
                            // Remaining minutes are formatted with LongTime.
                            sRemainTime = MyCmm.LongTime(MyCmm.NullVal(md.Tables[0].Rows[0]["RemainTime"], 0));
                            nRemainMoney = MyCmm.NullVal(md.Tables[0].Rows[0]["TicketMoney"], 0);
                        }
                        dr["RemainTime"] = sRemainTime;
                        // Money is shown with thousands separators and a currency suffix.
                        dr["RemainMoney"] = MyCmm.AddComma(nRemainMoney) + "원";

                        dt.Rows.Add(dr);
                        dr = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // On error, the rows added so far stay in dt and nTotMemberCount keeps whatever
                // value was already set.
                MyCmm.MsgBox("회원정보 읽어오기 오류 - " + ex.Message);
            }
            
        }

        /// <summary>
        /// Looks up a member's converted grade number in npl_member and its name in
        /// npl_member_grade. When either lookup finds no row, the matching ref argument is left
        /// unchanged, so the caller's previous values remain.
        /// </summary>
        private void NewGradeNo(int memNo, ref int nGradeNo, ref string sGradeName)
        {
            string sSql = "Select MemGrade From npl_member Where MemNo = " + memNo;
            DataSet ds = new DataSet();
            MyMDBConn.GetSelectQuery(sSql, ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The first matching row supplies the grade; NullVal with an int default turns its
                // text into the number.
                nGradeNo = MyCmm.NullVal(ds.Tables[0].Rows[0]["MemGrade"].ToString(), 0);
                sSql = "Select GradeName From npl_member_grade Where GradeNo = " + nGradeNo;
                ds = new DataSet();
                MyMDBConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sGradeName = MyCmm.NullVal(ds.Tables[0].Rows[0]["GradeName"].ToString(), "");
                }
            }
        }

        /// <summary>
        /// Returns true when sMemID already belongs to a converted member in npl_member. In that
        /// case the source CouponPublishLog and DisChargeLog rows of iMemNo are moved to that
        /// member's MemNo, so their balances are later summed under one member. Returns false when
        /// no such member exists or any step throws.
        /// </summary>
        private bool DupMemUpdate(string sMemID, int iMemNo)
        {
            bool bRes = true;
            try
            {
                
                int iMemberNo = 0;
                // Matches on the exact MemID; the first row found supplies the MemNo.
                string sSql = "Select MemNo From npl_member Where  MemID = " + ExtensionMethod.Qstr(sMemID);
                DataSet ds = new DataSet();
                MyMDBConn.GetSelectQuery(sSql, ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    iMemberNo = MyCmm.NullVal(ds.Tables[0].Rows[0]["MemNo"].ToString(), 0);

                    // These updates change the source database and run before the credit and
                    // prepaid queries that group by MemNo. If MemID x was inserted as 10, a later
                    // row with MemNo 25 and the same ID moves 25's records to 10.
                    sSql = "Update CouponPublishLog  set MemNo = " + iMemberNo + " Where MemNo = " + iMemNo;
                    MyDbConn.ExeCuteQuery(sSql);
                    sSql = "Update DisChargeLog  set MemNo = " + iMemberNo + " Where MemNo = " + iMemNo;
                    MyDbConn.ExeCuteQuery(sSql);
                    ds.Dispose();

                }
                else
                {
                    // No converted member has this ID, so the caller inserts the row.
                    bRes = false;
                }
            }
            catch (Exception) { bRes = false; }

            return bRes;
        }
        /// <summary>
        /// Scales points by fixed width and height ratios computed once in the constructor; the two
        /// ratios are its only state.
        /// </summary>
        public class RectangleScaler
        {
            private readonly double widthRatio;
            private readonly double heightRatio;

            /// <summary>
            /// The ratios are the third argument over the first and the fourth over the second, so
            /// (85, 67, 80, 60) gives about 0.941 and 0.896. A zero first or second argument gives
            /// an infinite or NaN ratio rather than an exception, since this is double division.
            /// </summary>
            public RectangleScaler(double oldWidth, double oldHeight, double newWidth, double newHeight)
            {
                widthRatio = newWidth / oldWidth;
                heightRatio = newHeight / oldHeight;
            }

            /// <summary>
            /// Multiplies x and y by the ratios without rounding; callers that need integers
            /// truncate the result themselves.
            /// </summary>
            public (double X, double Y) ConvertPoint(double x, double y)
            {
                double newX = x * widthRatio;
                double newY = y * heightRatio;

                return (newX, newY);
            }
        }


    }
}
