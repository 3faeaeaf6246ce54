namespace VallaVia
{
    /// <summary>
    /// 키 생성 구분
    /// </summary>
    public enum KeyType
    {
        PC_NO = 0,
        MEM_NO = 1,
    }
}
