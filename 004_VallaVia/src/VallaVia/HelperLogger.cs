/*
 * Appends one timestamped line per call to a daily log file under the configured LogPath, or Logs
 * under the base directory when that setting is empty. A process-wide lock serializes directory
 * creation and file appends. IO and permission errors are swallowed, so a failed write loses only
 * that line.
 */
using System;
using System.Configuration;
using System.IO;

namespace VallaVia
{
    /// <summary>
    /// 파일 로그: 설정 LogPath(기본 실행폴더/Logs)에 yyyyMMdd{category}.log 로 남긴다. DEBUG 는 설정 LogLevel 이 DEBUG 일 때만.
    /// </summary>
    public static class HelperLogger
    {
        private static readonly object _lock = new object();

        public static void Log(LogLevel level, string message, string category = null, Exception exception = null)
        {
            // A missing LogLevel setting reads as null, so DEBUG lines are dropped unless the
            // value is exactly "DEBUG".
            if (level == LogLevel.DEBUG && ConfigurationManager.AppSettings["LogLevel"] != "DEBUG")
                return;

            string logPath = ConfigurationManager.AppSettings["LogPath"];
            if (string.IsNullOrEmpty(logPath))
                logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, message,
                exception == null ? "" : Environment.NewLine + exception);
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(logPath);
                    // A null category formats as nothing, so the name is yyyyMMdd.log; category
                    // "Pay" gives yyyyMMddPay.log.
                    File.AppendAllText(Path.Combine(logPath, string.Format("{0:yyyyMMdd}{1}.log", DateTime.Now, category)), line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
