/*
 * Declares one part of a partial class whose parameterless constructor performs no work.
 */
using Newtonsoft.Json;


namespace VallaVia.Service
{
    public partial class PcbangConfigService
    {
        public PcbangConfigService()
        {
        }
    }
}
