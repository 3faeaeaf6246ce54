namespace VallaVia.Service
{
    public partial class TableStartService
    {
    }
}
