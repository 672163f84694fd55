/*
 * Runs one update check: it expands the configured files and folders into a file list, reads each
 * file's enabled attributes, compares them with the newest stored check, and writes the new check,
 * its per-file results and a log to the database, plus an optional CSV or XML file. Check is the
 * only public entry; GetPreviousFiles must run before Compare because it sets previousInfo, which
 * Compare reads. Files present in the previous check but not found now are added as deleted
 * entries.
 */
using FileUpdateCommon.Model.DataBase;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.Log;
using FileUpdateCommon.Model.SettingItem;
using FileUpdateCommon.Util;
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;

namespace FileUpdateCommon.Model.Check.Caller
{
    /// <summary>
    /// 設定に従ってファイル更新チェックを1回実行するクラスです
    /// </summary>
    public class UpdateCheckCaller
    {
        /// <summary>
        /// Compared with the lowercased extension of the output path in WriteResultFile.
        /// </summary>
        private const string CsvExtention = ".csv";
        private const string XmlExtention = ".xml";

        private readonly UpdateCheckSetting setting;

        /// <summary>
        /// 前回のチェック（前回記録した値だけを比較する）
        /// </summary>
        private CheckInfoModel previousInfo;

        public UpdateCheckCaller(UpdateCheckSetting setting)
        {
            this.setting = setting;
        }

        /// <summary>
        /// チェック対象のファイルを調べて前回のチェックと比較し、結果を保存する
        /// </summary>
        /// <param name="progress">進捗を受け取る（完了数, 総数）</param>
        /// <param name="isCanceled">中断されたかどうかを返す</param>
        /// <returns>今回のチェック結果（中断したときはnull）</returns>
        public async Task<List<CheckFileModel>> Check(Action<int, int> progress, Func<bool> isCanceled)
        {
            // The log list opens with a start entry and is written once, at the end or on cancel,
            // so an exception in between saves no log.
            List<LogEntryModel> logs = new List<LogEntryModel> { new LogEntryModel(LogEntryModel.LogId.Message00010) };
            // One timestamp marks the info record and every file row; GetResultFiles is later
            // queried by this date.
            DateTime checkDate = DateTime.Now;
            List<string> paths = this.GetTargetFiles();
            // No existing targets still leads to a full run, in which every previously stored file
            // is reported deleted.
            if (paths.Count == 0)
            {
                logs.Add(new LogEntryModel(LogEntryModel.LogId.Message00013));
            }

            // 前回のチェックで存在したファイル（残ったものが削除されたファイル）
            Dictionary<string, CheckFileModel> previous = await this.GetPreviousFiles();
            List<CheckFileModel> files = new List<CheckFileModel>();
            foreach (string path in paths)
            {
                // Cancel is polled once per file before reading it; on cancel only the log is
                // saved and null is returned, so the previous check stays the newest.
                if (isCanceled())
                {
                    logs.Add(new LogEntryModel(LogEntryModel.LogId.Message00012));
                    await DataBaseAccessService.AddLog(logs);
                    return null;
                }
                CheckFileModel file = this.ReadFile(path, checkDate);
                // Removing the match leaves only vanished files in previous; before is null for a
                // path not seen last time.
                previous.Remove(path, out CheckFileModel before);
                this.Compare(file, before);
                files.Add(file);
                // Reports the count so far, e.g. (3, 10) after the third of ten files.
                progress(files.Count, paths.Count);
            }
            foreach (string path in previous.Keys)
            {
                // Deleted entries carry no values and IsExists false, so GetPreviousFiles drops
                // them next time and a file is not reported deleted twice.
                files.Add(new CheckFileModel { CheckDate = checkDate, FilePath = path, IsDeleteFile = true, IsExists = false });
                logs.Add(new LogEntryModel(LogEntryModel.LogId.Message10120, new[] { path }));
            }

            // E.g. 2 new, 1 updated and 0 deleted gives 3, so CheckResult is false; it is true
            // only when nothing changed.
            int changed = files.Count(file => file.IsNewFile || file.IsUpdateFile || file.IsDeleteFile);
            // The enabled checks are stored with the info so the next Compare can skip values this
            // check did not record; the target paths are joined by
            // StringUtil.ConvertCollectionToNullDelimiter.
            CheckInfoModel info = new CheckInfoModel
            {
                CheckDate = checkDate,
                CheckResult = changed == 0,
                CheckForFileSize = this.setting.FileSizeCheck,
                CheckForUpdateDate = this.setting.UpdateDateCheck,
                CheckForOwner = this.setting.OwnerCheck,
                CheckForSHA1 = this.setting.SHA1Check,
                CheckForFullPath = StringUtil.ConvertCollectionToNullDelimiter(this.setting.CheckTargets.Select(target => target.FullPath))
            };
            // Results are saved before the output file is written, so a failing file write leaves
            // the database updated but skips the final log.
            await DataBaseAccessService.AddResults(info, files);
            this.WriteResultFile(files);

            logs.Add(new LogEntryModel(LogEntryModel.LogId.Message00011, new[] { changed.ToString() }));
            await DataBaseAccessService.AddLog(logs);
            return files;
        }

