/*
 * COM-visible interface with a fixed GUID. It takes numbered commands per shop with JSON data,
 * string queries, and a migration call.
 */
using System;

namespace VallaVia
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1F010D4B-0550-4821-957C-BB6C6D74048F")]
    public interface INPLManager
    {
        string Cmd(int cmd, int shopNo, string jsonData);
        string SetData(string query);
        string GetData(string query);
        object GetScalarData(string query);
        int DbMigration(string productKey);
    }
}
