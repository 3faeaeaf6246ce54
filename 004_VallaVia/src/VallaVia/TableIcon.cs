namespace VallaVia
{
    /// <summary>
    /// Values start at 10 and skip 14, so zero and 14 name no icon.
    /// </summary>
    public enum TableIcon
    {
        AGEGROUP = 10,// 연령대
        REGULAR = 11,// 정기권
        MEMGRADE = 12,// 회원_등급
        USELOG = 13,// 이용로그
        MEMO = 15,// 메모
        REMAINTIME = 16, // 잔여시간
        USETIME = 17,// 이용시간
        PROCESS = 18,// 프로세스
        MEMNAME = 19// 회원이름

    }
}
