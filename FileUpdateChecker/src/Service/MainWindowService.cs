/*
 * Static service behind the main window: it loads the saved setting and language, copies the check
 * setting between the view model and SettingModel, imports and exports that setting as XML, runs
 * an update check under a progress dialog and shows the newest stored results. Every dialog goes
 * through controller.RaiseShowDaialogEvent, and the file dialogs' selections are used only when it
 * returns true. UpdateSettting and SetCheckSetting are the two directions of one mapping:
 * ReflectionUtil.CopyProperty copies the options, and CheckTargets is copied into a new
 * collection. The persisted setting is the shared SettingUtil<SettingModel> instance, which
 * CheckUpdate and LanguageChange write into.
 */
using FileUpdateChecker.View.Trigger;
using FileUpdateChecker.ViewModel;
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Check.Caller;
using FileUpdateCommon.Model.DataBase;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.Log;
using FileUpdateCommon.Model.SettingItem;
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model;
using JalvazaMvvm2.Util;
using JalvazaMvvm2.Util.XmlSerializer;
using JalvazaMvvm2.View.Trigger.Dialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace FileUpdateChecker.Service
{
    /// <summary>
    /// メイン画面の処理を行うクラスです
    /// </summary>
    public static class MainWindowService
    {
        /// <summary>
        /// These are message keys for XmlMessageUtil.GetMessageAsAid, so the shown text follows the
        /// language set by XmlMessageUtil.SetLanguage.
        /// </summary>
        private const String CommonLabelFileSelect = "CommonLabelFileSelect";
        private const String CommonLabelSaveFile = "CommonLabelSaveFile";
        private const String CommonLabelSettingFile = "CommonLabelSettingFile";
        private const String CommonLabelLogFile = "CommonLabelLogFile";
        private const String CheckProgressTitle = "CheckProgressTitle";
        private const String CheckProgressMessage = "CheckProgressMessage";

        /// <summary>
        /// The only file filter for both setting and log dialogs, matching the XML written by
        /// XmlFileSerializer.Save.
        /// </summary>
        private const String XmlExtention = ".xml";
        /// <summary>
        /// Resolved against AppContext.BaseDirectory in WebHelp, not the current directory.
        /// </summary>
        private const String HelpFile = "Help/index.html";

        /// <summary>
        /// 設定と言語を読み込み（初回は言語を選んでもらい）、前回の結果を表示する
        /// </summary>
        public static async Task Initialize(MainWindowViewModel vm, AbstractController controller)
        {
            SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
            if (String.IsNullOrEmpty(settingInstance.Setting.Language))
            {
                await controller.RaiseShowDaialogEvent(new MetroLanguageSelectDialog());
            }
            XmlMessageUtil.SetLanguage(settingInstance.Setting.Language);
            // Only the values of the dictionary from GetLanguages are kept; the keys are dropped.
            vm.Languages = new List<LanguageFileModel>(XmlMessageUtil.GetLanguages().Values);
            vm.SelectedLanguage = settingInstance.Setting.Language;
            // The check setting is put on the screen before results load, so IsChangeStatusOnly
            // below already has its saved value.
            SetCheckSetting(vm, settingInstance.Setting.UpdateCheck);

            // Loading runs inside the please-wait dialog, which is hidden even if loading throws;
            // IsInitialized is then left false because the exception skips the next line.
            await controller.RaiseShowDaialogEvent(new MetroPleaseWaitDialog(async () => ResultSet(vm, await GetLastResults(vm.IsChangeStatusOnly))));
            vm.IsInitialized = true;
        }

        /// <summary>
        /// Creates one item per path with Activator.CreateInstance, so itemType must be a concrete
        /// AbstractCheckItem subclass with a parameterless constructor or this throws. Repeated
        /// paths are added again; GetTargetFiles later removes duplicate files with Distinct. Runs
        /// synchronously and returns a completed task.
        /// </summary>
        public static Task AddCheckTargets(MainWindowViewModel vm, AbstractController controller, List<String> paths, Type itemType)
        {
            foreach (String path in paths)
            {
                AbstractCheckItem item = (AbstractCheckItem)Activator.CreateInstance(itemType);
                item.FullPath = path;
                vm.CheckTargets.Add(item);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// 画面の内容を設定に反映する
        /// </summary>
        public static void UpdateSettting(MainWindowViewModel vm, SettingModel setting)
        {
            // Screen to setting; the list is new, but it holds the same item objects as the view
            // model.
            ReflectionUtil.CopyProperty(vm, setting.UpdateCheck);
            setting.UpdateCheck.CheckTargets = new List<AbstractCheckItem>(vm.CheckTargets);
        }

        /// <summary>
        /// Setting to screen; the view model gets a fresh ObservableCollection, so adding or
        /// removing targets on screen does not change the setting's list until UpdateSettting runs.
        /// </summary>
        private static void SetCheckSetting(MainWindowViewModel vm, UpdateCheckSetting setting)
        {
            ReflectionUtil.CopyProperty(setting, vm);
            vm.CheckTargets = new ObservableCollection<AbstractCheckItem>(setting.CheckTargets);
        }

        /// <summary>
        /// A fresh SettingModel is filled, so exporting leaves the shared setting untouched; only
        /// UpdateCheck is written, not Language, to the first selected path.
        /// </summary>
        public static async Task ExportSetting(MainWindowViewModel vm, AbstractController controller)
        {
            FileSaveDialog dialog = new FileSaveDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelSaveFile),
                XmlMessageUtil.GetMessageAsAid(CommonLabelSettingFile), new String[] { XmlExtention }, GetInitialDirectory());
            if (await controller.RaiseShowDaialogEvent(dialog))
            {
                SettingModel setting = new SettingModel();
                UpdateSettting(vm, setting);
                XmlFileSerializer.Save(dialog.GetSelectItems<String>()[0], setting.UpdateCheck);
            }
        }

        /// <summary>
        /// Only the view model changes here; the shared setting takes the imported values at the
        /// next UpdateSettting, as in CheckUpdate. Load errors are not caught.
        /// </summary>
        public static async Task ImportSetting(MainWindowViewModel vm, AbstractController controller)
        {
            FileOpenDialog dialog = new FileOpenDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelFileSelect),
                XmlMessageUtil.GetMessageAsAid(CommonLabelSettingFile), new String[] { XmlExtention }, GetInitialDirectory());
            if (await controller.RaiseShowDaialogEvent(dialog))
            {
                SetCheckSetting(vm, XmlFileSerializer.Load<UpdateCheckSetting>(dialog.GetSelectItems<String>()[0]));
            }
        }

        /// <summary>
        /// 進捗ダイアログを表示して更新チェックを行い、結果を表示する
        /// </summary>
        public static async Task CheckUpdate(MainWindowViewModel vm, AbstractController controller)
        {
            // The screen is copied into the shared setting first, so the check uses exactly what
            // is shown.
            SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
            UpdateSettting(vm, settingInstance.Setting);
            UpdateCheckCaller caller = new UpdateCheckCaller(settingInstance.Setting.UpdateCheck);
            // Starts as completed so that awaiting it below does not fail if the dialog never
            // calls the callback.
            Task check = Task.CompletedTask;
            MetroProgressDialog dialog = new MetroProgressDialog(XmlMessageUtil.GetMessageAsAid(CheckProgressTitle), true,
                (minValue, maxValue, currentValue, messageValue, close, getCancel, visibleCancelButton) =>
                {
                    // The check runs on a thread-pool thread; each progress call sets the maximum,
                    // the current value and a message built from done and total, and getCancel is
                    // polled before each file.
                    check = Task.Run(async () =>
                    {
                        try
                        {
                            await caller.Check((done, total) =>
                            {
                                maxValue(total);
                                currentValue(done);
                                messageValue(XmlMessageUtil.GetMessageAsAid(CheckProgressMessage, done.ToString(), total.ToString()));
                            }, () => getCancel());
                        }
                        finally
                        {
                            // Closing in finally ends the dialog after success, cancel or an
                            // exception, which lets RaiseShowDaialogEvent return.
                            await close();
                        }
                    });
                });
            await controller.RaiseShowDaialogEvent(dialog);
            // Awaiting rethrows any check exception and ensures the results are stored before they
            // are read back.
            await check;
            // Results come from the database, not from Check's return value; after a cancel Check
            // stores nothing, so the previous check is shown again.
            ResultSet(vm, await GetLastResults(vm.IsChangeStatusOnly));
        }

        /// <summary>
        /// 最新のチェック結果をファイルパスごとに取得する
        /// </summary>
        /// <param name="changeOnly">変更のあったファイルだけにするかどうか</param>
        public static async Task<Dictionary<String, CheckFileModel>> GetLastResults(Boolean changeOnly)
        {
            // infos[0] is taken as the newest check, so the order of GetResultInfos matters; with
            // no check at all an empty result is returned.
            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            if (infos.Count == 0)
            {
                return new Dictionary<String, CheckFileModel>();
            }
            List<CheckFileModel> files = await DataBaseAccessService.GetResultFiles(infos[0].CheckDate);
            // With changeOnly false every file is kept; with true only files whose ModelStatus is
            // not None. ToDictionary throws if one check holds the same path twice.
            return files.Where(file => !changeOnly || file.ModelStatus != CheckFileModel.Status.None).ToDictionary(file => file.FilePath);
        }

        public static void ResultSet(MainWindowViewModel vm, Dictionary<String, CheckFileModel> results)
        {
            // Only the values are shown, in the dictionary's enumeration order.
            vm.Results = new List<CheckFileModel>(results.Values);
        }

        /// <summary>
        /// ログをXMLファイルに保存する
        /// </summary>
        public static async Task SaveLog(AbstractController controller)
        {
            FileSaveDialog dialog = new FileSaveDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelSaveFile),
                XmlMessageUtil.GetMessageAsAid(CommonLabelLogFile), new String[] { XmlExtention }, GetInitialDirectory());
            if (await controller.RaiseShowDaialogEvent(dialog))
            {
                List<LogEntryModel> logs = await DataBaseAccessService.GetLogs();
                // Every stored log entry is converted with CreateLogFileDataModel and saved as one
                // XML list to the first selected path.
                XmlFileSerializer.Save(dialog.GetSelectItems<String>()[0], logs.Select(log => log.CreateLogFileDataModel()).ToList());
            }
        }

        /// <summary>
        /// プログラムと一緒に配布するヘルプを開く
        /// </summary>
        public static Task WebHelp(AbstractController controller)
        {
            // UseShellExecute true opens the HTML file with its associated program; without it
            // Process.Start would try to run the file as an executable.
            Process.Start(new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, HelpFile)) { UseShellExecute = true });
            return Task.CompletedTask;
        }

        /// <summary>
        /// 選択された言語に切り替えて保存する
        /// </summary>
        public static void LanguageChange(MainWindowViewModel vm)
        {
            // The new language applies at once, then SaveSetting persists the whole shared
            // setting, including any UpdateCheck values already copied into it.
            XmlMessageUtil.SetLanguage(vm.SelectedLanguage);
            SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
            settingInstance.Setting.Language = vm.SelectedLanguage;
            settingInstance.SaveSetting();
        }

        /// <summary>
        /// All file dialogs open in the user's Documents folder.
        /// </summary>
        private static String GetInitialDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
