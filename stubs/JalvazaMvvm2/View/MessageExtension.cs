// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): labels from the language files.
using JalvazaMvvm2.Util;
using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace JalvazaMvvm2.View
{
    /// <summary>
    /// In XAML, "{jv:Message Id}" shows that message of the current language, anew when the language changes
    /// </summary>
    public class MessageExtension : MarkupExtension
    {
        private static readonly MessageSource Source = new MessageSource();

        public MessageExtension(string id)
        {
            this.Id = id;
        }

        public string Id { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding("[" + this.Id + "]") { Source = Source, Mode = BindingMode.OneWay }.ProvideValue(serviceProvider);
        }

        private sealed class MessageSource : INotifyPropertyChanged
        {
            public MessageSource()
            {
                XmlMessageUtil.LanguageChanged += (sender, args) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Binding.IndexerName));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public string this[string id] => XmlMessageUtil.GetMessageAsAid(id);
        }
    }
}
