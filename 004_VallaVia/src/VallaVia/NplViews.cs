using System.Linq;

namespace VallaVia
{
    /// <summary>
    /// The npl_X names are views of the bralador_X tables (004_VallaVia/db/schema.sql). A view shows only the
    /// columns its table had when it was made, so after a migration changes a table the views are made again.
    /// </summary>
    public static class NplViews
    {
        public static void Refresh()
        {
            var DB = new DbConnection();

            string QUERY = @"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS
                                WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME LIKE 'npl\_%'";

            foreach (string view in DB.Query<string>(QUERY).ToList())
            {
                DB.Execute("CREATE OR REPLACE VIEW `" + view + "` AS SELECT * FROM `bralador_" + view.Substring(4) + "`");
            }
        }
    }
}
