namespace VallaVia
{
    public enum GoodsOrderType
    {
        Counter = 0,
        Client = 1,
        Kiosk = 2,
    }
}
