/*
 * Gives WebStoreService a public parameterless constructor whose body is empty.
 */
using System.Data.SqlClient;


namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        public WebStoreService()
        {
        }
    }
}
