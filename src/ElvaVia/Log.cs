using System;
using System.Collections.Generic;
using System.IO;

namespace ElvaVia
{
    /// <summary>
    /// 로그 레벨 (log level of a LogInfo)
    /// </summary>
    public enum LogLevel
    {
        NONE,
        ALL,
        INFO,
        CMD,
        SETUPCHANGE,
        ERROR
    }

    /// <summary>
    /// ElvaVia 로그: 모든 LogInfo를 보관하고 로그 파일에 한 줄씩 기록합니다.
    /// keeps every LogInfo and writes each as one line to the log file (LogWatcher tails it).
    /// </summary>
    public static class Log
    {
        public static List<LogInfo> logList = new List<LogInfo>();
        public static string logFilePath = Path.Combine(Path.GetTempPath(), "ElvaVia", "ElvaVia.log");
        /// <summary>
        /// Serializes the list add and the file append so concurrent callers cannot interleave
        /// lines. logList is read elsewhere without this lock.
        /// </summary>
        static readonly object lockObj = new object();

        public static void Add(LogInfo info)
        {
            lock (lockObj)
            {
                // Added before the file write, so the entry is kept even when the write fails.
                logList.Add(info);
                try
                {
                    // Does nothing if the folder already exists; needed the first time under the
                    // temp path.
                    Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                    File.AppendAllText(logFilePath, string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}{7}",
                        info.time, info.logLevel, info.sender, info.title, info.errorCode, info.errorString, info.details, Environment.NewLine));
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// 에러 코드의 설명 문자열 (text of an SDK / library error code)
        /// </summary>
        public static string GetErrorString(int errorCode, DevType type = DevType.NONE)
        {
            // -80000 and -80002 are the codes LogInfo assigns for exceptions and ERROR-level
            // details.
            switch (errorCode)
            {
                case 0: return "Success";
                case -80000: return "Exception";
                case -80002: return "Error";
                case (int)Err.EtherCAT_Slave_Connect: return "EtherCAT slave is not connected";
                // For example, code -5 with DevType.NONE gives "SDK error code -5".
                default: return string.Format("{0} error code {1}", type == DevType.NONE ? "SDK" : type.ToString(), errorCode);
            }
        }
    }
}
