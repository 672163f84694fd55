// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): joins a view to its controller.
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model;
using JalvazaMvvm2.Model.AttributeModel;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace JalvazaMvvm2.View
{
    public static class ViewBinder
    {
        private const string CanExecute = "CanExecute";

        /// <summary>
        /// Creates the controller that names the view model in [Controller], makes each of its public methods
        /// a command of the view model (with its &lt;Name&gt;CanExecute) and sets the view model on the view
        /// </summary>
        public static void Bind(FrameworkElement view, AbstractViewModel viewModel)
        {
            Type type = viewModel.GetType().Assembly.GetTypes()
                .First(candidate => candidate.GetCustomAttribute<ControllerAttribute>()?.ViewModel == viewModel.GetType());
            AbstractController controller = (AbstractController)Activator.CreateInstance(type);
            controller.ViewModel = viewModel;
            controller.View = view;
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!method.Name.EndsWith(CanExecute))
                {
                    viewModel.Commands[method.Name] = new ControllerCommand(controller, method, type.GetMethod(method.Name + CanExecute));
                }
            }
            view.DataContext = viewModel;
        }
    }
}
