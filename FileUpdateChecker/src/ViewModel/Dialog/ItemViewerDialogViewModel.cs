/*
 * View model for the single-file dialog: CurrentItem is the input, and the other properties hold
 * the current and previous values, per-value change flags and the size difference for the view to
 * bind; this class does not fill them from CurrentItem.
 */
using FileUpdateCommon.Model.Dto;
using JalvazaMvvm2.Model;
using System;

namespace FileUpdateChecker.ViewModel.Dialog
{
    /// <summary>
    /// 1ファイルの今回と前回のチェック結果を表示するダイアログのビューモデルです
    /// </summary>
    public class ItemViewerDialogViewModel : AbstractViewModel
    {
        /// <summary>
        /// 表示するファイルの今回の結果
        /// </summary>
        public CheckFileModel CurrentItem { get; set; }

        public String DialogTitle { get => this.GetValue<String>(); set => this.SetValue(value); }

        /// <summary>
        /// Check dates are held as text, unlike the file update dates, which are DateTime values.
        /// </summary>
        public String CurrentCheckDate { get => this.GetValue<String>(); set => this.SetValue(value); }

        public long? CurrentFileSize { get => this.GetValue<long?>(); set => this.SetValue(value); }

        public DateTime? CurrentUpdateDate { get => this.GetValue<DateTime?>(); set => this.SetValue(value); }

        public String CurrentOwner { get => this.GetValue<String>(); set => this.SetValue(value); }

        public String CurrentSHA1 { get => this.GetValue<String>(); set => this.SetValue(value); }

        /// <summary>
        /// Each IsUpdate flag pairs with the Current and Previous values of the same attribute.
        /// </summary>
        public Boolean IsUpdateFileSize { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean IsUpdateUpdateDate { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean IsUpdateOwner { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        public Boolean IsUpdateSHA1 { get => this.GetValue<Boolean>(); set => this.SetValue(value); }

        /// <summary>
        /// The Previous values mirror the Current ones for the earlier check.
        /// </summary>
        public String PreviousCheckDate { get => this.GetValue<String>(); set => this.SetValue(value); }

        public long? PreviousFileSize { get => this.GetValue<long?>(); set => this.SetValue(value); }

        public DateTime? PreviousUpdateDate { get => this.GetValue<DateTime?>(); set => this.SetValue(value); }

        public String PreviousOwner { get => this.GetValue<String>(); set => this.SetValue(value); }

        public String PreviousSHA1 { get => this.GetValue<String>(); set => this.SetValue(value); }

        /// <summary>
        /// 前回とのファイルサイズの差
        /// </summary>
        public long? DiffFileSize { get => this.GetValue<long?>(); set => this.SetValue(value); }

        /// <summary>
        /// Any change notification for this property makes AbstractMetroDialog.ShowUntilClosed hide
        /// the dialog.
        /// </summary>
        public Boolean IsDialogClosed { get => this.GetValue<Boolean>(); set => this.SetValue(value); }
    }
}
