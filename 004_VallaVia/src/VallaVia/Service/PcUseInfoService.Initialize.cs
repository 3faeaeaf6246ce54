/*
 * Fills a caller-supplied PcInfoDetail in place for one PC session, returning nothing. It first
 * loads the day-based deduction settings for the shop, PC and grade from the club database. It
 * then sets visit and ticket keys from the PC number. Last, it copies member details, either as a
 * generated guest label or from a Member record.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using Dapper;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
        /// <summary>
        /// 설정 초기화
        /// </summary>
        public void Initialize_PcUseInfo(PcInfoDetail pcUseInfo, int shopNo, int pcNo, int memNo, int gradeNo, Member memberInfo = null)
        {
            DbConnection ClubConn = new DbConnection(); // 클럽 커넥션
            QueryManager quryManager = new QueryManager(); // SQL 관리자
            string sql = "";

            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("GradeNo", gradeNo);

            //SQL문 받아오기
            sql = quryManager.GetQuery(PcUseInfoSql.SelectDayAddDeduct, null, null);

            // When GetQuery yields null, no query runs and the deduction fields keep whatever
            // values they already had.
            if (sql != null)
            {
                // Every returned row writes the same fields, so with several rows the last one
                // wins, and with no rows nothing changes.
                foreach (var _data in ClubConn.Query<dynamic>(sql, param))
                {
                    pcUseInfo.DayDeductUseFlag = HelperCommon.NullVal(_data.IsUse, 0);
                    pcUseInfo.DayDeductInfo = HelperCommon.NullVal(_data.DeductInfo, 0);
                    pcUseInfo.DayDeductUnit = HelperCommon.NullVal(_data.DeductUnit, 0);
                    // Day1 through Day7 are read in order as Sunday through Saturday.
                    pcUseInfo.DayDeductSun = HelperCommon.NullVal(_data.Day1, 0);
                    pcUseInfo.DayDeductMon = HelperCommon.NullVal(_data.Day2, 0);
                    pcUseInfo.DayDeductTue = HelperCommon.NullVal(_data.Day3, 0);
                    pcUseInfo.DayDeductWed = HelperCommon.NullVal(_data.Day4, 0);
                    pcUseInfo.DayDeductThu = HelperCommon.NullVal(_data.Day5, 0);
                    pcUseInfo.DayDeductFri = HelperCommon.NullVal(_data.Day6, 0);
                    pcUseInfo.DayDeductSat = HelperCommon.NullVal(_data.Day7, 0);
                }
            }
           
            // Both keys depend only on pcNo, not on the member.
            pcUseInfo.VisitKey = HelperCommon.GetVisitKey(pcNo);
            pcUseInfo.TicketKey = HelperCommon.GetTicketKey(pcNo);


            // 비회원 정보설정
            if (gradeNo == 1)
            {
                pcUseInfo.MemNo = memNo;
                // For example, memNo 5 gives "손님(5)"; this branch never reads memberInfo, so it
                // may be null here.
                pcUseInfo.MemName = "손님(" + memNo.ToString() + ")";
                pcUseInfo.GradeNo = 1;
                pcUseInfo.GradeName = "비회원";
            }
            else
            {
                // Any gradeNo other than 1 dereferences memberInfo, so callers must pass it;
                // GradeNo then comes from MemGrade, not the gradeNo argument.
                pcUseInfo.MemNo = memNo;
                pcUseInfo.MemID = memberInfo.MemID;
                pcUseInfo.MemName = memberInfo.MemName;
                pcUseInfo.Birth = memberInfo.MemBirth;
                pcUseInfo.GradeNo = memberInfo.MemGrade;
                pcUseInfo.GradeName = memberInfo.MemGradeName;
                pcUseInfo.MemRegular = memberInfo.MemRegular;
                pcUseInfo.Age = HelperCommon.GetAge(memberInfo.MemBirth, 1);
                pcUseInfo.AgeLevel = memberInfo.MemAgeGroup;
                pcUseInfo.Memo = memberInfo.MemMemo;
                // NullVal gets 2 as its fallback here, unlike the 0 used for the deduction fields.
                pcUseInfo.Sex = HelperCommon.NullVal(memberInfo.MemSex, 2);
                pcUseInfo.BlackList = memberInfo.IsBlackList;
                pcUseInfo.DischargeMoney = memberInfo.DischargeMoney;
                pcUseInfo.UnionMemNo = memberInfo.UnionMemNo;
                pcUseInfo.MemTotUseTime = memberInfo.TotUseTime;
            }
        }
    }
}
