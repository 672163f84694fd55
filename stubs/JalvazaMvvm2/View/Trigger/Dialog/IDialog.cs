// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): a dialog a controller shows.
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace JalvazaMvvm2.View.Trigger.Dialog
{
    public interface IDialog
    {
        /// <summary>
        /// What the user chose in the dialog
        /// </summary>
        List<T> GetSelectItems<T>();

        /// <summary>
        /// Shows the dialog on the window; true when the user went on
        /// </summary>
        Task<bool> ShowDialog(Window form);
    }
}
