// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the folder dialog.
using Microsoft.Win32;

namespace JalvazaMvvm2.View.Trigger.Dialog
{
    public class FolderOpenDialog : AbstractCommonDialog
    {
        public FolderOpenDialog(string title, string initialDirectory)
            : base(new OpenFolderDialog { Multiselect = true }, title, initialDirectory)
        {
        }
    }
}
