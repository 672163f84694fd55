// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the controller base.
using JalvazaMvvm2.Model;
using JalvazaMvvm2.View.Trigger.Dialog;
using System.Threading.Tasks;
using System.Windows;

namespace JalvazaMvvm2.Controller
{
    /// <summary>
    /// Base of the controllers; ViewBinder creates each one for its view and view model
    /// </summary>
    public abstract class AbstractController
    {
        public AbstractViewModel ViewModel { get; internal set; }

        internal FrameworkElement View { get; set; }

        /// <summary>
        /// Shows the dialog on the window of the view
        /// </summary>
        public Task<bool> RaiseShowDaialogEvent(IDialog dialog)
        {
            return dialog.ShowDialog(Window.GetWindow(this.View));
        }

        /// <summary>
        /// Closes the window of the view
        /// </summary>
        public void RaiseCloseWindowEvent()
        {
            Window.GetWindow(this.View).Close();
        }
    }
}
