/*
 * Base for triggers that show a MahApps dialog view over the MetroWindow and wait for it.
 * Subclasses implement ShowDialog, mostly by building a view and a view model and calling
 * ShowUntilClosed, which returns once the view unloads.
 */
using JalvazaMvvm2.Model;
using JalvazaMvvm2.View;
using JalvazaMvvm2.View.Trigger.Dialog;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace FileUpdateChecker.View.Trigger
{
    /// <summary>
    /// ダイアログのビューをウィンドウの上に表示するトリガーのスーパークラスです
    /// </summary>
    public abstract class AbstractMetroDialog : IDialog
    {
        private const string IsDialogClosed = "IsDialogClosed";

        /// <summary>
        /// These dialogs return no selection; calling this always throws NotSupportedException.
        /// </summary>
        public List<T> GetSelectItems<T>()
        {
            throw new NotSupportedException();
        }

        public abstract Task<bool> ShowDialog(Window form);

        /// <summary>
        /// ビューとビューモデルを結び付けて表示し、閉じられるまで待つ
        /// （コントローラが閉じるか、ビューモデルの IsDialogClosed が true になったら閉じる）
        /// </summary>
        protected static async Task ShowUntilClosed(Window form, CustomDialog dialog, AbstractViewModel viewModel)
        {
            MetroWindow window = form as MetroWindow;
            TaskCompletionSource<bool> closed = new TaskCompletionSource<bool>();
            // Completion is tied to Unloaded rather than to the hide call, so closing by any route
            // ends the wait; TrySetResult ignores a second unload.
            dialog.Unloaded += (sender, args) => closed.TrySetResult(true);
            viewModel.PropertyChanged += (sender, args) =>
            {
                // Any change notification for IsDialogClosed hides the dialog, whatever the new
                // value; the hide is not awaited, and the wait ends through Unloaded.
                if (args.PropertyName == IsDialogClosed)
                {
                    DialogManager.HideMetroDialogAsync(window, dialog);
                }
            };
            ViewBinder.Bind(dialog, viewModel);
            await DialogManager.ShowMetroDialogAsync(window, dialog);
            await closed.Task;
        }
    }
}
