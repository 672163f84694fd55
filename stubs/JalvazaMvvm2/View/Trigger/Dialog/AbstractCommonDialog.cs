// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the Windows file and folder dialogs.
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JalvazaMvvm2.View.Trigger.Dialog
{
    /// <summary>
    /// Shows a Microsoft.Win32 file or folder dialog; the chosen paths are its select items
    /// </summary>
    public abstract class AbstractCommonDialog : IDialog
    {
        private readonly CommonItemDialog dialog;

        protected AbstractCommonDialog(CommonItemDialog dialog, string title, string initialDirectory)
        {
            this.dialog = dialog;
            this.dialog.Title = title;
            this.dialog.InitialDirectory = initialDirectory;
        }

        protected static string CreateFilter(string filterName, string[] extensions)
        {
            return string.Join("|", extensions.Select(extension => filterName + " (*" + extension + ")|*" + extension));
        }

        public List<T> GetSelectItems<T>()
        {
            string[] paths = this.dialog is FileDialog file ? file.FileNames : ((OpenFolderDialog)this.dialog).FolderNames;
            return paths.Cast<T>().ToList();
        }

        public Task<bool> ShowDialog(Window form)
        {
            return Task.FromResult(this.dialog.ShowDialog(form) == true);
        }
    }
}
