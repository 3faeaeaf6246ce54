/*
 * Payment categories; TicketProduct and AddProduct are aliases equal to Ticket (1) and Goods (2).
 */
namespace VallaVia
{
    public enum PaymentCate
    {
        Ticket = 1,
        Goods =2,
        TicketAndGoods =3,
        Calc =4,
        Discharge =5,
        TicketProduct = Ticket,
        AddProduct = Goods,
        PayDeferred = 6
    }
}
