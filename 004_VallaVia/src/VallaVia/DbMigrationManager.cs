/*
 * Brings a shop's database up to the newest schema version by running numbered migrations in order
 * and recording each version as it is applied. Run reads the shop number and stored version
 * through GetDbVersion, then runs every migration in DbMigrations.All whose Version is above the
 * stored one, in ascending order, passing it the shop number. After each one succeeds it calls
 * SetDbVersion and NplViews.Refresh. Run returns 0 on success and 1 if the version cannot be read
 * or any migration step throws.
 */
using System;
using System.Linq;
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia
{
    /// <summary>
    /// Version orders the migrations and is compared with the stored version, and ExecuteMigration
    /// receives the shop number.
    /// </summary>
    public class DbMigration
    {
        public int Version { get; }
        public string Description { get; }
        public Action<int> ExecuteMigration { get; }

        public DbMigration(int version, string description, Action<int> executeMigration)
        {
            Version = version;
            Description = description;
            ExecuteMigration = executeMigration;
        }
    }

    public class DbMigrationManager
    {
        public DbMigrationManager() { }

        /// <summary>
        /// Example: stored version 3 and migrations 2, 4 and 5 means 2 is skipped and 4 runs and is
        /// recorded. If 5 then throws, Run returns 1 and version 4 stays stored.
        /// </summary>
        public int Run(string productKey)
        {
            int isError = 0;
            ShopDbInfo shopDbInfo = GetDbVersion(productKey);

            // -1 is the value GetDbVersion keeps when it reads no config row or its query throws.
            if (shopDbInfo.alvafenDbVer == -1)
            {
                isError = 1;
                return isError;
            }

            // Ascending order makes the stored version rise one migration at a time, so an
            // interrupted run resumes at the next unapplied version.
            foreach (var migration in DbMigrations.All.OrderBy(m => m.Version))
            {
                if (migration.Version > shopDbInfo.alvafenDbVer) //NPL DB번전이 크면
                {
                    // The version is written only after ExecuteMigration returns, so a migration
                    // that throws is tried again on the next Run from the same stored version.
                    try
                    {
                        // 마이그레이션 실행
                        migration.ExecuteMigration(shopDbInfo.ShopNo);
                        // 버전 업데이트
                        SetDbVersion(productKey, migration.Version);                        
                        NplViews.Refresh();
                    }
                    catch (Exception)
                    {
                        // The first failure ends the loop, so later migrations are not attempted
                        // in this run.
                        isError = 1;
                        return isError;
                    }
                }                
            }

            return isError;
        }

        /// <summary>
        /// Exceptions are swallowed here, so callers detect failure only through the -1 version.
        /// </summary>
        public ShopDbInfo GetDbVersion(string productKey)
        {
            var shopDbInfo = new ShopDbInfo();
            int alvafenDbVer = -1;
            int shopNo = 0;

            try
            {
                var dbConnection = new DbConnection();
                var por = new QueryManager();
                var query = por.GetQuery(PcbangConfigSql.SelectPcbangConfigDbVersion);

                if (query != null)
                {
                    // Only the first returned row is read; the template's {0} and {1} slots are
                    // filled with empty strings because no conditions are passed.
                    foreach (dynamic configData in dbConnection.Query<dynamic>(query, new DynamicParameters(new { ProductKey = productKey })))
                    {
                        shopNo = HelperCommon.NullVal(configData.ShopNo, 0);
                        alvafenDbVer = HelperCommon.NullVal(configData.AlvafenDbVer, 0);
                        break;
                    }
                }
                
            }
            catch
            {
            }

            shopDbInfo.ShopNo = shopNo;
            shopDbInfo.alvafenDbVer = alvafenDbVer;
            return shopDbInfo;
        }
        /// <summary>
        /// Reruns the version select to get the shop number and current stored value, then inserts
        /// or updates the version row.
        /// </summary>
        public void SetDbVersion(string productKey, int version)
        {
            try
            {                
                var dbConnection = new DbConnection();
                var por = new QueryManager();


                var parameter = new DynamicParameters();
                parameter.Add("ProductKey", productKey);
                parameter.Add("ConfigType", 8);
                parameter.Add("Kind", 800);
                parameter.Add("sKey", "AlvafenDbVer");
                parameter.Add("sValue", version);
                parameter.Add("Detail", "");

                string query = por.GetQuery(PcbangConfigSql.SelectPcbangConfigDbVersion);

                if (query != null)
                {
                    foreach (dynamic configData in dbConnection.Query<dynamic>(query, parameter))
                    {
                        int shopNo = HelperCommon.NullVal(configData.ShopNo, 0);
                        string alvafenDbVer = HelperCommon.NullVal(configData.AlvafenDbVer, "");

                        // ShopNo comes from the row just read and is added to the same parameter
                        // bag used by the insert or update.
                        parameter.Add("ShopNo", shopNo);
                        // A stored value of "0" selects the insert query; any other value selects
                        // the update.
                        if(alvafenDbVer == "0")
                        {
                            query = por.GetQuery(PcbangConfigSql.InsertPcbangConfigDbVersion);
                            if(query != null)
                            {
                                dbConnection.Execute(query, parameter);
                            }
                        }
                        else
                        {
                            query = por.GetQuery(PcbangConfigSql.UpdatePcbangConfigDbVersion);
                            if (query != null)
                            {
                                dbConnection.Execute(query, parameter);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Rethrowing lets Run's catch turn a failed write into a return value of 1.
                throw;
                
            }
        }



    }
}
