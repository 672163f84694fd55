/*
 * Tests the stored checks and logs in the one SQLite file beside the program, so each test empties
 * that file first and no test may run alongside another.
 */
using FileUpdateCommon.Model.DataBase;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.Log;
using FileUpdateCommon.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace FileUpdateCommon.Tests
{
    /// <summary>
    /// Stored checks and logs in the SQLite file beside the program
    /// </summary>
    public class DataBaseAccessServiceTests
    {
        /// <summary>
        /// Removes every stored check by its date and every log up to DateTime.MaxValue. The update
        /// check tests call this too, since the previous stored check changes their results.
        /// </summary>
        internal static async Task ClearDataBase()
        {
            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            await DataBaseAccessService.RemoveResults(infos.Select(info => info.CheckDate).ToList());
            await DataBaseAccessService.RemoveLogs(DateTime.MaxValue);
        }

        /// <summary>
        /// Stores one check with the size comparison on. Each file's size is its path length, so
        /// "/bb" gets 3 and the files can be told apart.
        /// </summary>
        private static Task<int> AddCheck(DateTime checkDate, params string[] paths)
        {
            CheckInfoModel info = new CheckInfoModel
            {
                CheckDate = checkDate,
                CheckForFileSize = true,
                CheckForFullPath = StringUtil.ConvertCollectionToNullDelimiter(paths)
            };
            List<CheckFileModel> files = paths.Select(path => new CheckFileModel { CheckDate = checkDate, FilePath = path, FileSize = path.Length, IsExists = true }).ToList();
            return DataBaseAccessService.AddResults(info, files);
        }

        [Fact]
        public async Task ResultsAreStoredReadNewestFirstAndRemoved()
        {
            await ClearDataBase();
            // The date carries milliseconds, so the equality checks below fail if storing drops
            // them.
            DateTime older = new DateTime(2026, 1, 2, 3, 4, 5, 678);
            DateTime newer = older.AddMinutes(1);
            await AddCheck(older, "/a");
            await AddCheck(newer, "/a", "/bb");

            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            Assert.Equal(new[] { newer, older }, infos.Select(info => info.CheckDate));
            Assert.Equal(new[] { "/a", "/bb" }, StringUtil.ConvertBytesToStringList(infos[0].CheckForFullPath));
            // File order within a check is not asserted, so the paths are sorted first.
            Assert.Equal(new[] { "/a", "/bb" }, (await DataBaseAccessService.GetResultFiles(newer)).Select(file => file.FilePath).OrderBy(path => path));
            Assert.Equal(3, (await DataBaseAccessService.GetResultFile(newer, "/bb")).FileSize);
            // A path that is not in that check gives null, not an error.
            Assert.Null(await DataBaseAccessService.GetResultFile(older, "/bb"));

            await DataBaseAccessService.RemoveResults(new List<DateTime> { newer });

            Assert.Equal(older, Assert.Single(await DataBaseAccessService.GetResultInfos()).CheckDate);
            // Removing a check by its date also removes its files.
            Assert.Empty(await DataBaseAccessService.GetResultFiles(newer));
        }

        [Fact]
        public async Task LogsKeepTheirDateAndStayUnaltered()
        {
            await ClearDataBase();
            LogEntryModel first = new LogEntryModel(LogEntryModel.LogId.Message00011, new[] { "3" });
            // The pause gives the two logs distinct CreateDate values, so their order and the
            // range query below are unambiguous.
            await Task.Delay(20);
            LogEntryModel second = new LogEntryModel(LogEntryModel.LogId.Message10120, new[] { "/gone.txt" });
            await DataBaseAccessService.AddLog(new[] { first, second });

            List<LogEntryModel> logs = await DataBaseAccessService.GetLogs();
            Assert.Equal(new[] { first.CreateDate, second.CreateDate }, logs.Select(log => log.CreateDate));
            Assert.All(logs, log => Assert.True(log.IsAlter));
            Assert.Equal(first.Message, logs[0].Message);
            Assert.Equal(LogConstant.LogLevel.Info, logs[1].Level);
            Assert.Equal(new[] { "/gone.txt" }, logs[1].DisplayParams);

            // A range that starts at the second log's date leaves out the first log and includes
            // the second, so the lower bound is inclusive.
            LogEntryModel only = Assert.Single(await DataBaseAccessService.GetLog(second.CreateDate, DateTime.MaxValue));
            Assert.Equal(LogEntryModel.LogId.Message10120, only.Id);

            // Removing up to the first log's date drops that log and keeps the later one.
            await DataBaseAccessService.RemoveLogs(first.CreateDate);
            Assert.Equal(LogEntryModel.LogId.Message10120, Assert.Single(await DataBaseAccessService.GetLogs()).Id);
        }
    }
}
