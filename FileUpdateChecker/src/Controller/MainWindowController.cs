/*
 * Handles the main window's commands: each one casts the bound view model to MainWindowViewModel
 * and mostly hands the work to MainWindowService together with this controller. Targets arrive
 * through file or folder dialogs or drag and drop and are added as FileCheckItem or
 * FolderCheckItem. Opening the settings tab validates the current settings, and the resulting
 * HasPreCheckError gates the update check. Window state is copied into the SettingUtil singleton
 * and saved when the window closes.
 */
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model;
using JalvazaMvvm2.Model.AttributeModel;
using JalvazaMvvm2.Util;
using JalvazaMvvm2.View;
using JalvazaMvvm2.View.Trigger.Dialog;
using FileUpdateChecker.Model.License;
using FileUpdateChecker.Service;
using FileUpdateChecker.View.Trigger;
using FileUpdateChecker.ViewModel;
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Check;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.SettingItem;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace FileUpdateChecker.Controller
{
    [Controller(typeof(MainWindowViewModel))]
    public class MainWindowController : AbstractController
    {
        /// <summary>
        /// Message keys passed to XmlMessageUtil for dialog titles and filter labels.
        /// </summary>
        private const string CommonLabelFileSelect = "CommonLabelFileSelect";
        private const string CommonLabelAllFile = "CommonLabelAllFile";
        private const string CommonLabelFolderSelect = "CommonLabelFolderSelect";
        private const string CommonLabelSaveFile = "CommonLabelSaveFile";
        private const string CommonLabelUpdateCheckResult = "CommonLabelUpdateCheckResult";

        /// <summary>
        /// Extensions for dialog filters: any file when adding targets, CSV or XML for the result
        /// output.
        /// </summary>
        private const string AllExtention = ".*";
        private const string CsvExtention = ".csv";
        private const string XmlExtention = ".xml";

        public async Task ContentRenderedCommand(object o)
        {
            await MainWindowService.Initialize(this.ViewModel as MainWindowViewModel, this);
        }


        public async Task AddTargetFileCommand(Object o)
        {
            // オープンダイアログを表示
            String initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            FileOpenDialog dialog = new FileOpenDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelFileSelect)
                , XmlMessageUtil.GetMessageAsAid(CommonLabelAllFile), new String[] { AllExtention }, initialDirectory);

            if (await this.RaiseShowDaialogEvent(dialog))
            {
                List<String> findString = dialog.GetSelectItems<String>();
                await MainWindowService.AddCheckTargets(this.ViewModel as MainWindowViewModel, this, findString, typeof(FileCheckItem));
            }
        }

        /// <summary>
        /// The copy effect is offered only when file-drop data is present; Handled is set so this
        /// effect is what the drag shows.
        /// </summary>
        public void PreviewDragOverListBox(Object o)
        {
            DragEventArgs dragEvent = o as DragEventArgs;

            if (dragEvent.Data.GetDataPresent(DataFormats.FileDrop, true) == true)
            {
                dragEvent.Effects = DragDropEffects.Copy;
            }
            else
            {
                dragEvent.Effects = DragDropEffects.None;
            }

            dragEvent.Handled = true;

            return;
        }

        /// <summary>
        /// Dropped paths are split into folders and files; a path that is neither is skipped, and
        /// folders are added before files. The data is read as a file-drop list, which the
        /// drag-over handler is the only type to accept.
        /// </summary>
        public async Task DragDropListBox(Object o)
        {
            DragEventArgs dragEvent = o as DragEventArgs;

            List<String> fileItems = new List<String>();
            List<String> folderItems = new List<String>();

            string[] fileSource = dragEvent.Data.GetData(DataFormats.FileDrop, false) as string[];
            foreach (String file in fileSource)
            {
                if (Directory.Exists(file) == true)
                {
                    folderItems.Add(file);
                }
                else if (File.Exists(file) == true)
                {
                    fileItems.Add(file);
                }
            }

            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            await MainWindowService.AddCheckTargets(vm, this, folderItems, typeof(FolderCheckItem));
            await MainWindowService.AddCheckTargets(vm, this, fileItems, typeof(FileCheckItem));
        }

        public async Task AddTargetFolderCommand(Object o)
        {
            // オープンダイアログを表示
            String initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            FolderOpenDialog dialog = new FolderOpenDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelFolderSelect), initialDirectory);

            if (await this.RaiseShowDaialogEvent(dialog))
            {
                List<String> findString = dialog.GetSelectItems<String>();
                await MainWindowService.AddCheckTargets(this.ViewModel as MainWindowViewModel, this, findString, typeof(FolderCheckItem));
            }
        }

        /// <summary>
        /// Copies the view model into the settings singleton first, so the saved file holds the
        /// window's final state.
        /// </summary>
        public void WindowClosedCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
            MainWindowService.UpdateSettting(vm, settingInstance.Setting);
            settingInstance.SaveSetting();
        }

        public void RemoveItemCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;

            // After a removal the index steps back so the item shifted into that slot is checked
            // too: with A and B selected and C not, A goes at 0, B moves to 0 and goes, then C is
            // checked at 0.
            for (int i = 0; i < vm.CheckTargets.Count; i++)
            {
                AbstractCheckItem check = vm.CheckTargets[i];
                if (check.IsListBoxSelected == true)
                {
                    vm.CheckTargets.Remove(check);
                    i--;
                }
            }
        }

        /// <summary>
        /// Enabled when at least one target is selected; a null target list disables it.
        /// </summary>
        public Boolean RemoveItemCommandCanExecute(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            int ItemCount = 0;

            if (vm.CheckTargets != null)
            {
                foreach (AbstractCheckItem check in vm.CheckTargets)
                {
                    if (check.IsListBoxSelected == true)
                    {
                        ItemCount++;
                    }
                }
                return !(ItemCount == 0);
            }

            return false;
        }

        public async Task OutputFilePathSelectCommand(Object o)
        {
            // オープンダイアログを表示
            String initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            FileSaveDialog dialog = new FileSaveDialog(XmlMessageUtil.GetMessageAsAid(CommonLabelSaveFile),
                XmlMessageUtil.GetMessageAsAid(CommonLabelUpdateCheckResult), new String[] { CsvExtention, XmlExtention }, initialDirectory);

            if (await this.RaiseShowDaialogEvent(dialog))
            {
                List<String> findString = dialog.GetSelectItems<String>();

                // Only the first chosen path is stored; the save dialog yields one.
                foreach (String target in findString)
                {
                    MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
                    vm.OutputFilePath = target;
                    // 一個しか選択できないので抜ける
                    return;
                }
            }
        }

        /// <summary>
        /// IsResutOut is nullable: only an explicit true enables output path selection, and null
        /// counts as false.
        /// </summary>
        public Boolean OutputFilePathSelectCommandCanExecute(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            if (vm.IsResutOut != null)
            {
                return ((Boolean)vm.IsResutOut) == true;
            }

            return false;
        }

        public void OutputFilePathClearCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            vm.OutputFilePath = null;
        }

        public async Task SettingExportCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            await MainWindowService.ExportSetting(vm, this);
        }

        public async Task SettingImportCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            await MainWindowService.ImportSetting(vm, this);
        }

        /// <summary>
        /// Ignored until the view model is initialized. SelectionChanged bubbles up from child
        /// selectors, so only events raised by the TabControl itself while index 1 is selected run
        /// the check.
        /// </summary>
        public void SelectedTab(Object o)
        {
            SelectionChangedEventArgs selection = o as SelectionChangedEventArgs;
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            
            if (vm.IsInitialized == false)
            {
                return;
            }

            // タブ選択イベントがドリルして複数回飛んでくるのでチェック
            if (selection.Source is TabControl && vm.TabSelectedIndex == 1)
            {
                SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
                // The settings are updated in memory only, not saved, so the check sees the
                // current screen values.
                MainWindowService.UpdateSettting(vm, settingInstance.Setting);
                SettingCheckResult checkErrors = SettingCheckService.Check(settingInstance.Setting.UpdateCheck, false);
                if (checkErrors.HasError)
                {
                    vm.UpdateCheckErrors = new List<ICheckResult>(checkErrors.ErrorItems);
                    vm.UpdateCheckErrors.Sort(new CheckResultSort());
                    // Errors are sorted with CheckResultSort and counted for the badge; without
                    // errors the list is emptied and the badge cleared to null.
                    vm.BadgeValue = vm.UpdateCheckErrors.Count;
                }
                else
                {
                    vm.UpdateCheckErrors = new List<ICheckResult>();
                    vm.BadgeValue = null;
                }
                // This flag is what CheckUpdateCommandCanExecute reads, so a failed check disables
                // the update check until the tab is checked again without errors.
                vm.HasPreCheckError = checkErrors.HasError;
            }
        }

        public async Task CheckUpdateCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            await MainWindowService.CheckUpdate(vm, this);
        }

        public Boolean CheckUpdateCommandCanExecute(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
            // 事前チェックエラーなしの場合のみ活性化
            return vm.HasPreCheckError == false;
        }

        /// <summary>
        /// The IsChangeStatusOnly flag is passed on to select which results are fetched, and the
        /// keyed result is then pushed into the view model.
        /// </summary>
        public async Task GetChangeStatusOnlyCommand(Object o)
        {
            MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;

            // 前回と現在の結果を取得する
            Dictionary<String, CheckFileModel> result = await MainWindowService.GetLastResults(vm.IsChangeStatusOnly);
            MainWindowService.ResultSet(vm, result);
        }

        /// <summary>
        /// The command parameter is expected to be the clicked CheckFileModel, which the viewer
        /// dialog is built from.
        /// </summary>
        public async Task ShowItemViewerCommand(Object o)
        {
            CheckFileModel current = o as CheckFileModel;
            MetroItemViewerDialog dialog = new MetroItemViewerDialog(current);
            await this.RaiseShowDaialogEvent(dialog);
        }

        public async Task ViewLicenseCommand(Object o)
        {
            String licenseUrl = o as String;
            MetroLicenseDialog dialog = new MetroLicenseDialog(licenseUrl);
            await this.RaiseShowDaialogEvent(dialog);
        }

        public async Task SaveLogCommand(Object o)
        {
            await MainWindowService.SaveLog(this);
        }

        public async Task HelpCommand(Object o)
        {
            await MainWindowService.WebHelp(this);
        }

        /// <summary>
        /// Only a switch from one language to another, with exactly one item added and one removed,
        /// triggers the change; other selection events such as a first selection are skipped.
        /// </summary>
        public void LanguageChangeCommand(Object o)
        {
            SelectionChangedEventArgs args = o as SelectionChangedEventArgs;

            // 選択変更イベントが2回発生するので回避する
            if (args.AddedItems.Count == 1 && args.RemovedItems.Count == 1)
            {
                MainWindowViewModel vm = this.ViewModel as MainWindowViewModel;
                MainWindowService.LanguageChange(vm);
            }
        }

        public void EndCommand(Object o)
        {
            this.RaiseCloseWindowEvent();
        }
    }
}
