using Dapper;
using VallaVia.Model;
using MySqlX.XDevAPI;

namespace VallaVia.Service
{
    public partial class CommonService
    {

    }
}
