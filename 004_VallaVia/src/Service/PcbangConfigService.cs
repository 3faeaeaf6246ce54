using VallaVia.Log;
using VallaVia.Lib;
using Newtonsoft.Json;
using VallaVia.Common.Message.IM2.Command;
using VallaVia.Common.Message.IM2.Event;
using VallaVia.Common.Message.IM2.Response;

using VallaVia.DB;
using VallaVia.Common.Helper;

namespace VallaVia.Service
{
    public partial class PcbangConfigService
    {
        public PcbangConfigService()
        {
        }
    }
}
