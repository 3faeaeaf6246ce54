/*
 * Collects a shop's settings into one response: each config key/value row is handed to
 * SetPcbangConfigProperty to fill a dictionary, and the zone list and notice are read over the
 * same connection with the same ShopNo parameter. The three results are added to a
 * ResultParameter, whose extension data serializes them under their names beside ResultCode and
 * ResultMsg.
 */
using Dapper;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PcbangConfigService
    {
        /// <summary>
        /// 매장 설정(PcbangConfig 속성 이름의 설정값), 구역 목록, 매장 공지
        /// </summary>
        public ResultParameter GetPcbangConfig(int shopNo)
        {
            ResultParameter result = new ResultParameter();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);

            var config = new Dictionary<string, object>();
            foreach (var row in dbConnection.Query<dynamic>(queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfig), param))
            {
                // Key and value go through NullVal with empty-string fallbacks before reaching
                // SetPcbangConfigProperty.
                SetPcbangConfigProperty(config, HelperCommon.NullVal(row.sKey, ""), HelperCommon.NullVal(row.sValue, ""));
            }

            List<ZoneList> zoneList = dbConnection.Query<ZoneList>(queryManager.GetQuery(PcbangConfigSql.SelectPcbangZone), param).ToList();
            // A shop without a notice gets an empty PcbangNotice instead of null, so the
            // PcbangNotice entry is always an object.
            PcbangNotice notice = dbConnection.Query<PcbangNotice>(queryManager.GetQuery(PcbangConfigSql.SelectPcbangNotice), param).FirstOrDefault() ?? new PcbangNotice();

            // The config dictionary goes under the name held in HelperCommon.ResponseData; the
            // other two entries use literal names.
            result.AddProperty(HelperCommon.ResponseData, config);
            result.AddProperty("ZoneList", zoneList);
            result.AddProperty("PcbangNotice", notice);
            return result;
        }
    }
}
