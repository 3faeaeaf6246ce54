using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using static BRALADOR.Core.Win32Api;
using Microsoft.Win32;

namespace App.Services
{
    class RegistryHelper
    {
        public static void SetRegistryValues(RegistryKey baseKey, string subKeyPath, Dictionary<string, object> values)
        {
            if (string.IsNullOrWhiteSpace(subKeyPath) || values == null)
            {
                throw new ArgumentException("Invalid parameters");
            }

            using (RegistryKey key = baseKey.CreateSubKey(subKeyPath, true)) // true: write access
            {
                if (key == null)
                    throw new Exception("Failed to open or create registry key");

                foreach (var kvp in values)
                {
                    key.SetValue(kvp.Key, kvp.Value);
                }
            }
        }

        public  static void SetRegistryValue(RegistryKey baseKey, string subKeyPath, string name, object value)
        {
            SetRegistryValues(baseKey, subKeyPath, new Dictionary<string, object>
        {
            { name, value }
        });
        }
    }
}
