using System;
using VallaVia;
using VallaVia.Model;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// HelperCommon rules that the seat, deduction and payment jobs rest on.
    /// </summary>
    public class HelperCommonTests
    {
        [Theory]
        [InlineData(1234, 100, RECALC_TYPE.TYPE_UPPER, 1300)]
        [InlineData(1234, 100, RECALC_TYPE.TYPE_LOWER, 1200)]
        [InlineData(1250, 100, RECALC_TYPE.TYPE_ROUND, 1300)]
        [InlineData(1249, 100, RECALC_TYPE.TYPE_ROUND, 1200)]
        [InlineData(1200, 100, RECALC_TYPE.TYPE_UPPER, 1200)]
        [InlineData(1234, 0, RECALC_TYPE.TYPE_UPPER, 1234)]
        public void RoundMoney_Unit_rounds_to_the_unit_in_the_given_direction(int money, int unit, RECALC_TYPE type, int expected)
        {
            Assert.Equal(expected, HelperCommon.RoundMoney_Unit(money, unit, type));
        }

        [Fact]
        public void GetMoneyToTime_converts_a_charge_into_ticket_minutes_rounding_up()
        {
            // 1,000 won buys 60 minutes: 250 won is 15 minutes, 260 won 15.6 -> 16
            Assert.Equal(15, HelperCommon.GetMoneyToTime(0, 250, 1000, 60));
            Assert.Equal(16, HelperCommon.GetMoneyToTime(0, 260, 1000, 60));
            Assert.Equal(0, HelperCommon.GetMoneyToTime(0, 260, 0, 60));
        }

        [Fact]
        public void Visit_and_ticket_keys_carry_the_time_and_seat_and_differ_on_each_call()
        {
            string first = HelperCommon.GetVisitKey(7);
            string second = HelperCommon.GetTicketKey(7);

            Assert.Equal(23, first.Length);
            Assert.Equal("0007", first.Substring(17, 4));
            Assert.True(DateTime.Now - DateTime.ParseExact(first.Substring(0, 14), "yyyyMMddHHmmss", null) < TimeSpan.FromMinutes(1));
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void DateDiff_counts_minute_and_day_boundaries_like_VB()
        {
            Assert.Equal(1, HelperCommon.DateDiff("N", "2024-05-01 10:00:59", "2024-05-01 10:01:00"));
            Assert.Equal(90, HelperCommon.DateDiff("n", new DateTime(2024, 5, 1, 10, 0, 0), new DateTime(2024, 5, 1, 11, 30, 30)));
            Assert.Equal(1, HelperCommon.DateDiff("D", "2024-05-01 23:59:00", "2024-05-02 00:01:00"));
            Assert.Equal(-2, HelperCommon.DateDiff("N", "2024-05-01 10:02:00", "2024-05-01 10:00:00"));
        }

        [Fact]
        public void GetAge_is_full_age_by_default_and_year_age_with_type_1()
        {
            DateTime today = DateTime.Today;
            string birthdayTomorrow = today.AddYears(-20).AddDays(1).ToString("yyyyMMdd");

            Assert.Equal(19, HelperCommon.GetAge(birthdayTomorrow));
            Assert.Equal(today.AddDays(1).Year == today.Year ? 20 : 19, HelperCommon.GetAge(birthdayTomorrow, 1));
            Assert.Equal(0, HelperCommon.GetAge(""));
        }

        [Fact]
        public void Member_grade_is_promoted_on_a_reached_threshold_and_demoted_after_the_absence_days()
        {
            var grade = new MemberGrade { PromoteGrade = 3, PromoteTime = 600, PromoteAmount = 50000, DemoteGrade = 2, DemoteDay = 30 };

            Assert.True(HelperCommon.MemberGradePromote(grade, 600, 0));
            Assert.True(HelperCommon.MemberGradePromote(grade, 0, 50000));
            Assert.False(HelperCommon.MemberGradePromote(grade, 599, 49999));

            Assert.True(HelperCommon.MemberGradeDemote(grade, DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss"), out int days));
            Assert.Equal(30, days);
            Assert.False(HelperCommon.MemberGradeDemote(grade, DateTime.Today.AddDays(-29).ToString("yyyy-MM-dd"), out _));
        }
    }
}
