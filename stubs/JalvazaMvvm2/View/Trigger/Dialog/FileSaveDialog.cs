// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the file save dialog.
using Microsoft.Win32;

namespace JalvazaMvvm2.View.Trigger.Dialog
{
    public class FileSaveDialog : AbstractCommonDialog
    {
        public FileSaveDialog(string title, string filterName, string[] extensions, string initialDirectory)
            : base(new SaveFileDialog { Filter = CreateFilter(filterName, extensions) }, title, initialDirectory)
        {
        }
    }
}
