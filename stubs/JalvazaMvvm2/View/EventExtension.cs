// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): view events to controller methods.
using JalvazaMvvm2.Model;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace JalvazaMvvm2.View
{
    /// <summary>
    /// In XAML, Event="{jv:Event Method}" hands the event's args to that method of the view model's controller
    /// </summary>
    public class EventExtension : MarkupExtension
    {
        public EventExtension(string method)
        {
            this.Method = method;
        }

        public string Method { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            Type handlerType = target.TargetProperty is EventInfo info
                ? info.EventHandlerType
                : ((MethodInfo)target.TargetProperty).GetParameters()[1].ParameterType;
            return Delegate.CreateDelegate(handlerType, this, typeof(EventExtension).GetMethod(nameof(this.Handle), BindingFlags.NonPublic | BindingFlags.Instance));
        }

        private void Handle(object sender, EventArgs args)
        {
            AbstractViewModel viewModel = (AbstractViewModel)((FrameworkElement)sender).DataContext;
            viewModel.Commands[this.Method].Execute(args);
        }
    }
}
