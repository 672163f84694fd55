/*
 * Code-behind that only loads the XAML of the dialog MetroLanguageSelectDialog shows.
 */
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.View.Dialog
{
    public partial class LanguageSelectDialog : CustomDialog
    {
        public LanguageSelectDialog()
        {
            this.InitializeComponent();
        }
    }
}
