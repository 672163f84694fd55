/*
 * View model of the language selection dialog: the language files to choose from, the chosen ID,
 * and the hosting window that MetroLanguageSelectDialog sets.
 */
using JalvazaMvvm2.Model;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;

namespace FileUpdateChecker.ViewModel.Dialog
{
    /// <summary>
    /// 言語選択ダイアログのビューモデルです
    /// </summary>
    public class LanguageSelectDialogViewModel : AbstractViewModel
    {
        public List<LanguageFileModel> Source { get => this.GetValue<List<LanguageFileModel>>(); set => this.SetValue(value); }

        public String SelectedId { get => this.GetValue<String>(); set => this.SetValue(value); }

        /// <summary>
        /// ダイアログを表示しているウィンドウ
        /// </summary>
        public MetroWindow MetroWindowInstance { get; set; }
    }
}
