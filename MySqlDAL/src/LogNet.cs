/*
 * Appends timestamped lines to one log file per day under the Log folder of the app's base
 * directory. Until LogNetAutoOpen has run, LogDir stays null and Write drops every message.
 */
using System;
using System.IO;

namespace MySqlDAL
{
    /// <summary>
    /// 日志：每天一个文件，写在站点的Log目录下；未启动前不写
    /// </summary>
    public static class LogNet
    {
        private static readonly object locker = new object();
        private static string LogDir;

        public static void LogNetAutoOpen()
        {
            LogDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(LogDir);
        }

        public static void Write(string title, string msg)
        {
            if (LogDir == null) return;
            // The lock stops threads from interleaving or colliding when they append to the same
            // day's file.
            lock (locker)
            {
                File.AppendAllText(Path.Combine(LogDir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss ") + title + " " + msg + Environment.NewLine);
            }
        }
    }
}