        /// <summary>
        /// ファイルはそのファイル、フォルダは配下のすべてのファイルを返す
        /// </summary>
        private List<string> GetTargetFiles()
        {
            // Missing targets are skipped silently. Folders are walked recursively with
            // EnumerationOptions, whose defaults skip inaccessible entries and hidden or system
            // files. Distinct removes a file reached both as a file target and through a folder.
            List<string> paths = new List<string>();
            foreach (AbstractCheckItem item in this.setting.CheckTargets)
            {
                if (item is FolderCheckItem && Directory.Exists(item.FullPath))
                {
                    paths.AddRange(Directory.EnumerateFiles(item.FullPath, "*", new EnumerationOptions { RecurseSubdirectories = true }));
                }
                else if (item is FileCheckItem && File.Exists(item.FullPath))
                {
                    paths.Add(item.FullPath);
                }
            }
            return paths.Distinct().ToList();
        }

        private async Task<Dictionary<string, CheckFileModel>> GetPreviousFiles()
        {
            // infos[0] is taken as the newest check; previousInfo stays null when there is none,
            // and Compare then only sees a null before and returns early.
            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            if (infos.Count == 0)
            {
                return new Dictionary<string, CheckFileModel>();
            }
            this.previousInfo = infos[0];
            List<CheckFileModel> files = await DataBaseAccessService.GetResultFiles(infos[0].CheckDate);
            // Only files that existed then are kept, keyed by path; a path stored twice in one
            // check would make ToDictionary throw.
            return files.Where(file => file.IsExists).ToDictionary(file => file.FilePath);
        }

        private CheckFileModel ReadFile(string path, DateTime checkDate)
        {
            FileInfo info = new FileInfo(path);
            // Each value is read only when its check is on, else null; the owner comes from the
            // Windows ACL and stays null on other systems even when its check is on.
            return new CheckFileModel
            {
                CheckDate = checkDate,
                FilePath = path,
                FileSize = this.setting.FileSizeCheck ? info.Length : null,
                FileModifyDate = this.setting.UpdateDateCheck ? info.LastWriteTime : null,
                // 所有者はWindowsのACLにしかない
                Owner = this.setting.OwnerCheck && OperatingSystem.IsWindows() ? info.GetAccessControl().GetOwner(typeof(NTAccount)).Value : null,
                SHA1 = this.setting.SHA1Check ? GetSHA1(path) : null,
                IsExists = true
            };
        }

        private static string GetSHA1(string path)
        {
            using FileStream stream = File.OpenRead(path);
            // Hashes the whole file as a stream and returns uppercase hex, 40 characters for
            // SHA-1's 20 bytes.
            return Convert.ToHexString(SHA1.HashData(stream));
        }

        /// <summary>
        /// 前回の結果がなければ新規、あれば前回と今回の両方でチェックした値ごとに更新を判定する
        /// </summary>
        private void Compare(CheckFileModel file, CheckFileModel before)
        {
            if (before == null)
            {
                file.IsNewFile = true;
                return;
            }
            // A value counts as changed only when both this check and the previous one recorded
            // it; e.g. turning SHA1Check on after a run without it reports no SHA1 change for any
            // file.
            file.IsUpdateFileSize = this.setting.FileSizeCheck && this.previousInfo.CheckForFileSize && file.FileSize != before.FileSize;
            file.IsUpdateFileModifyDate = this.setting.UpdateDateCheck && this.previousInfo.CheckForUpdateDate && file.FileModifyDate != before.FileModifyDate;
            file.IsUpdateOwner = this.setting.OwnerCheck && this.previousInfo.CheckForOwner && file.Owner != before.Owner;
            file.IsUpdateSHA1 = this.setting.SHA1Check && this.previousInfo.CheckForSHA1 && file.SHA1 != before.SHA1;
            file.IsUpdateFile = file.IsUpdateFileSize || file.IsUpdateFileModifyDate || file.IsUpdateOwner || file.IsUpdateSHA1;
        }

        /// <summary>
        /// 設定されていれば結果ファイルを出力する（.csvは1ファイル1行、.xmlはチェック結果の一覧）
        /// </summary>
        private void WriteResultFile(List<CheckFileModel> files)
        {
            string path = this.setting.OutputFilePath;
            // IsResutOut is nullable, and null counts as off.
            if (this.setting.IsResutOut != true || string.IsNullOrEmpty(path))
            {
                return;
            }
            // Lowercased, so .CSV also selects CSV output.
            string extention = Path.GetExtension(path).ToLowerInvariant();
            if (extention == CsvExtention)
            {
                // Overwrites any existing file with one FileRecord line per result, deleted
                // entries included.
                File.WriteAllLines(path, files.Select(file =>
                {
                    FileRecord record = new FileRecord();
                    record.SetFileName(file.FilePath);
                    record.SetFileSize(file.FileSize);
                    record.SetUpdateDate(file.FileModifyDate);
                    record.SetOwner(file.Owner);
                    record.SetSha1(file.SHA1);
                    return record.ToString();
                }));
            }
            else if (extention == XmlExtention)
            {
                // Serializes the whole result list as one XML document.
                XmlFileSerializer.Save(path, files);
            }
        }
    }
}
