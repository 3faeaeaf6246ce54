using System.Linq;

namespace VallaVia
{
    /// <summary>
    /// npl_X 는 bralador_X 테이블의 뷰다(004_VallaVia/db/schema.sql). 뷰는 만들 때 테이블에 있던 컬럼만 보이므로
    /// 마이그레이션이 테이블을 바꾸면 뷰를 다시 만든다.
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
