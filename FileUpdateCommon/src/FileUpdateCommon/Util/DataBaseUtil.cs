/*
 * Points to the SQLite database, kept under a fixed file name in the folder the program runs from.
 */
using System;
using System.IO;

namespace FileUpdateCommon.Util
{
    public static class DataBaseUtil
    {
        /// <summary>
        /// プログラムと同じフォルダにあるSQLiteファイルのパスを取得する
        /// </summary>
        public static string GetFilePath()
        {
            return Path.Combine(AppContext.BaseDirectory, "FileUpdateChecker.db");
        }
    }
}
