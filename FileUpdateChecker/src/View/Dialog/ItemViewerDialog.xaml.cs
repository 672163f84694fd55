/*
 * Code-behind that only loads the XAML of the dialog MetroItemViewerDialog shows.
 */
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.View.Dialog
{
    public partial class ItemViewerDialog : CustomDialog
    {
        public ItemViewerDialog()
        {
            this.InitializeComponent();
        }
    }
}
