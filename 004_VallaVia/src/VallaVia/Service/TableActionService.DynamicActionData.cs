/*
 * Calls a stored procedure, passing it the caller's filter and sort inputs plus the name
 * 'temp_table', then selects every row of temp_table and returns them as dynamic objects.
 * GetTableActionData borrows the connection of a VallaViaDBEntities context, binds six inputs
 * through AddParameter and opens the connection itself. ToExpandoList reads the column names once,
 * then builds one ExpandoObject per row through SetDynamicObject. The list is round-tripped
 * through JSON before it is returned.
 */
using Dapper;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        public IEnumerable<dynamic> GetTableActionData(string MappCode, string TableName, int S, int SortType, string FieldName, string SearchText)
        {
            // The command text holds two statements, the CALL and a SELECT; the interpolated
            // string has no holes, so every input reaches the server only as a parameter.
            string result = $@"
                            CALL GetDynamicActionDataTableProcedure(
                            @PV_In_MappCode,
                            @PV_In_TableName,
                            @PV_In_S,
                            @PV_In_SortType,
                            @PV_In_FieldName,
                            @PV_In_SearchText, 'temp_table'
                            ); select * from temp_table;";
            // Create a connection and execute the procedure
            using (var context = new VallaViaDBEntities())
            {
                var connection = context.Database.Connection; // Get the connection from the context
                var command = connection.CreateCommand();
                command.CommandText = result;
                AddParameter(command, "@PV_In_MappCode", MappCode);
                AddParameter(command, "@PV_In_TableName", TableName);
                AddParameter(command, "@PV_In_S", S);
                AddParameter(command, "@PV_In_SortType", SortType);
                AddParameter(command, "@PV_In_FieldName", FieldName);
                AddParameter(command, "@PV_In_SearchText", SearchText);

                // Open the connection
                connection.Open();

                try
                {
                    // All rows are read into memory here, before the finally block closes the
                    // connection.
                    var datatable = ToExpandoList(command.ExecuteReader());
                    // Json.NET turns each expando into a JObject, so the returned dynamic items
                    // are JObjects rather than the expando rows.
                    return JsonConvert.DeserializeObject<List<dynamic>>(JsonConvert.SerializeObject(datatable));
                }
                finally
                {
                    // Close the connection
                    connection.Close();
                }
            }
        }

        private static void AddParameter(IDbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // A null input becomes DBNull so that the provider sends SQL NULL for it.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public static IEnumerable<dynamic> ToExpandoList(IDataReader rdr)
        {
            List<dynamic> TheList = new List<dynamic>();
            var Columns = new List<string>();
            // Column names are read once from the reader and reused for every row.
            for (var iFiled = 0; iFiled < rdr.FieldCount; iFiled++)
                Columns.Add(rdr.GetName(iFiled));
            while (rdr.Read())
                TheList.Add(SetDynamicObject(rdr, Columns));
            return TheList;
        }

        private static object SetDynamicObject(IDataReader dr, List<string> Columns)
        {
            IDictionary<string, object> _tempColumn = new System.Dynamic.ExpandoObject();
            // Each value is read by column name. A repeated column name makes Add throw, because
            // expando keys must be unique.
            Columns.ForEach((c) => { _tempColumn.Add(c, dr[c]); });
            return _tempColumn;
        }
    }
}
