/*
 * Fills a SQL template through string.Format, putting a WHERE fragment in slot {0} and an ORDER BY
 * list in slot {1}. Templates must therefore contain those placeholders and double any literal
 * braces.
 */
using System.Collections.Generic;
using System.Linq;

namespace VallaVia
{
    public class QueryManager
    {
        public string GetQuery(string queryTemplate, List<string> conditions = null, List<string> orderBy = null)
        {
            string whereClause = BuildWhereClause(conditions);
            string orderByClause = BuildOrderByClause(orderBy);

            return string.Format(queryTemplate, whereClause, orderByClause);
        }


        private string BuildWhereClause(List<string> conditions)
        {
            if (conditions == null || conditions.Count == 0)
                return "";

            // Example: ["a=1", "b=2"] becomes "AND a=1 AND b=2", so the template must already end
            // in a predicate.
            return "AND " + string.Join(" AND ", conditions); // 조건이 여러개라면 AND로 연결
        }

        private string BuildOrderByClause(List<string> orderBy)
        {
            if (orderBy == null || orderBy.Count == 0)
                return "";

            return "ORDER BY " + string.Join(", ", orderBy); // ORDER BY column1, column2...
        }


    }
}
