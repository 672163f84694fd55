/*
 * Runs the whole update check on files made in a fresh temporary folder. The tests cover the
 * statuses found against the previous stored check, the result file in CSV and XML, a comparison
 * turned on only for the second run, and cancellation. Each test clears the database first.
 */
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Check.Caller;
using FileUpdateCommon.Model.DataBase;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.Log;
using FileUpdateCommon.Model.SettingItem;
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace FileUpdateCommon.Tests
{
    /// <summary>
    /// The update check as the window runs it, on files made in a temporary folder
    /// </summary>
    public class UpdateCheckCallerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes with all its contents.
        /// </summary>
        private readonly string root = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(this.root, true);
        }

        /// <summary>
        /// Creates any missing parent folders, so names such as "watched/sub/c.txt" work, and
        /// returns the full path.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(this.root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Turns on the size, write-time and SHA-1 comparisons and leaves the owner comparison off.
        /// </summary>
        private static UpdateCheckSetting Setting(params AbstractCheckItem[] targets)
        {
            return new UpdateCheckSetting { CheckTargets = targets.ToList(), FileSizeCheck = true, UpdateDateCheck = true, SHA1Check = true };
        }

        [Fact]
        public async Task SecondCheckFindsUpdatedDeletedNewAndUnchangedFiles()
        {
            await DataBaseAccessServiceTests.ClearDataBase();
            string changed = this.Write("watched/a.txt", "aaa");
            string deleted = this.Write("watched/b.txt", "b");
            string same = this.Write("watched/sub/c.txt", "c");
            string single = this.Write("single.txt", "s");
            UpdateCheckSetting setting = Setting(new FolderCheckItem { FullPath = Path.Combine(this.root, "watched") }, new FileCheckItem { FullPath = single });
            List<(int, int)> progress = new List<(int, int)>();

            // With no check stored before it, every file is NewFile. The folder target takes in
            // its subfolder, so four files are found and the last progress report is (4, 4).
            List<CheckFileModel> first = await new UpdateCheckCaller(setting).Check((done, total) => progress.Add((done, total)), () => false);

            Assert.Equal(new[] { changed, deleted, same, single }.OrderBy(path => path), first.Select(file => file.FilePath).OrderBy(path => path));
            Assert.All(first, file => Assert.Equal(CheckFileModel.Status.NewFile, file.ModelStatus));
            Assert.Equal((4, 4), progress.Last());

            // "bbb" keeps the 3-byte length of "aaa", so only the content and write time change.
            // The write time is pushed an hour ahead so that it surely differs.
            File.WriteAllText(changed, "bbb");
            File.SetLastWriteTime(changed, DateTime.Now.AddHours(1));
            File.Delete(deleted);
            string added = this.Write("watched/sub/d.txt", "d");

            Dictionary<string, CheckFileModel> second = (await new UpdateCheckCaller(setting).Check((done, total) => { }, () => false)).ToDictionary(file => file.FilePath);

            // There are five entries: the four earlier files, including the deleted one, plus the
            // new d.txt.
            Assert.Equal(5, second.Count);
            Assert.Equal(CheckFileModel.Status.UpdateFile, second[changed].ModelStatus);
            Assert.True(second[changed].IsUpdateFile && second[changed].IsUpdateSHA1 && second[changed].IsUpdateFileModifyDate);
            Assert.False(second[changed].IsUpdateFileSize);
            Assert.True(second[deleted].IsDeleteFile);
            Assert.False(second[deleted].IsExists);
            Assert.Equal(CheckFileModel.Status.None, second[same].ModelStatus);
            Assert.Equal(CheckFileModel.Status.None, second[single].ModelStatus);
            Assert.Equal(CheckFileModel.Status.NewFile, second[added].ModelStatus);

            // The newest check comes first, holds all five files and is stored with CheckResult
            // false after finding changes.
            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            Assert.Equal(2, infos.Count);
            Assert.False(infos[0].CheckResult);
            Assert.Equal(5, (await DataBaseAccessService.GetResultFiles(infos[0].CheckDate)).Count);
            // The deletion is logged under Message10120, with the deleted path as its only
            // parameter.
            Assert.Contains(await DataBaseAccessService.GetLogs(), log => log.Id == LogEntryModel.LogId.Message10120 && log.DisplayParams.SequenceEqual(new[] { deleted }));
        }

        [Fact]
        public async Task ResultFileHoldsOneEntryAFileInCsvAndXml()
        {
            await DataBaseAccessServiceTests.ClearDataBase();
            // The culture is fixed so that the written date does not depend on the machine running
            // the test.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string path = this.Write("watched/a.txt", "aaa");
            File.SetLastWriteTime(path, new DateTime(2026, 3, 4, 5, 6, 7));
            UpdateCheckSetting setting = Setting(new FileCheckItem { FullPath = path });
            setting.SHA1Check = false;
            setting.IsResutOut = true;

            // The extension of OutputFilePath picks CSV here and XML below.
            setting.OutputFilePath = Path.Combine(this.root, "result.csv");
            await new UpdateCheckCaller(setting).Check((done, total) => { }, () => false);
            // The CSV file holds one line with no header: the path, the size 3 of "aaa", the write
            // time and two empty fields.
            Assert.Equal(new[] { path + ",3,2026/03/04 05:06:07,," }, File.ReadAllLines(setting.OutputFilePath));

            setting.OutputFilePath = Path.Combine(this.root, "result.xml");
            await new UpdateCheckCaller(setting).Check((done, total) => { }, () => false);
            // The XML file is a serialized list of CheckFileModel with one entry for the one file.
            CheckFileModel entry = Assert.Single(XmlFileSerializer.Load<List<CheckFileModel>>(setting.OutputFilePath));
            Assert.Equal(path, entry.FilePath);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), entry.FileModifyDate);
        }

        [Fact]
        public async Task CheckEnabledSinceThePreviousCheckMarksNoFileUpdated()
        {
            await DataBaseAccessServiceTests.ClearDataBase();
            UpdateCheckSetting setting = Setting(new FileCheckItem { FullPath = this.Write("a.txt", "a") });
            setting.SHA1Check = false;
            await new UpdateCheckCaller(setting).Check((done, total) => { }, () => false);

            // The first check ran without SHA-1, so turning SHA-1 on now does not mark the file as
            // updated.
            setting.SHA1Check = true;
            CheckFileModel file = Assert.Single(await new UpdateCheckCaller(setting).Check((done, total) => { }, () => false));

            Assert.Equal(CheckFileModel.Status.None, file.ModelStatus);
        }

        [Fact]
        public async Task CancelledCheckStoresNothing()
        {
            await DataBaseAccessServiceTests.ClearDataBase();
            UpdateCheckSetting setting = Setting(new FileCheckItem { FullPath = this.Write("a.txt", "a") });

            // A cancel callback that returns true makes Check return null, store no check and log
            // Message00012.
            Assert.Null(await new UpdateCheckCaller(setting).Check((done, total) => { }, () => true));

            Assert.Empty(await DataBaseAccessService.GetResultInfos());
            Assert.Contains(await DataBaseAccessService.GetLogs(), log => log.Id == LogEntryModel.LogId.Message00012);
        }
    }
}
