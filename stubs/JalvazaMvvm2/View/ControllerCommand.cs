// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): a controller method as a command.
using JalvazaMvvm2.Controller;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace JalvazaMvvm2.View
{
    /// <summary>
    /// Runs a controller method with the command parameter, awaiting it when it returns a task
    /// </summary>
    internal sealed class ControllerCommand : ICommand
    {
        private readonly AbstractController controller;
        private readonly MethodInfo execute;
        private readonly MethodInfo canExecute;

        public ControllerCommand(AbstractController controller, MethodInfo execute, MethodInfo canExecute)
        {
            this.controller = controller;
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || (bool)this.canExecute.Invoke(this.controller, new[] { parameter });
        }

        public async void Execute(object parameter)
        {
            if (this.execute.Invoke(this.controller, new[] { parameter }) is Task task)
            {
                await task;
            }
        }
    }
}
