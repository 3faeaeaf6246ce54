/*
 * Builds SQL text from named queries stored in an XML file embedded in this assembly. Loaded
 * documents are cached per resource name in a static dictionary shared by all instances. GetQuery
 * finds a Query element by name and appends the Where and OrderBy condition fragments the caller
 * names. BuildCondition separately turns Condition objects into one predicate, inlining values as
 * escaped literals.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace VallaVia
{
    public class QueryManagerForXml
    {
        /// <summary>
        /// A load that throws is not cached, so the next call retries it. Under concurrent first
        /// use, the factory may run more than once, but only one document is kept.
        /// </summary>
        private static readonly ConcurrentDictionary<string, XDocument> Documents = new ConcurrentDictionary<string, XDocument>();
        private string _resourceName;

        public QueryManagerForXml(string resourceName)
        {
            _resourceName = resourceName;
        }

        private XDocument LoadDocument()
        {
            return Documents.GetOrAdd(_resourceName, resName =>
            {
                try
                {
                    // The resource is looked up in the assembly holding this class, by its full
                    // manifest name.
                    var assembly = Assembly.GetExecutingAssembly(); // resName 경로에 쿼리가 들어가 있는 dll의 경로를 적어준다.
                    using (var stream = assembly.GetManifestResourceStream(resName))
                    {
                        if (stream == null)
                            throw new Exception($"Resource '{resName}' not found in the assembly.");
                        return XDocument.Load(stream);
                    }
                }
                catch (Exception ex)
                {
                    // 예외를 다시 던짐
                    throw new Exception($"Failed to load XML resource '{resName}'", ex);
                }
            });
        }

        /// <summary>
        /// Returns null when no Query element has the name or its SQL text is blank. Names that
        /// match no condition are skipped.
        /// </summary>
        public string GetQuery(string queryName, List<string> conditions = null)
        {
            // XML에서 SQL 가져오기
            var document = LoadDocument();
            var query = document.Descendants("Query").FirstOrDefault(q => q.Attribute("name")?.Value == queryName);

            if (query == null)
                return null;

            var baseQuery = query?.Element("SQL")?.Value;
            var whereConditions = query?.Element("Where")?.Elements("Condition");
            var orderByConditions = query?.Element("OrderBy")?.Elements("Condition");

            if (string.IsNullOrWhiteSpace(baseQuery))
                return null;

            List<string> assembledWhere = new List<string>();
            List<string> assembledOrderBy = new List<string>();

            // Each name is matched against both Where and OrderBy, so one name can add to both.
            // Fragments are joined with single spaces only, so each sql attribute must carry its
            // own AND or ORDER BY. With no matches the result is the SQL text plus two spaces.
            if (conditions != null)
            {
                foreach (var name in conditions)
                {
                    // If several conditions share a name, only the first is used.
                    var condition = whereConditions?.FirstOrDefault(e => e.Attribute("name")?.Value == name);

                    if (condition != null)
                    {
                        assembledWhere.Add(condition.Attribute("sql")?.Value);
                    }

                    var orderByCondition = orderByConditions?.FirstOrDefault(e => e.Attribute("name")?.Value == name);

                    if (orderByCondition != null)
                    {
                        assembledOrderBy.Add(orderByCondition.Attribute("sql")?.Value);
                    }
                }
            }

            // XML에서 가져온 SQL과 동적 조건 결합
            return baseQuery + " " + string.Join(" ", assembledWhere) + " " + string.Join(" ", assembledOrderBy);
        }

        /// <summary>
        /// Joins the rendered conditions with logicalOperator, and an empty list gives "". Example:
        /// Age &gt;= 20 and Name LIKE "A%" become "Age &gt;= 20 AND Name LIKE 'A%'".
        /// </summary>
        public string BuildCondition(List<Condition> conditions, string logicalOperator = "AND")
        {
            // StringBuilder를 사용하면 문자열 연결 시 성능이 최적화됩니다.
            var queryBuilder = new StringBuilder();

            foreach (var condition in conditions)
            {
                if (queryBuilder.Length > 0)
                {
                    queryBuilder.Append(" " + logicalOperator + " ");
                }

                var conditionSql = BuildConditionSql(condition);
                queryBuilder.Append(conditionSql);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Column and Operator are inserted unescaped. Operator matching is case-sensitive, so
        /// "like" throws.
        /// </summary>
        private string BuildConditionSql(Condition condition)
        {
            string conditionSql = string.Empty;
            switch (condition.Operator)
            {
                case "=":
                case "<":
                case ">":
                case "<=":
                case ">=":
                    conditionSql = $"{condition.Column} {condition.Operator} {FormatValue(condition.Value)}";
                    break;
                case "LIKE":
                    conditionSql = $"{condition.Column} LIKE '{EscapeSqlString(condition.Value?.ToString())}'";
                    break;
                // Value must be a List<string>, and each item is quoted. An empty list renders "IN
                // ()".
                case "IN":
                    // 리스트의 각 항목을 쉼표로 구분하여 괄호로 감싸기
                    conditionSql = $"{condition.Column} IN ({string.Join(", ", ((List<string>)condition.Value).Select(v => FormatValue(v)))})";
                    break;
                case "BETWEEN":
                    // Only the first two items are used; a list shorter than two throws
                    // ArgumentOutOfRangeException.
                    var values = (List<string>)condition.Value;
                    conditionSql = $"{condition.Column} BETWEEN {FormatValue(values[0])} AND {FormatValue(values[1])}";
                    break;
                default:
                    throw new InvalidOperationException("Unsupported operator: " + condition.Operator);
            }
            return conditionSql;
        }

        /// <summary>
        /// Strings are quoted after escaping, and any other type is rendered through ToString
        /// without quotes. A null value throws here.
        /// </summary>
        private string FormatValue(object value)
        {
            if (value is string)
                return $"'{EscapeSqlString((string)value)}'";

            // 숫자의 경우 따옴표 없이 반환
            return value.ToString();
        }

        /// <summary>
        /// Example: O'Neil becomes O''Neil and a\b becomes a\\b. Null comes back unchanged, so LIKE
        /// with a null Value renders "LIKE ''".
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }

    /// <summary>
    /// Value holds a scalar for comparisons and LIKE, and a List&lt;string&gt; for IN and BETWEEN.
    /// </summary>
    public class Condition
    {
        public string Column { get; set; }
        public string Operator { get; set; }
        public object Value { get; set; }

        public Condition(string column, string op, object value)
        {
            Column = column;
            Operator = op;
            Value = value;
        }

    }
}
