/*
 * Loads a shop's report settings by running the report-config query with the shop number as its
 * parameter and copying the first returned row into a ReportConfig. Exceptions are caught and
 * ignored, so callers get the object as constructed when anything fails.
 */
using Dapper;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
	public partial class CommonService
	{
		public ReportConfig GetConfigReport(int shopNo)
		{
			ReportConfig reportConfig = new ReportConfig();
			try
			{
				DbConnection dbConnection = new DbConnection();
				QueryManager queryManager = new QueryManager();
				DynamicParameters dynamicParameters = new DynamicParameters();
				dynamicParameters.Add("ShopNo", (object)shopNo);
				string query = queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigReport, null, null);
				// A null query skips the database call and returns the unfilled object.
				if (query != null)
				{
					foreach (object item in dbConnection.Query<object>(query, dynamicParameters))
					{
						reportConfig.PcCount = HelperCommon.NullVal((item as dynamic).PcCount, 0);
						reportConfig.ReportCompareType = HelperCommon.NullVal((item as dynamic).ReportCompareType, 0);
						reportConfig.ReportBaseDay = HelperCommon.NullVal((item as dynamic).ReportBaseDay, 0);
						reportConfig.ReportBaseTime = HelperCommon.NullVal((item as dynamic).ReportBaseTime, "00:00");
						// Only the first row is read, because the loop stops after it.
						break;
					}
				}
			}
			catch
			{
			}
			return reportConfig;
		}
	}
}
