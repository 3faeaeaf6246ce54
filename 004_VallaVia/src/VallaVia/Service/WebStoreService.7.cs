namespace VallaVia.Service
{
    public partial class WebStoreService
    {
    }
}
