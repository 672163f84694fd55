// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): names a controller's view model.
using System;

namespace JalvazaMvvm2.Model.AttributeModel
{
    /// <summary>
    /// Marks a controller as the one for views bound to the view model of that type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ControllerAttribute : Attribute
    {
        public ControllerAttribute(Type viewModel)
        {
            this.ViewModel = viewModel;
        }

        public Type ViewModel { get; }
    }
}
