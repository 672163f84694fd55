using JalvazaMvvm2.Model;

namespace FileUpdateChecker.ViewModel.Dialog
{
    /// <summary>
    /// お待ちくださいダイアログのビューモデルです
    /// </summary>
    public class PleaseWaitDialogViewModel : AbstractViewModel
    {
    }
}
