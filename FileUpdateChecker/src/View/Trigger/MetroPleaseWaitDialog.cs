/*
 * Trigger that shows a wait dialog while a given asynchronous task runs, then hides it; unlike
 * ShowUntilClosed it ends when the work ends, not when the view unloads.
 */
using FileUpdateChecker.View.Dialog;
using FileUpdateChecker.ViewModel.Dialog;
using JalvazaMvvm2.View;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace FileUpdateChecker.View.Trigger
{
    /// <summary>
    /// 処理が終わるまで「お待ちください」を表示します
    /// </summary>
    public class MetroPleaseWaitDialog : AbstractMetroDialog
    {
        /// <summary>
        /// Started only after the dialog is shown; Initialize passes the loading of the last
        /// results here.
        /// </summary>
        private readonly Func<Task> work;

        public MetroPleaseWaitDialog(Func<Task> work)
        {
            this.work = work;
        }

        public override async Task<bool> ShowDialog(Window form)
        {
            MetroWindow window = form as MetroWindow;
            PleaseWaitDialog dialog = new PleaseWaitDialog();
            ViewBinder.Bind(dialog, new PleaseWaitDialogViewModel());
            await DialogManager.ShowMetroDialogAsync(window, dialog);
            try
            {
                await this.work();
            }
            finally
            {
                // Hidden in finally so the dialog does not stay up when the work throws; the
                // exception still reaches the caller and true is not returned.
                await DialogManager.HideMetroDialogAsync(window, dialog);
            }
            return true;
        }
    }
}
