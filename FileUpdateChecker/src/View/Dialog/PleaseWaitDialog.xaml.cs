/*
 * Code-behind that only loads the XAML of the dialog MetroPleaseWaitDialog shows.
 */
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.View.Dialog
{
    public partial class PleaseWaitDialog : CustomDialog
    {
        public PleaseWaitDialog()
        {
            this.InitializeComponent();
        }
    }
}
