// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the view-model base.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace JalvazaMvvm2.Model
{
    /// <summary>
    /// Base of the view models: properties with change notification and the controller's commands by name
    /// </summary>
    public abstract class AbstractViewModel : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The commands of the controller, by method name
        /// </summary>
        public Dictionary<string, ICommand> Commands { get; } = new Dictionary<string, ICommand>();

        protected T GetValue<T>([CallerMemberName] string name = null)
        {
            return this.values.TryGetValue(name, out object value) ? (T)value : default;
        }

        protected void SetValue<T>(T value, [CallerMemberName] string name = null)
        {
            this.values[name] = value;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
