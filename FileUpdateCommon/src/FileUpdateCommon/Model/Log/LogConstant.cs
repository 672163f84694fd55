/*
 * Holds the log level enum, stored as ushort values from 0 for TraceInfo to 3 for Fatal.
 */
namespace FileUpdateCommon.Model.Log
{
    /// <summary>
    /// ログの定数です
    /// </summary>
    public static class LogConstant
    {
        /// <summary>
        /// ログレベル
        /// </summary>
        public enum LogLevel : ushort
        {
            TraceInfo,
            Info,
            Warn,
            Fatal
        }
    }
}
