/*
 * Reads and writes file-update check results and log entries in the database, converting between
 * row entities and model objects. Each method opens its own DataBaseAccess context, which is
 * disposed when the method ends, so no tracked state is shared between calls. Check results are
 * grouped by CheckDate: CheckInfo holds one row per check, and CheckFile holds that check's file
 * rows under the same date. Result rows and models are copied property by property with
 * ReflectionUtil.CopyProperty. Log parameters are stored as null-delimited text and turned back
 * into string lists when read.
 */
using JalvazaMvvm2.Util;

using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.DataBase.Table;
using FileUpdateCommon.Model.Log;
using FileUpdateCommon.Util;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FileUpdateCommon.Model.DataBase
{
    public static class DataBaseAccessService
    {
        /// <summary>
        /// Returns every check, newest first, or an empty list when the table is empty.
        /// </summary>
        public static async Task<List<CheckInfoModel>> GetResultInfos()
        {
            using var db = new DataBaseAccess();

            // RowをModelに詰め替え
            
            var CheckInfoRows = await db.CheckInfo.OrderByDescending(x => x.CheckDate).ToListAsync();
            var CheckInfos = new List<CheckInfoModel>();
            // The copy loop runs on the thread pool and is awaited, so the list is complete before
            // it is returned.
            await Task.Run(() => 
            {
                foreach (var checkInfoRow in CheckInfoRows)
                {
                    var CheckInfo = new CheckInfoModel();
                    ReflectionUtil.CopyProperty(checkInfoRow, CheckInfo);
                    CheckInfos.Add(CheckInfo);
                }
            });
            return CheckInfos;
        }

        /// <summary>
        /// Returns the file rows whose CheckDate equals keyInfo exactly; no ordering is applied.
        /// </summary>
        public static async Task<List<CheckFileModel>> GetResultFiles(DateTime keyInfo)
        {
            using var db = new DataBaseAccess();
            // RowをModelに詰め替え
            List<CheckFileRow> CheckFileRows = null;
            // CheckFileRows is assigned inside the awaited task, so it is non-null by the time the
            // copy loop below reads it.
            await Task.Run(async () =>
            {
                CheckFileRows = await db.CheckFile.Where(x => x.CheckDate == keyInfo).ToListAsync();
            });
            var CheckFiles = new List<CheckFileModel>();
            await Task.Run(() =>
            {
                foreach (var CheckFileRow in CheckFileRows)
                {
                    var CheckFile = new CheckFileModel();
                    ReflectionUtil.CopyProperty(CheckFileRow, CheckFile);
                    CheckFiles.Add(CheckFile);
                }
            });
            return CheckFiles;
        }

        /// <summary>
        /// ファイル更新チェック結果を取得
        /// </summary>
        /// <param name="keyInfo">取得対象のチェック日時</param>
        /// <param name="FullPath">取得対象のファイル</param>
        /// <returns>ファイル更新チェック結果ファイル情報</returns>
        public static async Task<CheckFileModel> GetResultFile(DateTime keyInfo, string FullPath)
        {
            using var db = new DataBaseAccess();
            // RowをModelに詰め替え
            var CheckFileRows = await db.CheckFile.Where(x => x.CheckDate == keyInfo && x.FilePath == FullPath).ToListAsync();
            // Stays null when no row matches the date and path.
            CheckFileModel CheckFile = null;
            await Task.Run(() =>
                 {
                     // Each matching row overwrites CheckFile, so if two rows share the same date
                     // and path, the second one is returned.
                     foreach (var CheckFileRow in CheckFileRows)
                     {
                         CheckFile = new CheckFileModel();
                         ReflectionUtil.CopyProperty(CheckFileRow, CheckFile);
                     }
                 });
            return CheckFile;
        }

        /// <summary>
        /// The info row and each file row are only tracked until SaveChangesAsync, so all of them
        /// are written in one save. The result is the number of rows written, for example 4 for one
        /// info row and three file rows. An empty items list writes only the info row.
        /// </summary>
        public static async Task<int> AddResults(CheckInfoModel data, List<CheckFileModel> items)
        {
            using var db = new DataBaseAccess();

            // ModelをRowに詰め替え
            var checkInfoRow = new CheckInfoRow();
            ReflectionUtil.CopyProperty(data, checkInfoRow);

            await db.CheckInfo.AddAsync(checkInfoRow);

            foreach (var item in items)
            {
                // ModelをRowに詰め替え
                var checkFileRow = new CheckFileRow();
                ReflectionUtil.CopyProperty(item, checkFileRow);

                await db.CheckFile.AddAsync(checkFileRow);
            }

            //DBに反映させる
            return await db.SaveChangesAsync();
        }

        /// <summary>
        /// File rows and info rows for each listed date are marked for deletion, and one save at
        /// the end applies them together. If that save throws, nothing is deleted. The returned
        /// count covers both tables.
        /// </summary>
        public static async Task<int> RemoveResults(List<DateTime> removes)
        {
            using (var db = new DataBaseAccess())
            {
                foreach (var remove in removes)
                {
                    var CheckFileRows = await db.CheckFile.Where(x => x.CheckDate == remove).ToListAsync();
                    db.CheckFile.RemoveRange(CheckFileRows);

                    var CheckInfoRows = db.CheckInfo.Where(x => x.CheckDate == remove);
                    db.CheckInfo.RemoveRange(await CheckInfoRows.ToArrayAsync());
                }

                //DBに反映させる
                return await db.SaveChangesAsync();
            }
        }

        public static async Task AddLog(IEnumerable<LogEntryModel> Logs)
        {
            using var db = new DataBaseAccess();

            // Each entry gets a fresh GUID as Uid, and its level and id are narrowed to ushort.
            // All entries are saved once after the loop, so an empty sequence saves nothing.
            foreach (LogEntryModel Log in Logs)
            {

                // ModelをRowに詰め替え
                var logRow = new LogRow()
                {
                    CreateDate = Log.CreateDate,
                    DisplayParameter = StringUtil.ConvertCollectionToNullDelimiter(Log.DisplayParams),
                    NonDisplayParameter = StringUtil.ConvertCollectionToNullDelimiter(Log.NonDisplayParams),
                    LogLevel = (ushort)Log.Level,
                    MessageId = (ushort)Log.Id,
                    SecureCode = Log.SecurityCode,
                    Uid = Guid.NewGuid().ToString(),
                };

                db.Log.Add(logRow);
            }
            await db.SaveChangesAsync();
        }


        /// <summary>
        /// Both bounds are inclusive: with StartDate 09:00 and EndDate 10:00, an entry created at
        /// exactly 10:00 is returned. No ordering is applied.
        /// </summary>
        public static async Task<List<LogEntryModel>> GetLog(DateTime StartDate, DateTime EndDate )
        {
            using var db = new DataBaseAccess();
            LogRow[] logRows = null;
            await Task.Run(async () =>
            {
                logRows = await db.Log.Where(x => x.CreateDate >= StartDate && x.CreateDate <= EndDate).ToArrayAsync();
            });

            // RowをModelに詰め替え
            var logEntries = new List<LogEntryModel>();
            foreach (var logRow in logRows)
            {
                // MessageId is cast back to LogId, and the stored parameter bytes are split back
                // into string lists.
                var logEntry = new LogEntryModel((LogEntryModel.LogId)logRow.MessageId,
                    StringUtil.ConvertBytesToStringList(logRow.DisplayParameter),
                    StringUtil.ConvertBytesToStringList(logRow.NonDisplayParameter),
                    logRow.SecureCode,
                    logRow.CreateDate,
                    true);
                logEntries.Add(logEntry);
            }
            return logEntries;
        }


        /// <summary>
        /// Returns every log entry, oldest first, converted the same way as in GetLog.
        /// </summary>
        public static async Task<List<LogEntryModel>> GetLogs()
        {
            using var db = new DataBaseAccess();
            var logRows = await db.Log.OrderBy(x => x.CreateDate).ToArrayAsync();

            // RowをModelに詰め替え
            var logEntries = new List<LogEntryModel>();

            foreach (var logRow in logRows)
            {
                var logEntry = new LogEntryModel((LogEntryModel.LogId)logRow.MessageId,
                    StringUtil.ConvertBytesToStringList(logRow.DisplayParameter),
                    StringUtil.ConvertBytesToStringList(logRow.NonDisplayParameter),
                    logRow.SecureCode,
                    logRow.CreateDate,
                    true);
                logEntries.Add(logEntry);
            }
            return logEntries;
        }

        /// <summary>
        /// Deletes every log entry created at or before Value, including one exactly at Value. The
        /// removals are marked inside the awaited task and written by the save that follows.
        /// </summary>
        public static async Task RemoveLogs(DateTime Value)
        {
            using var db = new DataBaseAccess();
            await Task.Run(async () =>
           {
               var logRows = await db.Log.Where(x => x.CreateDate <= Value).ToArrayAsync();
               db.Log.RemoveRange(logRows);
           });
            await db.SaveChangesAsync();
        }
    }
}
