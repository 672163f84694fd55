// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the settings file.
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.IO;

namespace JalvazaMvvm2.Util
{
    /// <summary>
    /// Holds the settings of type T, kept as the XML file &lt;T&gt;.xml beside the program
    /// </summary>
    public sealed class SettingUtil<T> where T : new()
    {
        private static readonly object lockObject = new object();
        private static SettingUtil<T> instance;
        private readonly string filePath = Path.Combine(AppContext.BaseDirectory, typeof(T).Name + ".xml");

        private SettingUtil()
        {
            this.Setting = File.Exists(this.filePath) ? XmlFileSerializer.Load<T>(this.filePath) : new T();
        }

        public T Setting { get; }

        public static SettingUtil<T> GetInstance()
        {
            lock (lockObject)
            {
                return instance ??= new SettingUtil<T>();
            }
        }

        public void SaveSetting()
        {
            XmlFileSerializer.Save(this.filePath, this.Setting);
        }
    }
}
