/*
 * Trigger that shows the language selection dialog, hands the hosting window to its view model as
 * MetroWindowInstance, waits until the view unloads and returns true.
 */
using FileUpdateChecker.View.Dialog;
using FileUpdateChecker.ViewModel.Dialog;
using MahApps.Metro.Controls;
using System.Threading.Tasks;
using System.Windows;

namespace FileUpdateChecker.View.Trigger
{
    /// <summary>
    /// 初回起動時に言語を選んでもらいます（選んだ言語は LanguageSelectDaialogController が保存）
    /// </summary>
    public class MetroLanguageSelectDialog : AbstractMetroDialog
    {
        public override async Task<bool> ShowDialog(Window form)
        {
            await ShowUntilClosed(form, new LanguageSelectDialog(), new LanguageSelectDialogViewModel { MetroWindowInstance = form as MetroWindow });
            return true;
        }
    }
}
