/*
 * Code-behind that only loads the XAML of the dialog MetroLicenseDialog shows.
 */
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.View.Dialog
{
    public partial class LicenseDialog : CustomDialog
    {
        public LicenseDialog()
        {
            this.InitializeComponent();
        }
    }
}
