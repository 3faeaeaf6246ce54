/*
 * Appends timestamped log lines to a daily file in the Log folder beside the executable. Debug
 * lines are written only while the current user's registry value LogFlag is 1, and that value is
 * checked on every Debug call. A shared lock serializes the file appends between threads. Any
 * failure while logging is caught and ignored, so logging never throws to the caller.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRALADOR.Class;
using Microsoft.Win32;

namespace App.Services
{
    static class Logger
    {
        private static readonly object _lock = new object();

        private static readonly string LogDirectory = Path.Combine(Application.StartupPath, "Log");

        /// <summary>
        /// 개발자 로그 사용 여부 (레지스트리 LogFlag = 1)
        /// </summary>
        public static bool IsLogFlag()
        {
            // A missing key, a missing value or a non-numeric value all read as off.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Quarera\AlvafenAI", false))
                {
                    return key != null && Convert.ToInt32(key.GetValue("LogFlag", 0)) == 1;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The Caller attributes supply the calling file, member and line automatically; pass
        /// includeService false to leave them out of the line.
        /// </summary>
        public static void Write(object message, LogLevel level = LogLevel.Info, [CallerFilePath] string filePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0, bool includeService = true)
        {
            if (level == LogLevel.Debug && !IsLogFlag())
                return;

            // Exceptions are logged through ToString so their stack trace is kept.
            string text = message is Exception ex ? ex.ToString() : Convert.ToString(message);
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] ";
            if (includeService)
                line += Path.GetFileName(filePath) + ":" + memberName + ":" + lineNumber + " ";
            line += text;

            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    // The file is named after the current day as yyyyMMdd.log, so entries split
                    // into a new file at midnight.
                    File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
