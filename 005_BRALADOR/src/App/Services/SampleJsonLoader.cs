/*
 * Reads sample.json from the application startup folder as text in the default encoding, and
 * returns null when the file does not exist.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace App.Services
{
    class SampleJsonLoader
    {

        private static readonly string sampleJsonFilePath = Application.StartupPath + "\\sample.json";

        public static string LoadJsonString()
        {
            if (!File.Exists(sampleJsonFilePath))
                return null;

            return File.ReadAllText(sampleJsonFilePath, Encoding.Default);
        }
    }
}
