/*
 * Checks a name against PcbangConfig's public properties by reflection, converts the value to the
 * property's type, and writes it into the caller's dictionary under that name.
 */
using VallaVia.Model;
using VallaVia.Service;
using System.Collections.Generic;
using System.Reflection;

namespace VallaVia.Service
{
    public partial class PcbangConfigService
    {
        public static void SetPcbangConfigProperty(Dictionary<string, object> dictionary, string propertyName, object value)
        {
            var pcbangConfig = new PcbangConfig();
            PropertyInfo prop = pcbangConfig.GetType().GetProperty(propertyName);

            // Unknown or read-only names leave the dictionary unchanged.
            if (prop != null && prop.CanWrite)
            {
                var propType = prop.PropertyType;

                if (propType == typeof(int))
                {
                    // "12" becomes 12, while "abc" or null becomes 0.
                    value = int.TryParse((string)value, out var intValue) ? intValue : 0;
                }
                else if (propType == typeof(string))
                {
                    value = (string)value;
                }

                // Other property types keep the value as given, and an existing entry is
                // overwritten.
                dictionary[propertyName] = value;
            }
        }
    }
}
