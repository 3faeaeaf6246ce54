/*
 * Seat-change check results 0 to 6; NoSeatChange is zero, the default.
 */
namespace VallaVia
{
    public enum SeatChangeCheckType
    {
        NoSeatChange = 0,
        SeatChange = 1,
        SeatReserve  = 2,
        GoodsSaleWaiting = 3,
        SeatUsing = 4,
        ScreenLock = 5,
        SeatAddUse = 6
    }
}
