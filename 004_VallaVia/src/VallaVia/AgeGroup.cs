namespace VallaVia
{
    /// <summary>
    /// Values start at 1, so zero (the enum default) names no age group.
    /// </summary>
    public enum AgeGroup
    {
        ELEM = 1,   // 초등학생
        MIDDLE = 2, // 중학생
        HIGH = 3, // 고등학생
        MINOR = 4,  // 성인입장불가
        ADULT = 5    // 성인
    }
}
