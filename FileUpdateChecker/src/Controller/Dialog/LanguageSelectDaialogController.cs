/*
 * Drives the language picker dialog: on load it lists the available language files and preselects
 * one, and on OK it hides the dialog and writes the chosen id into the saved settings.
 */
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model;
using JalvazaMvvm2.Model.AttributeModel;
using JalvazaMvvm2.Util;
using FileUpdateChecker.ViewModel;
using FileUpdateChecker.ViewModel.Dialog;
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.SettingItem;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Threading;

namespace FileUpdateChecker.Controller.Dialog
{
    [Controller(typeof(LanguageSelectDialogViewModel))]
    public class LanguageSelectDaialogController : AbstractController
    {
        public void LoadedCommand(Object o)
        {
            // 言語ファイルのモデルをもらって
            Dictionary<String, LanguageFileModel> languages = XmlMessageUtil.GetLanguages();

            LanguageSelectDialogViewModel vm = this.ViewModel as LanguageSelectDialogViewModel;
            vm.Source = new List<LanguageFileModel>(languages.Values);
            // The preselection follows the thread culture only, not the saved Language setting:
            // ja-JP gives Japanese, any other culture English.
            if (Thread.CurrentThread.CurrentCulture.Name.Equals("ja-JP"))
            {
                vm.SelectedId = "Japanese";
            }
            else
            {
                vm.SelectedId = "English";
            }
        }

        // ダイアログを閉じちゃうのと今の設定を保存しちゃう
        public void OkClickCommand(Object o)
        {
            CustomDialog dialog = o as CustomDialog;

            // ダイアログ閉じちゃう
            LanguageSelectDialogViewModel vm = this.ViewModel as LanguageSelectDialogViewModel;
            // The hide call's task is not awaited, so the setting below is written without waiting
            // for the dialog to finish closing.
            DialogManager.HideMetroDialogAsync(vm.MetroWindowInstance, dialog, null);

            // 設定変更して保存しちゃう
            SettingUtil<SettingModel> settingInstance = SettingUtil<SettingModel>.GetInstance();
            settingInstance.Setting.Language = vm.SelectedId;
            settingInstance.SaveSetting();
        }
    }
}
