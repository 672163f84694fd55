/*
 * Bindable state of the main window. The check options carry the same names as the
 * UpdateCheckSetting properties read by UpdateCheckCaller, and MainWindowService copies between
 * the two with ReflectionUtil.CopyProperty. CheckTargets is replaced by a new collection on each
 * load or import, and Results is replaced as a whole after every check.
 */
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Dto;
using FileUpdateCommon.Model.SettingItem;
using JalvazaMvvm2.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FileUpdateChecker.ViewModel
{
    /// <summary>
    /// メイン画面のビューモデルです
    /// </summary>
    public class MainWindowViewModel : AbstractViewModel
    {
        /// <summary>
        /// チェック対象のファイルとフォルダ
        /// </summary>
        public ObservableCollection<AbstractCheckItem> CheckTargets { get => this.GetValue<ObservableCollection<AbstractCheckItem>>(); set => this.SetValue(value); }

        /// <summary>
        /// Each flag decides whether UpdateCheckCaller reads and compares that value; a value whose
        /// check is off is stored as null.
        /// </summary>
        public Boolean FileSizeCheck { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean UpdateDateCheck { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean OwnerCheck { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean SHA1Check { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        /// <summary>
        /// 結果ファイルを出力するかどうか
        /// </summary>
        public Boolean? IsResutOut { get => this.GetValue<Boolean?>(); set => this.SetValue(value); }

        /// <summary>
        /// Written only when IsResutOut is true; a .csv or .xml extension, in any case, picks the
        /// format, and any other extension writes nothing.
        /// </summary>
        public String OutputFilePath { get => this.GetValue<String>(); set => this.SetValue(value); }

        /// <summary>
        /// 初期化（設定と前回結果の読み込み）が済んだかどうか
        /// </summary>
        public Boolean IsInitialized { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public int TabSelectedIndex { get => this.GetValue<int>(); set => this.SetValue(value); }

        /// <summary>
        /// 事前チェックのエラー
        /// </summary>
        public List<ICheckResult> UpdateCheckErrors { get => this.GetValue<List<ICheckResult>>(); set => this.SetValue(value); }

        /// <summary>
        /// 事前チェックのエラー件数（なければnull）
        /// </summary>
        public int? BadgeValue { get => this.GetValue<int?>(); set => this.SetValue(value); }

        public Boolean HasPreCheckError { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        /// <summary>
        /// 変更のあったファイルだけを表示するかどうか
        /// </summary>
        public Boolean IsChangeStatusOnly { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        /// <summary>
        /// 最新のチェック結果
        /// </summary>
        public List<CheckFileModel> Results { get => this.GetValue<List<CheckFileModel>>(); set => this.SetValue(value); }

        /// <summary>
        /// Filled from XmlMessageUtil.GetLanguages in Initialize; SelectedLanguage holds the ID
        /// picked from it, which LanguageChange saves.
        /// </summary>
        public List<LanguageFileModel> Languages { get => this.GetValue<List<LanguageFileModel>>(); set => this.SetValue(value); }

        /// <summary>
        /// 選択中の言語ファイルのID
        /// </summary>
        public String SelectedLanguage { get => this.GetValue<String>(); set => this.SetValue(value); }
    }
}
