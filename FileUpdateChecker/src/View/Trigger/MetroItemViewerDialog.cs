/*
 * Trigger that shows one file's check result in ItemViewerDialog, passing the file as CurrentItem
 * of a new view model, and returns true once the view unloads.
 */
using FileUpdateChecker.View.Dialog;
using FileUpdateChecker.ViewModel.Dialog;
using FileUpdateCommon.Model.Dto;
using System.Threading.Tasks;
using System.Windows;

namespace FileUpdateChecker.View.Trigger
{
    /// <summary>
    /// 1ファイルの今回と前回のチェック結果を表示します
    /// </summary>
    public class MetroItemViewerDialog : AbstractMetroDialog
    {
        private readonly CheckFileModel current;

        public MetroItemViewerDialog(CheckFileModel current)
        {
            this.current = current;
        }

        public override async Task<bool> ShowDialog(Window form)
        {
            await ShowUntilClosed(form, new ItemViewerDialog(), new ItemViewerDialogViewModel { CurrentItem = this.current });
            return true;
        }
    }
}
