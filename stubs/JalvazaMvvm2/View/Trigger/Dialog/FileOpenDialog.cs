// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the file open dialog.
using Microsoft.Win32;

namespace JalvazaMvvm2.View.Trigger.Dialog
{
    public class FileOpenDialog : AbstractCommonDialog
    {
        public FileOpenDialog(string title, string filterName, string[] extensions, string initialDirectory)
            : base(new OpenFileDialog { Multiselect = true, Filter = CreateFilter(filterName, extensions) }, title, initialDirectory)
        {
        }
    }
}
